/*
 * Keeps mission rows keyed by integer ID in a static dictionary that Deserializer.Deserialize
 * fills, and Get returns the row or null. Reward1 and Reward2 are single ints, while Reward3 is an
 * array.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MissionRateSheet
{
    static Dictionary<int, MissionRateSheet> dictionary = new Dictionary<int, MissionRateSheet>();
    public static MissionRateSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, MissionRateSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public int Type;
    public int Value;
    public int Rate;
    public int Reward1;
    public int Reward2;
    public int[] Reward3;
    public string Info;
}
