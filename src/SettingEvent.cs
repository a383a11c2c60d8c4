public enum SettingEvent
{
    /// <summary>
    /// The cast is needed because PlayerMsg is an enum, not the int this member holds.
    /// </summary>
    UpdateAchievement = (int)PlayerMsg.SetAchievement,//(List<Cj>, int)
    UpdateTask = 2232//day task panel redraw
}
