/*
 * Keeps shop rows keyed by string ID, the same shape as RMBshopSheet but stored in their own
 * static dictionary. Deserializer.Deserialize fills it, and Get returns null for unknown IDs.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ShopSheet
{
    static Dictionary<string, ShopSheet> dictionary = new Dictionary<string, ShopSheet>();
    public static ShopSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, ShopSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public string Info;
    public int Classes;
}
