/*
 * Keeps monster skill rows keyed by integer ID in a static dictionary that
 * Deserializer.Deserialize fills, and Get returns null for a missing ID. Every field here also
 * appears in SlgSkillSheet with the same name and type.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MonsterSkillSheet
{
    static Dictionary<int, MonsterSkillSheet> dictionary = new Dictionary<int, MonsterSkillSheet>();
    public static MonsterSkillSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, MonsterSkillSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public string Name;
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
    /// <summary>
    /// Range and From are int arrays whose lengths come from the loaded data, and nothing here
    /// fixes their size.
    /// </summary>
    public int[] Range;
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
