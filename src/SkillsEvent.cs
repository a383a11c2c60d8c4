/// <summary>
/// Skill replies sent by TcpReciveEvent; values are the skill panel's MsgDefine ids.
/// </summary>
public enum SkillsEvent
{
    SkillUpSucc = 2451,//(List<int>): no listener
    ChatNoExit = 2452,//no listener
    LearnSkillSucceed = MsgDefine.SKillUnlocked,
    FreshBattleSkillLevel = MsgDefine.SKillLevelUp,
    ReplaceSkill = MsgDefine.SKillLevelUpSuccess,
    ReturnSucceed = MsgDefine.SKillReset
}
