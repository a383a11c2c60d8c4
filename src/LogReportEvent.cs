public enum LogReportEvent
{
    /// <summary>
    /// Sits next to SettingEvent.UpdateTask's 2232, and both redraw the day task panel.
    /// </summary>
    RewardTask = 2233,//day task panel redraw
    StartBattle = 2446//no listener
}
