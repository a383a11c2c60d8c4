public enum EMsgBaseObject
{
    InBattleChooseGood = (int)InterimMsg.ChooseEquipId,//(pid, icon)
    InBattleArrayOption = (int)InterimMsg.EquipOK,//(pid, ArrayEnum1)
    ChooseSkill = 2638//no listener
}
