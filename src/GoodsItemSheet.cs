/*
 * Keeps item rows keyed by string ID in a static dictionary filled by Deserializer.Deserialize.
 * Each row holds single int values for the same stat names that AbilitySheet and MonsterSheet hold
 * as arrays, plus strings such as Image and DropIcon. Get returns null for an unknown ID.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GoodsItemSheet
{
    static Dictionary<string, GoodsItemSheet> dictionary = new Dictionary<string, GoodsItemSheet>();
    public static GoodsItemSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, GoodsItemSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public string Name;
    public string Type;
    public int Stratum;
    public int Sole;
    public int Animation;
    public string Overlay;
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
    public int View;
    public string ChangeSkill;
    public string ChangeValue;
    public string Image;
    public string DropIcon;
    public int Value;
    public int Value2;
    public string Info;
}
