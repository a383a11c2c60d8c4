/*
 * Keeps ground rows keyed by string ID, with every other field also a string.
 * Deserializer.Deserialize fills the static dictionary, and Get returns null for IDs it did not
 * load.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GroundSheet
{
    static Dictionary<string, GroundSheet> dictionary = new Dictionary<string, GroundSheet>();
    public static GroundSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, GroundSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public string Info;
    public string MoveIn;
    public string Born;
    public string Crystal;
    public string Hit;
    public string Icon;
}
