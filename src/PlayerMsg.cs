public enum PlayerMsg 
{
    /// <summary>
    /// Starts at 16000. The last entry, SetAchievement, is 16026.
    /// </summary>
    InitUserMsg =  (int)ManagerId.PlayerManager,
    RefreshCash,
    RefreshDiamo,
    RefreshDayTask,
    RefreshWood,//木材数刷新
    RefreshStone,//石材数刷新
    RefreshMaterial,//材料数刷新
    InitGoods,//初始化物品-装备-皮肤-
    InitEquipId,
    AddGoods,
    ChangeGoods,//修改物品
    RefreshWeaponList,//刷新武器列表
    InitRoleInfoList,//首次进来初始化角色信息
    RemoveGoods,//移除一件物品
    InitSkill,//首次进来初始化技能
    RefreshSkill,//刷新技能
    SetEquipPos,
    SetEquipId,
    SetEquipIntensify,
    AddUnlockedSkill,
    SkillLevelUpOrIntensify,
    RefreshSkillDots,//技能点数刷新
    RemoveGood,
    SkillReset,
    AddBodyType,
    InitAchievement,//初始经验成就
    SetAchievement,//获得成就
}
