/*
 * Keeps rows keyed by string ID, loaded into a static dictionary by Deserializer.Deserialize. Get
 * returns null for an ID that was not loaded.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FirstPlayerSheet
{
    static Dictionary<string, FirstPlayerSheet> dictionary = new Dictionary<string, FirstPlayerSheet>();
    public static FirstPlayerSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, FirstPlayerSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public int offectNum;
    /// <summary>
    /// posx/posy and arrowX/arrowY are stored as parallel arrays, and this class does not check
    /// that their lengths match.
    /// </summary>
    public int[] posx;
    public int[] posy;
    public int imgx;
    public int imgy;
    public int kuangX;
    public int kuangY;
    public int[] arrowX;
    public int[] arrowY;
    public int arrowEur;
    public int isClick;
    public int isImageOn;
    public string introduce;
}
