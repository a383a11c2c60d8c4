/*
 * Keeps level rows keyed by Lv, which is the key Deserializer.Deserialize uses. Get returns null
 * for a level with no row, for example one past the highest loaded Lv.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SlgLvSheet
{
    static Dictionary<int, SlgLvSheet> dictionary = new Dictionary<int, SlgLvSheet>();
    public static SlgLvSheet Get(int Lv)
    {
        if (!dictionary.ContainsKey(Lv))
        {
            return null;
        }
        return dictionary[Lv];
    }
    public static Dictionary<int, SlgLvSheet> GetDictionary()
    {
        return dictionary;
    }
    public int Lv;
    public int LvUpExp;
    public int LvUpExp2;
    public int Gold;
    public int DeadExp;
}
