public enum EMsgBaseObject
{
    InBattleChooseGood = (int)InterimMsg.ChooseEquipId,//(pid, icon)
    InBattleArrayOption = (int)InterimMsg.EquipOK,//(pid, EquipOption)
    /// <summary>
    /// A plain number, unlike the two members derived from InterimMsg.
    /// </summary>
    ChooseSkill = 2638//no listener
}
