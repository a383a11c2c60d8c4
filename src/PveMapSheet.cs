/*
 * Keeps PvE map rows keyed by integer ID in a static dictionary filled by
 * Deserializer.Deserialize. Get returns null for an ID that was not loaded.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PveMapSheet
{
    static Dictionary<int, PveMapSheet> dictionary = new Dictionary<int, PveMapSheet>();
    public static PveMapSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, PveMapSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string MapName;
    public int MapID;
    public int MaxPlay;
    public int Ticket;
    public int Life;
    public int ItemLife;
    public int A;
    public int B;
    public int ABNum;
    public int C;
    public int CNum;
    /// <summary>
    /// D, E and F each use the same field set: the value itself, a ConditionType array, then Rate,
    /// Num and Start.
    /// </summary>
    public int D;
    public int[] DConditionType;
    public int DRate;
    public int DNum;
    public int DStart;
    public int E;
    public int[] EConditionType;
    public int ERate;
    public int ENum;
    public int EStart;
    public int F;
    public int[] FConditionType;
    public int FRate;
    public int FNum;
    public int FStart;
    /// <summary>
    /// Wood, Stone and Metal are int arrays whose lengths come from the data.
    /// </summary>
    public int[] Wood;
    public int[] Stone;
    public int[] Metal;
}
