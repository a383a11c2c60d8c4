public enum ShaderMsg
{
    /// <summary>
    /// Starts at the shader manager base, 30000, and runs to MoveLight = 30007.
    /// </summary>
    Grayer = (int)ManagerId.ShaderManager,//灰度
    Return,//正常
    Bright,//高亮
    Strock,//描边
    Ghost,//鬼影
    WaterWave,//水波
    WaterBlur,//水波模糊
    MoveLight,//光线流动
    // The handlers' names for the same messages.
    GREYSHADER = Grayer, NORMAL = Return, BRIDGE = Bright, STOCK = Strock,
    GHOST = Ghost, WATER_WAVE = WaterWave, WATER_BLUR = WaterBlur, BLINK = MoveLight
}
