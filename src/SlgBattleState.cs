public enum SlgBattleState
{
    RoleMoveRule,//设置角色可移动范围
    ReadTheArticle, //阅读攻略
    Attack, //技能攻击
    RoleMove, //移动功能
    RoleMoveGrid, //角色移动
    RoleMoveEnd, //角色移动结束
    RoleMoveReady,//角色移动之前
    RoleMoveOffset,//移动偏移
    SkillCasterMove,//技能释放者位移
    SkillCasterReady,//是否是蓄力状态
    SkillPlaying,//技能播放动作
    SkillRange,//技能范围检测
    SkillWarningRange,//技能警戒范围
    SkillChioseRange,//技能选择范围
    SkillAttackMove,//攻击位移 
    SkillBarrier,//技能阻断
    SkillDamage, //角色伤害计算
    SkillBuff, //角色伤害计算
    SkillBuffStealth,//伤害增益
    SkillBuffNoatk,//防御小于攻击增伤
    RoleAddExp,//角色加经验
    RoleLevelUp,//角色升级
    RoleChangeEquip,//角色换装
    RoleHpMpText,//角色加减血文本
    RoleDied,//角色单位死亡
    RoleAlive,
    RoleReadTheArticleOver,//角色阅读攻略结束
    CrystalHpText,//水晶加减血
    UpdateCrystalInfo,
    RoleTextAddRes,//角色加资源
    TerrainResources, //地形资源
    /// <summary>
    /// Becomes 31, the number of states before it.
    /// </summary>
    MaxValue //全部消息ID
}
