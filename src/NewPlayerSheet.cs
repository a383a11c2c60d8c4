/*
 * Keeps rows keyed by integer ID, loaded into a static dictionary by Deserializer.Deserialize.
 * Each row holds a Size array, a MapResources string, and paired array and ID fields for Monster
 * and Item. Get returns null for an unknown ID.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NewPlayerSheet
{
    static Dictionary<int, NewPlayerSheet> dictionary = new Dictionary<int, NewPlayerSheet>();
    public static NewPlayerSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, NewPlayerSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public int[] Size;
    public string MapResources;
    public int[] Play;
    public int[] Monster;
    public int MonsterID;
    public int[] Item;
    public int ItemID;
}
