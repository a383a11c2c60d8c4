/// <summary>
/// Bag events sent by TcpReciveEvent; values are the listeners' ids for the same payload.
/// </summary>
public enum BagEvent
{
    PutLoad = 2243,//(id, 0): GoodButtonScript marks the item equipped
    PutDown = (int)NotifyEvents.UIPlayerChangeEquPanel,//(List<int> displaced ids)
    BattleCash = (int)PlayerMsg.RefreshCash,//(int)
    AddItem = (int)PlayerMsg.AddGoods,//(Item)
    UpdateCoin = (int)PlayerMsg.RefreshDiamo,//(int)
    PutEquip = (int)CSsysEvent.PlayerEquip,//(List<Equip>) the battle bag after a sale
    QhLevelUp = (int)PlayerMsg.SetEquipIntensify,//(id, string level)
    DestoryItem = (int)PlayerMsg.RemoveGoods,//(id)
    InitClothes = MsgIdConst.SHOWCHOOSEIMAE,//role created: UIBigMap starts the first play
    UpSkillList = (int)PlayerMsg.RefreshSkill,//(List<int>)
    /// <summary>
    /// Same value as UpdateCoin. A switch on BagEvent cannot list both as cases, and either name
    /// reaches the same listeners.
    /// </summary>
    BattleCoin = (int)PlayerMsg.RefreshDiamo,//(int)
    UpdateWood = (int)PlayerMsg.RefreshWood,
    UpdateStone = (int)PlayerMsg.RefreshStone,
    UpdateMetal = (int)PlayerMsg.RefreshMaterial,
    /// <summary>
    /// Same value as PutEquip, so the two names are interchangeable wherever they are sent.
    /// </summary>
    PlayerEquip = (int)CSsysEvent.PlayerEquip,//(List<Equip>)
    BattleReward = 2441,//no listener
    ChangeSettle = 2442,//no listener
    AddLearnSkill = (int)PlayerMsg.AddUnlockedSkill,//(id)
    SkillLevalUp = (int)PlayerMsg.SkillLevelUpOrIntensify,//(Skill)
    SkillPoints = (int)PlayerMsg.RefreshSkillDots,//(int)
    SkillNeed = (int)PlayerMsg.RemoveGood,//(id, new count)
    ReturnLevalUp = (int)PlayerMsg.SkillReset//(List<Skill>)
}
