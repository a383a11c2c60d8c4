public enum ChatEvent
{
    /// <summary>
    /// Fixed literal, so senders and listeners must both keep using 2075.
    /// </summary>
    GetGift = 2075//(Server290): survival win panel
}
