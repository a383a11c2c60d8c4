/*
 * Runs a scripted single-player battle scene on top of SlgBattleBaseView. Awake calls Init, which
 * binds the UI nodes, wires the buttons and registers the listened message ids, and then Loading,
 * which waits for the asset bundle system and then calls LoadMapRes. LoadMapRes loads assets in
 * stages; each stage starts only from the previous stage's completion callback, and the last
 * stages place one player, one monster, one item and the map obstacles from row 1 of
 * NewPlayerSheet. After that, ProcessEvent and the weapon buttons react to messages and clicks,
 * sharing the getXY field. OnDestroy unregisters the same msgIds array and clears the shared
 * managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using protobuf;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


    public class SlgBattleView_NewPlayer : SlgBattleBaseView
    {
        /// <summary>
        /// Portrait images filled from the five Alive/touxiang children in Init; the array length
        /// fixes how many are bound.
        /// </summary>
        private Image[] alive = new Image[5];
        /// <summary>
        /// Parent object of the "Died" panel; Init hides it and then reads diedFont from it.
        /// </summary>
        private GameObject diedTime;
        private Text diedFont;
        /// <summary>
        /// Text under Crystal that SetText overwrites when message 2078 arrives.
        /// </summary>
        private Text remainderText;

        private Button map_Btn_Open;
        private Button map_Btn_Close;
        private GameObject map;
        /// <summary>
        /// The Button component on the Map object itself, so a click anywhere on the open map
        /// closes it.
        /// </summary>
        private Button map_Close;

        private Image tempFriend;
        private Image tempEnemy;

        private Transform friendTs;
        private Transform enemyTs;
        /// <summary>
        /// Image lists whose components CloseMapRoleBase disables when the map is closed; nothing
        /// in this class adds to them.
        /// </summary>
        public List<Image> friend = new List<Image>();
        public List<Image> enemy = new List<Image>();

        private Transform roleBase;
        private Image myRoleBase;

        private Transform rankText;
        private Transform rankKill1;
        private Transform rankKill2;
        private Transform rankKill3;

        private Transform rankDamage1;
        private Transform rankDamage2;
        private Transform rankDamage3;

        private Transform rankHurt1;
        private Transform rankHurt2;
        private Transform rankHurt3;

        private Transform rankCure1;
        private Transform rankCure2;
        private Transform rankCure3;

        /// <summary>
        /// Text arrays for the top three rows of each ranking, filled in Init by
        /// GetComponentsInChildren in hierarchy order.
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

        private Transform battleWin;

        private Button weaponGet;
        private Button currentLeft;
        private Button currentRight;
        private Transform FirstQuickEqu;
        private Button equ1;
        private Button equ2;
        private Button equ3;
        private Button equ4;
        /// <summary>
        /// Item picked up most recently, stored only by message 2073. WeaponGet, CurrentLeft and
        /// CurrentRight read its id and pid, so those handlers rely on 2073 having arrived first.
        /// </summary>
        XyId getXY;


        /// <summary>
        /// Handles four of the registered ids here, then passes every message, these four included,
        /// on to ProcessEventBase.
        /// </summary>
        public override void ProcessEvent(MsgBase msg)
        {
            switch (msg.msgId)
            {
                // Removes the terrain item with pid 1 and type 1 at the player's current terrain
                // key. That pid matches the one LoadItem gives the single item it places, and
                // BattleManager.Instance.roleBase must already be set by LoadPlayer.
                case 2065:
                    NewPlayerSheet data = NewPlayerSheet.Get(1);
                    long pid = 1;
                    int type = 1;
                    TerrainManager.Instance.GetTerrainBeingSingle().RemoveTerrainItem(pid, type, BattleManager.Instance.roleBase.terrainKey, BattleManager.Instance.roleBase.id, openBag.transform, roleHead);
                    break;
                // LoadMapRes sends this id with BattleManager's play count once the skill buttons
                // are ready, so the count ends up in remainderText.
                case 2078:
                    MsgBaseObject mo = (MsgBaseObject)msg;
                    int num = (int)mo.data;
                    SetText(num);
                    break;
                case 2079:
                    InitCameraView();
                    break;
                // Keeps the XyId for the click handlers and shows the pickup button with the
                // supplied sprite; the button stays visible until a handler hides it.
                case 2073:
                    MsgBaseObject moo1 = (MsgBaseObject)msg;
                    Sprite sprite1 = (Sprite)moo1.data;
                    XyId xy1 = (XyId)moo1.data1;
                    getXY = xy1;
                    weaponGet.image.sprite = sprite1;
                    weaponGet.gameObject.SetActive(true);
                    break;
            }
            // 消息基类处理
            this.ProcessEventBase(msg);
        }


        /// <summary>
        /// Init must run before Loading, because Loading and the later stages use the cameras and
        /// objects that base.Init and Init bind.
        /// </summary>
        void Awake()
        {
            Init();
            Loading();
        }


        /// <summary>
        /// Shows the loading widget in front of the main camera. It then starts LoadMapRes either
        /// right away or as soon as the asset bundle manager reports it is loaded.
        /// </summary>
        public void Loading()
        {
            GameObject tempWidth = UIManager.Instance.ShowWidth(UIWidth.BattleLoading_NewPlayer);
            tempWidth.AddComponent<BattleLoading_NewPlayer>();
            tempWidth.transform.SetParent(mainCamera.transform);
            // Places the widget 450 units along the camera's local z and scales x and y by 1.3.
            tempWidth.transform.localPosition = new Vector3(0, 0, 450);
            tempWidth.transform.localScale = new Vector3(1.3f, 1.3f, 1f);

            if (AssetBundleManager.Instance.IsLoad())
            {
                LoadMapRes();
            }
            else
            {
                // Declared first and assigned after, so the lambda can capture the component and
                // destroy it once loading can start; without the Destroy it would keep calling
                // back and run LoadMapRes again.
                SetInterval times = null;
                times = this.gameObject.AddComponent<SetInterval>()
                .StartFun(0, Mathf.Infinity, 0.1f, () =>
                {
                    if (AssetBundleManager.Instance.IsLoad())
                    {
                        LoadMapRes();
                        Destroy(times);
                    }
                });
            }
        }

        /// <summary>
        /// Writes the number in decimal with no formatting; 0 and negative values are shown as they
        /// are.
        /// </summary>
        private void SetText(int num)
        {
            remainderText.text = num.ToString();
        }

        /// <summary>
        /// Every UI node is found by a fixed path under "Main Camera/Camera/Canvas2". If a node is
        /// renamed or moved, Find returns null and the GetComponent or gameObject call on that line
        /// throws.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // The 50V50 subtree is switched on before the lookups below. Transform.Find also finds
            // inactive children, but the GetComponentsInChildren calls further down skip inactive
            // objects.
            transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50").gameObject.SetActive(true);

            diedTime = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Died").gameObject;
            remainderText = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/enemy_Count").GetComponent<Text>();
            alive[0] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang1").GetComponent<Image>();
            alive[1] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang2").GetComponent<Image>();
            alive[2] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang3").GetComponent<Image>();
            alive[3] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang4").GetComponent<Image>();
            alive[4] = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang5").GetComponent<Image>();

            map_Btn_Open = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map_Btn_Open").GetComponent<Button>();
            map_Btn_Close = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map_Btn_Close").GetComponent<Button>();
            map = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map").gameObject;
            map_Close = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map").GetComponent<Button>();

            tempFriend = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/tempFriend").GetComponent<Image>();
            tempEnemy = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/tempEnemy").GetComponent<Image>();

            friendTs = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Friend");
            enemyTs = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Enemy");

            roleBase = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/RoleBase");
            myRoleBase = roleBase.Find("MyRoleBase").GetComponent<Image>();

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

            battleWin = transform.Find("Main Camera/Camera/Canvas2/SurvivalWin");

            weaponGet = transform.Find("Main Camera/Camera/Canvas2/BattleUI/ChangeWeapon/currenIcon").GetComponent<Button>();
            currentLeft = transform.Find("Main Camera/Camera/Canvas2/BattleUI/ChangeWeapon/leftHand").GetComponent<Button>();
            currentRight = transform.Find("Main Camera/Camera/Canvas2/BattleUI/ChangeWeapon/RightHand").GetComponent<Button>();
            // The win panel starts hidden.
            battleWin.gameObject.SetActive(false);

            // Each array holds the Text components under one ranking row, including any on the row
            // itself, in depth-first order.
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


            FirstQuickEqu = transform.Find("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu");
            equ1 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu/equ1").GetComponent<Button>();
            equ2 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu/equ2").GetComponent<Button>();
            equ3 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu/equ3").GetComponent<Button>();
            equ4 = transform.Find("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu/equ4").GetComponent<Button>();
            // The quick-equip panel starts hidden; its button listeners are added only by
            // InitFirstEqu.
            FirstQuickEqu.gameObject.SetActive(false);

            // Closing hides the map, shows map_Btn_Close again, disables the friend and enemy
            // marker images and posts 24011 with "button".
            map_Close.onClick.AddListener(() =>
            {
                map.gameObject.SetActive(false);
                map_Btn_Close.gameObject.SetActive(true);
                map_Btn_Open.gameObject.SetActive(false);
                CloseMapRoleBase();
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)24011, "button", 1f));
            });
            // Start state: map_Btn_Close is visible and map_Btn_Open and the map are hidden. A
            // click on map_Btn_Close opens the map.
            map_Btn_Open.gameObject.SetActive(false);
            // Opening swaps the two buttons, shows the map and posts 12055 and 24011 with "close".
            // The two listeners together keep exactly one of the two buttons visible.
            map_Btn_Close.onClick.AddListener(() =>
            {
                map_Btn_Open.gameObject.SetActive(true);
                map_Btn_Close.gameObject.SetActive(false);
                map.gameObject.SetActive(true);
                SendMsg(new MsgBase((ushort)12055));
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)24011, "close", 1f));
            });
            map.gameObject.SetActive(false);
            diedTime.SetActive(false);
            diedFont = diedTime.GetComponentInChildren<Text>();

            // The three weapon buttons start hidden. weaponGet is shown by message 2073, and the
            // left and right buttons are shown only by WeaponGet when both hands are occupied.
            weaponGet.onClick.AddListener(WeaponGet);
            currentLeft.onClick.AddListener(CurrentLeft);
            currentRight.onClick.AddListener(CurrentRight);
            weaponGet.transform.gameObject.SetActive(false);
            currentLeft.transform.gameObject.SetActive(false);
            currentRight.transform.gameObject.SetActive(false);

            // The same array is passed to UnRegistSelf in OnDestroy, so an id added here is also
            // unregistered there.
            msgIds = new ushort[]{
                2019, 2018, 2007, 2008, 2009, 2010, 2011, 2012, 2013, 2014,
                2015, 2017, 2023, 2024, 2016, 2041, 2040, 2043, 2044, 2046,
                2047, 2038, 2051, 2053, 2061, 2062, 2063, 2064, 2065, 2066,
                2052, 2069, 2070, 2045, 2075, 2076, 2077, 2073, 2074, 2071,
                2290, 2072, 2078, 2079,
            };

            RegistSelf(this, msgIds);
        }



        private void Update()
        {
            UpdateView();
        }

        /// <summary>
        /// Every stage below starts inside the completion callback of the one before, so moving a
        /// step out of its callback would let it run before the assets it uses are loaded. Message
        /// 2287 is sent with a fraction that rises from 0.25 through 0.4, 0.5, 0.7, 0.85, 0.95 and
        /// 0.98 to 1 as the stages finish.
        /// </summary>
        public override void LoadMapRes()
        {
            base.LoadMapRes();
            AnimationManager.Instance.LoadHpMpController("Hp_Left");
            AnimationManager.Instance.LoadHpMpController("Mp_Left");
            AnimationManager.Instance.LoadHpMpController("Hp_Right");
            AnimationManager.Instance.LoadHpMpController("Mp_Right");
            AnimationManager.Instance.LoadHpMpController("Crit");
            AnimationManager.Instance.LoadHpMpController("Cash");
            AnimationManager.Instance.LoadHpMpController("SkillJT");
            AnimationManager.Instance.LoadHpMpController("HpCaster");

            string[] effectNameList = MusicManager.musicString;
            StartCoroutine(MusicManager.Instance.LoadAudioAssetBundle(effectNameList, () =>
            {
                string[] effect = EffectManager.effectString;
                StartCoroutine(EffectManager.Instance.LoadEffectAssetBundle(effect, () =>
                {
                    SendMsg(new MsgBaseObject((ushort)2287, 0.25f));

                    string[] effect2 = new string[]
                     {
                         "bgmmap99"
                     };
                    // The background-music coroutine is started but not waited on; the next stage
                    // begins without its callback.
                    StartCoroutine(MusicManager.Instance.LoadAudioBGAssetBundle(effect2));

                    string[] names = new string[]
                    {
                        "1-rou",
                        "2-rou",
                        "m2",
                        "m3",
                        "m5",
                        "chi",
                        "m2G",
                        "m3G",
                        "m5G",
                        "biaoqing"
                    };
                    string[] showNames = new string[]
                    {
                        "m2_1G",
                        "m2_1G_b",
                        "m2_3G",
                        "m2_3G_b",
                        "m3_1G",
                        "m3_1G_b",
                        "m5_1G",
                        "m5_1G_b",
                        "m5_2G",
                        "m5_2G_b",
                        "m5_3G",
                        "m5_3G_b",
                        "m2_1",
                        "m2_1_b",
                        "m2_3",
                        "m2_3_b",
                        "m3_1",
                        "m3_1_b",
                        "m5_1",
                        "m5_1_b",
                        "m5_2",
                        "m5_2_b",
                        "m5_3",
                        "m5_3_b",
                        "chi1",
                        "chi1_b",
                        "chi2",
                        "chi2_b",
                        "chi3",
                        "chi3_b",
                        "chi4",
                        "chi4_b",
                        "chi5",
                        "chi5_b",
                        "chi6",
                        "chi6_b",
                        "chi7",
                        "chi7_b",
                        "chi8",
                        "chi8_b",
                        "chi9",
                        "chi9_b"
                    };

                    // The skeleton load takes two arrays, names and showNames; its callback
                    // carries the rest of the chain, and showNames is passed after that callback.
                    StartCoroutine(AnimationManager.Instance.LoadSkeletonDataAsset(names, () =>
                    {
                        SendMsg(new MsgBaseObject((ushort)2287, 0.4f));
                        GameObject tempGo = UIManager.Instance.ShowWidth(UIWidth.BeingSingle_Res);
                        // The resource widget is parented to gridBg at its local origin, and then
                        // gridBg itself is moved to a fixed offset.
                        tempGo.transform.SetParent(gridBg.transform);
                        tempGo.transform.localPosition = Vector3.zero;
                        gridBg.transform.localPosition = new Vector3(-5556, 1882, 0);
                        StartCoroutine(InitSynListObject(null, () =>
                        {
                            SendMsg(new MsgBaseObject((ushort)2287, 0.5f));
                            StartCoroutine(TerrainManager.Instance.LoadTerrain(MapType.MapNewPlayer, string.Empty, () =>
                            {
                                SendMsg(new MsgBaseObject((ushort)2287, 0.7f));
                                StartCoroutine(AddTerrainObstacle(() =>
                                {
                                    SendMsg(new MsgBaseObject((ushort)2287, 0.85f));
                                    // LoadPlayer must run before InitOther below, because it sets
                                    // BattleManager.Instance.roleBase. The obstacles have been
                                    // added by this point, in the stage before.
                                    LoadPlayer();
                                    LoadMonster();
                                    LoadItem();

                                    Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.InitAddEquip);
                                    my.InitMy();
                                    other.InitOther(BattleManager.Instance.roleBase);
                                    StartCoroutine(AddSynTextFont(textFontList));
                                    StartCoroutine(AddSynListMoveGameObject(terrainList));
                                    SendMsg(new MsgBaseObject((ushort)2287, 0.95f));

                                    // The callback runs once the skill buttons are built, with 200
                                    // passed along with skillChioseRange.
                                    StartCoroutine(AddSynListSkillButton(skillChioseRange, 200, () =>
                                    {
                                        SendMsg(new MsgBaseObject((ushort)2078, BattleManager.Instance.GetBattlePlayCount()));
                                        Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.CloseTheArtlice);

                                        SendMsg(new MsgBaseObject((ushort)18004, 1));
                                        SendMsg(new MsgBaseObject((ushort)18006, BattleManager.Instance.roleBase.transform));
                                        SendMsg(new MsgBaseObject((ushort)2287, 0.98f));
                                        // The last progress value of 1 is sent through a
                                        // SetInterval started with 1f rather than sent directly.
                                        this.gameObject.AddComponent<SetInterval>().StartFun(1f, () =>
                                        {
                                            SendMsg(new MsgBaseObject((ushort)2287, 1f));
                                        });
                                    }));
                                }));
                            }));
                        }));
                    }, showNames));
                }));
            }));
        }

        /// <summary>
        /// Reads the obstacle dictionary for the tutorial map, keyed by "x,y" origin cells. For
        /// each entry it marks the covered cells as obstacles, shows the entry's sprite, records it
        /// in terrainObstacle and positions it. The action runs only after every entry is placed.
        /// </summary>
        IEnumerator AddTerrainObstacle(Action action = null)
        {
            //把障碍物加入地图
            yield return 1;
            NewPlayerSheet data = NewPlayerSheet.Get(1);
            Dictionary<string, SingleMapDatas> tempMapDatas = TerrainManager.Instance.GetMapObstacleDic<SingleMapDatas>(MapType.MapNewPlayer, data.MapResources, 0, 0);
            foreach (string key in tempMapDatas.Keys)
            {
                // Marks a w by h block of cells starting at the key. For example, key "3,4" with
                // w=2 and h=1 adds "3,4" and "4,4".
                for (int m = 0; m < tempMapDatas[key].w; m++)
                {
                    for (int n = 0; n < tempMapDatas[key].h; n++)
                    {
                        string[] xy = key.Split(',');
                        int x = int.Parse(xy[0]);
                        int y = int.Parse(xy[1]);
                        int tempX = x + m;
                        string tempKey = (tempX) + "," + (y + n);
                        TerrainManager.Instance.AddObstacle(tempKey);
                    }
                }
                GameObject go = null;
                if (tempMapDatas[key].isRoation == 0)
                {
                    go = TerrainManager.Instance.GetTerrainBeingSingle().ShowBeingSingleGameObject(tempMapDatas[key].spriteName, key);
                }
                else
                {
                    string[] temp = tempMapDatas[key].spriteName.Split('_');
                    string[] wh = temp[0].Split('X');
                    int w = int.Parse(wh[0]);
                    int h = int.Parse(wh[1]);
                    string spriteName = w + "X" + h + "_" + temp[1];
                    string spriteName1 = h + "X" + w + "_" + temp[1];

                    go = TerrainManager.Instance.GetTerrainBeingSingle().ShowBeingSingleGameObject(spriteName, key, spriteName1);
                }
                go.name = tempMapDatas[key].spriteName;
                ScenesCompentType scp = new ScenesCompentType();
                scp.go = go;
                scp.key = key;
                scp.w = tempMapDatas[key].w;
                scp.h = tempMapDatas[key].h;
                scp.isRoation = tempMapDatas[key].isRoation;
                TerrainManager.Instance.GetTerrainBeingSingle().terrainObstacle.Add(scp);

                // Rotated entries pass h and w in swapped order, matching the swapped footprint
                // used for the alternate sprite name above.
                if (scp.isRoation == 0)
                {
                    TerrainManager.Instance.SetTerrainPos(key, go, TransType.Role, 0, scp.w, scp.h);
                }
                else
                {
                    TerrainManager.Instance.SetTerrainPos(key, go, TransType.Role, 0, scp.h, scp.w);
                }
                go.GetComponent<Image>().raycastTarget = false;
                // Only isRoation equal to 1 mirrors the sprite horizontally. Any other non-zero
                // value still takes the swapped-size path above but is not mirrored.
                if (tempMapDatas[key].isRoation == 1)
                {
                    go.transform.localScale = new Vector3(-1, 1, 1);
                }
                // First applies the terrain manager's offset for this sprite and key, then adds
                // the entry's own offsetX and offsetY and sets z to 0.
                go.transform.localPosition = TerrainManager.Instance.GetOffsetPos(tempMapDatas[key].spriteName, go.transform.localPosition, key);
                go.transform.localPosition = new Vector3(go.transform.localPosition.x + tempMapDatas[key].offsetX, go.transform.localPosition.y + tempMapDatas[key].offsetY, 0);
            }
            if (action != null)
            {
                action();
            }
        }


        /// <summary>
        /// Builds the player's WarUser from the level-0 values of the AbilitySheet row for the
        /// current body type, at the Play coordinates of NewPlayerSheet row 1. It then creates the
        /// role object and registers it with BattleManager as both the controlled role and a
        /// regular role.
        /// </summary>
        public void LoadPlayer()
        {
            WarUser warUser = new WarUser();
            AbilitySheet abilitySheet = AbilitySheet.Get(PlayerManager.Instance.currentBodyType.ToString());
            NewPlayerSheet newPlayer = NewPlayerSheet.Get(1);
            // If either sheet row is missing, the WarUser keeps its defaults but is still
            // registered and spawned below.
            if (abilitySheet != null && newPlayer != null)
            {
                warUser.act = abilitySheet.Act[0];
                warUser.conRes = abilitySheet.ConRes[0];
                warUser.cri = abilitySheet.Cri[0];
                warUser.criValue = abilitySheet.CriValue[0];
                warUser.group = 1;
                warUser.hp = abilitySheet.HP[0];
                warUser.mp = abilitySheet.MP[0];
                warUser.hpRec = abilitySheet.HPRec[0];
                warUser.level = 1;
                warUser.magAtk = abilitySheet.MagAtk[0];
                warUser.magDef = abilitySheet.MagDef[0];
                // Max HP and MP equal the starting values, so the player begins at full health and
                // mana.
                warUser.maxhp = abilitySheet.HP[0];
                warUser.maxmp = abilitySheet.MP[0];
                warUser.move = abilitySheet.Move[0];
                warUser.mpRec = abilitySheet.MPRec[0];
                warUser.nickname = PlayerManager.Instance.user.nickname;
                warUser.phyAtk = abilitySheet.PhyAtk[0];
                warUser.phyDef = abilitySheet.PhyDef[0];
                warUser.subteam = 1;
                warUser.time = 5000;
                warUser.uid = PlayerManager.Instance.user.id;
                warUser.ulx = 0;
                warUser.view = 20;
                // The position is kept as an "x,y" key string, the same format as the terrain
                // keys.
                warUser.xy = newPlayer.Play[0] + "," + newPlayer.Play[1];
                warUser.type = PlayerManager.Instance.currentBodyType;
            }


            PlayerManager.Instance.AddRoleInfo(warUser);
            GameObject role = UIManager.Instance.ShowWidth(UIWidth.RoleModen);
            RoleBase roleBase = role.AddComponent<RoleBase>();
            roleBase.InitInfo(warUser);
            roleBase.GetAnimator().InitAnimator();
            roleBase.GetHPMPView().InitHpMp();
            // This assignment must come before Init and before LoadRoleTerrain, and later stages
            // read it (InitOther, the 2065 handler).
            BattleManager.Instance.roleBase = roleBase;
            BattleManager.Instance.roleBase.Init();
            BattleManager.Instance.AddRoleBase(roleBase.id, roleBase);
            TerrainManager.Instance.LoadRoleTerrain(roleBase);
            role.name = roleBase.roleName;
            // Keeps x and y from the terrain placement and moves the role to z -300.
            role.transform.localPosition = new Vector3(role.transform.localPosition.x, role.transform.localPosition.y, -300);
            BattleManager.Instance.AddTeamRoleBase();
        }
        /// <summary>
        /// Builds the single monster from the level-0 values of the MonsterSheet row named by
        /// NewPlayerSheet row 1, in group 2 with subteam 0 at the Monster coordinates. It is
        /// registered like the player but does not become BattleManager's controlled role.
        /// </summary>
        public void LoadMonster()
        {
            WarUser warUser = new WarUser();
            NewPlayerSheet newPlayer = NewPlayerSheet.Get(1);
            MonsterSheet monster = MonsterSheet.Get(newPlayer.MonsterID);
            if (monster != null && newPlayer != null)
            {
                warUser.act = monster.Act[0];
                warUser.conRes = monster.ConRes[0];
                warUser.cri = monster.Cri[0];
                warUser.criValue = monster.CriValue[0];
                warUser.group = 2;
                warUser.hp = monster.HP[0];
                warUser.mp = monster.MP[0];
                warUser.hpRec = monster.HPRec[0];
                warUser.level = 1;
                warUser.magAtk = monster.MagAtk[0];
                warUser.magDef = monster.MagDef[0];
                warUser.maxhp = monster.HP[0];
                warUser.maxmp = monster.MP[0];
                warUser.move = monster.Move[0];
                warUser.mpRec = monster.MPRec[0];
                warUser.nickname = monster.Name;
                warUser.phyAtk = monster.PhyAtk[0];
                warUser.phyDef = monster.PhyDef[0];
                warUser.subteam = 0;
                warUser.time = 5000;
                // Fixed uid 111 for the monster; ulx carries the monster sheet id.
                warUser.uid = 111;
                warUser.ulx = newPlayer.MonsterID;
                warUser.view = 10;
                warUser.xy = newPlayer.Monster[0] + "," + newPlayer.Monster[1];
            }

            PlayerManager.Instance.AddRoleInfo(warUser);
            GameObject role = UIManager.Instance.ShowWidth(UIWidth.RoleModen);

            if (role != null)
            {
                RoleBase roleBase = role.AddComponent<RoleBase>();
                roleBase.InitInfo(warUser);
                roleBase.GetAnimator().InitAnimator();
                roleBase.GetHPMPView().InitHpMp();
                BattleManager.Instance.AddRoleBase(roleBase.id, roleBase);
                TerrainManager.Instance.LoadRoleTerrain(roleBase);
                role.name = roleBase.roleName;
                role.transform.localPosition = new Vector3(role.transform.localPosition.x, role.transform.localPosition.y, -300);
                // Posts 2008 with the monster's terrain key once it is placed.
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)2008, roleBase.terrainKey));
            }
        }
        /// <summary>
        /// Places the one pickup item from NewPlayerSheet row 1 at its Item coordinates. The item
        /// gets pid 1, the same pid that the 2065 handler removes.
        /// </summary>
        public void LoadItem()
        {
            List<XyId> xyIdList = new List<XyId>();
            protobuf.XyId xyid = new XyId();
            NewPlayerSheet newPlayer = NewPlayerSheet.Get(1);
            {
                xyid.id = newPlayer.ItemID;
                xyid.pid = 1;
                xyid.x = newPlayer.Item[0];
                xyid.y = newPlayer.Item[1];
                xyIdList.Add(xyid);
            }
            for (int i = 0; i < xyIdList.Count; i++)
            {
                int p = i;
                string key = xyIdList[i].x + "," + xyIdList[i].y;
                GoodsItemSheet goodsItem = GoodsItemSheet.Get(xyIdList[p].id.ToString());
                // The icon comes from the DropIcon of the GoodsItemSheet row whose key is the item
                // id as a string; a missing row makes goodsItem null here.
                Sprite sprite = UIManager.Instance.ShowSprite("ItemIcon", goodsItem.DropIcon, "Panel_UINewBattleField");
                GameObject go = new GameObject();
                go.AddComponent<Image>().sprite = sprite;
                go.GetComponent<Image>().raycastTarget = false;
                go.GetComponent<Image>().SetNativeSize();
                string item = ItemType.GetItemType(goodsItem.Stratum);

                // The effect name comes from the item's Stratum. If no effect is returned, an
                // empty object is used instead so the parenting below still works.
                GameObject level = EffectManager.Instance.ShowEffect(item, key);

                if (level == null)
                {
                    level = new GameObject();
                }

                TerrainManager.Instance.SetTerrainPos(key, go, TransType.Role, 15);
                level.transform.SetParent(go.transform);
                level.transform.localPosition = new Vector3(0, 0, 0);
                level.transform.localScale = Vector3.one;

                // The item object, its effect, its XyId and its bobbing tween are stored under the
                // "x,y" key. The XyId is also stored by pid.
                TerrainManager.Instance.GetTerrainBeingSingle().AddItem(key, go, xyIdList[i], level, 1, AddTweener(go.transform));
                TerrainManager.Instance.GetTerrainBeingSingle().xyId.AddTemp(xyIdList[i].pid.ToString(), xyIdList[i]);
                go.name = key;
                // Sets the item object's effect order to 10.
                EffectManager.Instance.SetEffectOrder(10, go);
            }
        }

        /// <summary>
        /// Returns an endless up-and-down bob. Both target heights are fixed when the sequence is
        /// built: from a start y of 20 it moves to 27 over 1.2 seconds, then back to 20 over 1.2
        /// seconds, and repeats.
        /// </summary>
        public Sequence AddTweener(Transform pos)
        {
            Sequence battleSequence = DOTween.Sequence();
            battleSequence.Append(pos.DOLocalMoveY(pos.localPosition.y + 7, 1.2f));
            battleSequence.Append(pos.DOLocalMoveY(pos.localPosition.y, 1.2f));
            battleSequence.SetLoops(-1);
            return battleSequence;
        }

        /// <summary>
        /// Looks for the interim items with ids 201, 401, 1 and 801 and keeps their pids. A missing
        /// item leaves its pid at 0, and if an id appears more than once the last match wins. The
        /// pids are captured by the four quick-equip listeners.
        /// </summary>
        void InitFirstEqu()
        {
            SingletonDictionary<Equip> equips = InterimManager.Instance.interItems;
            long equipID1 = 0;
            long equipID2 = 0;
            long equipID3 = 0;
            long equipID4 = 0;
            foreach (Equip item in equips.GetTemp().Values)
            {
                if (item.id == 201)
                {
                    equipID1 = item.pid;
                }
                else if (item.id == 401)
                {
                    equipID2 = item.pid;
                }
                else if (item.id == 1)
                {
                    equipID3 = item.pid;
                }
                else if (item.id == 801)
                {
                    equipID4 = item.pid;
                }
            }
            equ1.onClick.AddListener(() =>
            {
                // battle2313 carries the item pid followed by 1; the panel hides after the send.
                SendMsg(new MsgBaseObject(battle2313.MSGCODE, equipID1, 1));
                FirstQuickEqu.gameObject.SetActive(false);
            });

            equ2.onClick.AddListener(() =>
            {

                SendMsg(new MsgBaseObject(battle2313.MSGCODE, equipID2, 1));
                FirstQuickEqu.gameObject.SetActive(false);
            });
            equ3.onClick.AddListener(() =>
            {

                // equ3 and equ4 both send the same pair of battle2314 messages: slot 1 gets the
                // pid of item 1 and slot 2 gets the pid of item 801.
                SendMsg(new MsgBaseObject(battle2314.MSGCODE, 1, equipID3));
                SendMsg(new MsgBaseObject(battle2314.MSGCODE, 2, equipID4));
                FirstQuickEqu.gameObject.SetActive(false);
            });
            equ4.onClick.AddListener(() =>
            {

                SendMsg(new MsgBaseObject(battle2314.MSGCODE, 1, equipID3));
                SendMsg(new MsgBaseObject(battle2314.MSGCODE, 2, equipID4));
                FirstQuickEqu.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Only the Image components are disabled; the marker objects stay active and in the lists.
        /// </summary>
        void CloseMapRoleBase()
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
        /// Sends battle2314 for slot 2 with the picked-up pid and hides all three weapon buttons.
        /// </summary>
        void CurrentRight()
        {
            SendMsg(new MsgBaseObject(battle2314.MSGCODE, 2, getXY.pid));
            currentLeft.transform.gameObject.SetActive(false);
            currentRight.transform.gameObject.SetActive(false);
            weaponGet.transform.gameObject.SetActive(false);
        }
        /// <summary>
        /// The same as CurrentRight but for slot 1.
        /// </summary>
        void CurrentLeft()
        {
            SendMsg(new MsgBaseObject(battle2314.MSGCODE, 1, getXY.pid));
            currentLeft.transform.gameObject.SetActive(false);
            currentRight.transform.gameObject.SetActive(false);
            weaponGet.transform.gameObject.SetActive(false);
        }
        /// <summary>
        /// Decides how to equip the item in getXY by the part type that InterimManager reports for
        /// its id. Parts 2 and 4 to 9 go straight through battle2313. Parts 1 and 3 are sent
        /// through battle2314 to the first hand whose bag icon has alpha 0. If both hands have
        /// visible icons, the left and right choice buttons are shown instead. Any other part sends
        /// nothing and leaves the button visible.
        /// </summary>
        void WeaponGet()
        {
            if (BattleManager.mapType == MapType.MapNewPlayer)
            {
                Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.QuickEquip);
            }
            int part = InterimManager.Instance.GetEquType(getXY.id);
            // && binds tighter than ||, so this is (4..9) or 2. Part 3 falls to the hand check
            // below, and part 10 matches neither branch.
            if (part >= 4 && part <= 9 || part == 2)
            {
                SendMsg(new MsgBaseObject(battle2313.MSGCODE, getXY.pid, 1));

                weaponGet.transform.gameObject.SetActive(false);
            }
            else if (part == 1 || part == 3)
            {
                Color leftColo = UIBattleBagPanelLogic.left.color;

                // Slot 1 is the left hand. A fully transparent icon is taken as an empty hand, so
                // the left hand is tried first.
                if (leftColo.a == 0)
                {
                    SendMsg(new MsgBaseObject(battle2314.MSGCODE, 1, getXY.pid));
                    weaponGet.transform.gameObject.SetActive(false);
                }
                else
                {
                    Color rightColo = UIBattleBagPanelLogic.right.color;
                    if (rightColo.a == 0)
                    {
                        SendMsg(new MsgBaseObject(battle2314.MSGCODE, 2, getXY.pid));
                        weaponGet.transform.gameObject.SetActive(false);
                    }
                    else
                    {
                        Color leftColor = UIBattleBagPanelLogic.left.color;
                        if (leftColor.a != 0)
                        {
                            if (UIBattleBagPanelLogic.right.color.a != 0)
                            {
                                // Shows both hand choices with the sprites currently in the bag
                                // panel; CurrentLeft or CurrentRight then completes the swap.
                                currentLeft.transform.gameObject.SetActive(true);
                                currentRight.transform.gameObject.SetActive(true);
                                currentLeft.image.sprite = UIBattleBagPanelLogic.left.sprite;
                                currentRight.image.sprite = UIBattleBagPanelLogic.right.sprite;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base view's resources are released first, then the shared manager singletons are
        /// cleared; a later battle has to load them again.
        /// </summary>
        public override void RemoveRes()
        {
            base.RemoveRes();
            AnimationManager.Instance.ClearAll();
            EffectManager.Instance.ClearAll();
            TerrainManager.Instance.ClearAll();
            BattleManager.Instance.ClearAll();
            MusicManager.Instance.ClearAll();
        }

        /// <summary>
        /// Applies the same camera view to both cameras, moves camera2's Canvas2 to local z 3 and
        /// sets camera2's depth to 1, so Unity draws it after cameras with lower depth. The object
        /// is then switched off and on again.
        /// </summary>
        private void InitCameraView()
        {
            AxisConverter.SetCameraView(camViewNum, mainCamera, UItransform);
            AxisConverter.SetCameraView(camViewNum, camera2, UItransform);
            camera2.transform.Find("Canvas2").localPosition = new Vector3(0, 0, 3);
            camera2.depth = 1;
            camera2.transform.gameObject.SetActive(false);
            camera2.transform.gameObject.SetActive(true);
        }

        void OnDestroy()
        {
            // msgIds is set only at the end of Init, so the check skips unregistering if Init did
            // not get that far.
            if (msgIds != null)
            {
                UnRegistSelf(this, msgIds);
            }
            RemoveRes();
            SendMsg(new MsgBase((ushort)12044));
            // Empties the interim item store that InitFirstEqu reads, so its contents do not carry
            // over after this view is destroyed.
            InterimManager.Instance.interItems.Clear();
        }


    }
