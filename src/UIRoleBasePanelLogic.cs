/*
 * Drives a role panel with three parts: a paged bag of goods, the equipped slots with the
 * character's computed stats, and an enhancement preview for the selected good. It also has a
 * body-type picker and a Spine preview of the character with weapons and wings. SynLoad runs once:
 * it looks up every widget by a fixed child path and wires the listeners. Show then rebuilds the
 * panel from PlayerManager.Instance each time it opens. Clicks send requests through MsgCenter or
 * SendMsg, and results come back to ProcessEvent for the ids registered in OnAwake, which
 * rerenders slots, stats, buttons and the Spine model. The selection fields currentChooseEquip,
 * currentChooseIntensify, leftOrRight, chooseBodyType and page carry state from one click to the
 * later result handler, so each click sets them before its request goes out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using protobuf;
using System.Linq;
using System;
using Spine.Unity;

/// <summary>
/// Show, Hide, msgIds, RegistSelf, UnRegistSelf and SendMsg are used here without being declared,
/// so they come from UIBase; ProcessEvent is its override that receives the registered messages.
/// </summary>
public class UIRoleBasePanelLogic : UIBase
{
    #region 公共变量

    /// <summary>
    /// Left-side tab toggles. Switching leftBag on runs LeftBag and switching leftSkill on runs
    /// LeftSkill, and each of them swaps which of bag and skill is active.
    /// </summary>
    private Toggle leftBag;
    private Toggle leftSkill;
    private Transform bag;
    private Transform skill;
    private Transform goodDetals;
    private Transform goodIntensify;
    /// <summary>
    /// Cash and diamond labels. PlayerChangeCashResult and PlayerGetBodyTypeResult overwrite them
    /// between full refreshes, and Show rereads both from the user record.
    /// </summary>
    private Text myMoney;
    private Text myDiamo;
    private Button back;
    private Button pageUp;
    private Button pageDown;

    //背包界面
    private Text roleName;
    private Text roleLevel;
    private Transform goodsPos;
    private Transform head;
    private Transform body;
    private Transform wings;
    private Transform leftHand;
    private Transform rightHand;
    private Transform rings;

    private Text att;
    private Text apatt;
    private Text def;
    private Text apdef;
    private Text act;
    private Text cri;          //暴击率
    private Text criValue;     //暴击伤害
    private Text conres;
    private Text hp;
    private Text mp;
    private Text hprec;
    private Text mprec;
    private Text move;
    private Text view;

    private Image icon;
    private Text names;
    private Text equType;
    private Text introduce;
    private Text ilevel;
    private Transform itemChoose;

    private Transform propertyPos;
    private Button btnEquip;
    private Button btnIntensify;
    private Button btnUnsnatch;

    /// <summary>
    /// Bag slot buttons, taken in hierarchy order from the bag grid. ShowGoods writes up to 24
    /// goods per page into them by position, starting at index 0, so the grid needs at least 24 of
    /// these components.
    /// </summary>
    private GoodButtonScript[] myGoods = null;
    /// <summary>
    /// Equipped-slot buttons under EquipGrid. ClearEqu empties all of them, and RemoveEquipPicture
    /// matches them by onlyId against the ids the server reports as removed.
    /// </summary>
    private GoodButtonScript[] equGoods = null;
    private Button chooseLeftHand;
    private Button chooseRightHand;
    private Button leftRightCanel;

    //强化界面
    private Toggle intensifyType1;
    private Toggle intensifyType2;
    private Toggle intensifyType3;
    private Toggle intensifyType4;
    private Toggle isAdd4;
    private Toggle isMultiply;
    private Button intensifyOK;
    private Button intensifyCanel;
    private Text costMoney;
    private Text costDiamo;
    private Text successRate;
    private Transform intensifyNumGrid;

    //体型选择界面
    private Button changeBody;
    private Transform bodyChoose;
    private Transform bodyCost;
    private Transform bodyGrid;
    private Button bodyType1;
    private Button bodyType2;
    private Button bodyType3;
    private Image lock1;
    private Image lock2;
    private Image lock3;
    private Button bodySure;
    private Button bodyCanel;
    private Text bodyCostNum;
    private Button costSure;
    private Button costCanel;

    /// <summary>
    /// World positions of the three body-type buttons, captured at load with z set to 0.
    /// ChangeBody, ShowBodyFace and ShowBodyRotate reuse them as three fixed stations, and
    /// whichever body type is current is moved to bPos1.
    /// </summary>
    private Vector3 bPos1;
    private Vector3 bPos2;
    private Vector3 bPos3;

    //体型展示区域
    private Transform bodyForm;
    /// <summary>
    /// Spine previews of the character and its equipped wings. SetWeapon and BodyFaceChange drive
    /// player, and SetWings swaps the data asset of myWings.
    /// </summary>
    private SkeletonGraphic player;
    private SkeletonGraphic myWings;
    //翅膀展示区域
    private SkeletonGraphic wings1;
    private SkeletonGraphic wings2;
    private SkeletonGraphic wings3;
    private SkeletonGraphic wings4;
    private SkeletonGraphic wings5;
    private SkeletonGraphic wings6;
    private SkeletonGraphic wings7;
    private SkeletonGraphic wings8;
    private SkeletonGraphic wings9;

    /// <summary>
    /// Key into PlayerManager.Instance.myGoods for the good last picked through
    /// UIChangeEquAttributePanel. The equip, unequip, hand and enhancement paths and JudgeChangeEqu
    /// all act on this key, and it starts at 0 until something is picked.
    /// </summary>
    private int currentChooseEquip = 0;
    /// <summary>
    /// Enhancement category from 1 to 4 that the preview and IntensifyOK use. Show resets it to 1,
    /// each IntensifyTypeN toggle sets it, and IntensifyOK sends nothing while it is 0.
    /// </summary>
    private int currentChooseIntensify = 0;
    /// <summary>
    /// Body type of the last clicked body button. It is set only by BodyType1 to BodyType3 and is
    /// sent unchanged by BodySure and CostSure.
    /// </summary>
    private int chooseBodyType = 0;//选择的体型
    /// <summary>
    /// Show sets this to WeaponType.Weapon on every opening, and RemoveEquipPicture reads it.
    /// </summary>
    private WeaponType weaType;
    /// <summary>
    /// Hand for one- and off-hand goods: 1 is left and 2 is right. LeftHand and RightHand set it
    /// before sending the request. JudgeEquipPosNum returns it as the slot for types 1 and 3, and
    /// ShowEquipPicture and ChangeEquipPicture treat any value other than 1 as the right hand.
    /// </summary>
    private int leftOrRight = 0; //选择左手还是右手
    /// <summary>
    /// Current bag page, counting from 1. Show resets it to 1, and PageUp and PageDown move it.
    /// </summary>
    private int page = 0;
    /// <summary>
    /// Holds the whole-number result of the goods count divided by 24 (see SetAllPages). PageDown
    /// compares page against it.
    /// </summary>
    private float allPages = 0;
    /// <summary>
    /// True from the end of SynLoad until the first Show, so the first opening keeps the tab
    /// toggles as they are and later openings force the bag tab.
    /// </summary>
    private bool firstIn;

    #endregion

    /// <summary>
    /// Selection frame. Picking an item reparents it onto that item; Show, paging and LeftBag park
    /// it at local (3000,3000) to move it away from the slots.
    /// </summary>
    private Transform chooseKuang;

    public UIRoleBasePanelLogic() { }

    /// <summary>
    /// Handles the six ids listed in OnAwake. Each MsgBaseObject carries its payload in data and
    /// data1, and the casts below fix the types each sender has to use.
    /// </summary>
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            // A bag or equipped item was picked. data is the goods key and data1 is the Image of
            // the clicked slot.
            case (ushort)NotifyEvents.UIChangeEquAttributePanel:
                MsgBaseObject chanageEqu = (MsgBaseObject)msg;

                currentChooseEquip = (int)chanageEqu.data;
                Image item = (Image)chanageEqu.data1;
                Sprite itemImage = item.sprite;
                goodDetals.gameObject.SetActive(true);
                // The frame is reparented first and its local position zeroed afterwards, so it
                // lands centred on the clicked item rather than keeping its old offset.
                chooseKuang.SetParent(item.transform);
                chooseKuang.localPosition = Vector3.zero;

                icon.sprite = itemImage;
                icon.color = Color.white;

                // Refreshes the detail texts and the Equip/Unsnatch buttons for the new key.
                // ilevel then shows the sum of the good's four enhancement levels plus one.
                ShowGoodsDetal(currentChooseEquip);
                ShowEquipOrUnsnatch(currentChooseEquip);
                ilevel.text = GetIntensiftyLevel(currentChooseEquip).ToString();

                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));
                break;

            // Result of an equip or unequip request. data lists the goods ids the server removed,
            // which can be empty. JudgeChangeEqu updates the slot pictures and sends the follow-up
            // requests before the stats and buttons are rebuilt here.
            case (ushort)NotifyEvents.UIPlayerChangeEquPanel:
                MsgBaseObject changeEqu = (MsgBaseObject)msg;
                List<int> unId = (List<int>)changeEqu.data;

                JudgeChangeEqu(unId);

                ShowRoleProperty(PlayerManager.Instance.user.level);
                ShowEquipOrUnsnatch(currentChooseEquip);
                // Any change closes the hand picker. CanelLeftOrRight also sends its own button
                // sound, ahead of the getequip sound.
                CanelLeftOrRight();

                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "getequip", 1f));

                // Rebuilds the Spine weapons and wings from whatever is now marked equipped (pos
                // != 0).
                SetWeapon();
                SetWings();
                break;

            // Equip or unequip clicked from an item button. data is the goods key; data1 is 1 for
            // equip, and any other value is treated as unequip.
            case (ushort)NotifyEvents.UIEquClickEvent:
                MsgBaseObject btnType = (MsgBaseObject)msg;
                int id = (int)btnType.data;//装备下标
                int type = (int)btnType.data1;//当前点击是装备还是卸下
                int equType = PlayerManager.Instance.myGoods[id].type;
                int itemType;
                // The slot number for the request comes from currentChooseEquip, the good last
                // picked through UIChangeEquAttributePanel, while the request itself carries id.
                if (type == 1)
                {
                    // && binds tighter than ||, so this reads as (4..9) or 2, meaning armour,
                    // rings, head, wings and two-handed goods. Types 1 and 3 wait for a hand
                    // choice, and types 0 and 10 or above do nothing on equip.
                    if (equType >= 4 && equType <= 9 || equType == 2)
                    {
                        itemType = JudgeEquipPosNum(currentChooseEquip);
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestEquChange, id, itemType, type));
                    }
                    else if (equType == 1 || equType == 3)
                    {
                        // No request yet. LeftHand or RightHand sends it once the player picks a
                        // hand.
                        ShowLeftOrRigth();
                    }
                }
                else
                {
                    itemType = JudgeEquipPosNum(currentChooseEquip);
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestEquChange, id, itemType, type));
                }
                break;
            // data is the new cash amount. Stats, the selected good's details, the enhancement
            // preview and the page count are all recomputed, since a paid enhancement changes
            // them.
            case (ushort)NotifyEvents.PlayerChangeCashResult:
                MsgBaseObject cashChange = (MsgBaseObject)msg;
                int cash = (int)cashChange.data;
                myMoney.text = cash.ToString();
                ShowRoleProperty(PlayerManager.Instance.user.level);

                ShowGoodsDetal(currentChooseEquip);
                ShowIntensify(currentChooseIntensify);

                SetAllPages();
                break;
            // Stores the new body type before ShowRoleProperty and ShowBodyFace run, because both
            // read currentBodyType.
            case (ushort)NotifyEvents.PlayerChangeBodyTypeResult:
                MsgBaseObject bType = (MsgBaseObject)msg;
                int bodyType = (int)bType.data;
                PlayerManager.Instance.currentBodyType = bodyType;

                ShowRoleProperty(PlayerManager.Instance.user.level);
                ShowBodyFace();
                bodyChoose.gameObject.SetActive(false);
                break;
            // A body type was bought. The cost prompt closes back to the grid, and ShowBodyLock
            // hides the lock on each type now owned.
            case (ushort)NotifyEvents.PlayerGetBodyTypeResult:
                myDiamo.text = PlayerManager.Instance.user.diamo.ToString();

                bodyCost.gameObject.SetActive(false);
                bodyGrid.gameObject.SetActive(true);
                ShowBodyLock();
                break;
        }
    }

    #region 初始化

    /// <summary>
    /// 异步加载
    /// </summary>
    /// <returns></returns>
    public override IEnumerator SynLoad(Action action = null)
    {
        // Yields once before the lookups, then finds every widget by a fixed child path. Renaming
        // or moving a child in the prefab makes Find return null, and the following GetComponent
        // call then throws. Handlers are added with AddListener, so running this twice would
        // register each one twice. The optional action runs only after all wiring and the first
        // rendering are done.
        yield return 0;

        #region 赋值

        leftBag = transform.Find("LeftButton/BagButton").GetComponent<Toggle>();
        leftSkill = transform.Find("LeftButton/SkillButton").GetComponent<Toggle>();
        bag = transform.Find("Bag");
        skill = transform.Find("SkillPanel");
        goodDetals = transform.Find("Bag/GoodsDetal");
        goodIntensify = transform.Find("Bag/WeaponIntensify");
        back = transform.Find("Back/BtnBack").GetComponent<Button>();
        pageUp = transform.Find("Bag/BagGrid/PageUp").GetComponent<Button>();
        pageDown = transform.Find("Bag/BagGrid/PageDown").GetComponent<Button>();
        myMoney = transform.Find("Property/Money").GetComponent<Text>();
        myDiamo = transform.Find("Property/Diamo").GetComponent<Text>();

        //背包
        roleName = transform.Find("Bag/RoleDetal/Name").GetComponent<Text>();
        roleLevel = transform.Find("Bag/RoleDetal/Lv").GetComponent<Text>();
        goodsPos = transform.Find("Bag/BagGrid/BagBg/Grid");
        head = transform.Find("Bag/RoleDetal/EquipGrid/Head");
        body = transform.Find("Bag/RoleDetal/EquipGrid/Body");
        wings = transform.Find("Bag/RoleDetal/EquipGrid/Wings");
        leftHand = transform.Find("Bag/RoleDetal/EquipGrid/LeftHand");
        rightHand = transform.Find("Bag/RoleDetal/EquipGrid/RightHand");
        rings = transform.Find("Bag/RoleDetal/EquipGrid/Rings");

        att = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/AdAtt").GetComponent<Text>();
        apatt = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/ApAtt").GetComponent<Text>();
        act = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/Act").GetComponent<Text>();
        def = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/AdDef").GetComponent<Text>();
        apdef = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/ApDef").GetComponent<Text>();
        cri = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/Cri").GetComponent<Text>();
        criValue = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/CriValue").GetComponent<Text>();
        conres = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/ConRes").GetComponent<Text>();
        hp = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/HP").GetComponent<Text>();
        mp = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/Mp").GetComponent<Text>();
        hprec = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/HpRec").GetComponent<Text>();
        mprec = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/MpRec").GetComponent<Text>();
        move = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/Move").GetComponent<Text>();
        view = transform.Find("Bag/RoleDetal/RoleDetalNum/Num/View").GetComponent<Text>();

        icon = transform.Find("Bag/GoodsDetal/Icon").GetComponent<Image>();
        names = transform.Find("Bag/GoodsDetal/Name").GetComponent<Text>();
        introduce = transform.Find("Bag/GoodsDetal/Introduce").GetComponent<Text>();
        equType = transform.Find("Bag/GoodsDetal/wType").GetComponent<Text>();
        ilevel = transform.Find("Bag/GoodsDetal/level").GetComponent<Text>();
        propertyPos = transform.Find("Bag/GoodsDetal/Property/TextPos");
        btnEquip = transform.Find("Bag/GoodsDetal/BtnEquip").GetComponent<Button>();
        btnIntensify = transform.Find("Bag/GoodsDetal/BtnIntensify").GetComponent<Button>();
        btnUnsnatch = transform.Find("Bag/GoodsDetal/BtnUnsnatch").GetComponent<Button>();

        chooseLeftHand = transform.Find("Bag/RoleDetal/EquipGrid/LeftHand/Left").GetComponent<Button>();
        chooseRightHand = transform.Find("Bag/RoleDetal/EquipGrid/RightHand/Right").GetComponent<Button>();
        leftRightCanel = transform.Find("Bag/LeftRightCanel").GetComponent<Button>();

        //强化
        intensifyType1 = transform.Find("Bag/WeaponIntensify/IntensifyTypeGrid/Type1").GetComponent<Toggle>();
        intensifyType2 = transform.Find("Bag/WeaponIntensify/IntensifyTypeGrid/Type2").GetComponent<Toggle>();
        intensifyType3 = transform.Find("Bag/WeaponIntensify/IntensifyTypeGrid/Type3").GetComponent<Toggle>();
        intensifyType4 = transform.Find("Bag/WeaponIntensify/IntensifyTypeGrid/Type4").GetComponent<Toggle>();
        isAdd4 = transform.Find("Bag/WeaponIntensify/SuccessUP4/chooseAdd").GetComponent<Toggle>();
        isMultiply = transform.Find("Bag/WeaponIntensify/chooseMultiply").GetComponent<Toggle>();
        intensifyOK = transform.Find("Bag/WeaponIntensify/IntensifyOK").GetComponent<Button>();
        intensifyCanel = transform.Find("Bag/WeaponIntensify/IntensifyCanel").GetComponent<Button>();
        costMoney = transform.Find("Bag/WeaponIntensify/cost/Gold/Text").GetComponent<Text>();
        costDiamo = transform.Find("Bag/WeaponIntensify/cost/Diamo/Text").GetComponent<Text>();
        successRate = transform.Find("Bag/WeaponIntensify/SuccessRate").GetComponent<Text>();
        // GetComponentsInChildren without includeInactive skips inactive objects, so the bag and
        // equip slots must be active when this runs or they are left out of the arrays.
        myGoods = transform.Find("Bag/BagGrid/BagBg/Grid").GetComponentsInChildren<GoodButtonScript>();
        equGoods = transform.Find("Bag/RoleDetal/EquipGrid").GetComponentsInChildren<GoodButtonScript>();
        intensifyNumGrid = transform.Find("Bag/WeaponIntensify/IntensifyNumGrid");

        //体型相关
        changeBody = transform.Find("Bag/RoleDetal/ChangeBody").GetComponent<Button>();
        bodyChoose = transform.Find("Bag/RoleDetal/bodychoose");
        bodyCost = transform.Find("Bag/RoleDetal/bodychoose/bodyCost");
        bodyGrid = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid");
        bodyType1 = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid/bodytype1").GetComponent<Button>();
        bodyType2 = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid/bodytype2").GetComponent<Button>();
        bodyType3 = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid/bodytype3").GetComponent<Button>();
        lock1 = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid/bodytype1/lock").GetComponent<Image>();
        lock2 = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid/bodytype2/lock").GetComponent<Image>();
        lock3 = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid/bodytype3/lock").GetComponent<Image>();
        bodySure = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid/sure").GetComponent<Button>();
        bodyCanel = transform.Find("Bag/RoleDetal/bodychoose/bodyGrid/canel").GetComponent<Button>();
        bodyCostNum = transform.Find("Bag/RoleDetal/bodychoose/bodyCost/costNum").GetComponent<Text>();
        costSure = transform.Find("Bag/RoleDetal/bodychoose/bodyCost/sure").GetComponent<Button>();
        costCanel = transform.Find("Bag/RoleDetal/bodychoose/bodyCost/canel").GetComponent<Button>();

        // The start positions of the buttons become the three carousel stations. They are read
        // here, before ChangeBody or ShowBodyFace move any button.
        bPos1 = new Vector3(bodyType1.transform.position.x, bodyType1.transform.position.y, 0);
        bPos2 = new Vector3(bodyType2.transform.position.x, bodyType2.transform.position.y, 0);
        bPos3 = new Vector3(bodyType3.transform.position.x, bodyType3.transform.position.y, 0);

        bodyForm = transform.Find("Bag/RoleDetal/bodyform");
        player = transform.Find("Bag/RoleDetal/bodyform/bodyFace").GetComponent<SkeletonGraphic>();
        myWings = transform.Find("Bag/RoleDetal/bodyform/bodywings").GetComponent<SkeletonGraphic>();

        // Wing templates live under WingsGrid at the panel root, outside Bag.
        wings1 = transform.Find("WingsGrid/wings1").GetComponent<SkeletonGraphic>();
        wings2 = transform.Find("WingsGrid/wings2").GetComponent<SkeletonGraphic>();
        wings3 = transform.Find("WingsGrid/wings3").GetComponent<SkeletonGraphic>();
        wings4 = transform.Find("WingsGrid/wings4").GetComponent<SkeletonGraphic>();
        wings5 = transform.Find("WingsGrid/wings5").GetComponent<SkeletonGraphic>();
        wings6 = transform.Find("WingsGrid/wings6").GetComponent<SkeletonGraphic>();
        wings7 = transform.Find("WingsGrid/wings7").GetComponent<SkeletonGraphic>();
        wings8 = transform.Find("WingsGrid/wings8").GetComponent<SkeletonGraphic>();
        wings9 = transform.Find("WingsGrid/wings9").GetComponent<SkeletonGraphic>();
        chooseKuang = transform.Find("Bag/chooseKuang");
        #endregion 

        #region 监听函数
        // Body picker flow: ChangeBody opens the grid. A locked type opens the cost prompt
        // (CostSure buys it), and an unlocked type rotates into the centre (BodySure applies it).
        changeBody.onClick.AddListener(ChangeBody);
        bodyType1.onClick.AddListener(BodyType1);
        bodyType2.onClick.AddListener(BodyType2);
        bodyType3.onClick.AddListener(BodyType3);
        bodySure.onClick.AddListener(BodySure);
        bodyCanel.onClick.AddListener(BodyCanel);
        costSure.onClick.AddListener(CostSure);
        costCanel.onClick.AddListener(CostCanel);

        // Tab and hand-picker listeners. chooseLeftHand and chooseRightHand only react after
        // ShowLeftOrRigth turns their raycastTarget on.
        leftBag.onValueChanged.AddListener(LeftBag);
        leftSkill.onValueChanged.AddListener(LeftSkill);
        chooseLeftHand.onClick.AddListener(LeftHand);
        chooseRightHand.onClick.AddListener(RightHand);

        btnEquip.onClick.AddListener(BtnEquip);
        btnUnsnatch.onClick.AddListener(BtnUnsnatch);
        btnIntensify.onClick.AddListener(BtnIntensify);
        leftRightCanel.onClick.AddListener(CanelLeftOrRight);

        intensifyType1.onValueChanged.AddListener(IntensifyType1);
        intensifyType2.onValueChanged.AddListener(IntensifyType2);
        intensifyType3.onValueChanged.AddListener(IntensifyType3);
        intensifyType4.onValueChanged.AddListener(IntensifyType4);
        isAdd4.onValueChanged.AddListener(IsAdd4);
        isMultiply.onValueChanged.AddListener(IsMultiply);

        // Initial rendering: page 1 and the page count, slot setup, and the Spine weapons and
        // wings. Then the lock icons and the body arrangement are set up before the picker is
        // hidden.
        page = 1;
        SetAllPages();

        InitGoodsPos();
        SetWeapon();
        SetWings();
        ShowBodyLock();
        ShowBodyFace();

        bodyChoose.gameObject.SetActive(false);
        //按钮动画
        UIBehaviour.Get(intensifyOK.gameObject).onEnter = IntensifyOKEnter;
        UIBehaviour.Get(intensifyOK.gameObject).onExit = IntensifyOKExit;
        intensifyOK.onClick.AddListener(IntensifyOK);

        UIBehaviour.Get(intensifyCanel.gameObject).onEnter = IntensifyCanelEnter;
        UIBehaviour.Get(intensifyCanel.gameObject).onExit = IntensifyCanelExit;
        intensifyCanel.onClick.AddListener(IntensifyCanel);

        // Back hides the panel. While isFirstPlayInUI is set, it also sends NewBieGuide so the
        // guide can move on.
        back.onClick.AddListener(() =>
        {
            Hide();
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "close", 1f));

            if (PlayerManager.Instance.isFirstPlayInUI == true)
            {
                SendMsg(new MsgBase((ushort)NotifyEvents.NewBieGuide));
            }
        });
        pageUp.onClick.AddListener(PageUp);
        pageDown.onClick.AddListener(PageDown);

        #endregion

        // Marks that the next Show is the first one.
        firstIn = true;

        if (action != null)
        {
            action();
        }
    }
    #endregion

    #region 私有函数

    /// <summary>
    /// 设置总页数
    /// </summary>
    private void SetAllPages()
    {
        // Integer division happens before the result is stored in the float, so fractions are
        // dropped. For example, 50 goods give 2 and 23 goods give 0.
        allPages = PlayerManager.Instance.myGoods.Count / 24;//一页布局24个格子
    }

    /// <summary>
    /// Returns from the cost prompt to the body grid without sending anything.
    /// </summary>
    private void CostCanel()
    {
        bodyGrid.gameObject.SetActive(true);
        bodyCost.gameObject.SetActive(false);
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "close", 1f));//关闭音效
    }

    /// <summary>
    /// Unlocks the body type picked from the cost prompt. PlayerGetBodyTypeResult applies the
    /// result.
    /// </summary>
    private void CostSure()
    {
        // chooseBodyType was set by the BodyTypeN click that opened this prompt.
        SendMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestGetBodyType, chooseBodyType));
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "skilllvup", 1f));//播放音效
    }

    /// <summary>
    /// Closes the whole picker. currentBodyType is unchanged, so the next ChangeBody puts the
    /// buttons back in its arrangement.
    /// </summary>
    private void BodyCanel()
    {
        bodyChoose.gameObject.SetActive(false);
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "close", 1f));//播放音效
    }

    /// <summary>
    /// Changes to the chosen body type from the grid. PlayerChangeBodyTypeResult applies the result.
    /// </summary>
    private void BodySure()
    {
        // chooseBodyType is whatever body button was clicked last. It starts at 0 and is never
        // cleared after a send.
        SendMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestChangeBodyType, chooseBodyType));
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// A visible lock means the type is not owned, because ShowBodyLock hides the lock only for
    /// owned types. A locked type opens the cost prompt, and an owned type rotates to the centre.
    /// </summary>
    private void BodyType3()
    {
        if (lock3.gameObject.activeSelf)
        {
            chooseBodyType = 3;
            ShowNumCost(3);
        }
        else
        {
            chooseBodyType = 3;
            ShowBodyRotate(3);
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// Same flow as BodyType3, for the second type.
    /// </summary>
    private void BodyType2()
    {
        if (lock2.gameObject.activeSelf)
        {
            chooseBodyType = 2;
            ShowNumCost(2);
        }
        else
        {
            chooseBodyType = 2;
            ShowBodyRotate(2);
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// Same flow as BodyType3, for the first type.
    /// </summary>
    private void BodyType1()
    {
        if (lock1.gameObject.activeSelf)
        {
            chooseBodyType = 1;
            ShowNumCost(1);
        }
        else
        {
            chooseBodyType = 1;
            ShowBodyRotate(1);
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// Refreshes the locks, then places the current body type at bPos1 and the other two at the
    /// remaining stations. If currentBodyType is 0 or any other value, the buttons stay where they
    /// are.
    /// </summary>
    private void ChangeBody()
    {
        ShowBodyLock();
        // Example for current type 2: type 2 goes to bPos1, type 3 to bPos2 and type 1 to bPos3.
        // ShowBodyRotate later reads these positions to decide which way to turn.
        if (PlayerManager.Instance.currentBodyType == 1)
        {
            bodyType1.transform.position = bPos1;
            bodyType2.transform.position = bPos2;
            bodyType3.transform.position = bPos3;
        }
        else if (PlayerManager.Instance.currentBodyType == 2)
        {
            bodyType2.transform.position = bPos1;
            bodyType1.transform.position = bPos3;
            bodyType3.transform.position = bPos2;
        }
        else if (PlayerManager.Instance.currentBodyType == 3)
        {
            bodyType2.transform.position = bPos3;
            bodyType1.transform.position = bPos2;
            bodyType3.transform.position = bPos1;
        }
        // Always opens on the grid rather than on a cost prompt left open earlier.
        bodyChoose.gameObject.SetActive(true);
        bodyCost.gameObject.SetActive(false);
        bodyGrid.gameObject.SetActive(true);
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效

        // The stations are world positions with z = 0, which can leave a non-zero local z under
        // the parent, so local z is forced back to 0.
        bodyType1.transform.localPosition = new Vector3(bodyType1.transform.localPosition.x, bodyType1.transform.localPosition.y, 0);
        bodyType2.transform.localPosition = new Vector3(bodyType2.transform.localPosition.x, bodyType2.transform.localPosition.y, 0);
        bodyType3.transform.localPosition = new Vector3(bodyType3.transform.localPosition.x, bodyType3.transform.localPosition.y, 0);
    }

    /// <summary>
    /// Steps forward while page &lt;= allPages. With 50 goods, allPages is 2, so page goes 1, 2, 3
    /// and then stops, and page 3 shows goods 49 and 50.
    /// </summary>
    private void PageDown()
    {
        if (page <= allPages)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "nextpage", 1f));//播放换页音效
            page++;
            chooseKuang.localPosition = new Vector3(3000, 3000, 0);
        }
        // Renders the page even when the bound check blocked the step, so a click at the last page
        // redraws it unchanged.
        ShowGoods(page);
    }

    /// <summary>
    /// Page stays at 1 or above; a click on page 1 only redraws it.
    /// </summary>
    private void PageUp()
    {
        if (page > 1)
        {
            chooseKuang.localPosition = new Vector3(3000, 3000, 0);
            page--;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "nextpage", 1f));//播放换页音效
        }
        ShowGoods(page);
    }

    /// <summary>
    /// 初始化背包格子
    /// </summary>
    private void InitGoodsPos()
    {
        // Calls Init once on every bag and equip slot before anything is shown in them.
        for (int i = 0; i < myGoods.Length; i++)
        {
            int index = i;
            myGoods[index].Init();
        }

        for (int i = 0; i < equGoods.Length; i++)
        {
            int index = i;
            equGoods[index].Init();
        }
    }

    /// <summary>
    /// Rebuilds the panel from PlayerManager.Instance on each opening. It closes the detail and
    /// enhancement views and the hand picker, resets the page to 1 and the enhancement category to
    /// 1, and hides both item buttons until an item is picked.
    /// </summary>
    public override void Show()
    {
        base.Show();
        base.enabled = true;

        page = 1;
        goodDetals.gameObject.SetActive(false);
        goodIntensify.gameObject.SetActive(false);
        isAdd4.gameObject.SetActive(false);
        leftRightCanel.gameObject.SetActive(false);

        // Stats are computed before the slots are drawn. Both read the same myGoods data, so their
        // order does not matter.
        ShowRoleProperty(PlayerManager.Instance.user.level);
        weaType = WeaponType.Weapon;
        currentChooseIntensify = 1;
        SetAllPages();

        ShowGoods(page);

        roleName.text = PlayerManager.Instance.user.nickname;
        roleLevel.text = PlayerManager.Instance.user.level.ToString();
        InitEquipPos();
        InitMoney();
        InitDiamo();
        ShowBodyFace();

        // The frame is parked away from the slots, since no item is selected on a fresh opening.
        chooseKuang.localPosition = new Vector3(3000, 3000, 0);

        btnEquip.gameObject.SetActive(false);
        btnUnsnatch.gameObject.SetActive(false);

        // Setting Toggle.isOn to a new value fires onValueChanged. If the skill tab was left on,
        // this runs LeftBag, which redraws the goods and plays the page sound.
        if (firstIn == false)
        {
            bag.gameObject.SetActive(true);
            skill.gameObject.SetActive(false);
            leftBag.isOn = true;
            leftSkill.isOn = false;
        }

        // Only the first Show after SynLoad skips the tab reset.
        if (firstIn == true)
            firstIn = false;
    }

    /// <summary>
    /// Also disables this component, after the base hide.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        base.enabled = false;
    }

    public override void OnAwake()
    {
        // The same array is passed to UnRegistSelf in OnDestroy, so the registration and the
        // removal always cover the same ids.
        msgIds = new ushort[]{
            (ushort)NotifyEvents.UIChangeEquAttributePanel,
            (ushort)NotifyEvents.UIPlayerChangeEquPanel,
            (ushort)NotifyEvents.UIEquClickEvent,
            (ushort)NotifyEvents.PlayerChangeCashResult,
            (ushort)NotifyEvents.PlayerChangeBodyTypeResult,
            (ushort)NotifyEvents.PlayerGetBodyTypeResult
        };
        RegistSelf(this, msgIds);
    }

    /// <summary>
    /// Stores the hand before sending, because the result path (ShowEquipPicture or
    /// ChangeEquipPicture) reads leftOrRight to choose the slot. The request carries the key, slot
    /// 2 and the equip flag 1.
    /// </summary>
    private void RightHand()
    {
        leftOrRight = 2;
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestEquChange, currentChooseEquip, leftOrRight, 1));
    }

    /// <summary>
    /// Same as RightHand with slot 1. The value stays set for later JudgeEquipPosNum calls until
    /// another hand is picked.
    /// </summary>
    private void LeftHand()
    {
        leftOrRight = 1;
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestEquChange, currentChooseEquip, leftOrRight, 1));
    }

    /// <summary>
    /// Blanks the preview texts and closes the view; the selected category is kept.
    /// </summary>
    private void IntensifyCanel()
    {
        ClearIntensifty();
        goodIntensify.gameObject.SetActive(false);
    }

    private void IntensifyCanelExit(GameObject go)
    {
        intensifyCanel.GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }

    private void IntensifyCanelEnter(GameObject go)
    {
        intensifyCanel.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Sends the selected goods key, the category and 1. The preview refreshes only when
    /// PlayerChangeCashResult arrives.
    /// </summary>
    private void IntensifyOK()
    {
        if (currentChooseIntensify != 0)
        {
            SendMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestIntensify, currentChooseEquip, currentChooseIntensify, 1));
        }
    }

    private void IntensifyOKExit(GameObject go)
    {
        intensifyOK.GetComponent<Image>().color = new Color(1, 1, 1, 0);
    }

    private void IntensifyOKEnter(GameObject go)
    {
        intensifyOK.GetComponent<Image>().color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Only switching the option on writes the diamond cost. Switching it off leaves the last text
    /// in place.
    /// </summary>
    private void IsMultiply(bool arg0)
    {
        if (arg0 == true)
        {
            costDiamo.text = "50";
        }
    }

    /// <summary>
    /// Same as IsMultiply. Show keeps this toggle inactive.
    /// </summary>
    private void IsAdd4(bool arg0)
    {
        if (arg0 == true)
        {
            costDiamo.text = "50";
        }
    }

    /// <summary>
    /// Toggles in a group also fire with false for the one turned off, so only the true call acts.
    /// </summary>
    private void IntensifyType4(bool arg0)
    {
        if (arg0 == true)
        {
            currentChooseIntensify = 4;
            ShowIntensify(currentChooseIntensify);
        }
    }

    private void IntensifyType3(bool arg0)
    {
        if (arg0 == true)
        {
            currentChooseIntensify = 3;
            ShowIntensify(currentChooseIntensify);
        }
    }

    /// <summary>
    /// Sets category 2 and redraws the preview for the current good.
    /// </summary>
    private void IntensifyType2(bool arg0)
    {
        if (arg0 == true)
        {
            currentChooseIntensify = 2;
            ShowIntensify(currentChooseIntensify);
        }
    }

    /// <summary>
    /// Category 1 is also the default that Show sets.
    /// </summary>
    private void IntensifyType1(bool arg0)
    {
        if (arg0 == true)
        {
            currentChooseIntensify = 1;
            ShowIntensify(currentChooseIntensify);
        }
    }

    /// <summary>
    /// 卸下装备
    /// </summary>
    private void BtnUnsnatch()
    {
        // Slot 0 with flag 2 asks to unequip the selected good. The result arrives as
        // UIPlayerChangeEquPanel.
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestEquChange, currentChooseEquip, 0, 2));
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// 装备装备
    /// </summary>
    private void BtnEquip()
    {
        // ShowEquipOrUnsnatch hides this button for types 10 and above, so only types below 10
        // reach here.
        int type = PlayerManager.Instance.myGoods[currentChooseEquip].type;

        // Same grouping as in ProcessEvent: types 4 to 9 and type 2 go straight to a slot.
        if (type <= 9 && type >= 4 || type == 2)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestEquChange, currentChooseEquip, JudgeEquipPosNum(currentChooseEquip), 1));
        }
        else
        {
            // Every other type reaching here, in practice 0, 1 and 3, opens the hand picker.
            ShowLeftOrRigth();
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// 强化装备
    /// </summary>
    private void BtnIntensify()
    {
        // Only types 1 to 7 can be enhanced. Other types show a message and return before the
        // button sound.
        int type = PlayerManager.Instance.myGoods[currentChooseEquip].type;

        // The preview always opens on category 1. currentChooseIntensify is not changed here.
        if (type <= 7 && type >= 1)
        {
            goodIntensify.gameObject.SetActive(true);
            ShowIntensify(1);
        }
        else
        {
            // The message text reads "this item cannot be enhanced".
            UIManager.Instance.ShowText(UIWidth.ShowText, null, "此物品无法强化", null);
            return;
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// 左边开关技能
    /// </summary>
    /// <param name="arg0"></param>
    public void LeftSkill(bool arg0)
    {
        // Only the switch-on call acts. While the newbie flag is set, the guide is advanced first,
        // and then UISkillPanelLogic.Show runs on the skill panel.
        if (arg0 == true)
        {
            // Sends NewBieGuide while isFirstPlayInUI is set, the same way the Back button does.
            if (PlayerManager.Instance.isFirstPlayInUI == true)
            {
                SendMsg(new MsgBase((ushort)NotifyEvents.NewBieGuide));
            }
            bag.gameObject.SetActive(false);
            skill.gameObject.SetActive(true);
            skill.GetComponent<UISkillPanelLogic>().Show();
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "nextpage", 1f));//播放换页音效
        }
    }

    /// <summary>
    /// 左边开关背包
    /// </summary>
    /// <param name="arg0"></param>
    private void LeftBag(bool arg0)
    {
        // Switching back to the bag closes the item details and parks the frame, because the page
        // is redrawn and the old slot may now hold another good.
        if (arg0 == true)
        {
            bag.gameObject.SetActive(true);
            skill.gameObject.SetActive(false);
            goodDetals.gameObject.SetActive(false);
            chooseKuang.localPosition = new Vector3(3000, 3000, 0);
            ShowGoods(page);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "nextpage", 1f));//播放换页音效
        }
    }

    /// <summary>
    /// Lists myGoods in dictionary enumeration order, which Dictionary does not sort by key.
    /// Equipped goods are included, since the dictionary holds every good.
    /// </summary>
    private void ShowGoods(int page)
    {
        ClearBag();

        // count is the 1-based position of each good in that order, and j is the next bag slot to
        // fill.
        int j = 0;
        int count = 1;
        Dictionary<int, GoodsItemData> onlyGoods = PlayerManager.Instance.myGoods;
        foreach (int i in onlyGoods.Keys)
        {
            int id = i;
            // Once past page * 24, nothing later can be on this page.
            if (count > page * 24)
            {
                break;
            }
            // Goods in positions (page-1)*24+1 to page*24 fill slots 0 up to 23. For example, page
            // 2 puts goods 25 to 48 into slots 0 to 23.
            if (count > (page - 1) * 24)
            {
                myGoods[j].ShowGood(onlyGoods[id].id, onlyGoods[i].num);
                j++;
            }

            count++;
        }
    }

    /// <summary>
    /// Hides every slot before a page is drawn, so slots past the last good on a page stay hidden.
    /// </summary>
    private void ClearBag()
    {
        for (int i = 0; i < myGoods.Length; i++)
        {
            int index = i;
            myGoods[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示装备类型
    /// </summary>
    /// <param name="item"></param>
    private void ShowEquType(GoodsItemSheet item)
    {
        // Type is compared as text here, while JudgeEquipPosNum parses it. Types 1 and 3 share one
        // label.
        switch (item.Type)
        {
            case "1":
                equType.text = "单手";
                break;
            case "2":
                equType.text = "双手";
                break;
            case "3":
                equType.text = "单手";
                break;
            case "4":
                equType.text = "衣服";
                break;
            case "5":
                equType.text = "轻甲";
                break;
            case "6":
                equType.text = "重甲";
                break;
            case "7":
                equType.text = "戒指";
                break;
            case "8":
                equType.text = "头饰";
                break;
            case "9":
                equType.text = "背饰";
                break;
            // Unknown types, including consumables, show no type label.
            default:
                equType.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Blanks every property row first, so rows left from a good with more stats never linger.
    /// </summary>
    private void ShowGoodsDetal(int Id)
    {
        goodDetals.gameObject.SetActive(true);

        foreach (Text a in propertyPos.GetComponentsInChildren<Text>())
        {
            a.text = string.Empty;
        }

        // If the sheet has no row for this gid, only the panel is shown with blank rows; name,
        // intro and type keep their previous text.
        if (GoodsItemSheet.Get(PlayerManager.Instance.myGoods[Id].gid.ToString()) != null)
        {
            GoodsItemSheet item = GoodsItemSheet.Get(PlayerManager.Instance.myGoods[Id].gid.ToString());
            ShowEquType(item);

            // Each stat is scaled by one of four category rows and that category's level from iId.
            // Row 1 covers attack, magic attack and crit damage; row 2 defences and resist; row 3
            // action, crit rate and move; row 4 HP, MP and both regens.
            IntensifytypeSheet t1 = IntensifytypeSheet.Get(1);
            IntensifytypeSheet t2 = IntensifytypeSheet.Get(2);
            IntensifytypeSheet t3 = IntensifytypeSheet.Get(3);
            IntensifytypeSheet t4 = IntensifytypeSheet.Get(4);
            // iId must hold at least four entries, because indices 0 to 3 are read below.
            List<int> iId = GetEquipIntensifyId(Id);

            names.text = item.Name;
            introduce.text = item.Info;
            // Rows fill Pos1, Pos2 and so on in order, skipping zero stats, so a good with three
            // non-zero stats uses Pos1 to Pos3 only.
            int index = 1;
            if (item.PhyAtk != 0)
            {
                // Whole-number formula: base + base * rate * level / 100. For example, base 50,
                // rate 10 and level 3 give 50 + 1500/100 = 65.
                GetProName("攻击", item.PhyAtk + (item.PhyAtk * t1.PhyAtk * iId[0] / 100), index);
                index++;
            }
            if (item.MagAtk != 0)
            {
                GetProName("魔攻", item.MagAtk + (item.MagAtk * t1.MagAtk * iId[0] / 100), index);
                index++;
            }
            if (item.PhyDef != 0)
            {
                GetProName("防御", item.PhyDef + (item.PhyDef * t2.PhyDef * iId[1] / 100), index);
                index++;
            }
            if (item.MagDef != 0)
            {
                GetProName("魔防", item.MagDef + (item.MagDef * t2.MagDef * iId[1] / 100), index);
                index++;
            }
            if (item.Act != 0)
            {
                GetProName("行动", item.Act + (item.Act * t3.Act * iId[2] / 100), index);
                index++;
            }
            if (item.Cri != 0)
            {
                GetProName("暴率", item.Cri + (item.Cri * t3.Cri * iId[2] / 100), index);
                index++;
            }
            if (item.CriValue != 0)
            {
                GetProName("暴伤", item.CriValue + (item.CriValue * t1.CriValue * iId[0] / 100), index);
                index++;
            }
            if (item.ConRes != 0)
            {
                GetProName("抵抗", item.ConRes + (item.ConRes * t2.ConRes * iId[1] / 100), index);
                index++;
            }
            if (item.HP != 0)
            {
                GetProName("HP", item.HP + (item.HP * t4.HP * iId[3] / 100), index);
                index++;
            }
            if (item.MP != 0)
            {
                GetProName("MP", item.MP + (item.MP * t4.MP * iId[3] / 100), index);
                index++;
            }
            if (item.HPRec != 0)
            {
                GetProName("回血", item.HPRec + (item.HPRec * t4.HPRec * iId[3] / 100), index);
                index++;
            }
            if (item.MPRec != 0)
            {
                GetProName("回蓝", item.MPRec + (item.MPRec * t4.MPRec * iId[3] / 100), index);
                index++;
            }
            if (item.Move != 0)
            {
                GetProName("移动", item.Move + (item.Move * t3.Move * iId[2] / 100), index);
                index++;
            }
            // View is shown as the base value, with no enhancement scaling.
            if (item.View != 0)
            {
                GetProName("视距", item.View, index);
                index++;
            }
        }
    }

    /// <summary>
    /// 显示装备属性
    /// </summary>
    /// <param name="name"></param>
    /// <param name="pro"></param>
    private void GetProName(string name, int pro, int index)
    {
        // Requires a child named "Pos" plus the index, with Text and Num children. With more
        // non-zero stats than rows, Find returns null and the call throws.
        Transform equAttribute = propertyPos.Find("Pos" + index);
        equAttribute.Find("Text").GetComponent<Text>().text = name;
        equAttribute.Find("Num").GetComponent<Text>().text = pro.ToString();
    }

    /// <summary>
    /// 显示属性
    /// </summary>
    /// <param name="level"></param>
    private void ShowRoleProperty(int level)
    {
        // A body type of 0 is treated as type 1, so the ability sheet lookup has a valid row.
        int currentBType = PlayerManager.Instance.currentBodyType;

        if (currentBType == 0)
            currentBType = 1;

        AbilitySheet playerAbility = AbilitySheet.Get(currentBType.ToString());

        // Each stat is base + (level - 1) * growth. For example, PhyAtk [20, 3] at level 5 gives
        // 20 + 4 * 3 = 32.
        int att = playerAbility.PhyAtk[0] + (level - 1) * playerAbility.PhyAtk[1];
        int apAtt = playerAbility.MagAtk[0] + (level - 1) * playerAbility.MagAtk[1];
        int cri = playerAbility.Cri[0] + (level - 1) * playerAbility.Cri[1];
        int criValue = playerAbility.CriValue[0] + (level - 1) * playerAbility.CriValue[1];
        int def = playerAbility.PhyDef[0] + (level - 1) * playerAbility.PhyDef[1];
        int apDef = playerAbility.MagDef[0] + (level - 1) * playerAbility.MagDef[1];
        int conRes = playerAbility.ConRes[0] + (level - 1) * playerAbility.ConRes[1];
        int hP = playerAbility.HP[0] + (level - 1) * playerAbility.HP[1];
        int mP = playerAbility.MP[0] + (level - 1) * playerAbility.MP[1];
        int hPRec = playerAbility.HPRec[0] + (level - 1) * playerAbility.HPRec[1];
        int mPRec = playerAbility.MPRec[0] + (level - 1) * playerAbility.MPRec[1];
        int aCT = playerAbility.Act[0] + (level - 1) * playerAbility.Act[1];
        int move = playerAbility.Move[0] + (level - 1) * playerAbility.Move[1];
        // View has no per-level growth.
        int view = playerAbility.View;

        // Only goods with pos != 0, meaning equipped ones, add to the totals. Each uses the same
        // category scaling as ShowGoodsDetal.
        foreach (GoodsItemData equDa in PlayerManager.Instance.myGoods.Values)
        {
            if (equDa.pos != 0)
            {
                //装上装备后装备会改变属性
                if (GoodsItemSheet.Get(equDa.gid.ToString()) != null)
                {
                    GoodsItemSheet equ = GoodsItemSheet.Get(equDa.gid.ToString());
                    IntensifytypeSheet t1 = IntensifytypeSheet.Get(1);
                    IntensifytypeSheet t2 = IntensifytypeSheet.Get(2);
                    IntensifytypeSheet t3 = IntensifytypeSheet.Get(3);
                    IntensifytypeSheet t4 = IntensifytypeSheet.Get(4);
                    List<int> iID = GetEquipIntensifyId(equDa.id);

                    // Integer division per term drops fractions. For example, PhyAtk 7 with rate
                    // 10 at level 1 gives 7 + 70/100 = 7.
                    att += equ.PhyAtk + (equ.PhyAtk * t1.PhyAtk * iID[0] / 100);
                    apAtt += equ.MagAtk + (equ.MagAtk * t1.MagAtk * iID[0] / 100);
                    cri += equ.Cri + (equ.Cri * t3.Cri * iID[2] / 100);
                    criValue += equ.CriValue + (equ.CriValue * t1.CriValue * iID[0] / 100);
                    def += equ.PhyDef + (equ.PhyDef * t2.PhyDef * iID[1] / 100);
                    apDef += equ.MagDef + (equ.MagDef * t2.MagDef * iID[1] / 100);
                    conRes += equ.ConRes + (equ.ConRes * t2.ConRes * iID[1] / 100);
                    hP += equ.HP + (equ.HP * t4.HP * iID[3] / 100);
                    mP += equ.MP + (equ.MP * t4.MP * iID[3] / 100);
                    hPRec += equ.HPRec + (equ.HPRec * t4.HPRec * iID[3] / 100);
                    mPRec += equ.MPRec + (equ.MPRec * t4.MPRec * iID[3] / 100);
                    aCT += equ.Act + (equ.Act * t3.Act * iID[2] / 100);
                    move += equ.Move + (equ.Move * t3.Move * iID[2] / 100);
                    view += equ.View;
                }
            }
        }
        // The locals shadow the Text fields of the same names, hence the explicit this.
        this.att.text = att.ToString();
        apatt.text = apAtt.ToString();
        this.cri.text = cri.ToString();
        this.criValue.text = criValue.ToString();
        this.def.text = def.ToString();
        apdef.text = apDef.ToString();
        conres.text = conRes.ToString();
        hp.text = hP.ToString();
        mp.text = mP.ToString();
        hprec.text = hPRec.ToString();
        mprec.text = mPRec.ToString();
        act.text = aCT.ToString();
        this.move.text = move.ToString();
        this.view.text = view.ToString();
    }

    private void InitMoney()
    {
        myMoney.text = PlayerManager.Instance.user.cash.ToString();
    }

    private void InitDiamo()
    {
        myDiamo.text = PlayerManager.Instance.user.diamo.ToString();
    }

    /// <summary>
    /// Empties every equipped slot, then places each good by its pos.
    /// </summary>
    private void InitEquipPos()
    {
        ClearEqu();
        foreach (int k in PlayerManager.Instance.myGoods.Keys)
        {
            int i = k;
            int pos = PlayerManager.Instance.myGoods[i].pos;
            // The pos-to-slot map is 1 left hand, 2 right hand, 3 body, 4 rings, 5 head, 6 wings,
            // matching what JudgeEquipPosNum returns. Goods with pos 0 stay in the bag only.
            if (pos == 3)
            {
                ShowEquipPosSprite(body, i);
            }

            if (pos == 5)
            {
                ShowEquipPosSprite(head, i);
            }

            if (pos == 6)
            {
                ShowEquipPosSprite(wings, i);
            }

            if (pos == 4)
            {
                ShowEquipPosSprite(rings, i);
            }

            if (pos == 2)
            {
                ShowEquipPosSprite(rightHand, i);
            }

            if (pos == 1)
            {
                ShowEquipPosSprite(leftHand, i);
            }
        }
    }

    private void ClearEqu()
    {
        for (int i = 0; i < equGoods.Length; i++)
        {
            int index = i;
            equGoods[index].Clear();
        }
    }

    /// <summary>
    /// Tints both hand slots and turns on their raycastTarget so they take the click that sends the
    /// request. leftRightCanel is shown to back out.
    /// </summary>
    private void ShowLeftOrRigth()
    {
        chooseLeftHand.GetComponent<Image>().color = new Color(0, 1, 0, 0.1f);
        chooseRightHand.GetComponent<Image>().color = new Color(0, 1, 0, 0.1f);
        chooseLeftHand.GetComponent<Image>().raycastTarget = true;
        chooseRightHand.GetComponent<Image>().raycastTarget = true;
        leftRightCanel.gameObject.SetActive(true);

        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// Makes the hand slots transparent and unclickable again. ProcessEvent calls this after every
    /// equip result as well.
    /// </summary>
    private void CanelLeftOrRight()
    {
        chooseLeftHand.GetComponent<Image>().color = new Color(0, 1, 0, 0);
        chooseRightHand.GetComponent<Image>().color = new Color(0, 1, 0, 0);
        chooseLeftHand.GetComponent<Image>().raycastTarget = false;
        chooseRightHand.GetComponent<Image>().raycastTarget = false;
        leftRightCanel.gameObject.SetActive(false);

        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NotifyEvents.PlayEffect, "button", 1f));//播放音效
    }

    /// <summary>
    /// Expects a GoodButtonScript on the slot transform itself.
    /// </summary>
    private void ShowEquipPosSprite(Transform pos, int index)
    {
        pos.GetComponent<GoodButtonScript>().ShowEqu(index);
    }

    /// <summary>
    /// 装备装备后背包的装备消失，在对应栏位显示相应装备
    /// </summary>
    /// <param name="id"></param>
    private void ShowEquipPicture(int id)
    {
        // Looks for the bag slot currently showing this good by onlyId, so it matches only when
        // the good is on the page being displayed.
        for (int i = 0; i < myGoods.Length; i++)
        {
            int index = i;
            if (myGoods[i].onlyId == id)
            {
                // The bag slot is cleared and the equipped slot filled from the slot's goodType:
                // types 4 to 6 go to body, 7 to rings, 8 to head, 2 to the left hand and 9 to
                // wings.
                if (myGoods[index].goodType >= 4 && myGoods[index].goodType <= 6)
                {
                    myGoods[index].Clear();
                    body.GetComponent<GoodButtonScript>().ShowEqu(id);
                }
                else if (myGoods[index].goodType == 7)
                {
                    myGoods[index].Clear();
                    rings.GetComponent<GoodButtonScript>().ShowEqu(id);
                }
                else if (myGoods[index].goodType == 8)
                {
                    myGoods[index].Clear();
                    head.GetComponent<GoodButtonScript>().ShowEqu(id);
                }
                else if (myGoods[index].goodType == 1)
                {
                    // Types 1 and 3 follow leftOrRight, and any value other than 1 goes to the
                    // right hand.
                    if (leftOrRight == 1)
                    {
                        myGoods[index].Clear();
                        leftHand.GetComponent<GoodButtonScript>().ShowEqu(id);
                    }
                    else
                    {
                        myGoods[index].Clear();
                        rightHand.GetComponent<GoodButtonScript>().ShowEqu(id);
                    }
                }
                else if (myGoods[index].goodType == 3)
                {
                    if (leftOrRight == 1)
                    {
                        myGoods[index].Clear();
                        leftHand.GetComponent<GoodButtonScript>().ShowEqu(id);
                    }
                    else
                    {
                        myGoods[index].Clear();
                        rightHand.GetComponent<GoodButtonScript>().ShowEqu(id);
                    }
                }
                else if (myGoods[index].goodType == 2)
                {
                    // Two-handed goods always show in the left hand slot, matching
                    // JudgeEquipPosNum returning 1 for type 2.
                    myGoods[index].Clear();
                    leftHand.GetComponent<GoodButtonScript>().ShowEqu(id);
                }
                else if (myGoods[index].goodType == 9)//Wings
                {
                    myGoods[index].Clear();
                    wings.GetComponent<GoodButtonScript>().ShowEqu(id);
                }
            }
        }
        // Redraws the page so the bag matches myGoods after the move.
        ShowGoods(page);
    }

    private void ChangeEquipPicture(int id)
    {
        // Same slot mapping as ShowEquipPicture, but taken from the good's data type and without
        // looking through the bag slots.
        GoodsItemData selectEqu = PlayerManager.Instance.myGoods[id];
        if (selectEqu.type >= 4 && selectEqu.type <= 6)
        {
            body.GetComponent<GoodButtonScript>().ShowEqu(id);
        }
        if (selectEqu.type == 7)
        {
            rings.GetComponent<GoodButtonScript>().ShowEqu(id);
        }
        if (selectEqu.type == 8)
        {
            head.GetComponent<GoodButtonScript>().ShowEqu(id);
        }
        // Hand goods again follow leftOrRight, so this has to run before another hand click
        // changes it.
        if (selectEqu.type == 1)
        {
            if (leftOrRight == 1)
            {
                leftHand.GetComponent<GoodButtonScript>().ShowEqu(id);
            }
            else
            {
                rightHand.GetComponent<GoodButtonScript>().ShowEqu(id);
            }
        }
        if (selectEqu.type == 3)
        {
            if (leftOrRight == 1)
            {
                leftHand.GetComponent<GoodButtonScript>().ShowEqu(id);
            }
            else
            {
                rightHand.GetComponent<GoodButtonScript>().ShowEqu(id);
            }
        }
        if (selectEqu.type == 2)
        {
            leftHand.GetComponent<GoodButtonScript>().ShowEqu(id);
        }
        if (selectEqu.type == 9)//Wings
        {
            wings.GetComponent<GoodButtonScript>().ShowEqu(id);
        }
        // The page redraw hides the good's old bag position.
        ShowGoods(page);
    }

    /// <summary>
    /// 卸下装备后人物身上装备消失，在对应背包栏位显示相应装备
    /// </summary>
    /// <param name="id"></param>
    private void RemoveEquipPicture(int id)
    {
        // Clears each equipped slot whose onlyId matches the removed id. Every branch below ends
        // in Clear, whatever goodType and weaType hold.
        for (int i = 0; i < equGoods.Length; i++)
        {
            int index = i;
            if (equGoods[index].onlyId == id)
            {
                // weaType is set only in Show, to WeaponType.Weapon.
                if (equGoods[index].goodType >= 3 && equGoods[index].goodType <= 6 && weaType == WeaponType.Armor)
                {
                    equGoods[index].GetComponent<GoodButtonScript>().Clear();
                    continue;
                }

                if (equGoods[index].goodType == 7 && weaType == WeaponType.Rings)
                {
                    equGoods[index].GetComponent<GoodButtonScript>().Clear();
                    continue;
                }

                if (equGoods[index].goodType == 8 && weaType == WeaponType.Head)
                {
                    equGoods[index].GetComponent<GoodButtonScript>().Clear();
                    continue;
                }
                if (equGoods[index].goodType == 1 || equGoods[index].goodType == 2 && weaType == WeaponType.Weapon)
                {
                    equGoods[index].GetComponent<GoodButtonScript>().Clear();
                    continue;
                }

                if (equGoods[index].goodType == 9 && weaType == WeaponType.Wings)//Wings
                {
                    equGoods[index].GetComponent<GoodButtonScript>().Clear();
                    continue;
                }
                else
                {
                    equGoods[index].GetComponent<GoodButtonScript>().Clear();
                    continue;
                }

            }
        }
        // Redraws the bag after the slots are cleared.
        ShowGoods(page);
    }

    /// <summary>
    /// 判断装备穿在哪里
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private int JudgeEquipPosNum(int id)
    {
        // goods.Type is text and must parse as a number, or int.Parse throws.
        GoodsItemSheet goods = GoodsItemSheet.Get(PlayerManager.Instance.myGoods[id].gid.ToString());
        // Maps the good's type to a slot number: 4 to 6 give 3, 8 gives 5, 9 gives 6, 7 gives 4
        // and 2 gives 1.
        if (int.Parse(goods.Type) >= 4 && int.Parse(goods.Type) <= 6)
        {
            return 3;
        }
        if (int.Parse(goods.Type) == 8)
        {
            return 5;
        }
        if (int.Parse(goods.Type) == 9)//Wings
        {
            return 6;
        }
        if (int.Parse(goods.Type) == 7)
        {
            return 4;
        }
        if (int.Parse(goods.Type) == 2)
        {
            return 1;
        }
        // One-hand and off-hand types take the hand last picked, which is 0 if none has been
        // picked.
        if ((int.Parse(goods.Type) == 1 || int.Parse(goods.Type) == 3))
        {
            return leftOrRight;
        }
        // Any other type, such as a consumable, gets slot 0.
        return 0;
    }

    /// <summary>
    /// 已经装备的物品显示卸下按钮，未装备的显示装备按钮
    /// </summary>
    /// <param name="id"></param>
    private void ShowEquipOrUnsnatch(int id)
    {
        //为0说明未装备，否则说明已装备
        if (PlayerManager.Instance.myGoods[id].pos != 0)
        {
            // An equipped good offers only Unsnatch, and one in the bag only Equip.
            btnEquip.gameObject.SetActive(false);
            btnUnsnatch.gameObject.SetActive(true);
        }
        else
        {
            btnEquip.gameObject.SetActive(true);
            btnUnsnatch.gameObject.SetActive(false);
        }

        //不是消耗品类型的才能被装备
        if (PlayerManager.Instance.myGoods[id].type >= 10)
        {
            // Types 10 and above hide both buttons, overriding the choice above.
            btnEquip.gameObject.SetActive(false);
            btnUnsnatch.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取指定装备的四个强化等级
    /// </summary>
    /// <param name="id"></param>
    private List<int> GetEquipIntensifyId(int id)
    {
        // Builds the good's four enhancement levels, one per category, in category order 1 to 4.
        List<int> getIntenId = new List<int>();//指定装备的四个强化id

        // Only types 7 and below carry an intensify string. Other goods get four zeros, so their
        // stats scale by nothing.
        if (PlayerManager.Instance.myGoods[id].type <= 7)
        {
            string intensify = PlayerManager.Instance.myGoods[id].intensify;
            // The string is comma-separated "key=value" parts, and only the value is kept. For
            // example, "x=2,y=0,z=1,w=0" gives [2, 0, 1, 0].
            string[] allIntensify = intensify.Split(',');
            for (int i = 0; i < allIntensify.Length; i++)
            {
                int index = i;
                // Every part must contain '='. A part without one, including an empty string,
                // leaves no index 1 and throws.
                string[] iTnum = allIntensify[index].Split('=');
                int iTnum2 = int.Parse(iTnum[1]);
                getIntenId.Add(iTnum2);
            }
        }
        else
        {
            getIntenId.Add(0);
            getIntenId.Add(0);
            getIntenId.Add(0);
            getIntenId.Add(0);
        }
        return getIntenId;
    }

    /// <summary>
    /// Shows the current and the next-level value of each stat in category id. Success rate and
    /// gold cost come from the good's overall level.
    /// </summary>
    private void ShowIntensify(int id)
    {
        // Blanks all rows first; categories 1 to 3 fill only three rows, so pos4 stays empty for
        // them.
        ClearIntensifty();

        // The sheet row and the levels always come from currentChooseEquip, so a good must have
        // been picked first.
        GoodsItemSheet goSheet = GoodsItemSheet.Get(PlayerManager.Instance.myGoods[currentChooseEquip].gid.ToString());
        List<int> iID = GetEquipIntensifyId(currentChooseEquip);//指定装备的四个强化id
        IntensifytypeSheet strType = IntensifytypeSheet.Get(id);

        Transform pos1 = intensifyNumGrid.Find("pos1");//强化位置1
        Transform pos2 = intensifyNumGrid.Find("pos2");
        Transform pos3 = intensifyNumGrid.Find("pos3");
        Transform pos4 = intensifyNumGrid.Find("pos4");

        successRate.text = SuccessRate(GetIntensiftyLevel(currentChooseEquip));//成功率
        // Gold = GoldRange * L² * Value / 100 in integer maths, where L is the level sum plus one.
        // For example, GoldRange 10, levels summing to 2 (L = 3) and Value 100 give 10 * 9 * 100 /
        // 100 = 90.
        costMoney.text = (strType.GoldRange * (GetIntensiftyLevel(currentChooseEquip) * GetIntensiftyLevel(currentChooseEquip)) * goSheet.Value / 100).ToString();

        // Current uses the category's level from iID, and Target uses that level + 1. Both use the
        // same whole-number formula as ShowGoodsDetal.
        switch (id)
        {
            case 1:
                pos1.Find("Text").GetComponent<Text>().text = "攻击";
                pos1.Find("current").GetComponent<Text>().text = (goSheet.PhyAtk + (goSheet.PhyAtk * strType.PhyAtk) * iID[0] / 100).ToString();
                pos1.Find("Target").GetComponent<Text>().text = (goSheet.PhyAtk + (goSheet.PhyAtk * strType.PhyAtk) * (iID[0] + 1) / 100).ToString();

                pos2.Find("Text").GetComponent<Text>().text = "魔攻";
                pos2.Find("current").GetComponent<Text>().text = (goSheet.MagAtk + (goSheet.MagAtk * strType.MagAtk) * iID[0] / 100).ToString();
                pos2.Find("Target").GetComponent<Text>().text = (goSheet.MagAtk + (goSheet.MagAtk * strType.MagAtk) * (iID[0] + 1) / 100).ToString();

                pos3.Find("Text").GetComponent<Text>().text = "暴击力";
                pos3.Find("current").GetComponent<Text>().text = (goSheet.CriValue + (goSheet.CriValue * strType.CriValue) * iID[0] / 100).ToString();
                pos3.Find("Target").GetComponent<Text>().text = (goSheet.CriValue + (goSheet.CriValue * strType.CriValue) * (iID[0] + 1) / 100).ToString();
                break;
            case 2:
                pos1.Find("Text").GetComponent<Text>().text = "物防";
                pos1.Find("current").GetComponent<Text>().text = (goSheet.PhyDef + (goSheet.PhyDef * strType.PhyDef) * iID[1] / 100).ToString();
                pos1.Find("Target").GetComponent<Text>().text = (goSheet.PhyDef + (goSheet.PhyDef * strType.PhyDef) * (iID[1] + 1) / 100).ToString();

                pos2.Find("Text").GetComponent<Text>().text = "魔防";
                pos2.Find("current").GetComponent<Text>().text = (goSheet.MagDef + (goSheet.MagDef * strType.MagDef) * iID[1] / 100).ToString();
                pos2.Find("Target").GetComponent<Text>().text = (goSheet.MagDef + (goSheet.MagDef * strType.MagDef) * (iID[1] + 1) / 100).ToString();

                pos3.Find("Text").GetComponent<Text>().text = "抵抗";
                pos3.Find("current").GetComponent<Text>().text = (goSheet.ConRes + (goSheet.ConRes * strType.ConRes) * iID[1] / 100).ToString();
                pos3.Find("Target").GetComponent<Text>().text = (goSheet.ConRes + (goSheet.ConRes * strType.ConRes) * (iID[1] + 1) / 100).ToString();
                break;
            case 3:
                pos1.Find("Text").GetComponent<Text>().text = "暴击率";
                pos1.Find("current").GetComponent<Text>().text = (goSheet.Cri + (goSheet.Cri * strType.Cri) * iID[2] / 100).ToString();
                pos1.Find("Target").GetComponent<Text>().text = (goSheet.Cri + (goSheet.Cri * strType.Cri) * (iID[2] + 1) / 100).ToString();

                pos2.Find("Text").GetComponent<Text>().text = "行动力";
                pos2.Find("current").GetComponent<Text>().text = (goSheet.Act + (goSheet.Act * strType.Act) * iID[2] / 100).ToString();
                pos2.Find("Target").GetComponent<Text>().text = (goSheet.Act + (goSheet.Act * strType.Act) * (iID[2] + 1) / 100).ToString();

                pos3.Find("Text").GetComponent<Text>().text = "移动力";
                pos3.Find("current").GetComponent<Text>().text = (goSheet.Move + (goSheet.Move * strType.Move) * iID[2] / 100).ToString();
                pos3.Find("Target").GetComponent<Text>().text = (goSheet.Move + (goSheet.Move * strType.Move) * (iID[2] + 1) / 100).ToString();
                break;
            // Only category 4 has four stats, so only it fills pos4.
            case 4:
                pos1.Find("Text").GetComponent<Text>().text = "生命";
                pos1.Find("current").GetComponent<Text>().text = (goSheet.HP + (goSheet.HP * strType.HP) * iID[3] / 100).ToString();
                pos1.Find("Target").GetComponent<Text>().text = (goSheet.HP + (goSheet.HP * strType.HP) * (iID[3] + 1) / 100).ToString();

                pos2.Find("Text").GetComponent<Text>().text = "法力";
                pos2.Find("current").GetComponent<Text>().text = (goSheet.MP + (goSheet.MP * strType.MP) * iID[3] / 100).ToString();
                pos2.Find("Target").GetComponent<Text>().text = (goSheet.MP + (goSheet.MP * strType.MP) * (iID[3] + 1) / 100).ToString();

                pos3.Find("Text").GetComponent<Text>().text = "生命回复";
                pos3.Find("current").GetComponent<Text>().text = (goSheet.HPRec + (goSheet.HPRec * strType.HPRec) * iID[3] / 100).ToString();
                pos3.Find("Target").GetComponent<Text>().text = (goSheet.HPRec + (goSheet.HPRec * strType.HPRec) * (iID[3] + 1) / 100).ToString();

                pos4.Find("Text").GetComponent<Text>().text = "法力回复";
                pos4.Find("current").GetComponent<Text>().text = (goSheet.MPRec + (goSheet.MPRec * strType.MPRec) * iID[3] / 100).ToString();
                pos4.Find("Target").GetComponent<Text>().text = (goSheet.MPRec + (goSheet.MPRec * strType.MPRec) * (iID[3] + 1) / 100).ToString();
                break;
        }
    }

    /// <summary>
    /// Also blanks the cost and rate texts; costDiamo is left as it is.
    /// </summary>
    private void ClearIntensifty()
    {
        foreach (Text a in intensifyNumGrid.GetComponentsInChildren<Text>())
        {
            a.text = string.Empty;
        }

        costMoney.text = string.Empty;
        successRate.text = string.Empty;
    }

    /// <summary>
    /// Overall level is the sum of the four category levels plus one. For example, [2, 0, 1, 0]
    /// gives 4, and a good above type 7 always gives 1.
    /// </summary>
    private int GetIntensiftyLevel(int id)
    {
        int tempLevel = 0;
        // GetEquipIntensifyId is rebuilt on every iteration and for the count. The result is the
        // same each time, since it only reads myGoods.
        for (int i = 0; i < GetEquipIntensifyId(id).Count; i++)
        {
            int index = i;
            tempLevel += GetEquipIntensifyId(id)[index];
        }
        return tempLevel + 1;
    }

    /// <summary>
    /// Rate is 0.8^(level - 1) * 100, giving 100% at level 1 and about 64% at level 3.
    /// </summary>
    private string SuccessRate(int level)
    {
        float tempSuc = 1;
        // A level of 1 or lower skips the loop and gives 100%.
        for (int i = 0; i < level - 1; i++)
        {
            tempSuc *= 0.8f;
        }

        // Level 21 still gives about 1.15%, and level 22 (about 0.92%) is the first to show "<
        // 1%".
        if (tempSuc * 100 >= 1)
        {
            return (tempSuc * 100).ToString() + "%";
        }
        else
        {
            return "< 1%";
        }

    }

    /// <summary>
    /// 因为装备要改变属性了所以要换一下id
    /// </summary>
    /// <param name="unId"></param>
    private void JudgeChangeEqu(List<int> unId)
    {
        // A non-empty list means the server removed these goods, for example when a slot was
        // replaced. Each one's equipped picture is cleared and a delete request is sent.
        if (unId.Count > 0)
        {
            for (int i = 0; i < unId.Count; i++)
            {
                int index = i;
                RemoveEquipPicture(unId[index]);
                SendMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestItemDelete, unId[index]));
            }

            // If the selected good survived, its new slot is sent and drawn straight into the
            // equipped slot with ChangeEquipPicture.
            if (!unId.Contains(currentChooseEquip))
            {
                SendMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestEuqipModi, currentChooseEquip, JudgeEquipPosNum(currentChooseEquip)));
                SendMsg(new MsgBaseObject((ushort)NotifyEvents.CreateEquipDetailView, currentChooseEquip));
                ChangeEquipPicture(currentChooseEquip);
            }
        }

        // An empty list means a plain equip. ShowEquipPicture moves the good from its bag slot
        // into the equipped slot.
        if (unId.Count == 0)
        {
            SendMsg(new MsgBaseObject((ushort)NotifyEvents.CreateEquipDetailView, currentChooseEquip));
            SendMsg(new MsgBaseObject((ushort)NotifyEvents.ClientRequestEuqipModi, currentChooseEquip, JudgeEquipPosNum(currentChooseEquip)));
            ShowEquipPicture(currentChooseEquip);
        }
    }

    /// <summary>
    /// Same station layout as ChangeBody, but without the picker. It then applies the body scale
    /// and eyes to the preview.
    /// </summary>
    private void ShowBodyFace()
    {
        if (PlayerManager.Instance.currentBodyType == 1)
        {
            bodyType1.transform.position = bPos1;
            bodyType2.transform.position = bPos2;
            bodyType3.transform.position = bPos3;
        }
        else if (PlayerManager.Instance.currentBodyType == 2)
        {
            bodyType2.transform.position = bPos1;
            bodyType1.transform.position = bPos3;
            bodyType3.transform.position = bPos2;
        }
        else if (PlayerManager.Instance.currentBodyType == 3)
        {
            bodyType2.transform.position = bPos3;
            bodyType1.transform.position = bPos2;
            bodyType3.transform.position = bPos1;
        }

        // Values other than 1 to 3 leave the buttons in place and are still passed to
        // BodyFaceChange.
        BodyFaceChange(PlayerManager.Instance.currentBodyType);
    }

    /// <summary>
    /// Only hides locks, for each owned type. It never shows one again, so a lock once hidden stays
    /// hidden for the panel's life.
    /// </summary>
    private void ShowBodyLock()
    {
        List<int> bTypes = PlayerManager.Instance.bodyTypes;
        for (int i = 0; i < bTypes.Count; i++)
        {
            if (bTypes[i] == 1)
            {
                lock1.gameObject.SetActive(false);
            }
            else if (bTypes[i] == 2)
            {
                lock2.gameObject.SetActive(false);
            }
            else if (bTypes[i] == 3)
            {
                lock3.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Swaps the grid for the cost prompt. The cost is the Cost column of the ability row for that
    /// body type.
    /// </summary>
    private void ShowNumCost(int body)
    {
        bodyGrid.gameObject.SetActive(false);
        bodyCost.gameObject.SetActive(true);
        AbilitySheet playerAbility = AbilitySheet.Get(body.ToString());
        bodyCostNum.text = playerAbility.Cost.ToString();
    }

    /// <summary>
    /// Uses the clicked button's local x to find which station it is on, then animates all three so
    /// it ends at bPos1 and the others shift one station. currentBodyType is changed only by the
    /// PlayerChangeBodyTypeResult handler after BodySure.
    /// </summary>
    private void ShowBodyRotate(int body)
    {
        // Run as the completion callback of each animation, to put local z back to 0 after the
        // curve moves the button.
        Action resetZ = delegate
        {
            bodyType1.transform.localPosition = new Vector3(bodyType1.transform.localPosition.x, bodyType1.transform.localPosition.y, 0);
            bodyType2.transform.localPosition = new Vector3(bodyType2.transform.localPosition.x, bodyType2.transform.localPosition.y, 0);
            bodyType3.transform.localPosition = new Vector3(bodyType3.transform.localPosition.x, bodyType3.transform.localPosition.y, 0);
        };

        // Each branch follows the same pattern; only which button is the clicked one changes.
        if (body == 1)
        {
            float x = bodyType1.transform.localPosition.x;
            // A local x within 10 of 0 means the button is already in the centre, so nothing
            // moves.
            if (x < 10 && x > -10)
            {
                return;
            }
            // A local x between -134 and -114 selects one turn direction, and between 114 and 134
            // the other. An x outside these bands starts no animation.
            if (x < -114f && x > -134f)
            {
                Bezier.SetSlerp(bodyType1.gameObject, bPos2, bPos1, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType2.gameObject, bPos3, bPos2, 30, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType3.gameObject, bPos1, bPos3, -20, 0.5f, true, resetZ);
            }
            else if (x < 134f && x > 114f)
            {
                // Here the clicked button runs from bPos3 to bPos1 while the other two shift from
                // bPos1 to bPos2 and from bPos2 to bPos3.
                Bezier.SetSlerp(bodyType1.gameObject, bPos3, bPos1, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType2.gameObject, bPos1, bPos2, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType3.gameObject, bPos2, bPos3, 30, 0.5f, true, resetZ);
            }
        }
        else if (body == 2)
        {
            // Same station logic as for type 1, with the buttons in rotated order.
            float x = bodyType2.transform.localPosition.x;
            if (x < 10 && x > -10)
            {
                return;
            }
            if (x < -114f && x > -134f)
            {
                Bezier.SetSlerp(bodyType2.gameObject, bPos2, bPos1, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType3.gameObject, bPos3, bPos2, 30, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType1.gameObject, bPos1, bPos3, -20, 0.5f, true, resetZ);
            }
            else if (x < 134f && x > 114f)
            {
                Bezier.SetSlerp(bodyType2.gameObject, bPos3, bPos1, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType3.gameObject, bPos1, bPos2, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType1.gameObject, bPos2, bPos3, 30, 0.5f, true, resetZ);
            }
        }
        else if (body == 3)
        {
            float x = bodyType3.transform.localPosition.x;
            if (x < 10 && x > -10)
            {
                return;
            }
            if (x < -114f && x > -134f)
            {
                Bezier.SetSlerp(bodyType3.gameObject, bPos2, bPos1, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType1.gameObject, bPos3, bPos2, 30, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType2.gameObject, bPos1, bPos3, -20, 0.5f, true, resetZ);
            }
            else if (x < 134f && x > 114f)
            {
                Bezier.SetSlerp(bodyType3.gameObject, bPos3, bPos1, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType1.gameObject, bPos1, bPos2, -20, 0.5f, true, resetZ);
                Bezier.SetSlerp(bodyType2.gameObject, bPos2, bPos3, 30, 0.5f, true, resetZ);
            }
        }
    }

    /// <summary>
    /// Type 1 shows at scale 0.9, and types 2 and 3 at 0.7. Other values keep the current scale but
    /// are still passed to SetMyEye.
    /// </summary>
    private void BodyFaceChange(int body)
    {
        if (body == 1)
        {
            bodyForm.localScale = new Vector3(0.9f, 0.9f, 1);
        }
        else if (body == 2)
        {
            bodyForm.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        else if (body == 3)
        {
            bodyForm.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        AnimationManager.Instance.SetMyEye(player, body);
    }

    /// <summary>
    /// 设置武器
    /// </summary>
    private void SetWeapon()
    {
        // Copies every equipped good (pos != 0) into an Item list for AnimationManager.
        List<Item> list = new List<Item>();
        Dictionary<int, GoodsItemData> onlyGoods = PlayerManager.Instance.myGoods;
        foreach (GoodsItemData item in onlyGoods.Values)
        {
            if (item.pos != 0)
            {
                Item t = new Item();
                t.gid = item.gid;
                t.id = item.id;
                t.pos = item.pos;
                // num is always 1, and qhlevel takes the raw intensify string unparsed.
                t.num = 1;
                t.qhlevel = item.intensify;
                t.type = item.type;
                list.Add(t);
            }
        }

        // Weapons are attached for the current body type before the idle loop is restarted on
        // track 0.
        AnimationManager.Instance.SetMyWeapon(list, player, PlayerManager.Instance.currentBodyType, null, true);
        player.AnimationState.SetAnimation(0, "idle_1_0_1_1", true);
    }

    /// <summary>
    /// 设置翅膀
    /// </summary>
    private void SetWings()
    {
        // If several goods have pos 6, the last one in enumeration order wins. A gid of 0 means no
        // wings are worn.
        int gid = 0;
        Dictionary<int, GoodsItemData> onlyGoods = PlayerManager.Instance.myGoods;
        foreach (GoodsItemData item in onlyGoods.Values)
        {
            if (item.pos == 6)
            {
                gid = item.gid;
            }
        }

        if (gid != 0)
        {
            myWings.gameObject.SetActive(true);
            // A cloned asset is assigned, and Initialize(true) rebuilds the skeleton so the new
            // asset takes effect before the animation is set.
            myWings.skeletonDataAsset = GetWings(gid);
            myWings.Initialize(true);
            // The animation name is "chi", then the digit from GetActId, then "_idle_1_0_1_1". For
            // example, a digit of "3" gives "chi3_idle_1_0_1_1".
            myWings.AnimationState.SetAnimation(0, "chi" + GetActId(gid) + "_idle_1_0_1_1", true);
        }
        else
        {
            // No wings equipped, so the wing preview is hidden rather than cleared.
            myWings.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fixed table from wing gid to the digit in the wing animation name. It covers the same nine
    /// gids as GetWings.
    /// </summary>
    private string GetActId(int id)
    {
        if (id == 1701)
        {
            return "3";
        }
        else if (id == 1702)
        {
            return "2";
        }
        else if (id == 1703)
        {
            return "1";
        }
        else if (id == 1704)
        {
            return "9";
        }
        else if (id == 1601)
        {
            return "5";
        }
        else if (id == 1602)
        {
            return "4";
        }
        else if (id == 1651)
        {
            return "6";
        }
        else if (id == 1652)
        {
            return "7";
        }
        else if (id == 1653)
        {
            return "8";
        }
        else
        {
            // Unlisted gids fall back to "1".
            return "1";
        }
    }

    /// <summary>
    /// Each call clones the template's SkeletonDataAsset with Instantiate, so every wing change
    /// makes a new asset object.
    /// </summary>
    private SkeletonDataAsset GetWings(int id)
    {
        if (id == 1601)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings5.skeletonDataAsset);
            return o;
        }
        else if (id == 1602)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings4.skeletonDataAsset);
            return o;
        }
        else if (id == 1651)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings6.skeletonDataAsset);
            return o;
        }
        else if (id == 1652)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings7.skeletonDataAsset);
            return o;
        }
        else if (id == 1653)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings8.skeletonDataAsset);
            return o;
        }
        else if (id == 1701)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings3.skeletonDataAsset);
            return o;
        }
        else if (id == 1702)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings2.skeletonDataAsset);
            return o;
        }
        else if (id == 1703)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings1.skeletonDataAsset);
            return o;
        }
        else if (id == 1704)
        {
            SkeletonDataAsset o = Instantiate<SkeletonDataAsset>(wings9.skeletonDataAsset);
            return o;
        }
        else
        {
            // An unlisted gid returns no asset.
            return null;
        }
    }

    #endregion

    /// <summary>
    /// Unregisters the ids from OnAwake so destroyed panels stop receiving messages.
    /// </summary>
    private void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            // Runs only when msgIds was set. It asks Unity to unload assets nothing references any
            // more, which includes wing asset clones that are no longer in use.
            Resources.UnloadUnusedAssets();
        }
    }
}
