/// <summary>
/// 地图类型
/// </summary>
public enum MapType
{
    /// <summary>
    /// Map kinds are numbered from 1; the value 0 names no map.
    /// </summary>
    Map3V3 = 1,
    Map10V10 = 2,
    Map25X4 = 3,
    Map50V50 = 4,
    Map50V50_2 = 5,
    Map50V50_3 = 6,
    MapPve = 7,
    BeingSingle = 8,
    MapNewPlayer = 9,
}
