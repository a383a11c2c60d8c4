/*
 * Stores ability rows in a static dictionary keyed by Body, filled by Deserializer.Deserialize.
 * Get looks a row up, and GetDictionary returns that same live dictionary, so edits made through
 * it change what later lookups return.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AbilitySheet
{
    static Dictionary<string, AbilitySheet> dictionary = new Dictionary<string, AbilitySheet>();
    public static AbilitySheet Get(string Body)
    {
        // A missing Body gives null rather than KeyNotFoundException, but a null Body still throws
        // ArgumentNullException here.
        if (!dictionary.ContainsKey(Body))
        {
            return null;
        }
        return dictionary[Body];
    }
    public static Dictionary<string, AbilitySheet> GetDictionary()
    {
        return dictionary;
    }
    public string Body;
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
    public int View;
    public string Info;
    public int[] Info2;
    public int Cost;
}
