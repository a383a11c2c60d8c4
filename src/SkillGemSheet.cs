/*
 * Maps an integer ID to a GemID through a static dictionary that Deserializer.Deserialize fills.
 * Get returns null for an ID that was not loaded.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SkillGemSheet
{
    static Dictionary<int, SkillGemSheet> dictionary = new Dictionary<int, SkillGemSheet>();
    public static SkillGemSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, SkillGemSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public int GemID;
}
