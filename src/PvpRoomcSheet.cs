/*
 * Keeps room rows keyed by integer ID, loaded by Deserializer.Deserialize into a static
 * dictionary, and Get returns null for an unknown ID. Monsters, equipment and exp balls follow one
 * layout: a Start string, one int setup value, and five numbered refresh strings (MonRefresh1 to
 * 5, EqRefresh1 to 5, EBRefresh1 to 5).
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PvpRoomcSheet
{
    static Dictionary<int, PvpRoomcSheet> dictionary = new Dictionary<int, PvpRoomcSheet>();
    public static PvpRoomcSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, PvpRoomcSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public int PlayerMin;
    public int PlayerMax;
    public int Group;
    public int MapSize;
    public int Divide;
    public int MapShop;
    public int MapRefresh;
    /// <summary>
    /// MonRefresh is an int and is distinct from the string fields MonRefresh1 to MonRefresh5
    /// below; the names differ only by the digit.
    /// </summary>
    public int MonRefresh;
    public int MapShrink;
    public int MapShrinkMin;
    public string StartItem;
    public string MonStart;
    public int MonLvSetup;
    public string MonRefresh1;
    public string MonRefresh2;
    public string MonRefresh3;
    public string MonRefresh4;
    public string MonRefresh5;
    public string EquipStart;
    /// <summary>
    /// EqLvSteup and ExpBallSteup are spelled this way in the class, and Unity binds serialized
    /// data to these exact names, so renaming one drops its value from existing data.
    /// </summary>
    public int EqLvSteup;
    public string EqRefresh1;
    public string EqRefresh2;
    public string EqRefresh3;
    public string EqRefresh4;
    public string EqRefresh5;
    public string BuffStart;
    public string BuffRefresh;
    public string ExpBallStart;
    public int ExpBallSteup;
    public string EBRefresh1;
    public string EBRefresh2;
    public string EBRefresh3;
    public string EBRefresh4;
    public string EBRefresh5;
    public int DmStart;
    public int DmRefresh;
    public int Life;
    public int ItemLife;
    public string Reward1;
    public string Reward2;
    public int MinTime;
}
