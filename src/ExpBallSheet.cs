/*
 * Keeps experience-ball rows keyed by integer ID in a static dictionary shared across the process.
 * Deserializer.Deserialize fills it, and Get returns the row or null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ExpBallSheet
{
    static Dictionary<int, ExpBallSheet> dictionary = new Dictionary<int, ExpBallSheet>();
    public static ExpBallSheet Get(int ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<int, ExpBallSheet> GetDictionary()
    {
        return dictionary;
    }
    public int ID;
    public int Exp;
    public string DropIcon;
}
