namespace Assets.Scripts.Billiards.Modules.Table.Notifications
{
    /// <summary>
    /// Values are implicit and follow declaration order, starting with B_EVENT_START at 0.
    /// Inserting a member anywhere renumbers every member after it, so any stored or transmitted
    /// int form would then name a different notification. Add new members only at the end.
    /// </summary>
    public enum NotificationTypes
    {
        B_EVENT_START,
        B_EVENT_NONE,

        /// <summary>
        /// Each prefix group (B8, B8UK, B9, B14, BS) lists its faults and events together, and the
        /// groups are contiguous.
        /// </summary>
        B8_FAULT_OPEN_WHITE_NO_HIT,
        B8_FAULT_OPEN_WHITE_HIT_BEFORE_BASE,
        B8_FAULT_OPEN_WHITE_HIT_BLACK_FIRST,
        B8_FAULT_OPEN_NO_4_BALLS,
        B8_FAULT_OPEN_WHITE_IN_HOLE,
        B8_FAULT_OPEN_BLACK_IN_HOLE,
        B8_FAULT_OPEN_WHITE_BLACK_IN_HOLE,
        B8_FAULT_CLOSE_WHITE_IN_HOLE,
        B8_FAULT_CLOSE_WHITE_HIT_BLACK_FIRST,
        B8_FAULT_CLOSE_WHITE_HIT_OPONENT,
        B8_FAULT_CLOSE_OPONENT_IN_HOLE,
        B8_FAULT_CLOSE_WHITE_NO_HIT,
        B8_FAULT_CLOSE_NO_BAND,
        B8_FAULT_CLOSE_NO_BAND_AFTER_HIT,
        B8_FAULT_BLACK_IN_HOLE,
        B8_EVENT_TABLE_CLOSE,
        B8_FAULT_INCORRECT_HOLE,
        B8_FAULT_BLACK_WHITE_IN_HOLE,
        B8_EVENT_WHITE_IN_HAND,
        B8_EVENT_GAME_END,
        B8_EVENT_MOVE_TIMEOUT_FREE_BALL,
        B8_EVENT_MOVE_TIMEOUT,
        B8_EVENT_GAME_TIMEOUT,
        
        /// <summary>
        /// These two B8 faults follow the timeout events rather than the other faults; any range
        /// covering B8 must run through here.
        /// </summary>
        B8_FAULT_BLACK_OPONENT_FIRST_HIT,
        B8_FAULT_BLACK_OPONENT_IN_HOLE,

        /// <summary>
        /// Parallel to B8 but not one-to-one: several B8 names have no B8UK twin, so offsets
        /// between the two groups differ.
        /// </summary>
        B8UK_FAULT_OPEN_WHITE_NO_HIT,
        B8UK_FAULT_OPEN_WHITE_HIT_BLACK_FIRST,
        B8UK_FAULT_OPEN_NO_2_BALLS,
        B8UK_FAULT_OPEN_WHITE_IN_HOLE,
        B8UK_FAULT_OPEN_BLACK_IN_HOLE,
        B8UK_FAULT_CLOSE_WHITE_IN_HOLE,
        B8UK_FAULT_CLOSE_WHITE_HIT_BLACK_FIRST,
        B8UK_FAULT_CLOSE_WHITE_HIT_OPONENT,
        B8UK_FAULT_CLOSE_OPONENT_IN_HOLE,
        B8UK_FAULT_CLOSE_WHITE_NO_HIT,
        B8UK_FAULT_BLACK_IN_HOLE,
        B8UK_EVENT_TABLE_CLOSE,
        B8UK_FAULT_INCORRECT_HOLE,
        B8UK_FAULT_BLACK_WHITE_IN_HOLE,
        B8UK_EVENT_GAME_END,
        B8UK_EVENT_MOVE_TIMEOUT_FREE_BALL,
        B8UK_EVENT_MOVE_TIMEOUT,
        B8UK_EVENT_GAME_TIMEOUT,
        B8UK_FAULT_BLACK_OPONENT_FIRST_HIT,
        B8UK_FAULT_BLACK_OPONENT_IN_HOLE,
       
        B9_FAULT_OPEN_WHITE_NO_HIT,
        B9_FAULT_OPEN_NO_4_BALLS,
        B9_FAULT_OPEN_WHITE_IN_HOLE,
        B9_FAULT_OPEN_WHITE_HIT_ONE,
        B9_FAULT_OPEN_NINE_IN_HOLE,
        B9_FAULT_CLOSE_WHITE_NINE_IN_HOLE,
        B9_FAULT_CLOSE_WHITE_IN_HOLE,
        B9_FAULT_CLOSE_WHITE_NO_HIT,
        B9_FAULT_CLOSE_NO_BAND_AFTER_HIT,
        B9_FAULT_CLOSE_HIGHER_HIT,
        B9_FAULT_CLOSE_HIGHER_HIT_9,
        B9_EVENT_PUSHOUT,
        B9_EVENT_AFTER_PUSHOUT,
        B9_EVENT_GAME_END,
        B9_EVENT_GAME_END_3_FAULT,
        B9_EVENT_MOVE_TIMEOUT_FREE_BALL,
        B9_EVENT_MOVE_TIMEOUT,
        B9_EVENT_GAME_TIMEOUT,

        B14_FAULT_OPEN_SELECTED_BALL_IN_BAD_HOLE,
        B14_FAULT_OPEN_FIRST_HIT_NO_BALL,
        B14_FAULT_OPEN_WHITE_NO_BAND,
        B14_FAULT_OPEN_2_COLOR_BANDS,
        B14_FAULT_CLOSE_WHITE_IN_HOLE,
        B14_FAULT_CLOSE_SELECTED_NO_HIT,
        B14_FAULT_CLOSE_NO_BAND,
        B14_EVENT_TABLE_CLOSE,
        B14_CLOSE_GAME_END,
        B14_EVENT_MOVE_TIMEOUT_FREE_BALL,
        B14_EVENT_MOVE_TIMEOUT,
        B14_EVENT_GAME_TIMEOUT,

        BS_FAULT_MISS,
        BS_FAULT_3_MISS,
        BS_FAULT_WHITE_IN_HOLE,
        BS_FAULT_WHITE_MISS,
        BS_FAULT_RB_COLOR_IN_HOLE,
        BS_FAULT_RB_WHITE_IN_HOLE,
        BS_FAULT_RB_WHITE_FIRST_HIT_COLOR,
        BS_FAULT_CB_SELECTED_OTHER_BALL_OUT,
        BS_FAULT_CB_OTHER_BALL_OUT,
        BS_FAULT_CB_SELECTED_BALL_NO_FIRST_HIT,
        BS_FAULT_CB_SELECTED_NO_POCKETED,
       
        BS_FAULT_FB_WM_WHITE_IN_HOLE,
        BS_FAULT_FB_WM_WHITE_MISS,
        BS_FAULT_FB_RB_COLOR_IN_HOLE,
        BS_FAULT_FB_RB_WHITE_IN_HOLE,
        BS_FAULT_FB_RB_WHITE_FIRST_HIT_COLOR,
        BS_FAULT_FB_CB_SELECTED_OTHER_BALL_OUT,
        BS_FAULT_FB_CB_OTHER_BALL_OUT,
        BS_FAULT_FB_CB_SELECTED_BALL_NO_FIRST_HIT,
        BS_FAULT_FB_CB_SELECTED_NO_POCKETED,
        BS_FAULT_FREE_SNOOKER,
       
        BS_CB_EVENT_GAME_PRE_END,
        BS_CB_EVENT_GAME_END,
        BS_CB_EVENT_GAME_END_FAULT,
        BS_CB_EVENT_GAME_POST_END,
        BS_FAULT_BALL_TOUCHED,
       
        BS_EVENT_MOVE_TIMEOUT_FREE_BALL,
        BS_EVENT_MOVE_TIMEOUT,
        BS_EVENT_GAME_TIMEOUT,
        /// <summary>
        /// Belongs to BS yet sits after the BS timeout events.
        /// </summary>
        BS_FAULT_CB_LOWER_BALL_NO_FIRST_HIT,

        /// <summary>
        /// Carries only the B_ prefix, like the first two members, outside any numbered group.
        /// </summary>
        B_EVENT_GAME_END_3_TIMEOUTS,

        B_CALL_POCKET

    }
}
