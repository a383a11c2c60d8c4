using System.Collections;
using System.Collections.Generic;
using protobuf;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared part of the battle views, on the battle field panel. Init finds the cameras and the HUD;
/// the loading chain calls InitSynListObject, InitSynRole and the AddSyn* batches, which build
/// their objects a few per frame so that loading does not stall. Dragging the map picture pans
/// the camera (18001).
/// </summary>
public abstract class SlgBattleBaseView : UIBase
{
    public const string BattleUI = "Main Camera/Camera/Canvas2/BattleUI/";
    public Camera mainCamera;
    public Camera camera2;
    public Transform UItransform;
    public Transform gridBg;
    public RoleInfoView my;
    public RoleInfoView other;
    public Transform openBag;
    public Transform roleHead;
    public Transform AliveEgg;
    public float camViewNum = 1f;
    public int currentMapSize;
    public int range;
    public List<GameObject> textFontList = new List<GameObject>();
    public List<GameObject> terrainList = new List<GameObject>();
    public List<GameObject> skillChioseRange = new List<GameObject>();
    protected Image expImg;
    protected Image touMingExpImg;
    protected Image readBar;
    private bool isDrag;
    private Vector3 dragMouse;

    public virtual void Init()
    {
        mainCamera = transform.Find("Main Camera").GetComponent<Camera>();
        camera2 = transform.Find("Main Camera/Camera").GetComponent<Camera>();
        BattleManager.Instance.mainCamera = mainCamera;
        UItransform = transform.Find("Main Camera/Camera/Canvas2");
        gridBg = transform.Find("gridBg");
        my = transform.Find(BattleUI + "my").GetComponent<RoleInfoView>();
        other = transform.Find(BattleUI + "other").GetComponent<RoleInfoView>();
        openBag = transform.Find(BattleUI + "openBag");
        openBag.GetComponent<Button>().onClick.AddListener(() => UIManager.Instance.ShowModule(UIEnum.Panel_Shop));//战斗商店
        roleHead = transform.Find(BattleUI + "my/MyroleHead");
        AliveEgg = transform.Find(BattleUI + "AliveEgg");
        AliveEgg.gameObject.SetActive(false);
        expImg = transform.Find(BattleUI + "exp").GetComponent<Image>();
        touMingExpImg = transform.Find(BattleUI + "touMingExp").GetComponent<Image>();
        readBar = transform.Find(BattleUI + "readBar").GetComponent<Image>();
    }

    public virtual void LoadMapRes()
    {
        SetExpAmount(0f);
        SetTouMingExpAmount(0f);
    }

    public virtual void RemoveRes()
    {
        textFontList.Clear();
        terrainList.Clear();
        skillChioseRange.Clear();
    }

    /// <summary>
    /// The messages every battle view shares; the views call it after their own cases.
    /// </summary>
    public void ProcessEventBase(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 2069://空技能格: 学一个已解锁未学 (0级) 的技能, 12041 → 301; 新手战场上新号还没有: 学技能表的第一个 (服务器那时解锁)
                Skill unlearned = PlayerManager.Instance.usedSkills.Find(k => k.level == 0);
                if (unlearned != null) SendMsg(new MsgBaseObject(12041, unlearned.id));
                else if (BattleManager.mapType == MapType.MapNewPlayer) foreach (int id in SkilltypeSheet.GetDictionary().Keys) { SendMsg(new MsgBaseObject(12041, id)); break; }
                break;
            case 2044://读条进度 0-1
                readBar.fillAmount = (float)((MsgBaseObject)msg).data;
                break;
            case (ushort)SlgMsg.TERRAIN_MOVE_RANGE://可移动的格子 (List<MoveNode>, name)
                ShowMoveRange((List<MoveNode>)((MsgBaseObject)msg).data);
                break;
            case (ushort)SlgMsg.TERRAIN_CLOSE_RANGE:
                foreach (GameObject go in terrainList) go.SetActive(false);
                break;
            case GameMsg.Mine_GREEN_NODE://技能可选的格子 (List<MoveNode>, skillId, name): a click chooses the cell
                int skillId = (int)((MsgBaseObject)msg).data1;
                ShowSkillRange((List<MoveNode>)((MsgBaseObject)msg).data, key => { skillKey = key; BattleManager.Instance.ProcessMenu(SlgBattleState.SkillChioseRange, BattleManager.Instance.roleBase, new SkillRangeValue { skillId = skillId, chioseKey = key }); });
                break;
            case Command.BF_ROLE_SHOW_RANGE_TERRAIN://技能作用的格子 (List<MoveNode>, name, Object): a click confirms the cast there (12017)
                ShowSkillRange((List<MoveNode>)((MsgBaseObject)msg).data, key => SendMsg(new MsgBaseObject(12017, BattleManager.Instance.roleBase.Skill.currentChioseSkillId, skillKey)));
                break;
            case GameMsg.Map_ClearAll:
            case Command.BF_CLEAR_SHOW_RANGE_TERRAIN:
                foreach (GameObject go in skillChioseRange) go.SetActive(false);
                break;
        }
    }

    private string skillKey;

    /// <summary>
    /// Puts the skill tiles on the cells, each named "skill " + its key; a click on one calls click with the key.
    /// </summary>
    void ShowSkillRange(List<MoveNode> nodes, Action<string> click)
    {
        foreach (GameObject go in skillChioseRange) go.SetActive(false);
        for (int i = 0; i < nodes.Count && i < skillChioseRange.Count; i++)
        {
            string key = nodes[i].key;
            GameObject go = skillChioseRange[i];
            go.name = "skill " + key;
            TerrainManager.Instance.SetTerrainPos(key, go, TransType.SkillRange);
            go.SetActive(true);
            Button btn = go.GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => click(key));
        }
    }

    /// <summary>
    /// Puts the move tiles on the local role's reachable cells, each named by its key; a click on one
    /// asks the server to walk the path there (12014); the tutorial walks it offline.
    /// </summary>
    void ShowMoveRange(List<MoveNode> nodes)
    {
        RoleBase role = BattleManager.Instance.roleBase;
        for (int i = 0; i < nodes.Count && i < terrainList.Count; i++)
        {
            string key = nodes[i].key;
            GameObject go = terrainList[i];
            go.name = key;
            TerrainManager.Instance.SetTerrainPos(key, go, TransType.Move);
            go.SetActive(true);
            Button btn = go.GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                List<string> path = role.GetPathList(TerrainManager.Instance.terrainValue, key);
                if (BattleManager.mapType == MapType.MapNewPlayer) Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.Move, path);//新手: offline
                else SendMsg(new MsgBaseObject(12014, PlayerManager.Instance.currentRoomId, path));
            });
        }
    }

    /// <summary>
    /// Called every frame by the views: while the map picture is held, the mouse movement pans the
    /// camera.
    /// </summary>
    public void UpdateView()
    {
        if (!isDrag) return;
        Vector3 delta = Input.mousePosition - dragMouse;
        dragMouse = Input.mousePosition;
        if (delta.x != 0 || delta.y != 0)
        {
            SendMsg(new MsgBaseObject(18001, -delta.x, -delta.y));
        }
    }

    /// <summary>
    /// Makes the map picture (the child of gridBg named name) draggable.
    /// </summary>
    public void InitDragPic(string name)
    {
        UIBehaviour drag = UIBehaviour.Get(gridBg.Find(name).gameObject);
        drag.onDown = (go) => { isDrag = true; dragMouse = Input.mousePosition; };
        drag.onUp = (go) => { isDrag = false; };
    }

    public void SetExpAmount(float amount)
    {
        expImg.fillAmount = amount;
    }

    /// <summary>
    /// The pale bar ahead of the exp bar (exp about to be gained).
    /// </summary>
    public void SetTouMingExpAmount(float amount)
    {
        touMingExpImg.fillAmount = amount;
    }

    /// <summary>
    /// Clears the pools that the AddSyn* batches fill; list is added to them when given.
    /// </summary>
    public IEnumerator InitSynListObject(List<GameObject> list, Action action)
    {
        textFontList.Clear();
        terrainList.Clear();
        skillChioseRange.Clear();
        if (list != null) terrainList.AddRange(list);
        yield return null;
        if (action != null) action();
    }

    /// <summary>
    /// Builds a RoleBase on a RoleModen widget for each user, the local user first (it becomes
    /// BattleManager.roleBase and gets its own controls through Init), one a frame.
    /// </summary>
    public IEnumerator InitSynRole(Dictionary<int, WarUser> roles, Action action)
    {
        List<WarUser> list = new List<WarUser>(roles.Values);
        list.Sort((a, b) => (b.uid == PlayerManager.Instance.user.id).CompareTo(a.uid == PlayerManager.Instance.user.id));
        foreach (WarUser user in list)
        {
            GameObject go = UIManager.Instance.ShowWidth(UIWidth.RoleModen);
            RoleBase roleBase = go.AddComponent<RoleBase>();
            roleBase.InitInfo(user);
            roleBase.GetAnimator().InitAnimator();
            roleBase.GetHPMPView().InitHpMp();
            if (user.uid == PlayerManager.Instance.user.id)
            {
                BattleManager.Instance.roleBase = roleBase;
                roleBase.Init();
            }
            BattleManager.Instance.AddRoleBase(roleBase.id, roleBase);
            TerrainManager.Instance.LoadRoleTerrain(roleBase);
            go.name = roleBase.roleName;
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, TerrainManager.roleZ);
            yield return null;
        }
        if (action != null) action();
    }

    /// <summary>
    /// Pools of hidden objects made ahead for the battle texts, move tiles and skill-range tiles,
    /// 20 a frame.
    /// </summary>
    public IEnumerator AddSynTextFont(List<GameObject> list, int count = 100, Action action = null)
    {
        return AddSyn<Text>(list, "TextFont", count, action);
    }

    public IEnumerator AddSynListMoveGameObject(List<GameObject> list, int count = 100, Action action = null)
    {
        return AddSyn<Button>(list, "MoveGrid", count, action);
    }

    public IEnumerator AddSynListSkillButton(List<GameObject> list, int count, Action action)
    {
        return AddSyn<Button>(list, "SkillGrid", count, action);
    }

    private IEnumerator AddSyn<T>(List<GameObject> list, string name, int count, Action action) where T : Component
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<T>();
            go.transform.SetParent(gridBg);
            go.SetActive(false);
            list.Add(go);
            if (i % 20 == 19) yield return null;
        }
        if (action != null) action();
    }

    /// <summary>
    /// Turns off best-fit sizing of the HUD texts, so each keeps its own font size.
    /// </summary>
    public void FontDiscrete()
    {
        foreach (Text text in UItransform.GetComponentsInChildren<Text>())
        {
            text.resizeTextForBestFit = false;
        }
    }

    /// <summary>
    /// Tells the fog layer the edge of the playable square [range, currentMapSize).
    /// </summary>
    public void SendMapMix()
    {
        List<string> keys = new List<string>();
        for (int i = range; i < currentMapSize; i++)
        {
            keys.Add(range + "," + i);
            keys.Add((currentMapSize - 1) + "," + i);
        }
        SendMsg(new MsgBaseObject((ushort)MsgIdEvtGame.MSG_HUB_MAIN_WARFOG_DRAWPASSAGE, keys));
    }
}
