/*
 * Keeps map rows keyed by string ID, each with an image name and two integer values.
 * Deserializer.Deserialize fills the static dictionary, and Get returns null for unknown IDs.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MapSheet
{
    static Dictionary<string, MapSheet> dictionary = new Dictionary<string, MapSheet>();
    public static MapSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, MapSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public string MapPng;
    public int MapX;
    public int MapY;
}
