/*
 * Stores achievement rows in a static dictionary keyed by string ID, filled by
 * Deserializer.Deserialize. Get returns the row, or null when that ID was never loaded, and a null
 * ID throws ArgumentNullException from ContainsKey.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AchievementSheet
{
    static Dictionary<string, AchievementSheet> dictionary = new Dictionary<string, AchievementSheet>();
    public static AchievementSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, AchievementSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public string Name;
    public int AchType;
    public int Type;
    public int Condition;
    public int Repet;
    public int AchPoint;
    public int Reward;
    public string Reward2;
    public string Info;
}
