/*
 * Keeps room rows keyed by integer ID in a static dictionary filled by Deserializer.Deserialize,
 * and Get returns null for a missing ID. MapID here is a string, unlike the int MapID in
 * PveMapSheet.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PvproomASheet
{
    static Dictionary<int, PvproomASheet> dictionary = new Dictionary<int, PvproomASheet>();
    public static PvproomASheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, PvproomASheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string Info;
    public string MapID;
    public int JoinLv;
    public int TeamNum;
    public int StartNum;
    public string VictoryType;
    public string[] VReward;
    public int Life;
    public int ItemLife;
    public int Time;
}
