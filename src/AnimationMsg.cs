public enum AnimationMsg 
{ 
    /// <summary>
    /// Starts at the animation manager's block, 32000. The later entries follow on, up to
    /// ActStopOrStart = 32004.
    /// </summary>
    InitRoleAnimation = (int)ManagerId.AnimationManager,
    SetRoleWeapon,//设置武器
    ChangeAct,//换动作
    AddAct,//添加动作
    ActStopOrStart//动作播放暂停
}
