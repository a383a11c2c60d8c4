public enum RoleColorType
{
    OldColor, //原来模型
    BanTou,//黑色半透
    BanTouBlue,//蓝色半透
    QuanTou,//黑色全透
    Blue,  //蓝色
    Red,   //红色
}
