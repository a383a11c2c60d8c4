public enum RankType
{
    /// <summary>
    /// No entry uses 7. Gold is 8.
    /// </summary>
    Kill =1,//击杀
    Damage = 2,//输出
    Hurt = 3,//承伤
    Cure = 4,//治疗  暂不开发
    Capture =5,//捕获
    Move = 6,//移动
    Gold =8//获得金币
}
