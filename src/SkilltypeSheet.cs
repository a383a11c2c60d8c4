/*
 * Keeps skill type rows keyed by integer ID, each with a FirstID, a Name and two cost values, Cost
 * and CostRMB. Deserializer.Deserialize fills the static dictionary, and Get returns null when an
 * ID is missing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SkilltypeSheet
{
    static Dictionary<int, SkilltypeSheet> dictionary = new Dictionary<int, SkilltypeSheet>();
    public static SkilltypeSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, SkilltypeSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public int FirstID;
    public string Name;
    public int Cost;
    public int CostRMB;
}
