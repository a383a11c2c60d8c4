/*
 * Keeps rows keyed by string ID, each with Info text and an int Classes value, in a static
 * dictionary that Deserializer.Deserialize fills. Get returns null for unknown IDs.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RMBshopSheet
{
    static Dictionary<string, RMBshopSheet> dictionary = new Dictionary<string, RMBshopSheet>();
    public static RMBshopSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, RMBshopSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public string Info;
    public int Classes;
}
