public enum DetalPos//详情界面类型
{
    adolesce = 1,//成长2级以下的
    risk = 2,//风险
    battlefield = 3,//战场
}
