public enum TaskEvent
{
    UpdateTask = (int)PlayerMsg.RefreshDayTask,//(DayTask)
    /// <summary>
    /// Explicit 2450, a plain number, unlike UpdateTask from PlayerMsg.
    /// </summary>
    GostGetTask = 2450//no listener
}
