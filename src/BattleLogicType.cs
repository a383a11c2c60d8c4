public enum BattleLogicType
{
    Reset = 0,
    Defence, //防御
    SkillAttack,//技能攻击
    Move, //移动
    SkillDamange, //伤害
    ReadTheArtlicePause,//阅读攻略暂停
    ReadTheArtliceGoOn,//阅读攻略继续
    AddMoney,
    AddEquip,
    CloseTheArtlice,
    QuickEquip,//一键换装
    InitAddEquip,//一键换装初始添加
    SellEquip,//卖出装备
    EnterBattle,//进入战斗
    ExitBattle,//退出战斗
    OpenTheArtlice//打开攻略
}
