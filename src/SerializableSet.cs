/*
 * Serves as a Unity ScriptableObject asset that carries every table as one array per sheet type,
 * 27 in all. Deserializer.Deserialize walks each array into that type's static dictionary. Unity
 * serializes these public fields by name, so renaming one detaches it from existing asset data.
 * Adding a sheet type needs both a new array here and a new loop in Deserialize.
 */
using System;
using UnityEngine;

[Serializable]
public class SerializableSet : ScriptableObject
{
    public AbilitySheet[] Abilitys;
    public AchievementSheet[] Achievements;
    public BarrieSheet[] Barries;
    public ExpBallSheet[] ExpBalls;
    public FirstPlayerSheet[] FirstPlayers;
    public GoodsItemSheet[] GoodsItems;
    public GroundSheet[] Grounds;
    public IntensifytypeSheet[] Intensifytypes;
    public MapSheet[] Maps;
    public MapbarrierSheet[] Mapbarriers;
    public MissionRateSheet[] MissionRates;
    public MonsterSheet[] Monsters;
    public MonsterSkillSheet[] MonsterSkills;
    public NewPlayerSheet[] NewPlayers;
    public PveMapSheet[] PveMaps;
    public PvproomASheet[] PvproomAs;
    public PvproomBSheet[] PvproomBs;
    public PvpRoomcSheet[] PvpRoomcs;
    public RMBshopSheet[] RMBshops;
    public ShopSheet[] Shops;
    public SkillGemSheet[] SkillGems;
    public SkilltypeSheet[] Skilltypes;
    public SlgBuffSheet[] SlgBuffs;
    public SlgLvSheet[] SlgLvs;
    public SlgSkillSheet[] SlgSkills;
    public WarFogMixMapSheet[] WarFogMixMaps;
    public _50V50_ResSheet[] _50V50_Ress;
}
