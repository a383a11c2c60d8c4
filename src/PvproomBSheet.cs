/*
 * Keeps room rows keyed by integer ID, loaded into a static dictionary by
 * Deserializer.Deserialize, and Get returns null when the ID is absent. Compared with
 * PvproomASheet, it adds the cost fields, TeamNumGap and the Award group, and drops StartNum,
 * VReward and Time.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PvproomBSheet
{
    static Dictionary<int, PvproomBSheet> dictionary = new Dictionary<int, PvproomBSheet>();
    public static PvproomBSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, PvproomBSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string Info;
    public string MapID;
    public int JoinLv;
    public string CostType;
    public int CostValue;
    public int TeamNum;
    public int TeamNumGap;
    public string VictoryType;
    public int Life;
    public int ItemLife;
    public int AwardTime;
    public string AwardType;
    public string AwardItem;
    public int AwardValue;
}
