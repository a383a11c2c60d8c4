/// <summary>
/// Ids are set by hand, not by declaration order: event_TestSkill1 is 4 and event_FlyTime is 2.
/// </summary>
public enum EventTypeMsg
{
    event_TestSkill = 0,
    event_TestBuff = 1,
    event_TestSkill1 = 4,
    event_FlyTime = 2,
    event_CameraMove = 3,
    event_PlayMoveStart = 5,
    event_PlayMoveEnd = 6,
    event_Boom = 7,
    event_PauseMove = 8,
    event_GoOnMove = 9,
    event_SkillFillAmount = 10
}
