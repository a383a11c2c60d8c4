/*
 * Keeps rows keyed by integer ID, loaded into a static dictionary by Deserializer.Deserialize.
 * Each row pairs Type, Gem, GoldRange and SuccessRate with one int per stat, using the same stat
 * names as GoodsItemSheet. Get returns null when an ID is absent.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class IntensifytypeSheet
{
    static Dictionary<int, IntensifytypeSheet> dictionary = new Dictionary<int, IntensifytypeSheet>();
    public static IntensifytypeSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, IntensifytypeSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string Info;
    public int Type;
    public string Gem;
    public int GoldRange;
    public int SuccessRate;
    public int PhyAtk;
    public int MagAtk;
    public int Cri;
    public int CriValue;
    public int PhyDef;
    public int MagDef;
    public int ConRes;
    public int HP;
    public int MP;
    public int HPRec;
    public int MPRec;
    public int Act;
    public int Move;
}
