public enum InterimMsg
{
    /// <summary>
    /// Explicit start of 2311, so MaxValue comes out at 2324. This lies outside the ManagerId
    /// blocks.
    /// </summary>
    ChooseEquipId = 2311, //选择一件装备id
    EquipOK, //选定一个装备
    EquipDoubleClick,//双击装备
    SetLeftRightHand,//设置武器放在左右手
    GetGoods,//获取物品
    ChangeGoods,//修改物品
    ChangerEquipWeapon,//修改权杖武器展示在场景中的武器这里是武器的修改
    GameOver,//游戏结束通知界面处理
    QuickEquipOk,//一件换装成功通知
    QuickClick,//一键换装中的点击
    ClientEqus,//通知前台武器装备
    DieCloseBag,//通知后台死了关闭背包
    AliveOpenBag,//后台救活以后开启背包
    MaxValue
}
