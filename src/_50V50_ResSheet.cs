/*
 * Keeps rows keyed by string ID whose posX and posY are string arrays rather than ints.
 * Deserializer.Deserialize fills the static dictionary, and Get returns null for missing IDs.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class _50V50_ResSheet
{
    static Dictionary<string, _50V50_ResSheet> dictionary = new Dictionary<string, _50V50_ResSheet>();
    public static _50V50_ResSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, _50V50_ResSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public string[] posX;
    public string[] posY;
}
