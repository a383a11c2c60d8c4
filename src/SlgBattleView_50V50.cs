/*
 * Drives a battle screen. On Awake it binds its UI under the 50V50 canvas node, registers for
 * battle messages and shows a loading widget. Once asset bundles are ready it runs LoadMapRes, a
 * chain of nested coroutine callbacks that loads audio, effects, skeletons, the map, crystals,
 * terrain and roles mostly one after another before starting play. ProcessEvent then routes
 * incoming messages to handlers that update the coin text, alive icons, crystal counters, respawn
 * countdown, ranking tables and the minimap. The minimap keeps two pools of marker images, friend
 * and enemy, in which a disabled image counts as free; InitMapInfo and AddMapInfo hand them to
 * roles, and CloseMapRoleBase frees them all. OnDestroy unregisters the message ids and clears
 * manager resources.
 */
using LuaFramework;
using protobuf;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗界面50x50 
/// </summary>
public class SlgBattleView_50V50 : SlgBattleBaseView
{
    //复活时间
    private GameObject diedTime;
    //复活时间字体
    private Text diedFont;
    private Image roomId;
    //金币数量
    private Text coinNum;
    //开启地图按钮
    private Button map_Btn_Open;
    //关闭地图按钮
    private Button map_Btn_Close;
    //地图
    private GameObject map;
    //地图关闭
    private Button map_Close;
    //己方瓦片 
    private Image tempFriend;
    //敌方瓦片 
    private Image tempEnemy;
    //水晶
    private Image[] crystal_B = new Image[3];
    //水晶
    private Image[] crystal_R = new Image[3];
    //存活显示
    private Image[] alive = new Image[5];
    //瓦片
    private Transform friendTs;
    //瓦片
    private Transform enemyTs;
    //角色
    private Transform roleBase;
    //角色
    public List<Image> friend = new List<Image>();
    //角色
    public List<Image> enemy = new List<Image>();

    /// <summary>
    /// Minimap marker reserved for the local player's role; InitMapInfo assigns it instead of
    /// taking one from the friend pool.
    /// </summary>
    private Image myRoleBase;

    //水晶 上路
    private Image crystal_Up_Blue;
    //水晶 上路
    private Image crystal_Up_Red;
    /// <summary>
    /// Shown when a crystal's cryInfo.Team is 0; for team 0, 1 or 2, InitCrystal leaves exactly one
    /// of the three upper images enabled.
    /// </summary>
    private Image crystal_Up_Hui;

    //水晶 中路
    private Image crystal_Mid_Blue;
    //水晶 中路
    private Image crystal_Mid_Red;
    /// <summary>
    /// Middle counterpart of crystal_Up_Hui, set from the second crystal InitCrystal enumerates.
    /// </summary>
    private Image crystal_Mid_Hui;

    //水晶 下路
    private Image crystal_Down_Blue;
    //水晶 下路
    private Image crystal_Down_Red;
    /// <summary>
    /// Lower counterpart of crystal_Up_Hui, set from the third crystal InitCrystal enumerates.
    /// </summary>
    private Image crystal_Down_Hui;

    /// <summary>
    /// Root of the ranking panel; RankTextClear blanks every active Text found under it.
    /// </summary>
    private Transform rankText;
    //击杀第一
    private Transform rankKill1;
    //击杀第二
    private Transform rankKill2;
    //击杀第三
    private Transform rankKill3;
    //伤害第一
    private Transform rankDamage1;
    //伤害第二
    private Transform rankDamage2;
    //伤害第三
    private Transform rankDamage3;
    //承受第一
    private Transform rankHurt1;
    //承受第二
    private Transform rankHurt2;
    //承受第三
    private Transform rankHurt3;
    //治疗第一
    private Transform rankCure1;
    //治疗第二
    private Transform rankCure2;
    //治疗第三
    private Transform rankCure3;

    /// <summary>
    /// Texts of a ranking row, filled by ShowRank as [0] num, [1] nickname, [2] val. This relies on
    /// each row node having at least three Text children, in that hierarchy order.
    /// </summary>
    private Text[] kill1;
    private Text[] kill2;
    private Text[] kill3;
    private Text[] damage1;
    private Text[] damage2;
    private Text[] damage3;
    private Text[] hurt1;
    private Text[] hurt2;
    private Text[] hurt3;
    private Text[] cure1;
    private Text[] cure2;
    private Text[] cure3;


    /// <summary>
    /// 消息处理
    /// </summary>
    /// <param name="msg"></param>
    public override void ProcessEvent(MsgBase msg)
    {
        // Each case casts the message to MsgBaseObject and unboxes its data fields to the types
        // the sender packed. Ids with no case here still reach base.ProcessEventBase after the
        // switch.
        switch (msg.msgId)
        {
            //水晶
            case SlgBattleEvent.UPDATE_CRYSTAL:
                var updateCrystal = msg as MsgBaseObject;
                // data holds the crystal list and data1 the team number, both passed straight to
                // SetCrystal.
                List<Sj> sj = (List<Sj>)updateCrystal.data;
                int team = (int)updateCrystal.data1;
                SetCrystal(sj, team);
                break;
            //战场币增加更新
            case SlgBattleEvent.ADD_COIN:
                var addCoin = msg as MsgBaseObject;
                // ADD_COIN and REDUCE_COIN both show the carried value as the new total; nothing
                // is added to or subtracted from the displayed number here.
                int addC = (int)addCoin.data;
                ShowCoin(addC);
                break;
            //战场币减少更新
            case SlgBattleEvent.REDUCE_COIN:
                var reduceCoin = msg as MsgBaseObject;
                int reduceC = (int)reduceCoin.data;
                ShowCoin(reduceC);
                break;
            //时间到退出
            case SlgBattleEvent.EXIT_BATTLE:
                var exitBattle = msg as MsgBaseObject;
                // data is the id of the role that leaves; ExitBattle looks it up in BattleManager.
                ExitBattle((int)exitBattle.data);
                break;
            //存活状态
            case SlgBattleEvent.ALIVE:
                var alive = msg as MsgBaseObject;
                var aliveNum = (int)alive.data;
                SetAlive(aliveNum);
                break;
            //水晶状态
            case SlgBattleEvent.CRYSTAL:
                // Refreshes the three minimap crystal icons from the crystal registry, without
                // touching the HUD counters.
                InitCrystal(BattleManager.Instance.crystal.GetTemp());
                break;
            //增加角色信息
            case MsgBaseEvent.ADD_ROLE:
                var a = msg as MsgBaseObject;
                WarUser r = (WarUser)a.data;
                // The role is stored in PlayerManager first and then read back by uid, so the
                // stored WarUser is what AddRoleInfo builds from.
                PlayerManager.Instance.AddRoleInfo(r);
                AddRoleInfo(PlayerManager.Instance.GetRoleInfo(r.uid));
                break;
            //设置复活倒计时
            case SlgBattleEvent.DEAD_INFO:
                // The countdown always starts from 10 seconds, whatever DEAD_INFO carries.
                SetDiedDaoJiShi(10);
                break;
            case SlgBattleEvent.SHOW_MAP:
                // Toggles the minimap. If the open button is visible the map is hidden, so
                // clicking it opens the map; otherwise map_Close's handler hides it.
                if (map_Btn_Close.gameObject.activeSelf)
                    map_Btn_Close.onClick.Invoke();
                else
                    map_Close.onClick.Invoke();
                break;
            case SlgBattleEvent.SORT:
                // data to data3 carry four ranking lists, in kill, damage, hurt and cure order;
                // ShowRank receives them with types 1 to 4.
                var val = msg as MsgBaseObject;
                List<Sort> killSort = (List<Sort>)val.data;
                List<Sort> damageSort = (List<Sort>)val.data1;
                List<Sort> hurtSort = (List<Sort>)val.data2;
                List<Sort> cureSort = (List<Sort>)val.data3;
                // Does the same map opening as the map_Btn_Close handler in Init, but fills the
                // rankings from this message instead of sending the request.
                map_Btn_Open.gameObject.SetActive(true);
                map_Btn_Close.gameObject.SetActive(false);
                map.gameObject.SetActive(true);
                InitMapInfo(BattleManager.Instance.roleBaseMr);
                InitCrystal(BattleManager.Instance.crystal.GetTemp());
                // Blanking first matters because ShowRank only writes the rows a list has; a list
                // with fewer than three entries would otherwise leave older names in the remaining
                // rows.
                RankTextClear();
                ShowRank(killSort, 1);
                ShowRank(damageSort, 2);
                ShowRank(hurtSort, 3);
                ShowRank(cureSort, 4);
                break;
        }
        // Runs for every message, after any case above has run.
        base.ProcessEventBase(msg);
    }

    /// <summary>
    /// Init must run before Loading, since LoadMapRes and its callbacks use the UI references and
    /// message registration that Init sets up.
    /// </summary>
    private void Awake()
    {
        Init();
        Loading();
    }
    /// <summary>
    /// 加载
    /// </summary>
    public void Loading()
    {
        //显示载入界面
        GameObject go = UIManager.Instance.ShowWidth(UIWidth.BattleLoading_50V50);
        // The loading widget is parented to the main camera, 450 units in front and scaled by 1.3
        // on x and y.
        go.AddComponent<BattleLoading_50V50>();
        go.transform.SetParent(mainCamera.transform); go.transform.localPosition = new Vector3(0, 0, 450); go.transform.localScale = new Vector3(1.3f, 1.3f, 1);
        // If asset bundles are already loaded the map loads at once; otherwise a SetInterval
        // component polls IsLoad on a 0.1 step with no time limit.
        if (AssetBundleManager.Instance.IsLoad())
            LoadMapRes();
        else
        {
            SetInterval a = null;
            a = gameObject.AddComponent<SetInterval>().StartFun(0, Mathf.Infinity, 0.1f, () =>
            {
                if (AssetBundleManager.Instance.IsLoad())
                {
                    LoadMapRes();
                    // Removing the SetInterval stops the polling, so LoadMapRes runs only once
                    // from this path.
                    Destroy(a);
                }
            });
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        // The 50V50 node is activated here; every lookup below uses paths under it, so renaming
        // the hierarchy breaks the matching Find and leaves that field null.
        transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50").gameObject.SetActive(true);
        diedTime = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Died").gameObject;

        // Index 0 to 2 of crystal_B and crystal_R map to the lan1-3 and hong1-3 nodes; SetCrystal
        // lights them from index 2 downward.
        crystal_B[0] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/lan/lan1").GetComponent<Image>();
        crystal_B[1] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/lan/lan2").GetComponent<Image>();
        crystal_B[2] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/lan/lan3").GetComponent<Image>();

        crystal_R[0] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/hong/hong1").GetComponent<Image>();
        crystal_R[1] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/hong/hong2").GetComponent<Image>();
        crystal_R[2] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/hong/hong3").GetComponent<Image>();

        alive[0] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang1").GetComponent<Image>();
        alive[1] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang2").GetComponent<Image>();
        alive[2] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang3").GetComponent<Image>();
        alive[3] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang4").GetComponent<Image>();
        alive[4] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang5").GetComponent<Image>();

        coinNum = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/money_Count").GetComponent<Text>();


        map_Btn_Open = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map_Btn_Open").GetComponent<Button>();
        map_Btn_Close = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map_Btn_Close").GetComponent<Button>();
        map = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map").gameObject;
        // map_Close is a Button component on the Map object itself, so a click on the map's
        // raycast area closes it.
        map_Close = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map").GetComponent<Button>();



        tempFriend = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/tempFriend").GetComponent<Image>();
        tempEnemy = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/tempEnemy").GetComponent<Image>();
        friendTs = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Friend");
        enemyTs = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Enemy");

        roleBase = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/RoleBase");
        myRoleBase = roleBase.Find("MyRoleBase").GetComponent<Image>();


        crystal_Up_Blue = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalUp/blue").GetComponent<Image>();
        crystal_Up_Red = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalUp/red").GetComponent<Image>();
        crystal_Up_Hui = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalUp/hui").GetComponent<Image>();

        crystal_Mid_Blue = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalMid/blue").GetComponent<Image>();
        crystal_Mid_Red = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalMid/red").GetComponent<Image>();
        crystal_Mid_Hui = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalMid/hui").GetComponent<Image>();



        crystal_Down_Blue = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalDown/blue").GetComponent<Image>();
        crystal_Down_Red = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalDown/red").GetComponent<Image>();
        crystal_Down_Hui = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/CrystalDown/hui").GetComponent<Image>();



        rankText = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText");

        rankKill1 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankKill/no1");
        rankKill2 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankKill/no2");
        rankKill3 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankKill/no3");
        rankDamage1 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankDamage/no1");
        rankDamage2 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankDamage/no2");
        rankDamage3 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankDamage/no3");
        rankHurt1 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankHurt/no1");
        rankHurt2 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankHurt/no2");
        rankHurt3 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankHurt/no3");
        rankCure1 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankCure/no1");
        rankCure2 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankCure/no2");
        rankCure3 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankCure/no3");

        // GetComponentsInChildren returns Texts in hierarchy order, which fixes which child
        // ShowRank treats as num, nickname and val.
        kill1 = rankKill1.GetComponentsInChildren<Text>();
        kill2 = rankKill2.GetComponentsInChildren<Text>();
        kill3 = rankKill3.GetComponentsInChildren<Text>();
        damage1 = rankDamage1.GetComponentsInChildren<Text>();
        damage2 = rankDamage2.GetComponentsInChildren<Text>();
        damage3 = rankDamage3.GetComponentsInChildren<Text>();
        hurt1 = rankHurt1.GetComponentsInChildren<Text>();
        hurt2 = rankHurt2.GetComponentsInChildren<Text>();
        hurt3 = rankHurt3.GetComponentsInChildren<Text>();
        cure1 = rankCure1.GetComponentsInChildren<Text>();
        cure2 = rankCure2.GetComponentsInChildren<Text>();
        cure3 = rankCure3.GetComponentsInChildren<Text>();



        // Closing hides the map, swaps the two toggle buttons and disables every pooled marker,
        // freeing them for FindImageUnEnabled.
        map_Close.onClick.AddListener(() =>
        {
            map.gameObject.SetActive(false);
            map_Btn_Close.gameObject.SetActive(true);
            map_Btn_Open.gameObject.SetActive(false);
            CloseMapRoleBase();
        });
        // The map starts closed, so only map_Btn_Close is visible; the two buttons are always
        // shown one at a time.
        map_Btn_Open.gameObject.SetActive(false);
        // Opening shows the map, assigns markers to all roles, refreshes the crystal icons and
        // sends a request message; a SORT message repeats this opening and fills the ranking
        // panel.
        map_Btn_Close.onClick.AddListener(() =>
        {
            map_Btn_Open.gameObject.SetActive(true);
            map_Btn_Close.gameObject.SetActive(false);
            map.gameObject.SetActive(true);
            InitMapInfo(BattleManager.Instance.roleBaseMr);
            InitCrystal(BattleManager.Instance.crystal.GetTemp());
            //请求排序
            SendMsg(new MsgBase(12055));
        });
        map.gameObject.SetActive(false);
        diedTime.SetActive(false);
        // includeInactive is true because diedTime has just been deactivated; a plain lookup does
        // not search inactive objects and would return null.
        diedFont = diedTime.GetComponentInChildren<Text>(true);
        //需要监听的消息
        msgIds = new ushort[]{
                              SlgBattleEvent.DEAD_INFO,
                              2007,
                              SlgBattleEvent.MOVE_ROLEBASE,
                              2009,
                              2010,
                              2011,
                              2012,
                              2013,
                              2014,
                              2015,
                              2017,
                              2023,
                              2024,
                              2016,
                              SlgBattleEvent.ALIVE,
                              MsgBaseEvent.ADD_ROLE,
                              SlgBattleEvent.EXIT_BATTLE,
                              2043,
                              SlgBattleEvent.UPDATE_CRYSTAL,
                              SlgBattleEvent.ADD_COIN,
                              2044,
                              2046,
                              2047,
                              SlgBattleEvent.REDUCE_COIN,
                              SlgBattleEvent.CRYSTAL,
                              SlgBattleEvent.SHOW_MAP,
                              SlgBattleEvent.SORT,
                              SlgBattleEvent.MAP_CRYSTAL,
                              2060
                              };
        // The same msgIds array is passed to UnRegistSelf in OnDestroy, so it must stay assigned
        // while the view lives.
        RegistSelf(this, msgIds);
    }

    void Update()
    {
        // Pressing G sends the LEFT command with the current room id, the same message the respawn
        // countdown sends when no revives remain.
        if (Input.GetKeyDown("g"))
        {
            SendMsg(new MsgBaseObject(CmdCode.LEFT, PlayerManager.Instance.currentRoomId));
        }
        UpdateView();
    }

    /// <summary>
    /// id is the role id used as the key in BattleManager; an unknown id does nothing.
    /// </summary>
    private void ExitBattle(int id)
    {
        RoleBase r = BattleManager.Instance.GetRoleBaseByName(id);
        if (r != null)
        {
            // When the leaving role is the local player the scene changes to GameTown, and the
            // role objects are left to that scene change.
            if (r.IsMyself())
            {
                SendMsg(new MsgBaseObject(MsgBaseEvent.CHANGE_SCENE, UIWidth.GameTown.ToString()));
            }
            else
            {
                //移除碰撞体
                TerrainManager.Instance.RemoveRoleTerrain(r.terrainKey);
                // 移除信息
                PlayerManager.Instance.RemoveRoleInfo(id);
                //移除角色
                BattleManager.Instance.RemoveRoleBase(id);
                //移除小地图角色
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(SlgBattleEvent.MOVE_ROLEBASE, r.terrainKey));
                GameObject.Destroy(r.gameObject);
            }
        }
    }

    /// <summary>
    /// 加载
    /// </summary>
    public override void LoadMapRes()
    {
        // The rest of the steps run inside nested callbacks, so each stage starts only after the
        // previous coroutine reports completion.
        base.LoadMapRes();
        //加载动画
        AnimationManager.Instance.LoadHpMpController(AnimationManager.HPAnimationLeft);
        AnimationManager.Instance.LoadHpMpController(AnimationManager.MPAnimationLeft);
        AnimationManager.Instance.LoadHpMpController(AnimationManager.HPAnimationRight);
        AnimationManager.Instance.LoadHpMpController(AnimationManager.MPAnimationRight);
        AnimationManager.Instance.LoadHpMpController(AnimationManager.AnimationCrit);
        AnimationManager.Instance.LoadHpMpController(AnimationManager.AnimationCash);

        //地图音乐
        string[] musicAll = new string[] { "0036", "0065" };
        // Each StartCoroutine below passes a callback that starts the next stage: music, then
        // effects, then skeleton data, then the map and its crystals.
        StartCoroutine(MusicManager.Instance.LoadAudioBGAssetBundle(musicAll, () =>
        {
            // 根据地图，获取地图上需要使用的所有的特效
            string[] effectAll = EffectManager.Instance.EffectAll();
            //特效预加载
            StartCoroutine(EffectManager.Instance.LoadEffectAssetBundle(effectAll, () =>
            {
                string[] skeletonDataAssetName = new string[] {
                                                    "1-rou",
                                                    "2-rou",
                                                    "crystal",
                                                    "chi"
                };
                // stateNames goes to LoadSkeletonDataAsset as its last argument, together with the
                // four skeleton asset names.
                string[] stateNames = new string[] {
                                                    "chi1","chi1_b",
                                                    "chi2","chi2_b",
                                                    "chi3","chi3_b"
                };
                StartCoroutine(AnimationManager.Instance.LoadSkeletonDataAsset(skeletonDataAssetName, () =>
                {
                    //加载地图
                    GameObject map = UIManager.Instance.ShowWidth(UIWidth._50V50_Resouce);
                    // The map prefab is placed under gridBg at its origin, and BattleMode50V50 on
                    // it loads the crystal towers from BattleManager.item.sjs.
                    map.transform.SetParent(gridBg.transform);
                    map.transform.localPosition = Vector3.zero;
                    BattleMode50V50 bm = map.GetComponent<BattleMode50V50>();
                    //加载水晶塔
                    StartCoroutine(bm.LoadCrystal(BattleManager.item.sjs, () =>
                    {
                        //加载地图基础设施
                        StartCoroutine(bm.LoadResouce("_50V50_Res"));
                        //设置地图矫正
                        gridBg.transform.localPosition = new Vector3(-5556, 1882, 0);
                        InitDragPic(map.name);
                        StartCoroutine(InitSynListObject(null, () =>
                        {
                            //加载碰撞体
                            StartCoroutine(TerrainManager.Instance.LoadTerrain(MapType.Map50V50, "3", () =>
                            {
                                //加载战场玩家
                                SendMsg(new MsgBaseObject(SlgBattleEvent.INITROOM, BattleManager.item.warusers));
                                SendMsg(new MsgBaseObject(2268, BattleManager.item.warusers));
                                //加载角色
                                StartCoroutine(InitSynRole(PlayerManager.Instance.roleInfoList, () =>
                                {
                                    //复活显示冷却时间
                                    BattleManager.Instance.roleBase.InitReliveNum(MapType.Map50V50);
                                    //显示增益buff
                                    BattleManager.Instance.ProcessSkillBuff(BattleManager.item.buffs);
                                    //显示障碍物
                                    BattleManager.Instance.ProcessMenu(SlgBattleState.SkillBarrier, BattleManager.Instance.roleBase, BattleManager.item.barriers, false);
                                    //显示水晶
                                    for (int i = 0; i < BattleManager.item.sjs.Count; i++)
                                    {
                                        RoleBase r = BattleManager.Instance.crystal.GetT(BattleManager.item.sjs[i].id.ToString());
                                        if (r != null)
                                        {
                                            BattleManager.Instance.ProcessMenu(SlgBattleState.UpdateCrystalInfo, r, BattleManager.item.sjs[i], false);
                                        }
                                    }
                                    //小地图添加水晶塔
                                    SetCrystal(BattleManager.item.sjs, BattleManager.Instance.roleBase.team);
                                    //存活 更新
                                    SetAlive(BattleManager.Instance.roleBase.ReliveNum);
                                    //战场币
                                    ShowCoin(0);
                                    my.InitMy();
                                    other.InitOther(BattleManager.Instance.roleBase);
                                    FontDiscrete();
                                    // The enemy and friend pools are filled with 50 images each,
                                    // one frame later, before the minimap first opens. InitMapInfo
                                    // depends on these pools being large enough; AddMapInfo grows
                                    // them when no image is free.
                                    StartCoroutine(AddRoleBaseEnemy(50));
                                    StartCoroutine(AddRoleBaseFriend(50));
                                    // The four pool coroutines run side by side; only the skill
                                    // button pool's callback starts the battle, and it does not
                                    // wait for the others to finish.
                                    StartCoroutine(AddSynTextFont(textFontList, 200));
                                    StartCoroutine(AddSynListMoveGameObject(terrainList, 200));
                                    StartCoroutine(AddSynListSkillButton(skillChioseRange, 200, () =>
                                    {
                                        // Starting order: terrain begin command, network queueing
                                        // switched on, camera opened on the local role, then the
                                        // minimap crystal display.
                                        SendMsg(new MsgBase(CmdCode.TER_BEGIN));
                                        NetWorkManager.Instance.SetIsQue(true);
                                        SendMsg(new MsgBaseObject(MsgBaseEvent.OPENCAM, BattleManager.Instance.roleBase.transform));
                                        //小地图显示水晶
                                        SendMsg(new MsgBase(SlgBattleEvent.MAP_CRYSTAL));
                                    }));
                                }));
                            }));
                        }));
                    }));
                }, stateNames));
            }));
        }));
    }

    /// <summary>
    /// Assigns minimap markers by position, not by free state. The local role gets myRoleBase,
    /// teammates take friend[0], friend[1] and so on, and the others take enemy[0], enemy[1] and so
    /// on. Example: local, teammate A, enemy B, teammate C gives A friend[0], C friend[1] and B
    /// enemy[0].
    /// </summary>
    private void InitMapInfo(Dictionary<int, RoleBase> roleMgr)
    {
        int g_Index = 0, r_Index = 0;
        foreach (RoleBase role in roleMgr.Values)
        {
            if (role.IsMyself())
            {
                // myRoleBase is moved under roleBase and positioned by SetMapRoleBase from the
                // role's terrainKey.
                role.mapBase = myRoleBase;
                role.mapBase.transform.SetParent(roleBase);
                role.SetMapRoleBase(role.terrainKey);
                continue;
            }
            if (role.IsMyTeam())
            {
                if (friend.Count <= g_Index)
                {
                    AddRoleBaseFriend(5, () =>
                    {
                        role.mapBase = friend[g_Index];
                        role.mapBase.enabled = true;
                        role.mapBase.transform.SetParent(roleBase);
                        role.SetMapRoleBase(role.terrainKey);
                        g_Index++;
                    });
                }
                else
                {
                    // Enabling the image marks it in use, so FindImageUnEnabled will not hand it
                    // to a later AddMapInfo.
                    role.mapBase = friend[g_Index];
                    role.mapBase.enabled = true;
                    role.mapBase.transform.SetParent(roleBase);
                    role.SetMapRoleBase(role.terrainKey);
                    g_Index++;
                }
            }
            else
            {
                if (enemy.Count <= r_Index)
                {
                    AddRoleBaseEnemy(5, () =>
                    {
                        role.mapBase = enemy[r_Index];
                        role.mapBase.enabled = true;
                        role.mapBase.transform.SetParent(roleBase);
                        role.SetMapRoleBase(role.terrainKey);
                        r_Index++;
                    });
                }
                else
                {
                    role.mapBase = enemy[r_Index];
                    role.mapBase.enabled = true;
                    role.mapBase.transform.SetParent(roleBase);
                    role.SetMapRoleBase(role.terrainKey);
                    r_Index++;
                }
            }
        }
    }

    /// <summary>
    /// Gives one newly added role a free marker, the first disabled image in its team's pool.
    /// </summary>
    private void AddMapInfo(RoleBase role)
    {
        if (role.IsMyTeam())
        {
            role.mapBase = FindImageUnEnabled(friend);
            if (role.mapBase == null)
            {
                // The pool grows by 5 first; the role then takes a free image from it.
                StartCoroutine(AddRoleBaseFriend(5, () =>
                {
                    role.mapBase = FindImageUnEnabled(friend);
                    role.mapBase.enabled = true;
                    role.mapBase.transform.SetParent(roleBase);
                    role.SetMapRoleBase(role.terrainKey);
                }));
            }
            else
            {
                // A free image was found, so it is claimed at once by enabling it and placing it
                // from the role's terrainKey.
                role.mapBase.enabled = true;
                role.mapBase.transform.SetParent(roleBase);
                role.SetMapRoleBase(role.terrainKey);
            }
        }
        else
        {
            role.mapBase = FindImageUnEnabled(enemy);
            if (role.mapBase == null)
            {
                // As with friends, the enemy pool grows first.
                StartCoroutine(AddRoleBaseEnemy(5, () =>
                {
                    role.mapBase = FindImageUnEnabled(enemy);
                    role.mapBase.enabled = true;
                    role.mapBase.transform.SetParent(roleBase);
                    role.SetMapRoleBase(role.terrainKey);
                }));
            }
            else
            {
                role.mapBase.enabled = true;
                role.mapBase.transform.SetParent(roleBase);
                role.SetMapRoleBase(role.terrainKey);
            }
        }
    }

    /// <summary>
    /// A disabled image means a free pool slot; returns the first one, or null when the list is
    /// empty or every image is enabled.
    /// </summary>
    private Image FindImageUnEnabled(List<Image> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].enabled)
            {
                return list[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void InitCrystal(Dictionary<string, RoleBase> roleMgr)
    {
        // Crystals are mapped by the order the registry dictionary yields them: the first to the
        // upper icons, the second to the middle, the third to the lower. Any further crystals are
        // ignored.
        int i = 0;
        foreach (RoleBase role in roleMgr.Values)
        {
            if (i == 0)
            {
                // Team 0 shows the Hui image, team 1 red and team 2 blue; any other team value
                // leaves that crystal's images as they were.
                if (role.cryInfo.Team == 0)
                {
                    crystal_Up_Blue.enabled = false;
                    crystal_Up_Red.enabled = false;
                    crystal_Up_Hui.enabled = true;
                }
                else if (role.cryInfo.Team == 1)
                {
                    crystal_Up_Blue.enabled = false;
                    crystal_Up_Red.enabled = true;
                    crystal_Up_Hui.enabled = false;
                }
                else if (role.cryInfo.Team == 2)
                {
                    crystal_Up_Blue.enabled = true;
                    crystal_Up_Red.enabled = false;
                    crystal_Up_Hui.enabled = false;
                }
            }
            else if (i == 1)
            {
                if (role.cryInfo.Team == 0)
                {
                    crystal_Mid_Blue.enabled = false;
                    crystal_Mid_Red.enabled = false;
                    crystal_Mid_Hui.enabled = true;
                }
                else if (role.cryInfo.Team == 1)
                {
                    crystal_Mid_Blue.enabled = false;
                    crystal_Mid_Red.enabled = true;
                    crystal_Mid_Hui.enabled = false;
                }
                else if (role.cryInfo.Team == 2)
                {
                    crystal_Mid_Blue.enabled = true;
                    crystal_Mid_Red.enabled = false;
                    crystal_Mid_Hui.enabled = false;
                }
            }
            else if (i == 2)
            {
                if (role.cryInfo.Team == 0)
                {
                    crystal_Down_Blue.enabled = false;
                    crystal_Down_Red.enabled = false;
                    crystal_Down_Hui.enabled = true;
                }
                else if (role.cryInfo.Team == 1)
                {
                    crystal_Down_Blue.enabled = false;
                    crystal_Down_Red.enabled = true;
                    crystal_Down_Hui.enabled = false;
                }
                else if (role.cryInfo.Team == 2)
                {
                    crystal_Down_Blue.enabled = true;
                    crystal_Down_Red.enabled = false;
                    crystal_Down_Hui.enabled = false;
                }
            }
            i++;
        }
    }

    /// <summary>
    /// Disables every pooled marker, so all become free for FindImageUnEnabled; myRoleBase is not
    /// touched.
    /// </summary>
    private void CloseMapRoleBase()
    {
        for (int i = 0; i < enemy.Count; i++)
        {
            enemy[i].enabled = false;
        }
        for (int i = 0; i < friend.Count; i++)
        {
            friend[i].enabled = false;
        }
    }

    /// <summary>
    /// Waits one frame, then adds count copies of tempFriend under friendTs and runs action once
    /// they are all in the list.
    /// </summary>
    public IEnumerator AddRoleBaseFriend(int count, Action action = null)
    {
        yield return 0;
        for (int i = 0; i < count; i++)
        {
            // SetParent keeps world space by default, so localScale is reset to one to undo any
            // scale change from reparenting.
            GameObject go = Instantiate(tempFriend.gameObject); go.transform.SetParent(friendTs); go.transform.localScale = Vector3.one;
            friend.Add(go.GetComponent<Image>());
        }
        if (action != null)
            action();
    }

    /// <summary>
    /// Enemy counterpart of AddRoleBaseFriend, copying tempEnemy under enemyTs.
    /// </summary>
    public IEnumerator AddRoleBaseEnemy(int count, Action action = null)
    {
        yield return 0;
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(tempEnemy.gameObject); go.transform.SetParent(enemyTs); go.transform.localScale = Vector3.one;
            enemy.Add(go.GetComponent<Image>());
        }
        if (action != null)
            action();
    }
    /// <summary>
    /// 设置存活状态
    /// </summary>
    public void SetAlive(int num)
    {
        switch (num)
        {
            case 5:
                alive[0].enabled = true;
                alive[1].enabled = true;
                alive[2].enabled = true;
                alive[3].enabled = true;
                alive[4].enabled = true;
                break;
            case 4:
                alive[0].enabled = true;
                alive[1].enabled = true;
                alive[2].enabled = true;
                alive[3].enabled = true;
                alive[4].enabled = false;
                break;
            case 3:
                alive[0].enabled = true;
                alive[1].enabled = true;
                alive[2].enabled = true;
                alive[3].enabled = false;
                alive[4].enabled = false;
                break;
            case 2:
                alive[0].enabled = true;
                alive[1].enabled = true;
                alive[2].enabled = false;
                alive[3].enabled = false;
                alive[4].enabled = false;
                break;
            case 1:
                alive[0].enabled = true;
                alive[1].enabled = false;
                alive[2].enabled = false;
                alive[3].enabled = false;
                alive[4].enabled = false;
                break;
            case 0:
                alive[0].enabled = false;
                alive[1].enabled = false;
                alive[2].enabled = false;
                alive[3].enabled = false;
                alive[4].enabled = false;
                break;
        }
    }
    /// <summary>
    /// 设置战场币
    /// </summary>
    /// <param name="num"></param>
    public void ShowCoin(int num)
    {
        // Shows the given value as the whole coin text.
        coinNum.text = num.ToString();
    }
    /// <summary>
    /// 设置剩余水晶塔数量
    /// </summary>
    /// <param name="sj"></param>
    /// <param name="team"></param>
    public void SetCrystal(List<Sj> sj, int team)
    {
        int red = 0, blue = 0;
        if (team == 1)
        {
            // Icons fill from index 2 downward; for example a count of 2 enables crystal_R[1] and
            // crystal_R[2]. A count above 3 leaves all icons unchanged.
            red = GetCrystalNum(sj, team);

            switch (red)
            {
                case 0:
                    crystal_R[0].enabled = false;
                    crystal_B[0].enabled = false;
                    crystal_R[1].enabled = false;
                    crystal_B[1].enabled = false;
                    crystal_R[2].enabled = false;
                    crystal_B[2].enabled = false;
                    break;
                case 1:
                    crystal_R[0].enabled = false;
                    crystal_B[0].enabled = false;
                    crystal_R[1].enabled = false;
                    crystal_B[1].enabled = false;
                    crystal_R[2].enabled = true;
                    crystal_B[2].enabled = false;
                    break;
                case 2:
                    crystal_R[0].enabled = false;
                    crystal_B[0].enabled = false;
                    crystal_R[1].enabled = true;
                    crystal_B[1].enabled = false;
                    crystal_R[2].enabled = true;
                    crystal_B[2].enabled = false;
                    break;
                case 3:
                    crystal_R[0].enabled = true;
                    crystal_B[0].enabled = false;
                    crystal_R[1].enabled = true;
                    crystal_B[1].enabled = false;
                    crystal_R[2].enabled = true;
                    crystal_B[2].enabled = false;
                    break;
            }
        }
        else if (team == 2)
        {
            blue = GetCrystalNum(sj, team);

            switch (blue)
            {
                case 0:
                    crystal_R[0].enabled = false;
                    crystal_B[0].enabled = false;
                    crystal_R[1].enabled = false;
                    crystal_B[1].enabled = false;
                    crystal_R[2].enabled = false;
                    crystal_B[2].enabled = false;
                    break;
                case 1:
                    crystal_R[0].enabled = false;
                    crystal_B[0].enabled = false;
                    crystal_R[1].enabled = false;
                    crystal_B[1].enabled = false;
                    crystal_R[2].enabled = false;
                    crystal_B[2].enabled = true;
                    break;
                case 2:
                    crystal_R[0].enabled = false;
                    crystal_B[0].enabled = false;
                    crystal_R[1].enabled = false;
                    crystal_B[1].enabled = true;
                    crystal_R[2].enabled = false;
                    crystal_B[2].enabled = true;
                    break;
                case 3:
                    crystal_R[0].enabled = false;
                    crystal_B[0].enabled = true;
                    crystal_R[1].enabled = false;
                    crystal_B[1].enabled = true;
                    crystal_R[2].enabled = false;
                    crystal_B[2].enabled = true;
                    break;
            }
        }
    }
    /// <summary>
    /// Counts the crystals in BattleManager.Instance.crystal whose cryInfo.Team equals team, so the
    /// result reflects the registry rather than the list passed in.
    /// </summary>
    private int GetCrystalNum(List<Sj> sj, int team)
    {
        int count = 0;
        foreach (RoleBase role in BattleManager.Instance.crystal.GetTemp().Values)
        {
            if (role.cryInfo.Team == team)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// 移除资源
    /// </summary>
    public override void RemoveRes()
    {
        // Clears the base view first, then the animation, effect, terrain, battle and music
        // managers in that order.
        base.RemoveRes();
        AnimationManager.Instance.ClearAll();
        EffectManager.Instance.ClearAll();
        TerrainManager.Instance.ClearAll();
        BattleManager.Instance.ClearAll();
        MusicManager.Instance.ClearAll();
    }
    /// <summary>
    /// 复活倒数
    /// </summary>
    /// <param name="time"></param>
    private void SetDiedDaoJiShi(float time)
    {
        // Each SetInterval tick lowers currentTime by one and shows it; starting from 10, the
        // first tick shows 9 and the tenth shows 0. Only a tick after that reaches the relive
        // branch.
        float currentTime = time;
        diedTime.SetActive(true);
        gameObject.AddComponent<SetInterval>().StartFun(0, time, 1, () =>
        {
            currentTime--;
            if (currentTime >= 0)
            {
                diedFont.text = currentTime.ToString();
            }
            else
            {
                // With revives left, a second SetInterval on a 0.02 step keeps calling
                // DeRoleQueue, whose callback hides the countdown and destroys that interval,
                // stored in roleAlive.Set.
                if (BattleManager.Instance.roleBase.ReliveNum > 0)
                {
                    BattleManager.Instance.roleBase.roleAlive.Set = gameObject.AddComponent<SetInterval>().StartFun(0, 5, 0.02f, () =>
                     {
                         BattleManager.Instance.roleBase.roleAlive.DeRoleQueue(() =>
                         {
                             diedTime.SetActive(false);
                             Destroy(BattleManager.Instance.roleBase.roleAlive.Set);
                         });
                     });
                }
                else
                {
                    // With no revives left, the player leaves the room through the LEFT command.
                    SendMsg(new MsgBaseObject(CmdCode.LEFT, PlayerManager.Instance.currentRoomId));
                }
            }
        });
    }

    /// <summary>
    /// Builds a role object from the stored WarUser, registers it in BattleManager and the terrain,
    /// and gives it a minimap marker. Nothing happens if the RoleModen widget cannot be shown.
    /// </summary>
    private void AddRoleInfo(WarUser role)
    {
        GameObject go = UIManager.Instance.ShowWidth(UIWidth.RoleModen);
        if (go != null)
        {
            RoleBase r = go.AddComponent<RoleBase>();
            r.InitInfo(role);
            r.GetAnimator().InitAnimator();//载入动画控制
            r.GetHPMPView().InitHpMp();//载入血条蓝条
            BattleManager.Instance.AddRoleBase(r.id, r);
            TerrainManager.Instance.LoadRoleTerrain(r);
            go.name = r.roleName;
            // z is set to -300 while the x and y from the widget are kept.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -300);
            AddMapInfo(r);
            // The minimap is told about the new role through MOVE_ROLEBASE with its terrainKey,
            // the same message ExitBattle sends on removal.
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(SlgBattleEvent.MOVE_ROLEBASE, r.terrainKey));
        }
    }
    /// <summary>
    /// 显示排行
    /// </summary>
    /// <param name="sort"></param>
    /// <param name="type"></param>
    private void ShowRank(List<Sort> sort, int type)
    {
        // type 1 fills the kill table, 2 damage, 3 hurt and 4 cure; any other value changes
        // nothing.
        switch (type)
        {
            case 1:
                // Up to the first three entries are shown, one per row; entries beyond the third
                // are ignored.
                if (sort.Count > 0)
                {
                    kill1[0].text = sort[0].num.ToString();
                    kill1[1].text = sort[0].nickname.ToString();
                    kill1[2].text = sort[0].val.ToString();
                }
                if (sort.Count > 1)
                {
                    kill2[0].text = sort[1].num.ToString();
                    kill2[1].text = sort[1].nickname.ToString();
                    kill2[2].text = sort[1].val.ToString();
                }
                if (sort.Count > 2)
                {
                    kill3[0].text = sort[2].num.ToString();
                    kill3[1].text = sort[2].nickname.ToString();
                    kill3[2].text = sort[2].val.ToString();
                }
                break;
            case 2:
                if (sort.Count > 0)
                {
                    damage1[0].text = sort[0].num.ToString();
                    damage1[1].text = sort[0].nickname.ToString();
                    damage1[2].text = sort[0].val.ToString();
                }
                if (sort.Count > 1)
                {
                    damage2[0].text = sort[1].num.ToString();
                    damage2[1].text = sort[1].nickname.ToString();
                    damage2[2].text = sort[1].val.ToString();
                }
                if (sort.Count > 2)
                {
                    damage3[0].text = sort[2].num.ToString();
                    damage3[1].text = sort[2].nickname.ToString();
                    damage3[2].text = sort[2].val.ToString();
                }
                break;
            case 3:
                if (sort.Count > 0)
                {
                    hurt1[0].text = sort[0].num.ToString();
                    hurt1[1].text = sort[0].nickname.ToString();
                    hurt1[2].text = sort[0].val.ToString();
                }
                if (sort.Count > 1)
                {
                    hurt2[0].text = sort[1].num.ToString();
                    hurt2[1].text = sort[1].nickname.ToString();
                    hurt2[2].text = sort[1].val.ToString();
                }
                if (sort.Count > 2)
                {
                    hurt3[0].text = sort[2].num.ToString();
                    hurt3[1].text = sort[2].nickname.ToString();
                    hurt3[2].text = sort[2].val.ToString();
                }
                break;
            case 4:
                if (sort.Count > 0)
                {
                    cure1[0].text = sort[0].num.ToString();
                    cure1[1].text = sort[0].nickname.ToString();
                    cure1[2].text = sort[0].val.ToString();
                }
                if (sort.Count > 1)
                {
                    cure2[0].text = sort[1].num.ToString();
                    cure2[1].text = sort[1].nickname.ToString();
                    cure2[2].text = sort[1].val.ToString();
                }
                if (sort.Count > 2)
                {
                    cure3[0].text = sort[2].num.ToString();
                    cure3[1].text = sort[2].nickname.ToString();
                    cure3[2].text = sort[2].val.ToString();
                }
                break;
        }

    }

    private void RankTextClear()
    {
        // GetComponentsInChildren skips inactive objects by default, so Texts under hidden rows
        // keep their old content.
        Text[] r = rankText.GetComponentsInChildren<Text>();
        for (int i = 0; i < r.Length; i++)
        {
            int index = i;
            r[index].text = string.Empty;
        }
    }

    void OnDestroy()
    {
        // msgIds is null when Init never got as far as registering, and then unregistering is
        // skipped.
        if (msgIds != null)
            UnRegistSelf(this, msgIds);
        // Resources are released on every destroy, whether or not registration happened.
        RemoveRes();
    }
}
