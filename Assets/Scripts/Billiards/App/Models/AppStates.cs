/*
 * Names the app's states and the transitions between them: login, lobby, cup selection,
 * matchmaking, table connection, play, results, training, tutorial and friend matching. Both are
 * plain enums numbered from 0, so stored or transmitted values shift if members are inserted or
 * reordered.
 */
namespace Assets.Scripts.Billiards.App.Models
{
    public enum AppStates
    {
        LOGIN,
        MAIN_LOBBY,
        CUP_TABLE_SELECT,
        MATCHING_PLAYERS,
        MATCHING_CUP_PLAYERS,
        CONNECTING_TO_TABLE,
        PLAYING_GAME,
        GAME_RESULTS,
        TRAINING,
        TUTORIAL,
        MATCHING_FRIENDS
    }


    public enum AppTransitions
    {
        BACK_TO_MAIN,
        GO_TO_LOBBY,
        SELECT_CUP_MODE,
        PROCEED_TO_MATCHING,
        PROCEED_TO_MATCHING_CUP,
        GO_BACK,
        BEGIN_PLAY,
        END_PLAY,
        CONNECT_TO_TABLE,
        PLAY_AGAIN,
        BEGIN_TRAINING,
        BACK_TO_CUP,
        START_TUTORIAL,
        LOGOUT,
        PROCEED_TO_MATCHING_FRIENDS
    }
}
