/// <summary>
/// 协议ID 嗷
/// </summary>
public enum NetWorkProtoMsgID
{
    /// <summary>
    /// Protocol ids that are written into each packet by CloseSendBag.BuildDataPackage. They are
    /// set explicitly, so the order of declaration does not matter.
    /// </summary>
    Login = 100,//登录
    Register = 101,//注册
    GoodsLevelUp = 102,
    GoodsResolve = 103,
    OpenBox = 104,
    HeartBeat = 105,//心跳
    EquipAndUnsnatch = 106,//卸载或穿戴武器
    EquipChange = 107,//一键换装
    NormalShop = 108,
    RMBShop = 109,
    Sold = 110,
    EquipIntensify = 111,
    GoodsUse = 112,//道具使用

    FirstBodyChoose = 120,//第一次选择角色体型

    GetAchieveAward = 131,//领取成就奖励

    GetDayTaskAward = 141,//领取每日任务状态

    DayTaskReset = 142,//日常任务重置
    DayTaskTrigger = 143,

    RankShow = 150,
    GetBody = 160,
    UnLockBody = 161,
    ChangeBody = 162,
    CreatRoom= 200,//创建房间
    GetRoomList = 201,//获取房间信息
    JoinRoom = 202,//加入房间
    InRoomPrepare = 203,//房间准备
    GoBackRoom = 204,
    KickPlayer = 205,
    ChangeGroup = 206,
    ChatBattle = 207,
    HostGameStart = 208,//房主开始游戏
    RoomMsgChange = 209,//房间信息改变
    InPrepareChatSend = 210,

    PrepareAll = 211,//全部准备就绪
    BattleStart = 212,//战斗开始
    RoomCancel = 213,//战斗取消
    RoomKickPlayer = 214,//服务器踢人摧毁房间
    
    MoveStart = 220,//开始移动
    RequestRest = 222,//请求停止
    MoveArrive = 224,//移动到目标点
    SkillRelease = 226,//开始释放技能
    SkillSavePowerOk = 228,//技能蓄力完成
    LoadingOK = 238,//加载完成
    MoveDelayOver = 241,//移动延迟结束
    BattleGetSkill = 246,//战斗获取技能

    AskSynchroMsg = 249,//请求正确的坐标

    JoinSurvival = 251,// 加入战斗请求匹配
    SurvivalPrepare = 252,// 战斗匹配准备确认
    SurvivalChangeGroup = 253,//战斗摸底请求更换组别
    GetSurvivalEqu = 258,//获取生存装备
    GetIntensify = 260,//获取强化
    MoveCDOk = 262,//移动CD完成

    GetRoomB = 270,
    JoinRommB = 271,
    PlayerExitBattleRoomB = 275,
    UseItemRelive = 279,
    GetBattleRank = 282,
    ResourcesLingQu = 283,

    SurvivalEquWeapon = 289,//修改武器
    SurvivalWin = 290,//胜利

    FaceExpression = 295,//发表情

    SkillUnlock = 300,//技能解锁按钮   
    SkillLevelUp = 301,
    SkillIntensifty = 302,
    SkillChangeIntensifty = 303,
    SkillReset = 304,

    /// <summary>
    /// The test currency grant uses id 0, below every other protocol id.
    /// </summary>
    AddMoney = 0,
}
