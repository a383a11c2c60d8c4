/*
 * Runs a battle scene. On Awake it sets itself as the shared instance and flattens the nested
 * states of three battle trees (start, in battle, over) into one state-to-handler table. It then
 * builds the battlefield panel with a view component for the map type. Roles are kept in a table
 * by integer id. ProcessMenu, RoleDamageProcess and ProcessSkillBuff route role events to the
 * handler for a battle state, while ProcessInterface picks an interface object by the controlled
 * role's current state. Fog visibility tests terrain positions against ellipses around the player
 * team's roles, and ClearAll, also run on destroy, empties the tables.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Loader;
using UnityEngine.UI;
using LitJson;
using protobuf;

public class BattleManager : ManagerBase
{
    #region 赋值
    /// <summary>
    /// Set in Awake and used by other managers and by IsSharedWarfog. If more than one
    /// BattleManager wakes, the last one to wake replaces it.
    /// </summary>
    public static BattleManager Instance;
    /// <summary>
    /// The controlled role. Update drains its queues and does nothing at all while it is null.
    /// ProcessInterface reads its current state, so it must be set before that is called.
    /// </summary>
    public RoleBase roleBase;
    public Camera mainCamera;
    /// <summary>
    /// Update polls the test hotkeys only while this is false.
    /// </summary>
    public static bool isInput;      //是否允许输入
    /// <summary>
    /// Read once in Awake to choose the view component, so it must be set before the manager wakes.
    /// </summary>
    public static MapType mapType = MapType.Map3V3;//地图类型
    public static int MapId;//副本ID
    public static List<Zy> res;
    public static Server272 item;
    public static Server254 beingItem;

    public static int frontCash;
    public static int frontCoin;
    public static int currenCash;
    public static int currenCoin;

    #endregion

    #region 容器
    /// <summary>
    /// Flat table of every nested battle state, filled by AddAllChild. When a state appears twice,
    /// the handler added first is kept and the later one is only logged.
    /// </summary>
    public Dictionary<SlgBattleState, BattleTree> menu = new Dictionary<SlgBattleState, BattleTree>();
    /// <summary>
    /// Keyed by role id. AddRoleBase never replaces an existing entry.
    /// </summary>
    public Dictionary<int, RoleBase> roleBaseMr = new Dictionary<int, RoleBase>();
    /// <summary>
    /// One interface object per battle state. The first one added for a state is kept.
    /// </summary>
    public Dictionary<SlgBattleState, BattleInterfaceBase> interfaceBase = new Dictionary<SlgBattleState, BattleInterfaceBase>();
    public SingletonDictionary<RoleBase> crystal = new SingletonDictionary<RoleBase>();
    public SingletonDictionary<Zy> zy = new SingletonDictionary<Zy>();
    /// <summary>
    /// Filled by AddTeamRoleBase. It is appended to and never rebuilt there, so a second call lists
    /// each role twice.
    /// </summary>
    public List<RoleBase> teamList = new List<RoleBase>();
    #endregion

    #region Mono
    /// <summary>
    /// Order matters. Instance is set first, the trees are flattened before Display walks the
    /// table, and the battlefield view is built last.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        SlgBattleStart start = new SlgBattleStart("战斗开始");
        SlgBattleing battleing = new SlgBattleing("战斗中");
        SlgBattleOver battleOver = new SlgBattleOver("战斗结束");
        // Only the children of each root tree, and their nested children, are registered. The
        // three root objects themselves never enter the table.
        AddAllChild(start.children);
        AddAllChild(battleing.children);
        AddAllChild(battleOver.children);
        // The table is flat, so every registered state, however deep, gets Display(0).
        Display();
        LoadGameResouce(mapType);
    }

    /// <summary>
    /// Shows the battlefield panel and attaches a TerrainManager to it. It then adds one view
    /// component chosen by map type. BeingSingle also gets InterimProcessEvent, and types with no
    /// view listed get none.
    /// </summary>
    public void LoadGameResouce(MapType type)
    {
        GameObject UINewBattleField = UIManager.Instance.ShowModule(UIEnum.Panel_UINewBattleField, null);
        UINewBattleField.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 2);
        UINewBattleField.AddComponent<TerrainManager>();
        // This component goes on the manager's own object, not on the panel.
        this.gameObject.AddComponent<UIFontDirty>();

        switch (type)
        {
            case MapType.Map3V3:
                UINewBattleField.AddComponent<SlgBattleView_3V3>();
                break;
            case MapType.Map10V10:
                UINewBattleField.AddComponent<SlgBattleView_10V10>();
                break;
            case MapType.Map25X4:
                break;
            case MapType.Map50V50:
                UINewBattleField.AddComponent<SlgBattleView_50V50>();
                break;
            case MapType.MapPve:
                UINewBattleField.AddComponent<SlgBattleView_Pve>();
                break;
            case MapType.BeingSingle:
                UINewBattleField.AddComponent<SlgBattleView_BeingSingle>();
                UINewBattleField.AddComponent<InterimProcessEvent>();
                break;
            case MapType.MapNewPlayer:
                UINewBattleField.AddComponent<SlgBattleView_NewPlayer>();
                break;
            default:
                break;
        }
    }

    private void Update()
    {
        if (roleBase == null)
        {
            return;
        }

        // Each frame the three queues are drained in this order: experience, then war fog, then
        // movement.
        roleBase.expAdd.DeplayQueue();//经验计算
        roleBase.viewFog.DeplayQueue();//计算战争迷雾
        roleBase.moveLogic.DeplayQueue();//ai移动逻辑

        if (!isInput)
            HotHotKeyUse();//热键测试
    }

    #endregion

    #region 发送
    /// <summary>
    /// Messages whose manager id is BattleManager are handled here through ProcessEvent. Every
    /// other message is handed to MsgCenter.
    /// </summary>
    public void SendMsg(MsgBase msg)//管理器发消息
    {
        if (msg.GetManager() == ManagerId.BattleManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MsgCenter.Instance.SendToMsg(msg);
        }
    }

    /// <summary>
    /// Despite its name, it looks the role up by integer id. An id that is not registered gives
    /// null.
    /// </summary>
    public RoleBase GetRoleBaseByName(int id)//根据名字获取RoleBase
    {
        if (roleBaseMr.ContainsKey(id))
        {
            return roleBaseMr[id];
        }
        return null;
    }

    /// <summary>
    /// The first registration for an id wins. A later call with the same id is ignored and does not
    /// replace the role.
    /// </summary>
    public void AddRoleBase(int id, RoleBase role)//添加到RoleBase集合
    {
        if (!roleBaseMr.ContainsKey(id))
        {
            roleBaseMr.Add(id, role);
        }
    }

    public void RemoveRoleBase(int id)
    {
        if (roleBaseMr.ContainsKey(id))
            roleBaseMr.Remove(id);
    }

    /// <summary>
    /// A state with no handler is ignored. With a role, the target state is stored as its next
    /// state first. When isLeave is true, the handler of the role's current state runs OnLeaveState
    /// before the new handler's ProcessEvent. A null role skips both steps and is passed through to
    /// ProcessEvent as is.
    /// </summary>
    public void ProcessMenu(SlgBattleState type, RoleBase role, object data = null, bool isLeave = false)//战斗状态处理
    {
        if (menu.ContainsKey(type))
        {
            if (role != null)
            {
                role.nextBattleState = type;
                if (menu.ContainsKey(role.currentBattleState))
                {
                    if (isLeave)
                    {
                        menu[role.currentBattleState].OnLeaveState(role);
                    }
                }
            }
            menu[type].ProcessEvent(role, data);
        }
    }

    /// <summary>
    /// The type argument only gates the call. The leave handler that runs is the one for the role's
    /// current state, so role must not be null.
    /// </summary>
    public void ProcessOnLeave(SlgBattleState type, RoleBase role)//某情况下调用 OnLeaveState
    {
        if (menu.ContainsKey(type))
        {
            if (menu.ContainsKey(role.currentBattleState))
            {
                menu[role.currentBattleState].OnLeaveState(role);
            }
        }
    }

    /// <summary>
    /// Damage is routed to the handler for the given state, and unknown states are ignored.
    /// </summary>
    public void RoleDamageProcess(SlgBattleState type, RoleBase role, object data = null)//角色受到伤害处理
    {
        if (menu.ContainsKey(type))
        {
            menu[type].RoleDamageProcess(role, data);
        }
    }

    /// <summary>
    /// Picks the interface object by the controlled role's current state and calls the requested
    /// method only if that object has the matching type. For example, asking for RoleDied while the
    /// state maps to a BI_ChanelOperating does nothing.
    /// </summary>
    public void ProcessInterface(InterfaceType type)
    {
        if (interfaceBase.ContainsKey(roleBase.currentBattleState))
        {
            switch (type)
            {
                case InterfaceType.ChanelOperating:
                    BI_ChanelOperating chanelOperating = interfaceBase[roleBase.currentBattleState] as BI_ChanelOperating;
                    if (chanelOperating != null)
                    {
                        chanelOperating.ChanelOperatingProcess(roleBase);
                    }
                    break;
                case InterfaceType.RoleDied:
                    BI_RoleDied roleDied = interfaceBase[roleBase.currentBattleState] as BI_RoleDied;
                    if (roleDied != null)
                    {
                        roleDied.RoleDiedProcess(roleBase);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The first interface registered for a state is kept, and later ones are dropped without
    /// notice.
    /// </summary>
    public void AddBattleInterface(SlgBattleState type, BattleInterfaceBase battleInterface)
    {
        if (!interfaceBase.ContainsKey(type))
        {
            interfaceBase.Add(type, battleInterface);
        }
    }

    void Display()
    {
        foreach (BattleTree item in menu.Values)
        {
            item.Display(0);
        }
    }

    /// <summary>
    /// Breadth-first walk that uses temp as a queue of child tables. Each table's nested child
    /// tables are queued, then the table is added through AddMenu and dequeued. If the children are
    /// A and B, and A has child C, then A and B are added first and C after them.
    /// </summary>
    public void AddAllChild(Dictionary<SlgBattleState, BattleTree> children)//添加子状态
    {
        List<Dictionary<SlgBattleState, BattleTree>> temp = new List<Dictionary<SlgBattleState, BattleTree>>();
        temp.Add(children);
        while (temp.Count > 0)
        {
            foreach (BattleTree item in temp[0].Values)
            {
                if (item.children.Count > 0)
                {
                    temp.Add(item.children);
                }
            }
            AddMenu(temp[0]);
            temp.RemoveAt(0);
        }
    }

    /// <summary>
    /// A state already in the table is logged and skipped, so the earlier handler stays.
    /// </summary>
    public void AddMenu(Dictionary<SlgBattleState, BattleTree> tree)//往集合添加状态器
    {
        foreach (SlgBattleState item in tree.Keys)
        {
            if (!menu.ContainsKey(item))
            {
                menu.Add(item, tree[item]);
            }
            else
            {
                Debuger.Log("已添加:" + item);
            }
        }
    }

    /// <summary>
    /// Keys send fixed message ids through SendMsg, so ids addressed to this manager are handled
    /// locally. Escape goes straight to the channel-operating interface, and Space sends the
    /// controlled role's transform with its message.
    /// </summary>
    public void HotHotKeyUse()//测试用
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Instance.ProcessInterface(InterfaceType.ChanelOperating);
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            SendMsg(new MsgBase((ushort)2037));
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            SendMsg(new MsgBase((ushort)2036));
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            SendMsg(new MsgBase((ushort)2032));
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            SendMsg(new MsgBase((ushort)2033));
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            SendMsg(new MsgBase((ushort)2034));
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            SendMsg(new MsgBase((ushort)2035));
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            SendMsg(new MsgBaseObject((ushort)18006, roleBase.transform));
        }
    }

    /// <summary>
    /// Each buff is routed by its uid to the SkillBuff state handler as data. Buffs whose role is
    /// not registered are skipped.
    /// </summary>
    public void ProcessSkillBuff(List<Buff> buffs)
    {
        for (int i = 0; i < buffs.Count; i++)
        {
            RoleBase temp = GetRoleBaseByName(buffs[i].uid);
            if (temp != null)
            {
                ProcessMenu(SlgBattleState.SkillBuff, temp, buffs[i]);
            }
        }
    }

    /// <summary>
    /// Builds the fog sources on every call. Each teamList member on the player's team adds one
    /// range at its current tile key, followed by each of its static fog entries. Members of other
    /// teams add nothing.
    /// </summary>
    public List<WarFagRange> SharedWarfog()
    {
        List<WarFagRange> warfogRange = new List<WarFagRange>();
        for (int i = 0; i < teamList.Count; i++)
        {
            if (teamList[i].IsMyTeam())
            {
                warfogRange.Add(new WarFagRange(teamList[i].currentKey, teamList[i].WarFogRange));
                for (int j = 0; j < teamList[i].staticWarFog.Count; j++)
                {
                    warfogRange.Add(teamList[i].staticWarFog[j]);
                }
            }
        }
        return warfogRange;
    }
    //变身共享
    public List<WarFagRange> ChangeWarfog(Dictionary<int, RoleBase> roleManger)  //变身时候的迷雾范围
    {
        // Same walk as SharedWarfog, but each member's own entry uses ChangeWarFogRange instead of
        // WarFogRange. Static entries are added unchanged.
        List<WarFagRange> warfogRange = new List<WarFagRange>();
        for (int i = 0; i < teamList.Count; i++)
        {
            if (teamList[i].IsMyTeam())
            {
                warfogRange.Add(new WarFagRange(teamList[i].currentKey, teamList[i].ChangeWarFogRange));
                for (int j = 0; j < teamList[i].staticWarFog.Count; j++)//静态可见地形
                {
                    warfogRange.Add(teamList[i].staticWarFog[j]);
                }
            }
        }
        return warfogRange;
    }

    /// <summary>
    /// Appends every registered role on the player's team without clearing teamList first.
    /// </summary>
    public void AddTeamRoleBase()
    {
        foreach (RoleBase item in roleBaseMr.Values)
        {
            if (item.IsMyTeam())
            {
                teamList.Add(item);
            }
        }
    }

    /// <summary>
    /// Shows or hides each registered role's UI and buff display, depending on whether shared fog
    /// reveals it. In both cases the animator is then updated from roleEnum.
    /// </summary>
    public void SetPlayerView()//设置角色是否可见及Ui
    {
        foreach (RoleBase item in roleBaseMr.Values)
        {
            if (item.IsRoleSharedWarfog())
            {
                item.SetRoleUI(true);
                item.Buff.SetBuff(true);
            }
            else
            {
                item.SetRoleUI(false);
                item.Buff.SetBuff(false);
            }
            item.GetAnimator().SetRoleIsView(item.roleEnum);
        }
    }

    /// <summary>
    /// Each obstacle is active only while GetBgView reports its transform in view for the main
    /// camera and the terrain's role. Otherwise it is deactivated.
    /// </summary>
    public void SetTerrainObstacleView(List<ScenesCompentType> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (AxisConverter.GetBgView(list[i].go.transform, mainCamera, TerrainManager.Instance.role))
            {
                list[i].go.SetActive(true);
            }
            else
                list[i].go.SetActive(false);
        }
    }

    public bool IsCameraRange(Transform ts)
    {
        if (AxisConverter.GetBgView(ts, mainCamera, TerrainManager.Instance.role))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Rebuilds the fog sources and converts each tile key to a terrain position with
    /// TerrainManager. It returns true at the first source whose ellipse contains the key's
    /// position, and false when there are no sources. For example, a source of range 2 gives an
    /// ellipse test with width 159 and height 111.
    /// </summary>
    public bool IsSharedWarfog(string key)
    {
        List<WarFagRange> warfogRange = Instance.SharedWarfog();
        Vector3 terrainpos = TerrainManager.Instance.GetTerrainPos(key);
        for (int i = 0; i < warfogRange.Count; i++)
        {
            Vector3 sharedpos = TerrainManager.Instance.GetTerrainPos(warfogRange[i].key);
            int width = GetRangeWidth(warfogRange[i].range);
            int height = GetRangeHeight(warfogRange[i].range);
            if (AxisConverter.GetPointInEllipse(sharedpos, terrainpos, width, height))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Grows linearly with range plus one. Range 0 gives 53 and range 2 gives 159.
    /// </summary>
    public int GetRangeWidth(int range)
    {
        return (range + 1) * 53;
    }

    /// <summary>
    /// Range 0 gives 37 and range 2 gives 111.
    /// </summary>
    public int GetRangeHeight(int range)
    {
        return (range + 1) * 37;
    }

    /// <summary>
    /// Empties the role, state and interface tables, the crystal table, the controlled role and the
    /// static item. After this, ProcessMenu and RoleDamageProcess ignore every state until trees
    /// are added again.
    /// </summary>
    public void ClearAll()
    {
        roleBaseMr.Clear();
        roleBase = null;
        menu.Clear();
        item = null;

        crystal.Clear();
        interfaceBase.Clear();
    }

    private void OnDestroy()
    {
        ClearAll();
    }

    /// <summary>
    /// Counts registered roles whose Ulx is 0 and that are not on the player's team.
    /// </summary>
    public int GetBattlePlayCount()
    {
        int battlePlayCount = 0;
        foreach (RoleBase item in roleBaseMr.Values)
        {
            if (item.Ulx == 0)
            {
                if (!item.IsMyTeam())
                {
                    battlePlayCount++;
                }
            }
        }
        return battlePlayCount;
    }
    #endregion
}
