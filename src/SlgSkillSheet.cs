/*
 * Keeps skill rows keyed by integer ID, loaded into a static dictionary by
 * Deserializer.Deserialize, and Get returns null for an unknown ID. Every MonsterSkillSheet field
 * also appears here with the same name and type; this class adds Info to Info8, Type, ColourType,
 * ColourInfo and ABC.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SlgSkillSheet
{
    static Dictionary<int, SlgSkillSheet> dictionary = new Dictionary<int, SlgSkillSheet>();
    public static SlgSkillSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, SlgSkillSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string Name;
    public string Info;
    /// <summary>
    /// Info1 to Info8 are eight separate string fields after Info rather than an array, so each
    /// must be read by name.
    /// </summary>
    public string Info1;
    public string Info2;
    public string Info3;
    public string Info4;
    public string Info5;
    public string Info6;
    public string Info7;
    public string Info8;
    public int Type;
    public int ColourType;
    public string ColourInfo;
    public string[] Object;
    public int WarmUp;
    public int End;
    public string Act;
    public int CoBG;
    public string EW;
    public int CoTimes;
    public int CoInterval;
    public string TrackEF;
    public int TrackEFHigh;
    public string WarmUpEF;
    public string CoEF;
    public string HitEF;
    public string WarmUpSD;
    public string TrackSD;
    public string CoSD;
    public string HitSD;
    public int CD;
    public int HPCost;
    public int MPCost;
    public string RangeType;
    public int[] Range;
    /// <summary>
    /// ABC sits between Range and FromType and has no counterpart in MonsterSkillSheet.
    /// </summary>
    public int ABC;
    public int FromType;
    public int[] From;
    public string FromCen;
    public string AtkMove;
    public int HitStiff;
    public string HitMove;
    public string Barrier;
    public int PAtk;
    public int MAtk;
    public int RecHP;
    public int RecMP;
    public string[] BUFF;
    public string[] BUFFSelf;
}
