public enum TerrainType
{
    Role = 0,
    obstacle = 1,
    crystal = 2,
    MapMix = 3,
    TerrainItem = 4,
    Null = 5,
    all = Role//a cell holding a unit
}
