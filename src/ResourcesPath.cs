using System.Reflection;
using UnityEngine;

/// <summary>
/// 资源加载路径
/// </summary>
public class ResourcesPath
{
    /// <summary>
    /// 模型资源
    /// </summary>
    public static string ModulePrefab = "MainAssets/";

    /// <summary>
    /// 模型资源
    /// </summary>
    public static string ModuleWidth = "MainAssets/";

    /// <summary>
    /// 特效
    /// </summary>
    public static string ModuleEffect = "Module/prefab/Effect/";

    /// <summary>
    /// 音乐的路径
    /// </summary>
    public static string MusicFile = "Music/";

    /// <summary>
    /// 攻击音乐的路径
    /// </summary>
    public static string MusicFileAtt = "Music/Att/";

    /// <summary>
    /// 技能音乐的路径
    /// </summary>
    public static string SkillFile = "Music/Skill/NewSkill/";

    /// <summary>
    /// Every path here ends in '/', so a file name is appended directly, as in EffectFile + name.
    /// The fields are static but not readonly, so they can be reassigned at runtime. This folder
    /// sits under MainAssets, apart from ModuleEffect.
    /// </summary>
    public static string EffectFile = "MainAssets/Effect/";
    /// <summary>
    /// 角色资源的路径文件夹
    /// </summary>
    public static string ModulePath = "Unit/Soldier/" ;
    /// <summary>
    ///1级UI 主界面模块资源的加载
    /// </summary>
    public static string UI_Icon = "MainAssets/" ;
    /// <summary>
    ///1级UI 主界面障碍资源的加载
    /// </summary>
    public static string UI_ObStacle = "UI/Obstacle/" ;

    #region 二级UI
    /// <summary>
    /// 2级UI按钮界面字典
    /// </summary>
    public static string UI_ButtonImage = "UI/MainButton/";

    /// <summary>
    /// 开始界面加载界面
    /// </summary>
    public static string UI_StartImage = "UI/CreatRoom/";

    /// <summary>
    /// 小战斗界面
    /// </summary>
    public static string UI_BattleIcon ="UI/Battle/";

    /// <summary>
    /// 战斗界面动画加载位置
    /// </summary>
    public static string UI_RoleAnimation = "UI/Role/";

    /// <summary>
    /// UI货物资源
    /// </summary>
    public static string UI_GoodsIcon = "UI/Goods/";

    /// <summary>
    /// Lua描述脚本存放路径
    /// </summary>
    public static string UI_Lua = "Lua/";
    #endregion
}
