/*
 * Keeps barrier rows in a static dictionary keyed by integer ID, which Deserializer.Deserialize
 * fills. Get returns null for an unknown ID, and also before any load has run.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BarrieSheet
{
    static Dictionary<int, BarrieSheet> dictionary = new Dictionary<int, BarrieSheet>();
    public static BarrieSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, BarrieSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string Info;
    public string BarrierEF;
    public int HP;
    public int PhyDef;
    public int MagDef;
}
