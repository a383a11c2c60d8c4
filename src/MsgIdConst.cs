/// <summary>
/// Role HUD, big map and guide ids (consts: RoleInfoView and RoleMoveRuleView use them bare as case
/// labels). Requests take the TcpSendMsgEvent case their payload fits.
/// </summary>
public class MsgIdConst
{
    /// <summary>
    /// The block 2550-2571 is consecutive. MsgMacro aliases many of these ids, so renumbering here
    /// changes those too.
    /// </summary>
    public const ushort updateHp = 2550;//(id, hp, max) = MsgMacro.UNIT_HP_V
    public const ushort updateMp = 2551;
    public const ushort updateBuff = 2552;//no sender
    public const ushort refreshadAtt = 2553;//(id, value) = MsgMacro.UNIT_*_V
    public const ushort refreshadDef = 2554;
    public const ushort refreshhpRec = 2555;
    public const ushort refreshapAtt = 2556;
    public const ushort refreshapDef = 2557;
    public const ushort refreshmpRec = 2558;
    public const ushort refreshCri = 2559;
    public const ushort refreshConRes = 2560;
    public const ushort refreshMove = 2561;
    public const ushort refreshCriValue = 2562;
    public const ushort refreshGuideStartProperty = 2563;//no sender
    public const ushort refreshMyInfo = 2564;//(id, level)
    public const ushort refreshViewValue = 2565;//(id, view range)
    public const ushort refreshActValue = 2566;//no sender
    public const ushort refreshIsShow = 2567;//no sender
    public const ushort ShowAndincrease = 2568;//no listener
    public const ushort warUseSkill = 2569;//no sender
    public const ushort resetWar = 2570;//no sender
    public const ushort playSkillAnimatio = 2571;//no sender
    public const ushort RuleAutoMove = (ushort)NetWorkEventMsg_CS.RequestRest_CS;//12015 (rid, 1|2)
    /// <summary>
    /// BagEvent.InitClothes and ModuleBaseCMD.ReconnectionOneTotwo read SHOWCHOOSEIMAE and
    /// SHOWGOBACK, so their values follow these.
    /// </summary>
    public const ushort SHOWCHOOSEIMAE = 2572;//= BagEvent.InitClothes
    public const ushort ADDPVEUIBASE = 2573;//(UIBase) = UIMsgID.eUIRoleBasePanelShowUISkillPanel
    public const ushort SHOWGOBACK = 2574;//= ModuleBaseCMD.ReconnectionOneTotwo
    public const ushort HUADONG = 2575;//no listener
    /// <summary>
    /// Shares Music_UISD with MsgDefine.PlayButtonAudio and the other UI sound ids.
    /// </summary>
    public const ushort ADDSOUNDMATCH = (ushort)MusicEventMsg.Music_UISD;//(sound, seconds)
    /// <summary>
    /// MsgMacro.PVE_CHAPTER_RESULT repeats 2422 as its own literal, so change both together.
    /// </summary>
    public const ushort REFRESHCHAPTERTHUMB = 2422;//(chapter) = MsgMacro.PVE_CHAPTER_RESULT
    public const ushort UPLEVEL = (ushort)NetWorkEventMsg_CS.AddMoney_CS;//12061 (type, num)
    public const ushort CHANGENAME = (ushort)NetWorkEventMsg_CS.FirstBodyChoose_CS;//12045 (body, nickname)
    public const ushort HIDENYINDAO = (ushort)MsgQueueId.CommandShowFristLogic;//(step 1)
}
