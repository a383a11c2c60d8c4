/// <summary>
/// 消息ID
/// 服务器下发消息是500-+消息id
/// </summary>
public enum NetWorkEventMsg_SC
{
    /// <summary>
    /// Server-to-client ids start 500 above the NetManager base of 12000.
    /// </summary>
    NetWork_ReciveMsg = 12500,
    /// <summary>
    /// Pairs with a protocol id by offset: 12500 plus NetWorkProtoMsgID.Login (100) gives 12600.
    /// </summary>
    Login_SC = 12600,
    Register_SC = 12601,
    HeartBeat_SC = 12605,//心跳
    EquipAndUnsnatch_SC = 12606,
    EquipChange_SC = 12607,//一键换装
    NormalShop_SC = 12608,
    RMBShop_SC = 12609,
    Sold_SC = 12610,
    EquipIntensify_SC = 12611,
    GoodsUse_SC = 12612,//道具使用
    FirstBodyChoose_SC = 12620,
    RoleLevelExpSkillDots_SC = 12621,//玩家升级及经验技能点同步
    AchieveGet_SC = 12630,//成就获得
    GetAchieveAward_SC = 12631,//领取成就奖励
    DayTaskChange_SC = 12640,//每日任务进度更新
    GetDayTaskAward_SC = 12641,//领取每日任务奖励
    DayTaskReset_SC = 12642,
    RankShow_SC = 12650,
    GetBody_SC = 12660,
    UnlockBody_SC = 12661,
    ChangeBody_SC = 12662,
    CreatRoom_SC = 12700,
    GetRoomList_SC = 12701,//获取房间信息
    JoinRoom_SC = 12702,//加入房间
    InRoomPrepare_SC = 12703,//房间准备
    GoBackRoom_SC = 12704,
    KickPlayer_SC = 12705,
    ChangeGroup_SC = 12706,
    GetChatState_SC = 12707,
    HostGameStart_SC = 12708,
    RoomMsgChange_SC = 12709,

    GetChatBattleMsg_SC = 12710,//聊天

    PrepareAll_SC = 12711,//所有筹备完成
    BattleStart_SC = 12712,
    RoomCancel_SC = 12713,
    RoomKickPlayer_SC = 12714,

    /// <summary>
    /// Explicit value 12720; the next three members take 12721 to 12723 implicitly.
    /// </summary>
    MoveStart_SC = 12720,
    MoveOK_SC,
    RequestRest_SC , 
    RequestRestOK_SC,
    /// <summary>
    /// This explicit value skips 12724, so SkillRelease_SC below becomes 12726 and BufferOver_SC
    /// becomes 12737.
    /// </summary>
    MoveOffsets_SC = 12725,//角色移动坐标
    SkillRelease_SC,
    SkillSavePowerStart_SC,
    SkillSavePowerOk_SC,
    ForceMove_SC,
    SkillDamage_SC,
    SkillInterrupt_SC,//技能打断
    SkillSavePowerEnd_SC,
    SkillExpend_SC,
    BarriersMake_SC,
    BarriersHit_SC,
    Buff_SC,
    BufferOver_SC,
    /// <summary>
    /// Explicit 12739 leaves 12738 unassigned; LoadingAllOK_SC is set to 12740 explicitly.
    /// </summary>
    LoadingOK_SC = 12739,
    LoadingAllOK_SC = 12740,
    /// <summary>
    /// Explicit 12742; MoveInterrupt_SC through BattleLevelUp_SC then run from 12743 to 12745.
    /// </summary>
    MoveDelayOver_SC = 12742,// 移动延迟完成
    MoveInterrupt_SC,//移动阻断
    BattleGetExp_SC,
    BattleLevelUp_SC,
    /// <summary>
    /// Explicit 12747 leaves 12746 free, and BattleGetSkill_SC takes it explicitly further down.
    /// </summary>
    BattleOver3v3_SC = 12747,
    BattleLoadFail_SC,
    BattleChangeMoney_SC = 12750,
    JoinSurvival_SC = 12751,
    SurvivalPrepare_SC = 12752,
    SurvivalChangeGroup_SC = 12753,
    /// <summary>
    /// Implicit from here on: SurvivalGotoBattle_SC is 12754 and SurvivalSetMap_SC is 12759.
    /// </summary>
    SurvivalGotoBattle_SC,
    SurvivalAddMonster_SC,
    SurvivalAddEqu_SC,
    SurvivalAddBuff_SC,
    SurvivalGetEquBuff_SC,
    SurvivalSetMap_SC,
    /// <summary>
    /// This value must stay explicit: at this position the member would otherwise follow 12759 and
    /// take 12760, the same value as GetIntensify_SC.
    /// </summary>
    BattleGetSkill_SC=12746,
    GetIntensify_SC= 12760,
    RoleAlive_SC= 12761,//角色单位重生
    MoveCDOk_SC= 12763,
    GetRoomB_SC=12770,//房间查询
    JoinRommB_SC=12771,//加入房间
    /// <summary>
    /// Counts on from JoinRommB_SC to 12772, and the two crystal ids become 12773 and 12774.
    /// </summary>
    UpdateRoomBInfo_SC,//坦克战刷新房间信息
	CrystalSubHp_SC,//水晶减血
	CrystalProductionRes_SC,//水晶生产
    /// <summary>
    /// Explicit 12776 leaves 12775 unused; the members through MonsterJoin_SC follow as 12777 to
    /// 12785.
    /// </summary>
    PlayerExitBattleRoomB_SC = 12776,//结束对局
    PlayerRelive_SC,//战斗中复活
    PlayerReliveCountZero_SC,//战斗中复活次数为0
    UseItemRelive_SC,//使用道具复活
    PlayJoinBattle_SC,//玩家加入战斗
    BattlePersonalData_SC,//个人数据
    BattleGetRank_SC,//对局中获得的排行
    ResourcesLingQu_SC,//资源领取
    ResourcesHideOn_SC,//资源隐藏
    MonsterJoin_SC,//怪物加入
    /// <summary>
    /// Explicit 12789; SurvivalWin_SC through FaceExpression_SC follow as 12790 to 12795.
    /// </summary>
    SurvivalUserWeapon_SC = 12789,//修改武器
    SurvivalWin_SC,//获胜
    SurvivalGetGoods_SC,//获得物品  娜塔莎道具
    SurvivalSetExpBuff_SC,//设置经验buff
    SurvivalViewChange_SC,//视野变化
    SurvivalSetDiamo_SC,//设置金砖
    FaceExpression_SC,//发表情

    SkillUnlock_SC = 12800,//技能解锁按钮   
    SkillLevelUp_SC = 12801,
    SkillIntensifty_SC = 12802,
    SkillChangeIntensifty_SC = 12803,
    SkillReset_SC = 12804,
    /// <summary>
    /// Counts on from SkillReset_SC, so it is 12805, one past the last server id.
    /// </summary>
    MaxValue //全部消息ID
}

/// <summary>
/// 客户端发送的协议
/// 客户端发送的消息100-12500
/// </summary>
public enum NetWorkEventMsg_CS
{
    /// <summary>
    /// Client ids begin at 12001 and every later member counts up by one with no explicit values,
    /// so inserting a member shifts all the ids after it; Login_CS is 12002 and MoveStart_CS is
    /// 12014.
    /// </summary>
    NetWork_SendMsg = 12001,
    Login_CS,//登录
    Register_CS,
    CreatRoom_CS,//创建房间
    GetRoomList_CS,//获取房间信息
    JoinRoom_CS,//加入房间
    InRoomPrepare_CS,//房间准备
    GoBackRoom_CS,
    KickPlayer_CS,
    ChatBattle_CS,
    ChangeGroup_CS,
    InRoomChat_CS,//房间聊天
    HostGameStart_CS,

    MoveStart_CS,//移动
    RequestRest_CS,
    MoveArrive_CS,
    SkillRelease_CS,//释放技能
    SkillSavePowerOk_CS,//蓄力释放保存Ok
    LoadingOK_CS,//加载完成
    MoveDelayOver_CS,//移动延迟完成
    AskSynchroMsg_CS,

    JoinSurvival_CS,//加入战斗请求匹配
    SurvivalPrepare_CS,// 战斗匹配准备确认
    SurvivalChangeGroup_CS,//战斗摸底请求更换组别
    GotoSurvivalBattle_CS,//战斗匹配进入
    GetSurvivalEqu_CS,//获取生存装备
    SurvivalEquWeapon_CS,//修改武器
    SurvivalWin_CS,//胜利

    BattleGetSkill_CS,//角色升级技能点
    GetIntensify_CS,//经验技能点
    HeartBeat_CS,//心跳
    MoveCDOk_CS,
    EquipAndUnsnatch_CS,//卸载或装备武器
    EquipChange_CS,//一键换装
    NormalShop_CS,
    RMBShop_CS,
    Sold_CS,
    EquipIntensify_CS,
    GoodsUse_CS,//道具使用

    SkillUnlock_CS,//技能解锁按钮   
    SkillLevelUp_CS,
    SkillIntensifty_CS,
    SkillChangeIntensifty_CS,
    SkillReset_CS,

    FirstBodyChoose_CS,//第一次打开选择角色体
    GetAchieveAward_CS,//领取成就奖励

    GetDayTaskAward_CS,
    DayTaskReset_CS,
    DayTaskTrigger_CS,

    RankShow_CS,

    GetRoomB_CS,
    JoinRommB_CS,
    PlayerExitBattleRoomB_CS,
    UseItemRelive_CS,
    GetBattleRank_CS,
    ResourcesLingQu_CS,

    GetBody_CS,
    UnLockBody_CS,
    ChangeBody_CS,
    FaceExpression_CS,

    AddMoney_CS,
    /// <summary>
    /// Comes out at 12062, one past AddMoney_CS.
    /// </summary>
    MaxValue,//全部消息ID
}
