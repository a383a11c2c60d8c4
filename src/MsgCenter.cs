/*
 * MsgCenter starts the program and routes messages. Awake stores the singleton, adds each manager
 * and event-process component to this GameObject, and keeps the object across scene loads.
 * SendToMsg hands a message to AnasysisMsg, which chooses a manager from msg.GetManager() and
 * calls that manager's ProcessEvent.
 */
using UnityEngine;

public class MsgCenter : MonoBehaviour
{
    #region 类变量
    public static MsgCenter Instance;
   
    #endregion

    #region 方法
    /// <summary>
    /// 程序的起始类
    /// 创建所有的manager
    /// </summary>
    private void Awake()
    {
        // Instance is set before any AddComponent. AddComponent runs each new component's Awake at
        // once, so those components can already reach MsgCenter.Instance.
        Instance = this; 
        // Each Awake runs in the order of these calls, so a component's Awake can rely only on
        // components added above it.
        this.gameObject.AddComponent<GameManager>();
        this.gameObject.AddComponent<AssetBundleManager>();
        this.gameObject.AddComponent<PlayerManager>();
        this.gameObject.AddComponent<CameraManager>();
        this.gameObject.AddComponent<UIManager>();
        this.gameObject.AddComponent<MySceneManager>();
        this.gameObject.AddComponent<NetWorkManager>();
        this.gameObject.AddComponent<MusicManager>();
        this.gameObject.AddComponent<EffectManager>();
        this.gameObject.AddComponent<ShaderManager>();
        this.gameObject.AddComponent<AnimationManager>();
        this.gameObject.AddComponent<TcpSendMsgEvent>();
        this.gameObject.AddComponent<TcpReciveEvent>();
        this.gameObject.AddComponent<MusicEventProcess>();
        this.gameObject.AddComponent<AssetBundleEventProcess>();
        this.gameObject.AddComponent<ShaderProcessEvent>();
        this.gameObject.AddComponent<PlayerProcessEvent>();
        this.gameObject.AddComponent<SceneProcessEvent>();
        this.gameObject.AddComponent<AnimationProcessEvent>();
        this.gameObject.AddComponent<InterimManager>();

        // Keeping this GameObject keeps every component added above. AssetBundleEventProcess
        // therefore survives the scene switch that it starts itself.
        DontDestroyOnLoad(this);
    }
    /// <summary>
    /// 数据层 直接使用sendtomsg方法
    /// </summary>
    public void SendToMsg( MsgBase msg)
    {
        // Dispatch is synchronous, so the handler finishes before SendToMsg returns.
        AnasysisMsg(msg);
    }
    /// <summary>
    /// 消息分发
    /// 将消息传到自己对应的地方去解析处理
    /// </summary>
    private void AnasysisMsg(MsgBase msg)
    {
        // The CharactorManager, AudioManager and SkillManager cases have no handler. Those
        // messages, and any value not listed here, are ignored.
        switch (msg.GetManager())
        {
            case ManagerId.UIManager:UIManager.Instance.ProcessEvent(msg);break;
            case ManagerId.NetManager:NetWorkManager.Instance.ProcessEvent(msg); break;
            case ManagerId.GameManager:GameManager.Instance.ProcessEvent(msg); break;
            case ManagerId.CharactorManager: break;
            case ManagerId.AudioManager: break;
            case ManagerId.AssetManager:AssetBundleManager.Instance.ProcessEvent(msg); break;
            case ManagerId.CameraManager:
                CameraManager.Instance.ProcessEvent(msg);
                break;           
            case ManagerId.BattleManager: BattleManager.Instance.ProcessEvent(msg);break;
            case ManagerId.MusicManager:MusicManager.Instance.ProcessEvent(msg);break;
            case ManagerId.EffectManager: EffectManager.Instance.ProcessEvent(msg);break;
            case ManagerId.SkillManager: break;
            case ManagerId.ShaderManager:ShaderManager.Instance.ProcessEvent(msg);break;
            case ManagerId.PlayerManager:PlayerManager.Instance.ProcessEvent(msg);break;
            case ManagerId.SceneManager:
                MySceneManager.Instance.ProcessEvent(msg);
                break;
            case ManagerId.TerranManager: TerrainManager.Instance.ProcessEvent(msg);break;
            case ManagerId.AnimationManager:AnimationManager.Instance.ProcessEvent(msg);break;
            case ManagerId.LuaManager:LuaManager.Instance.ProcessEvent(msg);break;
            case ManagerId.InterimManager: InterimManager.Instance.ProcessEvent(msg); break;
        }
    }
    #endregion
}
