public enum RoleEnum//角色朝向的
{
    Up,//上
    Down,//下
    Left,//左
    Right,//右
    Null,
}
