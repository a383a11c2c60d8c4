/// <summary>
/// Skill tree requests: the TcpSendMsgEvent cases 12040-12044 (packets 300-304).
/// </summary>
public enum CmdID
{
    /// <summary>
    /// Each request id comes from NetWorkEventMsg_CS, so renumbering there moves these members too.
    /// </summary>
    C2SSkillUnlock = (int)NetWorkEventMsg_CS.SkillUnlock_CS,//(id, type)
    C2SSkillLevel = (int)NetWorkEventMsg_CS.SkillLevelUp_CS,//(id)
    C2SSkillStrengthe = (int)NetWorkEventMsg_CS.SkillIntensifty_CS,//(id, pos): buy an intensify
    C2SSkillStrengtheOriginal = (int)NetWorkEventMsg_CS.SkillChangeIntensifty_CS,//(id, pos): switch to one
    C2SResetSkillPoint = (int)NetWorkEventMsg_CS.SkillReset_CS
}
