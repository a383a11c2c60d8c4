public enum InterfaceType
{
    ChanelOperating,//回调逻辑操作
    RoleDied,//角色死亡
}
