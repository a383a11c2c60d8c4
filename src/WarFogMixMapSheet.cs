/*
 * Keeps rows keyed by string ID, holding integer position, size, fog and camera values, in a
 * static dictionary that Deserializer.Deserialize fills. Get returns null for an unknown ID.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class WarFogMixMapSheet
{
    static Dictionary<string, WarFogMixMapSheet> dictionary = new Dictionary<string, WarFogMixMapSheet>();
    public static WarFogMixMapSheet Get(string ID)
    {
        if (!dictionary.ContainsKey(ID))
        {
            return null;
        }
        return dictionary[ID];
    }
    public static Dictionary<string, WarFogMixMapSheet> GetDictionary()
    {
        return dictionary;
    }
    public string ID;
    public int posX;
    public int posY;
    public int offectNum;
    public int width;
    public int height;
    public int warFogX;
    public int warFogY;
    public int addNumX;
    public int addNumY;
    /// <summary>
    /// Camera bounds come as separate Max and Min values for each axis, and this class does not
    /// check that Min is below Max.
    /// </summary>
    public int CameraMaxX;
    public int CameraMinX;
    public int CameraMaxY;
    public int CameraMinY;
}
