/*
 * Runs the Lua script in luaMain inside its own environment table and forwards Unity lifecycle
 * calls to it. Awake executes the script, looks up its awake, start, update, ondestroy, luaHotfix
 * and TcpReciveMsg functions by name, and calls awake and then luaHotfix. Start, Update and
 * OnDestroy call the matching functions, and any function the script does not define stays null
 * and is skipped. Incoming messages reach Lua through SendCallLua, and Update ticks the shared
 * static LuaEnv's garbage collection about once per GCInterval.
 */
using UnityEngine;
using XLua;
using System;


[LuaCallCSharp]
[Hotfix(HotfixFlag.Stateless)]
public class LuaManager : ManagerBase
{


    public TextAsset luaMain;
    public TextAsset textLua;

    public static LuaManager Instance = null;
    private Action luaStart;
    private Action luaUpdate;
    private Action luaOnDestroy;
	private Action luaHotfix;
	private Action luaMsg;

	internal static LuaEnv luaEnv = new LuaEnv(); //all lua behaviour shared one luaenv only!
	internal static float lastGCTime = 0;
	internal const float GCInterval = 1;//1 second 

	private LuaTable scriptEnv;
	public static int msgId=0;
    private void Awake()
    {
        Instance = this;
		// The metatable's __index falls back to the global table, so the script can read globals
		// while the globals it defines stay in scriptEnv; disposing meta only drops the C#
		// reference.
		scriptEnv = luaEnv.NewTable();
		// 为每个脚本设置一个独立的环境，可一定程度上防止脚本间全局变量、函数冲突
		LuaTable meta = luaEnv.NewTable();
		meta.Set("__index", luaEnv.Global);
		scriptEnv.SetMetaTable(meta);
		meta.Dispose();

		scriptEnv.Set("self", this);
		// The script has to run before the Get calls below, because they read functions it
		// defined.
		luaEnv.DoString(luaMain.text, "LuaManager", scriptEnv);

		Action luaAwake = scriptEnv.Get<Action>("awake");
		scriptEnv.Get("start", out luaStart);
		scriptEnv.Get("update", out luaUpdate);
		scriptEnv.Get("ondestroy", out luaOnDestroy);
		scriptEnv.Get("luaHotfix", out luaHotfix);
		scriptEnv.Get("TcpReciveMsg", out luaMsg);
		if (luaAwake != null)
		{
			luaAwake();
		}
		if (luaHotfix != null) luaHotfix();
    }
	public void SendCallLua(MsgBase tmpmsg){

		if (luaMsg!=null) {
			// The Lua callback takes no arguments, so the message id is left in the static msgId
			// before it is called.
			msgId=tmpmsg.msgId;
			luaMsg ();
		}

	}

	/// <summary>
	/// 发送消息
	/// </summary>
	/// <param name="msg"></param>
	public void SendMsg(MsgBase msg)
	{
		if (msg.GetManager()==ManagerId.LuaManager)
		{
			ProcessEvent(msg);
		}else
		{
			MsgCenter.Instance.SendToMsg(msg);
		}
	}


    public GameObject ShowWidth(string name)
    {
        switch (GameManager.Instance.LoadType)
        {
            case LoadResounceType.AssetBundle:
                // Only the AssetBundle load type instantiates anything, loading from Resources at
                // UI_Lua plus the name; the other types return null.
                UnityEngine.Object obj = Resources.Load(ResourcesPath.UI_Lua + name.ToString());
                GameObject tmpobj = (GameObject)Instantiate(obj);
                return tmpobj;
            case LoadResounceType.Prefab:
                return null;
            case LoadResounceType.WebBundle:
                return null;
            default:
                return null;
        }

    }

    public void Print()
    {
        Debuger.Log("进入");
    }

    public int GetInt(int a) 
    {

		return a;
	}


    void Start()
    {
        if (luaStart != null)
        {
            luaStart();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (luaUpdate != null)
        {
            luaUpdate();
        }
		// The time of the last Tick is kept in LuaBehaviour.lastGCTime, not in this class's own
		// field.
		if (Time.time - LuaBehaviour.lastGCTime > LuaManager.GCInterval)
		{
			luaEnv.Tick();
			LuaBehaviour.lastGCTime = Time.time;
		}
    }

    void OnDestroy()
    {
        if (luaOnDestroy != null)
        {
            luaOnDestroy();
        }
        luaOnDestroy = null;
        luaUpdate = null;
        luaStart = null;
		// Only this script's table is disposed; the shared static luaEnv stays alive.
		scriptEnv.Dispose();
    }

}
