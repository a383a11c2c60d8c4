public enum FriendEvent
{
    /// <summary>
    /// Fixed literal, so senders and listeners must both agree on 2253.
    /// </summary>
    GetChatMsg = 2253//(nickname, text, uid): BattleChat, survival panel
}
