/*
 * Drives the main menu buttons and preloads the panels they open. On awake it shows a loading
 * widget and waits until asset bundles report loaded. It then opens each panel in turn, with each
 * finished load starting the next and sending a progress value from 12 to 92. After the PvE panel,
 * the last step, it sends the skill panel message and a message box that carries the first-play
 * check. Each loaded panel is hidden and its UIBase kept in a field, so the button handlers only
 * call Show and depend on the chain having set that field. Message 2211 supplies an effect whose
 * material reacts to presses on the survival button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;

[LuaCallCSharp, Hotfix]
public class UIMainButton : UIBase
{
    /// <summary>
    /// Set in StarOnAwake, so the last instance to wake overwrites it.
    /// </summary>
    public static UIMainButton Instance;
    Button role;
    public Button shop;
    Button task;
    Button rank;
    Button survival;
    Button organize;
    UIBase roleUbase;
    UIBase achieveBase;
    UIBase taskUbase;
    UIBase rankUbase;
    UIBase shopUbase;
    UIBase pvpUbase;
    UIBase arenaUbase;
    UIBase pveUbase;
    UIBase SurvivalUBase;

    /// <summary>
    /// The toggle most recently locked by CurrentToggleFalse.
    /// </summary>
    Toggle currentToggle;
    public GameObject current;

    Transform QQnum;
    Button QQback;
    /// <summary>
    /// 失效蓝圈
    /// </summary>
    GameObject effectHuzhao;
    /// <summary>
    /// Message 2211 carries a GameObject. Press and release on the survival button are wired only
    /// after it arrives, so OnDown and OnUp find effectHuzhao already set.
    /// </summary>
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 2211:
                MsgBaseObject msgBaseObject = (MsgBaseObject)msg;
                GameObject effect = (GameObject)msgBaseObject.data;
                effectHuzhao = effect;
                UIBehaviour.Get(survival.gameObject).onDown = OnDown;
                UIBehaviour.Get(survival.gameObject).onUp = OnUp;
                break;
        }
    }
    public override void OnAwake()
    {
        StarOnAwake();
    }
    private void OnDown(GameObject go)
    {
        // A press sets _anxia to 1 and a release sets it back to 0. Renderer.material hands this
        // renderer its own material instance, so other users of the shared material are not
        // affected.
        effectHuzhao.GetComponent<MeshRenderer>().material.SetFloat("_anxia", 1);
    }
    private void OnUp(GameObject go)
    {
        effectHuzhao.GetComponent<MeshRenderer>().material.SetFloat("_anxia", 0);
    }

    public void StarOnAwake()
    {
        // StartLoading yields before doing anything, so StartCoroutine returns at once. The
        // lookups, listeners and message registration below all finish before any panel starts
        // loading.
        LoadPanel();
        StartCoroutine(StartLoading());
        Instance = this;
        role = transform.Find("roleBase").GetComponent<Button>();
        role.onClick.AddListener(Button_Role);
        task = transform.Find("task").GetComponent<Button>();
        task.onClick.AddListener(Button_Task);
        rank = transform.Find("rank").GetComponent<Button>();
        rank.onClick.AddListener(Button_Rank);
        shop = transform.Find("shop").GetComponent<Button>();
        shop.onClick.AddListener(Button_Shop);
        survival = transform.Find("Survival").GetComponent<Button>();
        survival.onClick.AddListener(Button_Survival);
        organize = transform.Find("organize").GetComponent<Button>();
        organize.onClick.AddListener(Button_Organize);
        transform.Find("pvp").GetComponent<Button>().onClick.AddListener(Button_BattleStart);
        transform.Find("arena").GetComponent<Button>().onClick.AddListener(Button_Arena_50V50);
        QQnum = transform.Find("QQnum");
        QQback = transform.Find("QQnum/QQBack").GetComponent<Button>();
        QQback.onClick.AddListener(Button_QQBack);
        // Only this id is registered, and OnDestroy unregisters the same array.
        msgIds = new ushort[] { (ushort)UIMsgID.eShowSurvivalSkillEffectPath };
        RegistSelf(this, msgIds);
    }

    //提前加载下一个界面
    public void LoadPanel()
    {
        var go = UIManager.Instance.ShowWidth(UIWidth.BattleLoading_Main);
        go.AddComponent<MainInterfaceLoading>();
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);
    }

    public IEnumerator StartLoading()
    {
        // Waits one frame before checking whether asset bundles are loaded.
        yield return 1;
        if (AssetBundleManager.Instance.IsLoad())
        {
            // Each step runs inside the previous step's completion callback, so panels load
            // strictly one after another. The numbers are progress values sent after each step
            // finishes; for example, 50 is sent once the shop is ready.
            ShowRole(() =>
            {
                SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 12f));
                ShowAchieve(() =>
                {
                    SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 16f));
                    ShowTask(() =>
                    {
                        SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 24f));
                        ShowRank(() =>
                        {
                            SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 36f));
                            ShowShop(() =>
                            {
                                SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 50f));
                                ShowPvp(() =>
                                {
                                    SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 64f));
                                    ShowArena(() =>
                                    {
                                        SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 78f));
                                        ShowSurvival(() =>
                                        {
                                            SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 92f));
                                            Showpve(() =>
                                            {
                                                // After the last panel, the PvE UIBase goes out with
                                                // the skill panel message. The first-play check is
                                                // wrapped in an Action and sent with the message box
                                                // message instead of being called here.
                                                SendMsg(new MsgBaseObject((ushort)UIMsgID.eUIRoleBasePanelShowUISkillPanel, pveUbase));
                                                SendMsg(new MsgBaseObject((ushort)UIMsgID.eMessageBox, new Action(() =>
                                                {
                                                    JudgeIsFirstPlayer();
                                                })));
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
            });
        }
        else
        {
            // Declared before it is assigned so the callback can capture it and remove its own
            // SetInterval component.
            SetInterval setInterval = null;
            // Until IsLoad returns true the callback does nothing. The first time it does, it
            // starts the same chain as the branch above.
            setInterval = gameObject.AddComponent<SetInterval>().StartFun(0.0f, Mathf.Infinity, 0.1f, () =>
           {
               if (AssetBundleManager.Instance.IsLoad())
               {
                   ShowRole(() =>
                   {
                       SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 12f));
                       ShowAchieve(() =>
                       {
                           SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 16f));
                           ShowTask(() =>
                           {
                               SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 24f));
                               ShowRank(() =>
                               {
                                   SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 36f));
                                   ShowShop(() =>
                                   {
                                       SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 50f));
                                       ShowPvp(() =>
                                       {
                                           SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 64f));
                                           ShowArena(() =>
                                           {
                                               SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 78f));
                                               ShowSurvival(() =>
                                               {
                                                   SendMsg(new MsgBaseObject((ushort)UIMsgID.eShowProgressBar, 92f));
                                                   Showpve(() =>
                                                   {
                                                       SendMsg(new MsgBaseObject((ushort)UIMsgID.eUIRoleBasePanelShowUISkillPanel, pveUbase));
                                                       SendMsg(new MsgBaseObject((ushort)UIMsgID.eMessageBox, new Action(() =>
                                                       {
                                                           JudgeIsFirstPlayer();
                                                       })));
                                                   });
                                               });
                                           });
                                       });
                                   });
                               });
                           });
                       });
                   });
                   // Removes the polling component once the chain has been started.
                   UnityEngine.Object.Destroy(setInterval);
               }
           });
        }
    }

    void Button_QQBack()
    {
        QQnum.gameObject.SetActive(false);
    }

    /// <summary>
    /// The organize button only opens the QQnum overlay, and QQBack closes it again.
    /// </summary>
    void Button_Organize()
    {
        QQnum.gameObject.SetActive(true);
    }

    /// <summary>
    /// Follows the pattern shared by most Show helpers. It creates the module, keeps its UIBase and
    /// waits for SynLoad. It then calls Show so the panel builds its content, and deactivates it so
    /// it stays hidden until its button calls Show again. The callback continues the chain.
    /// </summary>
    void ShowSurvival(Action action = null)
    {
        GameObject go = UIManager.Instance.ShowModule(UIEnum.Panel_Survival);
        SurvivalUBase = go.GetComponent<UIBase>();
        StartCoroutine(SurvivalUBase.SynLoad(() =>
        {
            SurvivalUBase.Show();
            go.gameObject.SetActive(false);
            action?.Invoke();
        }));
    }

    void Showpve(Action action = null)
    {
        GameObject go = UIManager.Instance.ShowModule(UIEnum.Panel_PveChoosRoom);
        pveUbase = go.GetComponent<UIBase>();
        StartCoroutine(pveUbase.SynLoad(() =>
         {
             pveUbase.Show();
             go.gameObject.SetActive(false);
             action?.Invoke();
         }));
    }

    void ShowRole(Action action = null)
    {
        GameObject go = UIManager.Instance.ShowModule(UIEnum.Panel_RoleBase);
        roleUbase = go.GetComponent<UIBase>();
        StartCoroutine(roleUbase.SynLoad(() =>
        {
            roleUbase.Show();
            // The role panel's child skill panel is also loaded and shown before the role panel is
            // hidden and the chain moves on.
            UISkillPanelLogic skill = go.GetComponentInChildren<UISkillPanelLogic>();
            StartCoroutine(skill.SynLoad(() =>
            {
                skill.Show();
                go.gameObject.SetActive(false);
                action?.Invoke();
            }));
        }));
    }

    /// <summary>
    /// Loaded like the rank panel (not shown before hiding). ShowPvp is a placeholder step that only
    /// continues the chain: the PvP panel loads on its button's first click.
    /// </summary>
    void ShowAchieve(Action action = null)
    {
        GameObject go = UIManager.Instance.ShowModule(UIEnum.Panel_Achieve);
        achieveBase = go.GetComponent<UIBase>();
        StartCoroutine(achieveBase.SynLoad(() => { go.gameObject.SetActive(false); action?.Invoke(); }));
    }

    /// <summary>
    /// Task and rank, like achieve, are hidden after loading without Show. Their buttons call Show
    /// the first time the panels are opened.
    /// </summary>
    void ShowTask(Action action = null)
    {
        GameObject go = UIManager.Instance.ShowModule(UIEnum.Panel_Task);
        taskUbase = go.GetComponent<UIBase>();
        StartCoroutine(taskUbase.SynLoad(() => { go.gameObject.SetActive(false); action?.Invoke(); }));
    }

    void ShowRank(Action action = null)
    {

        GameObject go = UIManager.Instance.ShowModule(UIEnum.Panel_RankList);
        rankUbase = go.GetComponent<UIBase>();
        StartCoroutine(rankUbase.SynLoad(() =>
        {
            go.gameObject.SetActive(false);
            action?.Invoke();
        }));
    }

    void ShowShop(Action action = null)
    {
        GameObject go = UIManager.Instance.ShowModule(UIEnum.Panel_Shops);
        shopUbase = go.GetComponent<UIBase>();
        StartCoroutine(shopUbase.SynLoad(() =>
        {
            shopUbase.Show();
            go.gameObject.SetActive(false);
            action?.Invoke();
        }));
    }

    void ShowPvp(Action action = null)
    {
        action?.Invoke();
    }

    void ShowArena(Action action = null)
    {
        GameObject go = UIManager.Instance.ShowModule(UIEnum.Panel_Arena_50V50);
        arenaUbase = go.GetComponent<UIBase>();
        StartCoroutine(arenaUbase.SynLoad(() =>
        {
            arenaUbase.Show();
            go.gameObject.SetActive(false);
            action?.Invoke();
        }));
    }

    /// <summary>
    /// Each panel button shows its cached UIBase and sends ePlayBtnSound with "button" and 1f.
    /// </summary>
    void Button_Rank()
    {
        rankUbase.Show();
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UIMsgID.ePlayBtnSound, "button", 1f));
    }

    void Button_Arena_50V50()
    {
        // Before opening the arena, sends ARENA50V50 with the LEAVE1v1WAITROOM state.
        SendMsg(new MsgBaseObject((ushort)MsgID.ARENA50V50, (int)PvpStaticTypeManager.TYPE_STATE.LEAVE1v1WAITROOM));
        arenaUbase.Show();
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UIMsgID.ePlayBtnSound, "button", 1f));
    }

    void Button_BattleStart()
    {
        // The PvP panel loads on its first opening, not in the chain: its room view would take the survival and PvE room pushes (2220) first.
        if (pvpUbase == null) { pvpUbase = UIManager.Instance.ShowModule(UIEnum.Panel_PvpRoomA).GetComponent<UIBase>(); StartCoroutine(pvpUbase.SynLoad(pvpUbase.Show)); }
        else pvpUbase.Show();
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UIMsgID.ePlayBtnSound, "button", 1f));
    }

    void Button_Task()
    {
        taskUbase.Show();
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UIMsgID.ePlayBtnSound, "button", 1f));
    }

    public void Button_Shop()
    {
        shopUbase.Show();
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UIMsgID.ePlayBtnSound, "button", 1f));
    }

    void Button_Role()
    {
        roleUbase.Show();
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UIMsgID.ePlayBtnSound, "button", 1f));
        // While the first-play guide is active, opening the role panel also sends eFirstPlayNext.
        if (PlayerManager.Instance.isFirstPlayInUI)
        {
            SendMsg(new MsgBase((ushort)UIMsgID.eFirstPlayNext));
        }
    }

    void Button_Survival()
    {
        SurvivalUBase.Show();
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UIMsgID.ePlayBtnSound, "button", 1f));
    }

    /// <summary>
    /// The first call only records the toggle and leaves it interactable. Later calls make the
    /// previous toggle interactable again and lock the new one. Passing the same toggle twice in a
    /// row leaves it locked.
    /// </summary>
    public void CurrentToggleFalse(Toggle current)
    {
        if (currentToggle != null)
        {
            currentToggle.interactable = true;
            currentToggle = current;
            currentToggle.interactable = false;
        }
        else
        {
            currentToggle = current;
        }
    }

    private void JudgeIsFirstPlayer()
    {
        // With no FirstPlay.txt in the resource folder, str stays empty and nothing happens. The
        // guide also needs a nonzero currentBodyType, and the file content must parse as an int.
        string str = string.Empty;
        if (FileReadWrite.IsFileIn(GameManager.Instance.ResourceFolder + "FirstPlay.txt"))
        {
            str = FileReadWrite.ReadFile("FirstPlay.txt", GameManager.Instance.ResourceFolder);
        }
        if (str != string.Empty && PlayerManager.Instance.currentBodyType != 0)
        {
            int index = int.Parse(str);
            // Below 11, the FirstPlay widget appears, the guide flag is set and the index is sent.
            // The branches below send it again, so every index under 11 is sent twice, and indices
            // 3 to 9 also open the role panel.
            if (index < 11)
            {
                var go = UIManager.Instance.ShowWidth(UIWidth.FirstPlay);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                PlayerManager.Instance.isFirstPlayInUI = true;

                SendMsg(new MsgBaseObject((ushort)UIMsgID.eIsFirstPlayID, index));

            }
            if (index == 2)
            {
                SendMsg(new MsgBaseObject((ushort)UIMsgID.eIsFirstPlayID, index));
            }
            else if (index == 3)
            {
                roleUbase.Show();
                SendMsg(new MsgBaseObject((ushort)UIMsgID.eIsFirstPlayID, index));
            }
            else if (index >= 4 && index <= 9)
            {
                roleUbase.Show();
                // Indices 4 to 9 also call LeftSkill(true) on the role panel's
                // UIRoleBasePanelLogic.
                roleUbase.GetComponent<UIRoleBasePanelLogic>().LeftSkill(true);
                SendMsg(new MsgBaseObject((ushort)UIMsgID.eIsFirstPlayID, index));
            }
            else
            {
                SendMsg(new MsgBaseObject((ushort)UIMsgID.eIsFirstPlayID, index));
            }
            // From 11 on, no widget is shown, the else branch sends the index once and the guide
            // flag is cleared. For example, 12 sends 12 and sets isFirstPlayInUI to false.
            if (index >= 11)
            {
                PlayerManager.Instance.isFirstPlayInUI = false;
            }
        }
    }
    void OnDestroy()
    {
        // msgIds is assigned in StarOnAwake. While it is null, both unregistering and
        // Resources.UnloadUnusedAssets are skipped.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            Resources.UnloadUnusedAssets();
        }
    }
}
