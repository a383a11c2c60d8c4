/// <summary>
/// Its only member takes SlgBattleEvent.EXIT_BATTLE's value, so both names stand for one id.
/// </summary>
public enum NetWorkEvent
{
    ExitRole = SlgBattleEvent.EXIT_BATTLE//(uid)
}
