/// <summary>
/// Copies every array of a SerializableSet into the static dictionary of its sheet type. Rows are
/// keyed by ID, except AbilitySheet rows by Body and SlgLvSheet rows by Lv. The dictionaries hold
/// the same row objects as the set's arrays, not copies. It must run before the sheets' Get methods
/// can find anything, and only once: Dictionary.Add throws ArgumentException on a repeated key, so
/// a second call, or duplicate keys within one array, stops the load partway with earlier tables
/// filled and later ones empty. A null array throws NullReferenceException at its Length.
/// </summary>
public class Deserializer
{
    public static void Deserialize(SerializableSet set)
    {
        for (int i = 0, len = set.Abilitys.Length; i < len; ++i) AbilitySheet.GetDictionary().Add(set.Abilitys[i].Body, set.Abilitys[i]);
        for (int i = 0, len = set.Achievements.Length; i < len; ++i) AchievementSheet.GetDictionary().Add(set.Achievements[i].ID, set.Achievements[i]);
        for (int i = 0, len = set.Barries.Length; i < len; ++i) BarrieSheet.GetDictionary().Add(set.Barries[i].ID, set.Barries[i]);
        for (int i = 0, len = set.ExpBalls.Length; i < len; ++i) ExpBallSheet.GetDictionary().Add(set.ExpBalls[i].ID, set.ExpBalls[i]);
        for (int i = 0, len = set.FirstPlayers.Length; i < len; ++i) FirstPlayerSheet.GetDictionary().Add(set.FirstPlayers[i].ID, set.FirstPlayers[i]);
        for (int i = 0, len = set.GoodsItems.Length; i < len; ++i) GoodsItemSheet.GetDictionary().Add(set.GoodsItems[i].ID, set.GoodsItems[i]);
        for (int i = 0, len = set.Grounds.Length; i < len; ++i) GroundSheet.GetDictionary().Add(set.Grounds[i].ID, set.Grounds[i]);
        for (int i = 0, len = set.Intensifytypes.Length; i < len; ++i) IntensifytypeSheet.GetDictionary().Add(set.Intensifytypes[i].ID, set.Intensifytypes[i]);
        for (int i = 0, len = set.Maps.Length; i < len; ++i) MapSheet.GetDictionary().Add(set.Maps[i].ID, set.Maps[i]);
        for (int i = 0, len = set.Mapbarriers.Length; i < len; ++i) MapbarrierSheet.GetDictionary().Add(set.Mapbarriers[i].ID, set.Mapbarriers[i]);
        for (int i = 0, len = set.MissionRates.Length; i < len; ++i) MissionRateSheet.GetDictionary().Add(set.MissionRates[i].ID, set.MissionRates[i]);
        for (int i = 0, len = set.Monsters.Length; i < len; ++i) MonsterSheet.GetDictionary().Add(set.Monsters[i].ID, set.Monsters[i]);
        for (int i = 0, len = set.MonsterSkills.Length; i < len; ++i) MonsterSkillSheet.GetDictionary().Add(set.MonsterSkills[i].ID, set.MonsterSkills[i]);
        for (int i = 0, len = set.NewPlayers.Length; i < len; ++i) NewPlayerSheet.GetDictionary().Add(set.NewPlayers[i].ID, set.NewPlayers[i]);
        for (int i = 0, len = set.PveMaps.Length; i < len; ++i) PveMapSheet.GetDictionary().Add(set.PveMaps[i].ID, set.PveMaps[i]);
        for (int i = 0, len = set.PvproomAs.Length; i < len; ++i) PvproomASheet.GetDictionary().Add(set.PvproomAs[i].ID, set.PvproomAs[i]);
        for (int i = 0, len = set.PvproomBs.Length; i < len; ++i) PvproomBSheet.GetDictionary().Add(set.PvproomBs[i].ID, set.PvproomBs[i]);
        for (int i = 0, len = set.PvpRoomcs.Length; i < len; ++i) PvpRoomcSheet.GetDictionary().Add(set.PvpRoomcs[i].ID, set.PvpRoomcs[i]);
        for (int i = 0, len = set.RMBshops.Length; i < len; ++i) RMBshopSheet.GetDictionary().Add(set.RMBshops[i].ID, set.RMBshops[i]);
        for (int i = 0, len = set.Shops.Length; i < len; ++i) ShopSheet.GetDictionary().Add(set.Shops[i].ID, set.Shops[i]);
        for (int i = 0, len = set.SkillGems.Length; i < len; ++i) SkillGemSheet.GetDictionary().Add(set.SkillGems[i].ID, set.SkillGems[i]);
        for (int i = 0, len = set.Skilltypes.Length; i < len; ++i) SkilltypeSheet.GetDictionary().Add(set.Skilltypes[i].ID, set.Skilltypes[i]);
        for (int i = 0, len = set.SlgBuffs.Length; i < len; ++i) SlgBuffSheet.GetDictionary().Add(set.SlgBuffs[i].ID, set.SlgBuffs[i]);
        for (int i = 0, len = set.SlgLvs.Length; i < len; ++i) SlgLvSheet.GetDictionary().Add(set.SlgLvs[i].Lv, set.SlgLvs[i]);
        for (int i = 0, len = set.SlgSkills.Length; i < len; ++i) SlgSkillSheet.GetDictionary().Add(set.SlgSkills[i].ID, set.SlgSkills[i]);
        for (int i = 0, len = set.WarFogMixMaps.Length; i < len; ++i) WarFogMixMapSheet.GetDictionary().Add(set.WarFogMixMaps[i].ID, set.WarFogMixMaps[i]);
        for (int i = 0, len = set._50V50_Ress.Length; i < len; ++i) _50V50_ResSheet.GetDictionary().Add(set._50V50_Ress[i].ID, set._50V50_Ress[i]);
    }
}
