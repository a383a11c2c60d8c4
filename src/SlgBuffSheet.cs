/*
 * Keeps buff rows keyed by integer ID in a static dictionary filled by Deserializer.Deserialize,
 * and Get returns null for an unknown ID. Besides display strings such as DropIcon and BuffEF,
 * each row holds one int per stat plus the int fields Continue, ActTime, Sneak and NoAtk.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SlgBuffSheet
{
    static Dictionary<int, SlgBuffSheet> dictionary = new Dictionary<int, SlgBuffSheet>();
    public static SlgBuffSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, SlgBuffSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string Name;
    public string BuffType;
    public string DropIcon;
    public string BuffEF;
    public int Continue;
    public string Overlay;
    public int ActTime;
    public int Move;
    public int PhyAtk;
    public int MagAtk;
    public int Cri;
    public int CriValue;
    public int PhyDef;
    public int MagDef;
    public int ConRes;
    public int HPRec;
    public int MPRec;
    public int View;
    public int Sneak;
    public int NoAtk;
}
