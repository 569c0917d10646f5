/*
 * Contract for friend challenges. An invitation takes a friend's social model, while acceptance
 * and cancellation take only an integer user id.
 */
using Assets.Scripts.Billiards.App.Models.PlayerModels;

namespace Assets.Scripts.Billiards.App.Services.FriendChallenge
{
    public interface IFriendChallengeService
    {
        void SendInvitation(FriendSocialModel friendModel);
        void SendChallengeAcceptation(int userID);
        void SendChallengeCancelation(int userID);
    }
}
