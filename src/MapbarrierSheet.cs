/*
 * Keeps rows keyed by integer ID, loaded by Deserializer.Deserialize into a static dictionary. Get
 * returns null for an unknown ID.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MapbarrierSheet
{
    static Dictionary<int, MapbarrierSheet> dictionary = new Dictionary<int, MapbarrierSheet>();
    public static MapbarrierSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, MapbarrierSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public int[] Size;
    /// <summary>
    /// Barrier1 through Barrier11 are eleven separate fields rather than an array, so code that
    /// reads them must name each one.
    /// </summary>
    public string Barrier1;
    public string Barrier2;
    public string Barrier3;
    public string Barrier4;
    public string Barrier5;
    public string Barrier6;
    public string Barrier7;
    public string Barrier8;
    public string Barrier9;
    public string Barrier10;
    public string Barrier11;
}
