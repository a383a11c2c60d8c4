/*
 * Keeps monster rows keyed by integer ID, filled into a static dictionary by
 * Deserializer.Deserialize, and Get returns null for an unknown ID. As in AbilitySheet, each stat
 * is an int array, while Lv, Exp and Gold are single values.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MonsterSheet
{
    static Dictionary<int, MonsterSheet> dictionary = new Dictionary<int, MonsterSheet>();
    public static MonsterSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, MonsterSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string Name;
    public int Lv;
    public string MonEF;
    public int Size;
    public int[] Act;
    public int[] Move;
    public int[] PhyAtk;
    public int[] MagAtk;
    public int[] Cri;
    public int[] CriValue;
    public int[] PhyDef;
    public int[] MagDef;
    public int[] ConRes;
    public int[] HP;
    public int[] MP;
    public int[] HPRec;
    public int[] MPRec;
    /// <summary>
    /// HPCon with Act1, and RangeCon with Act2, are declared as pairs of arrays, and no length
    /// check ties them together here.
    /// </summary>
    public int[] HPCon;
    public string[] Act1;
    public int[] RangeCon;
    public string[] Act2;
    public int Exp;
    public int Gold;
    public int[] Drop;
    public string Aname;
}
