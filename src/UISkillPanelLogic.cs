/*
 * Runs a skill screen with four parts: a grid of skill icons for each category, a detail view with
 * per-level value tables and a four-colour intensify wheel, a learned-skill bar whose slots can be
 * swapped, and unlock, level-up, intensify and reset requests. Button handlers send requests
 * through SendMsg. The replies come back as messages, which ProcessEvent turns into grid, bar and
 * detail refreshes. chooseId, intensifyId, intenType and intenSkillId carry the current selection
 * between these steps. SynLoad or InBattleInit must fill every UI reference before Show or any
 * message runs, and OnAwake registers the message ids; sheet rows are addressed as 25 consecutive
 * rows per skill id.
 */
using DG.Tweening;
using protobuf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 技能面板
/// </summary>
public class UISkillPanelLogic : UIBase
{
    #region 数值定义

    /// <summary>
    /// 强化面板
    /// </summary>
    private Transform skillSure;

    /// <summary>
    /// 选择技能框坐标
    /// </summary>
    private Transform skillChoosePos;

    /// <summary>
    /// 技能栏
    /// </summary>
    private Transform skillIconGrid;

    /// <summary>
    /// 学习技能栏
    /// </summary>
    private Transform skillLearndGrid;

    /// <summary>
    /// 技能详情
    /// </summary>
    private Transform skillDetal;

    /// <summary>
    /// 属性强化类型
    /// </summary>
    private Transform skillIntensifyPos;

    /// <summary>
    /// 技能数值等级
    /// </summary>
    private Transform skillvalueLv;

    /// <summary>
    /// 技能图标
    /// </summary>
    private Toggle[] skillIconGroup;

    /// <summary>
    /// 技能解锁按钮
    /// </summary>
    private Button unlocked;

    /// <summary>
    /// 技能学习按钮
    /// </summary>
    private Button levelUp;

    /// <summary>
    /// 技能重置按钮
    /// </summary>
    private Button reset;

    /// <summary>
    /// 技能解锁价钱
    /// </summary>
    private Text lockDiamo;

    /// <summary>
    /// 取消换位置按钮
    /// </summary>
    private Button changeCanel;

    /// <summary>
    /// 强化面板的确定按钮
    /// </summary>
    private Button intensifyBuy;

    /// <summary>
    /// 强化面板的取消按钮
    /// </summary>
    private Button intensifyCanel;

    /// <summary>
    /// 技能分类1
    /// </summary>
    private Toggle attack;

    /// <summary>
    /// 技能分类2
    /// </summary>
    private Toggle function;

    /// <summary>
    /// 技能分类3
    /// </summary>
    private Toggle assist;

    /// <summary>
    /// 属性强化按钮
    /// </summary>
    private Toggle red;

    /// <summary>
    /// 属性强化按钮
    /// </summary>
    private Toggle yellow;

    /// <summary>
    /// 属性强化按钮
    /// </summary>
    private Toggle blue;

    /// <summary>
    /// 属性强化按钮
    /// </summary>
    private Toggle green;

    /// <summary>
    /// 已学技能1
    /// </summary>
    private Button change1;

    /// <summary>
    /// 已学技能2
    /// </summary>
    private Button change2;

    /// <summary>
    /// 已学技能3
    /// </summary>
    private Button change3;

    /// <summary>
    /// 已学技能4
    /// </summary>
    private Button change4;

    /// <summary>
    /// 锁1
    /// </summary>
    private Image rock1;

    /// <summary>
    /// 锁2
    /// </summary>
    private Image rock2;

    /// <summary>
    /// 锁3
    /// </summary>
    private Image rock3;

    /// <summary>
    /// 锁4
    /// </summary>
    private Image rock4;

    /// <summary>
    /// 灰质
    /// </summary>
    private Material rockMater;

    /// <summary>
    /// 技能详情中的技能图标
    /// </summary>
    private Image detalIcon;

    /// <summary>
    /// 技能介绍
    /// </summary>
    private Transform skillIntroduce;

    /// <summary>
    /// 技能名称
    /// </summary>
    private Text skillName;

    /// <summary>
    /// 技能强化材料
    /// </summary>
    private Image material;

    /// <summary>
    /// 强化支付
    /// </summary>
    private Text pay;

    /// <summary>
    /// 强化介绍
    /// </summary>
    private Text introduce;

    /// <summary>
    /// 选中标志
    /// </summary>
    private Image skillChoose;

    /// <summary>
    /// 强化遮罩
    /// </summary>
    private Image intenMask;

    /// <summary>
    /// 金钱
    /// </summary>
    private Text money;

    /// <summary>
    /// 钻石
    /// </summary>
    private Text diamo;

    /// <summary>
    /// 技能点
    /// </summary>
    private Text skillDots;

    /// <summary>
    /// 技能强化类型按钮
    /// </summary>
    private Toggle[] typeGridGroup;

    /// <summary>
    /// 所有技能组
    /// </summary>
    private SkillIconDetalScript[] allSkills;

    /// <summary>
    /// 已学技能组
    /// </summary>
    private SkillIconDetalScript[] learnSkills;

    /// <summary>
    /// 当前选中编号
    /// </summary>
    private int chooseId;

    /// <summary>
    /// 当前强化转盘指向编号
    /// </summary>
    private int intenSkillId;

    /// <summary>
    /// 强化类型编号
    /// </summary>
    private int intensifyId;

    /// <summary>
    /// 现在属于几类技能
    /// </summary>
    private int skillGroup;

    /// <summary>
    /// 属性强化类型用于限制技能等级
    /// </summary>
    private IntensifyType intenType;

    /// <summary>
    /// 技能重新排序
    /// </summary>
    private Transform skillchange1;

    /// <summary>
    /// 技能重新排序
    /// </summary>
    private Transform skillchange2;

    /// <summary>
    /// 返回按钮
    /// </summary>
    private Button goBack;

    /// <summary>
    /// 技能数值等级总显示
    /// </summary>
    private Transform allTextValue;

    /// <summary>
    /// 技能数值当前显示
    /// </summary>
    private Transform ValueGrid;

    /// <summary>
    /// 技能展开按钮
    /// </summary>
    private Button showDetal;

    /// <summary>
    /// 技能详情介绍所有数值文字
    /// </summary>
    private Text[] allValueText;

    /// <summary>
    /// 技能详情单个等级数值文字
    /// </summary>
    private Text[] lvOneTexts;

    /// <summary>
    /// 技能详情所有等级数值文字
    /// </summary>
    private Text[] lvAllTexts;

    /// <summary>
    /// 技能主要介绍
    /// </summary>
    private Text mainInfo;

    /// <summary>
    /// 技能强化介绍
    /// </summary>
    private Text intensifyInfo;

    /// <summary>
    /// 技能说明的介绍文字1
    /// </summary>
    private Text[] allNum1;

    /// <summary>
    /// 技能详情介绍的文字2
    /// </summary>
    private Text[] allNum2;

    /// <summary>
    /// 技能详情介绍的文字3
    /// </summary>
    private Text[] allNum3;

    /// <summary>
    /// 技能详情介绍的文字4
    /// </summary>
    private Text[] allNum4;

    /// <summary>
    /// 技能详情介绍的文字5
    /// </summary>
    private Text[] allNum5;

    /// <summary>
    /// 技能详情介绍的文字6
    /// </summary>
    private Text[] allNum6;

    /// <summary>
    /// 技能详情介绍的文字7
    /// </summary>
    private Text[] allNum7;

    /// <summary>
    /// 技能详情介绍的文字8
    /// </summary>
    private Text[] allNum8;

    /// <summary>
    /// 技能详情中的HP
    /// </summary>
    private Text[] allhp;

    /// <summary>
    /// 技能详情中的MP
    /// </summary>
    private Text[] allmp;

    /// <summary>
    /// 技能详情中的CD
    /// </summary>
    private Text[] allcd;

    /// <summary>
    /// 技能详情转盘tweener
    /// </summary>
    private Tweener skillRotate;

    /// <summary>
    /// 是否第一次进入
    /// </summary>
    private bool isFirstIn;

    /// <summary>
    /// 判断是否是技能切换
    /// </summary>
    private bool isOpen;

    /// <summary>
    /// 技能强化面板显示的特效1
    /// </summary>
    private GameObject interEffect1;

    /// <summary>
    /// 技能强化面板显示的特效2
    /// </summary>
    private GameObject interEffect2;

    /// <summary>
    /// 技能强化面板显示的特效3
    /// </summary>
    private GameObject interEffect3;

    /// <summary>
    /// 技能强化面板显示的特效4
    /// </summary>
    private GameObject interEffect4;

    #endregion 数值定义

    #region 消息处理器

    /// <summary>
    /// 消息监听
    /// </summary>
    /// <param name="msg"></param>
    public override void ProcessEvent(MsgBase msg)
    {
        // Each case casts msg to MsgBaseObject and unboxes data, data1 and the other slots in a
        // fixed order per message id. The sender must pack values of exactly these types in these
        // slots, or the casts throw InvalidCastException.
        switch (msg.msgId)
        {
            case MsgDefine.ShowSkillDetal:
                // Payload here: data is the skill id, data1 its level, data2 the current intensify
                // value (0 for none, 1 to 4 for a colour), data3 the four colour unlock flags, and
                // data4 the Image of the clicked icon.
                MsgBaseObject m = (MsgBaseObject)msg;
                int id = (int)m.data;
                int level = (int)m.data1;
                int current = (int)m.data2;
                List<int> all = (List<int>)m.data3;
                Image icon = (Image)m.data4;
                detalIcon.sprite = icon.sprite;
                detalIcon.color = new Color(1, 1, 1, 1);
                skillDetal.gameObject.SetActive(true);
                // chooseId must be set before ShowSkillDetal runs. SkillRotate compares it with
                // intenSkillId to decide between snapping and animating the wheel, and Sure,
                // Unlocked, LevelUp and the colour toggles all send it as the target skill.
                chooseId = id;
                ShowSkillDetal(id, level, current, all);
                // Runs after ShowSkillDetal because SkillRotate first hides all four effects. This
                // call re-enables the one matching current when it is 1 to 4; with current 0 they
                // all stay hidden.
                ShowInterEffect(current);
                // Moves the selection marker under the clicked icon, with zero offset and unit
                // scale, so it overlays that icon. The category toggles later move it back under
                // skillChoosePos.
                skillChoose.transform.SetParent(icon.transform);
                skillChoose.transform.localPosition = Vector3.zero;
                skillChoose.transform.localScale = Vector3.one;
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "button",1f));
                // Only when the battle map type is MapNewPlayer is message id 2292 also sent after
                // a detail opens.
                if (BattleManager.mapType == MapType.MapNewPlayer)
                {
                    MsgCenter.Instance.SendToMsg(new MsgBase((ushort)2292));
                }
                break;
            case MsgDefine.SKillUnlocked:
                // Payload: data is the new cash, data1 the unlocked skill id, data2 the new
                // diamond count. The header texts are updated before the grid icon and the detail
                // buttons are refreshed.
                MsgBaseObject m1 = (MsgBaseObject)msg;
                int money = (int)m1.data;
                int unlockedId = (int)m1.data1;
                int diamo = (int)m1.data2;
                this.money.text = money.ToString();
                this.diamo.text = diamo.ToString();
                RefreshSkillUnlock(unlockedId);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "skillunlock",1f));
                break;
            case MsgDefine.SKillLevelUp:
                // Payload: data is the remaining skill points and data1 the updated Skill.
                MsgBaseObject m2 = (MsgBaseObject)msg;
                int skillDots1 = (int)m2.data;
                skillDots.text = skillDots1.ToString();
                Skill upSkill = (Skill)m2.data1;
                // The grid icon and bar slot get the new data first. ShowSkillLearnd then shows
                // the bar slot or places the skill in the first free slot, and finally intenType
                // follows the skill's nowqh.
                RefreshSkillData(upSkill);
                ShowSkillLearnd(upSkill.id);
                SetCurrentIntenType(upSkill.nowqh);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "skilllvup",1f));
                // Only when the remaining points are exactly 0 is the parent object deactivated,
                // which closes the container this panel sits in. Any other count keeps it open.
                if (skillDots1 == 0)
                {
                    transform.parent.gameObject.SetActive(false);
                }
                break;
            case MsgDefine.SKillIntensifySuccess:
                // Rebuilds the four unlock flags in qh1 to qh4 order, which is the red, yellow,
                // blue, green order ShowSkillDetal reads. It then redraws the detail and closes
                // the confirm panel. When chooseId equals this skill's id, SkillRotate animates
                // the wheel to the new colour instead of snapping.
                MsgBaseObject m3 = (MsgBaseObject)msg;
                Skill intenSkill = (Skill)m3.data;
                List<int> all1 = new List<int>();
                all1.Add(intenSkill.qh1);
                all1.Add(intenSkill.qh2);
                all1.Add(intenSkill.qh3);
                all1.Add(intenSkill.qh4);
                RefreshSkillData(intenSkill);
                ShowSkillDetal(intenSkill.id, intenSkill.level, intenSkill.nowqh, all1);
                skillSure.gameObject.SetActive(false);
                break;
            case MsgDefine.SKillLevelUpSuccess:
                // Same rebuild and redraw as an intensify success, but the confirm panel and the
                // learned bar are left as they are.
                MsgBaseObject m4 = (MsgBaseObject)msg;
                Skill lvuoSkill = (Skill)m4.data;
                List<int> all2 = new List<int>();
                all2.Add(lvuoSkill.qh1);
                all2.Add(lvuoSkill.qh2);
                all2.Add(lvuoSkill.qh3);
                all2.Add(lvuoSkill.qh4);
                RefreshSkillData(lvuoSkill);
                ShowSkillDetal(lvuoSkill.id, lvuoSkill.level, lvuoSkill.nowqh, all2);
                break;
            case MsgDefine.SKillReset:
                // Payload: data is the new cash and data1 the returned skill points. SkillReset
                // then hides every bar slot at level 0, and AllLevelClear zeroes the level of
                // every visible grid icon.
                MsgBaseObject m5 = (MsgBaseObject)msg;
                int money1 = (int)m5.data;
                int point1 = (int)m5.data1;
                this.money.text = money1.ToString();
                skillDots.text = point1.ToString();
                SkillReset();
                AllLevelClear();
                break;
        }
    }

    #endregion 消息处理器

    #region 外部接口

    /// <summary>
    /// 异步加载加速初始化调用
    /// </summary>
    public override IEnumerator SynLoad(Action action = null)
    {
        // yield return 0 suspends the coroutine until the next frame, so every lookup below runs
        // one frame after loading starts.
        yield return 0;
        // Every path below must match the prefab hierarchy. If a child is missing, Transform.Find
        // returns null, the following GetComponent call throws, and the coroutine stops before
        // action is invoked.
        skillSure = transform.Find("skillIntensifySure");
        skillChoosePos = transform.Find("choosePos");
        skillIconGrid = transform.Find("skillIconGrid");
        skillDetal = transform.Find("SkillDetal");
        skillIntensifyPos = transform.Find("SkillDetal/IntensifyTypeGrid");
        skillvalueLv = transform.Find("SkillDetal/valueLv");
        skillIconGroup = transform.Find("skillIconGrid").GetComponentsInChildren<Toggle>();
        unlocked = transform.Find("SkillDetal/unlocked").GetComponent<Button>();
        lockDiamo = transform.Find("SkillDetal/unlocked/lockCost").GetComponent<Text>();
        levelUp = transform.Find("SkillDetal/LevelUp").GetComponent<Button>();
        reset = transform.Find("SkillLearned/reset").GetComponent<Button>();
        changeCanel = transform.Find("SkillLearned/canelChange").GetComponent<Button>();
        intensifyBuy = transform.Find("skillIntensifySure/buy").GetComponent<Button>();
        intensifyCanel = transform.Find("skillIntensifySure/canel").GetComponent<Button>();
        skillLearndGrid = transform.Find("SkillLearned/learnedGrid");
        attack = transform.Find("skillButtonGrid/attack").GetComponent<Toggle>();
        function = transform.Find("skillButtonGrid/function").GetComponent<Toggle>();
        assist = transform.Find("skillButtonGrid/assist").GetComponent<Toggle>();
        red = transform.Find("SkillDetal/IntensifyTypeGrid/Type1").GetComponent<Toggle>();
        yellow = transform.Find("SkillDetal/IntensifyTypeGrid/Type2").GetComponent<Toggle>();
        blue = transform.Find("SkillDetal/IntensifyTypeGrid/Type3").GetComponent<Toggle>();
        green = transform.Find("SkillDetal/IntensifyTypeGrid/Type4").GetComponent<Toggle>();
        rock1 = transform.Find("SkillDetal/IntensifyTypeGrid/Type1/lock").GetComponent<Image>();
        rock2 = transform.Find("SkillDetal/IntensifyTypeGrid/Type2/lock").GetComponent<Image>();
        rock3 = transform.Find("SkillDetal/IntensifyTypeGrid/Type3/lock").GetComponent<Image>();
        rock4 = transform.Find("SkillDetal/IntensifyTypeGrid/Type4/lock").GetComponent<Image>();
        // The material on the red toggle at load time is kept as the grey look. ShowSkillDetal
        // puts it back on all four colour toggles and then clears it on the unlocked ones.
        rockMater = red.image.material;
        change1 = transform.Find("SkillLearned/learnedGrid/skill1/Button").GetComponent<Button>();
        change2 = transform.Find("SkillLearned/learnedGrid/skill2/Button").GetComponent<Button>();
        change3 = transform.Find("SkillLearned/learnedGrid/skill3/Button").GetComponent<Button>();
        change4 = transform.Find("SkillLearned/learnedGrid/skill4/Button").GetComponent<Button>();
        detalIcon = transform.Find("SkillDetal/Icon").GetComponent<Image>();
        skillIntroduce = transform.Find("SkillDetal/Introduce");
        skillName = transform.Find("SkillDetal/Name").GetComponent<Text>();
        material = transform.Find("skillIntensifySure/Cost/type").GetComponent<Image>();
        pay = transform.Find("skillIntensifySure/Cost/Need").GetComponent<Text>();
        introduce = transform.Find("skillIntensifySure/Introduce").GetComponent<Text>();
        skillChoose = transform.Find("choosePos/skillChoose").GetComponent<Image>();
        intenMask = transform.Find("SkillDetal/IntenMask").GetComponent<Image>();
        money = transform.Find("Property/Money").GetComponent<Text>();
        diamo = transform.Find("Property/Diamo").GetComponent<Text>();
        skillDots = transform.Find("SkillLearned/SkillDots").GetComponent<Text>();
        typeGridGroup = transform.Find("SkillDetal/IntensifyTypeGrid").GetComponentsInChildren<Toggle>();
        // GetComponentsInChildren without includeInactive collects only objects that are active at
        // this moment. The grid and bar arrays therefore hold just the slots active when the panel
        // loads, and every later loop over allSkills or learnSkills works on these fixed arrays.
        allSkills = transform.Find("skillIconGrid").GetComponentsInChildren<SkillIconDetalScript>();
        learnSkills = transform.Find("SkillLearned/learnedGrid").GetComponentsInChildren<SkillIconDetalScript>();
        goBack = transform.Find("Back/BtnBack").GetComponent<Button>();
        allTextValue = transform.Find("SkillDetal/Introduce/allLevelvalue");
        ValueGrid = transform.Find("SkillDetal/Introduce/valueGrid");
        showDetal = transform.Find("SkillDetal/Introduce/showDetalValue").GetComponent<Button>();
        mainInfo = transform.Find("SkillDetal/Introduce/mainIntr").GetComponent<Text>();
        intensifyInfo = transform.Find("SkillDetal/Introduce/intensifyInfo").GetComponent<Text>();
        lvOneTexts = ValueGrid.GetComponentsInChildren<Text>();
        lvAllTexts = allTextValue.GetComponentsInChildren<Text>();
        // allValueText covers every Text under Introduce, including the per-level tables below.
        // ClearAllValue therefore blanks the whole detail description in one pass.
        allValueText = transform.Find("SkillDetal/Introduce").GetComponentsInChildren<Text>();

        // Must follow the allValueText assignment. The detail texts start empty, and
        // JudgeValueIsOn can later hide the ones that stay empty.
        ClearAllValue();

        // Each infoN array holds one table row. Index 0 is the row label, and index j (j ≥ 1) is
        // the column for skill level j, as filled by ShowSkillIntrAllNum.
        allNum1 = transform.Find("SkillDetal/Introduce/allLevelvalue/info1").GetComponentsInChildren<Text>();
        allNum2 = transform.Find("SkillDetal/Introduce/allLevelvalue/info2").GetComponentsInChildren<Text>();
        allNum3 = transform.Find("SkillDetal/Introduce/allLevelvalue/info3").GetComponentsInChildren<Text>();
        allNum4 = transform.Find("SkillDetal/Introduce/allLevelvalue/info4").GetComponentsInChildren<Text>();
        allNum5 = transform.Find("SkillDetal/Introduce/allLevelvalue/info5").GetComponentsInChildren<Text>();
        allNum6 = transform.Find("SkillDetal/Introduce/allLevelvalue/info6").GetComponentsInChildren<Text>();
        allNum7 = transform.Find("SkillDetal/Introduce/allLevelvalue/info7").GetComponentsInChildren<Text>();
        allNum8 = transform.Find("SkillDetal/Introduce/allLevelvalue/info8").GetComponentsInChildren<Text>();
        allhp = transform.Find("SkillDetal/Introduce/allLevelvalue/HP").GetComponentsInChildren<Text>();
        allmp = transform.Find("SkillDetal/Introduce/allLevelvalue/MP").GetComponentsInChildren<Text>();
        allcd = transform.Find("SkillDetal/Introduce/allLevelvalue/CD").GetComponentsInChildren<Text>();

        // Creates the four intensify effects under detalIcon. It needs detalIcon and attack, both
        // assigned above.
        ShowBattleEffect();

        // Listeners are added, not replaced, so this setup is meant to run once per instance. A
        // second run would make each click fire its handler twice.
        unlocked.onClick.AddListener(Unlocked);
        levelUp.onClick.AddListener(LevelUp);

        changeCanel.onClick.AddListener(ChangeCanel);
        intensifyBuy.onClick.AddListener(Sure);
        intensifyCanel.onClick.AddListener(Canel);

        reset.onClick.AddListener(Reset);

        attack.onValueChanged.AddListener(Attack);
        // The function toggle is wired to Agility, which selects category 2.
        function.onValueChanged.AddListener(Agility);
        assist.onValueChanged.AddListener(Assist);

        red.onValueChanged.AddListener(Red);
        yellow.onValueChanged.AddListener(Yellow);
        blue.onValueChanged.AddListener(Blue);
        green.onValueChanged.AddListener(Green);

        change1.onClick.AddListener(Change1);
        change2.onClick.AddListener(Change2);
        change3.onClick.AddListener(Change3);
        change4.onClick.AddListener(Change4);

        showDetal.onClick.AddListener(ShowSValue);

        // Runs after allSkills and learnSkills are filled, since it walks both arrays.
        InitAllSkillPos();

        // Marks the next Show as the first one. That Show only prepares the panel state and then
        // hides the object again.
        isFirstIn = true;

        goBack.onClick.AddListener(() =>
        {
            // In this setup the Back button hides this panel's own object and plays the close
            // sound.
            gameObject.SetActive(false);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "close",1.5f));
        });

        // The optional callback runs only after every reference and listener is in place.
        if (action != null)
        {
            action();
        }
    }


    public override void Show()
    {
        ///默认显示攻击技能
        skillGroup = 1;
        ShowSkill(skillGroup);
        ///每次显示时候的初始设置
        ClearLearnSkill();
        // Runs after the bar was cleared just above. It refills slots only for entries in
        // usedSkills whose level is not 0.
        InitSkillUse();
        // Cash, diamonds and skill points are read from PlayerManager each time the panel opens.
        // Later changes arrive through ProcessEvent messages.
        money.text = PlayerManager.Instance.user.cash.ToString();
        diamo.text = PlayerManager.Instance.user.diamo.ToString();
        skillDots.text = PlayerManager.Instance.skilldots.ToString();
        // Clears the colour state so the wheel starts from the None position until a detail is
        // opened.
        intenType = IntensifyType.None;
        skillSure.gameObject.SetActive(false);
        changeCanel.gameObject.SetActive(false);
        skillDetal.gameObject.SetActive(false);
        intenMask.gameObject.SetActive(false);
        allTextValue.gameObject.SetActive(false);
        skillvalueLv.gameObject.SetActive(false);
        // Parks the selection marker at its neutral spot, because the icon it sat on may be hidden
        // or reused.
        skillChoose.transform.SetParent(skillChoosePos);
        skillChoose.transform.localPosition = Vector3.zero;
        // isOpen is true only while attack.isOn is set, so Attack skips the page-turn sound for
        // this switch. Setting isOn invokes onValueChanged only when the value actually changes.
        isOpen = true;
        attack.isOn = true;
        base.Show();
        // On the first Show after SynLoad, the object is deactivated right after base.Show, so
        // that call only prepares state. isFirstIn then stays false for every later Show.
        if (isFirstIn)
        {
            gameObject.SetActive(false);
            isFirstIn = false;
        }
        isOpen = false;
    }

    /// <summary>
    /// 战斗内初始化
    /// </summary>
    public void InBattleInit()
    {
        // Performs the same lookups as SynLoad, but synchronously in one call and without creating
        // the intensify effects. The same path rules apply: a missing child makes the next
        // GetComponent throw.
        skillSure = transform.Find("skillIntensifySure");
        skillChoosePos = transform.Find("choosePos");
        skillIconGrid = transform.Find("skillIconGrid");
        skillDetal = transform.Find("SkillDetal");
        skillIntensifyPos = transform.Find("SkillDetal/IntensifyTypeGrid");
        skillvalueLv = transform.Find("SkillDetal/valueLv");
        skillIconGroup = transform.Find("skillIconGrid").GetComponentsInChildren<Toggle>();
        unlocked = transform.Find("SkillDetal/unlocked").GetComponent<Button>();
        lockDiamo = transform.Find("SkillDetal/unlocked/lockCost").GetComponent<Text>();
        levelUp = transform.Find("SkillDetal/LevelUp").GetComponent<Button>();
        reset = transform.Find("SkillLearned/reset").GetComponent<Button>();
        changeCanel = transform.Find("SkillLearned/canelChange").GetComponent<Button>();
        intensifyBuy = transform.Find("skillIntensifySure/buy").GetComponent<Button>();
        intensifyCanel = transform.Find("skillIntensifySure/canel").GetComponent<Button>();
        skillLearndGrid = transform.Find("SkillLearned/learnedGrid");
        attack = transform.Find("skillButtonGrid/attack").GetComponent<Toggle>();
        function = transform.Find("skillButtonGrid/function").GetComponent<Toggle>();
        assist = transform.Find("skillButtonGrid/assist").GetComponent<Toggle>();
        red = transform.Find("SkillDetal/IntensifyTypeGrid/Type1").GetComponent<Toggle>();
        yellow = transform.Find("SkillDetal/IntensifyTypeGrid/Type2").GetComponent<Toggle>();
        blue = transform.Find("SkillDetal/IntensifyTypeGrid/Type3").GetComponent<Toggle>();
        green = transform.Find("SkillDetal/IntensifyTypeGrid/Type4").GetComponent<Toggle>();
        rock1 = transform.Find("SkillDetal/IntensifyTypeGrid/Type1/lock").GetComponent<Image>();
        rock2 = transform.Find("SkillDetal/IntensifyTypeGrid/Type2/lock").GetComponent<Image>();
        rock3 = transform.Find("SkillDetal/IntensifyTypeGrid/Type3/lock").GetComponent<Image>();
        rock4 = transform.Find("SkillDetal/IntensifyTypeGrid/Type4/lock").GetComponent<Image>();
        rockMater = red.image.material;
        change1 = transform.Find("SkillLearned/learnedGrid/skill1/Button").GetComponent<Button>();
        change2 = transform.Find("SkillLearned/learnedGrid/skill2/Button").GetComponent<Button>();
        change3 = transform.Find("SkillLearned/learnedGrid/skill3/Button").GetComponent<Button>();
        change4 = transform.Find("SkillLearned/learnedGrid/skill4/Button").GetComponent<Button>();
        detalIcon = transform.Find("SkillDetal/Icon").GetComponent<Image>();
        skillIntroduce = transform.Find("SkillDetal/Introduce");
        skillName = transform.Find("SkillDetal/Name").GetComponent<Text>();
        material = transform.Find("skillIntensifySure/Cost/type").GetComponent<Image>();
        pay = transform.Find("skillIntensifySure/Cost/Need").GetComponent<Text>();
        introduce = transform.Find("skillIntensifySure/Introduce").GetComponent<Text>();
        skillChoose = transform.Find("choosePos/skillChoose").GetComponent<Image>();
        intenMask = transform.Find("SkillDetal/IntenMask").GetComponent<Image>();
        money = transform.Find("Property/Money").GetComponent<Text>();
        diamo = transform.Find("Property/Diamo").GetComponent<Text>();
        skillDots = transform.Find("SkillLearned/SkillDots").GetComponent<Text>();
        typeGridGroup = transform.Find("SkillDetal/IntensifyTypeGrid").GetComponentsInChildren<Toggle>();
        allSkills = transform.Find("skillIconGrid").GetComponentsInChildren<SkillIconDetalScript>();
        learnSkills = transform.Find("SkillLearned/learnedGrid").GetComponentsInChildren<SkillIconDetalScript>();
        goBack = transform.Find("Back/BtnBack").GetComponent<Button>();
        allTextValue = transform.Find("SkillDetal/Introduce/allLevelvalue");
        ValueGrid = transform.Find("SkillDetal/Introduce/valueGrid");
        showDetal = transform.Find("SkillDetal/Introduce/showDetalValue").GetComponent<Button>();
        mainInfo = transform.Find("SkillDetal/Introduce/mainIntr").GetComponent<Text>();
        intensifyInfo = transform.Find("SkillDetal/Introduce/intensifyInfo").GetComponent<Text>();
        lvOneTexts = ValueGrid.GetComponentsInChildren<Text>();
        lvAllTexts = allTextValue.GetComponentsInChildren<Text>();
        allValueText = transform.Find("SkillDetal/Introduce").GetComponentsInChildren<Text>();

        ClearAllValue();

        allNum1 = transform.Find("SkillDetal/Introduce/allLevelvalue/info1").GetComponentsInChildren<Text>();
        allNum2 = transform.Find("SkillDetal/Introduce/allLevelvalue/info2").GetComponentsInChildren<Text>();
        allNum3 = transform.Find("SkillDetal/Introduce/allLevelvalue/info3").GetComponentsInChildren<Text>();
        allNum4 = transform.Find("SkillDetal/Introduce/allLevelvalue/info4").GetComponentsInChildren<Text>();
        allNum5 = transform.Find("SkillDetal/Introduce/allLevelvalue/info5").GetComponentsInChildren<Text>();
        allNum6 = transform.Find("SkillDetal/Introduce/allLevelvalue/info6").GetComponentsInChildren<Text>();
        allNum7 = transform.Find("SkillDetal/Introduce/allLevelvalue/info7").GetComponentsInChildren<Text>();
        allNum8 = transform.Find("SkillDetal/Introduce/allLevelvalue/info8").GetComponentsInChildren<Text>();
        allhp = transform.Find("SkillDetal/Introduce/allLevelvalue/HP").GetComponentsInChildren<Text>();
        allmp = transform.Find("SkillDetal/Introduce/allLevelvalue/MP").GetComponentsInChildren<Text>();
        allcd = transform.Find("SkillDetal/Introduce/allLevelvalue/CD").GetComponentsInChildren<Text>();



        // Listeners are added, not replaced, so this method and SynLoad are each meant to run once
        // per instance.
        unlocked.onClick.AddListener(Unlocked);
        levelUp.onClick.AddListener(LevelUp);

        changeCanel.onClick.AddListener(ChangeCanel);
        intensifyBuy.onClick.AddListener(Sure);
        intensifyCanel.onClick.AddListener(Canel);

        reset.onClick.AddListener(Reset);

        attack.onValueChanged.AddListener(Attack);
        function.onValueChanged.AddListener(Agility);
        assist.onValueChanged.AddListener(Assist);

        red.onValueChanged.AddListener(Red);
        yellow.onValueChanged.AddListener(Yellow);
        blue.onValueChanged.AddListener(Blue);
        green.onValueChanged.AddListener(Green);

        change1.onClick.AddListener(Change1);
        change2.onClick.AddListener(Change2);
        change3.onClick.AddListener(Change3);
        change4.onClick.AddListener(Change4);

        showDetal.onClick.AddListener(ShowSValue);


        goBack.onClick.AddListener(() =>
        {
            // Here Back hides the parent object instead of this one.
            gameObject.transform.parent.gameObject.SetActive(false);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "close",1.5f));
        });

        // Gives the same opening state as Show, with InitAllSkillPos running first. skillvalueLv
        // and the selection marker are left untouched, and the object is not hidden afterwards.
        skillGroup = 1;
        InitAllSkillPos();
        ShowSkill(skillGroup);
        ///每次显示时候的初始设置
        ClearLearnSkill();
        InitSkillUse();
        money.text = PlayerManager.Instance.user.cash.ToString();
        diamo.text = PlayerManager.Instance.user.diamo.ToString();
        skillDots.text = PlayerManager.Instance.skilldots.ToString();
        intenType = IntensifyType.None;
        skillSure.gameObject.SetActive(false);
        changeCanel.gameObject.SetActive(false);
        skillDetal.gameObject.SetActive(false);
        intenMask.gameObject.SetActive(false);
        allTextValue.gameObject.SetActive(false);
    }

    /// <summary>
    /// 添加战斗技能选择特效
    /// </summary>
    public void ShowBattleEffect()
    {
        // Turning attack on fires Attack if it was off, which refills the grid with category 1.
        attack.isOn = true;
        // The null check on interEffect1 makes creation happen only on the first call. Later calls
        // only switch the category.
        if (interEffect1 == null)
        {
            // All four effects are created together, so a non-null interEffect1 implies the others
            // exist. SkillRotate and ShowInterEffect use all four.
            interEffect1 = EffectManager.Instance.ShowEffect("SkillUp1", string.Empty, -1);
            interEffect2 = EffectManager.Instance.ShowEffect("SkillUp2", string.Empty, -1);
            interEffect3 = EffectManager.Instance.ShowEffect("SkillUp3", string.Empty, -1);
            interEffect4 = EffectManager.Instance.ShowEffect("SkillUp4", string.Empty, -1);
            // Each effect is parented under detalIcon with zero offset and unit scale, so it sits
            // on the detail icon. All four start hidden until ShowInterEffect picks one.
            interEffect1.transform.SetParent(detalIcon.transform);
            interEffect1.transform.localPosition = Vector3.zero;
            interEffect1.transform.localScale = Vector3.one;
            interEffect2.transform.SetParent(detalIcon.transform);
            interEffect2.transform.localPosition = Vector3.zero;
            interEffect2.transform.localScale = Vector3.one;
            interEffect3.transform.SetParent(detalIcon.transform);
            interEffect3.transform.localPosition = Vector3.zero;
            interEffect3.transform.localScale = Vector3.one;
            interEffect4.transform.SetParent(detalIcon.transform);
            interEffect4.transform.localPosition = Vector3.zero;
            interEffect4.transform.localScale = Vector3.one;
            interEffect1.gameObject.SetActive(false);
            interEffect2.gameObject.SetActive(false);
            interEffect3.gameObject.SetActive(false);
            interEffect4.gameObject.SetActive(false);
            // Puts each effect hierarchy on the same layer, so they are drawn with the panel.
            SetLayer(interEffect1);
            SetLayer(interEffect2);
            SetLayer(interEffect3);
            SetLayer(interEffect4);

        }
    }

    private void SetLayer(GameObject go)
    {
        // Sets layer 5 on every transform GetComponentsInChildren returns for go.
        Transform[] trans = go.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
            t.gameObject.layer = 5;
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 自身需要接受的消息
    /// </summary>
    public override void OnAwake()
    {
        // msgIds also drives unregistering in OnDestroy, so any id added here is removed there
        // too. Each listed id must have a case in ProcessEvent to have any effect.
        msgIds = new ushort[]{
        	MsgDefine.ShowSkillDetal,
        	MsgDefine.SKillUnlocked,
        	MsgDefine.SKillLevelUp,
        	MsgDefine.SKillIntensifySuccess,
            MsgDefine.SKillLevelUpSuccess,
        	MsgDefine.SKillReset
        };

        RegistSelf(this, msgIds);
    }

    #endregion 外部接口

    #region 其他方法

    /// <summary>
    /// 强化转盘旋转
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="target"></param>
    /// <param name="level"></param>
    /// <param name="interType"></param>
    private void SkillRotate(Transform tran, float target, int level, int interType)
    {
        // All four effects are hidden first. In the animated branch the one for interType returns
        // when the tween completes; in the snapping branch nothing here turns one back on.
        interEffect1.gameObject.SetActive(false);
        interEffect2.gameObject.SetActive(false);
        interEffect3.gameObject.SetActive(false);
        interEffect4.gameObject.SetActive(false);
        // intenSkillId remembers which skill the wheel last showed (0 before any detail). Showing
        // the same skill again animates from the current angle. A different skill snaps straight
        // to the target angle and is recorded.
        if (intenSkillId == chooseId)
        {
            float speedTime = 0;
            float current = tran.localEulerAngles.z;
            // sub is the raw angle gap, and duration is sub/180 seconds. A gap near 270 (for
            // example 0 to 270) is cut to 90, because DOLocalRotate's default mode turns the
            // shorter way round. Examples: 90° takes 0.5 s, 180° takes 1 s, and 0 to 270 takes 0.5
            // s.
            float sub = Mathf.Abs(current - target);
            if (sub > 265 && sub < 275)
            {
                sub -= 180;
            }
            speedTime = sub / 180;
            // When the wheel already reads the target angle the tween has zero length. This also
            // suppresses both wheel sounds.
            if (skillIntensifyPos.localEulerAngles.z == target)
            {
                speedTime = 0;
            }
            // The previous tween is killed without completing, so its OnComplete (sound, mask,
            // effect) does not fire when a new turn starts mid-rotation.
            skillRotate.Kill(false);
            // The tween turns skillIntensifyPos, while the start angle was read from tran. Every
            // caller passes skillIntensifyPos for both, so they agree.
            skillRotate = skillIntensifyPos.DOLocalRotate(new Vector3(0, 0, target), speedTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (speedTime != 0)
                {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "skillreel2",2f));
                }
                // SkillIntensifyRound turned the mask on before calling. It is switched off again
                // only when level is 0, so for learned skills it stays on.
                if (level == 0)
                {
                    intenMask.gameObject.SetActive(false);
                }
                ShowInterEffect(interType);
            });
            skillRotate.Play();
            if (speedTime != 0)
            {
                // The turning sound receives the turn duration as its parameter; a zero-length
                // turn plays nothing.
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "skillreel",speedTime));
            }
            // Each lock turns to -target over the same time and easing. This cancels the wheel's
            // rotation on the lock icons while the wheel moves.
            rock1.transform.DOLocalRotate(new Vector3(0, 0, -target), speedTime).SetEase(Ease.Linear);
            rock2.transform.DOLocalRotate(new Vector3(0, 0, -target), speedTime).SetEase(Ease.Linear);
            rock3.transform.DOLocalRotate(new Vector3(0, 0, -target), speedTime).SetEase(Ease.Linear);
            rock4.transform.DOLocalRotate(new Vector3(0, 0, -target), speedTime).SetEase(Ease.Linear);
        }
        else
        {
            // Snapping branch: the wheel and locks jump straight to their final angles with no
            // tween or sound. The shown skill is recorded so the next display of it animates.
            skillIntensifyPos.localEulerAngles = new Vector3(0, 0, target);
            rock1.transform.localEulerAngles = new Vector3(0, 0, -target);
            rock2.transform.localEulerAngles = new Vector3(0, 0, -target);
            rock3.transform.localEulerAngles = new Vector3(0, 0, -target);
            rock4.transform.localEulerAngles = new Vector3(0, 0, -target);
            intenSkillId = chooseId;
            if (level == 0)
            {
                intenMask.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 添加强化时的特效
    /// </summary>
    /// <param name="interType"></param>
    private void ShowInterEffect(int interType)
    {
        // Values 1 to 4 show exactly one effect and hide the other three. Any other value,
        // including 0 for no intensify, changes nothing.
        if (interType == 1)
        {
            interEffect1.gameObject.SetActive(true);
            interEffect2.gameObject.SetActive(false);
            interEffect3.gameObject.SetActive(false);
            interEffect4.gameObject.SetActive(false);
        }
        else if (interType == 2)
        {
            interEffect1.gameObject.SetActive(false);
            interEffect2.gameObject.SetActive(true);
            interEffect3.gameObject.SetActive(false);
            interEffect4.gameObject.SetActive(false);
        }
        else if (interType == 3)
        {
            interEffect1.gameObject.SetActive(false);
            interEffect2.gameObject.SetActive(false);
            interEffect3.gameObject.SetActive(true);
            interEffect4.gameObject.SetActive(false);
        }
        else if (interType == 4)
        {
            interEffect1.gameObject.SetActive(false);
            interEffect2.gameObject.SetActive(false);
            interEffect3.gameObject.SetActive(false);
            interEffect4.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 技能强化转盘控制
    /// </summary>
    /// <param name="inType"></param>
    /// <param name="level"></param>
    private void SkillIntensifyRound(IntensifyType inType, int level)
    {
        // Maps each colour to a wheel angle: Red 180, Yellow 270, Green 90, Blue 360, None 135.
        // Every listed case turns the mask on first, and (int)inType is passed on as the effect
        // index. An enum value not listed does nothing.
        switch (inType)
        {
            case IntensifyType.Red:
                intenMask.gameObject.SetActive(true);
                SkillRotate(skillIntensifyPos, 180, level, (int)inType);
                break;
            case IntensifyType.Yellow:
                intenMask.gameObject.SetActive(true);
                SkillRotate(skillIntensifyPos, 270, level, (int)inType);
                break;
            case IntensifyType.Green:
                intenMask.gameObject.SetActive(true);
                SkillRotate(skillIntensifyPos, 90, level, (int)inType);
                break;
            case IntensifyType.Blue:
                intenMask.gameObject.SetActive(true);
                SkillRotate(skillIntensifyPos, 360, level, (int)inType);
                break;
            case IntensifyType.None:
                intenMask.gameObject.SetActive(true);
                SkillRotate(skillIntensifyPos, 135, level, (int)inType);
                break;
        }
    }

    /// <summary>
    /// 取消强化
    /// </summary>
    private void Canel()
    {
        // Only hides the confirm panel. intensifyId and the colour toggle state stay as the last
        // colour handler left them.
        skillSure.gameObject.SetActive(false);
    }

    /// <summary>
    /// 确认强化
    /// </summary>
    private void Sure()
    {
        // Sends the skill in chooseId with the colour index (1 red, 2 yellow, 3 blue, 4 green)
        // last stored by a colour handler. The SKillIntensifySuccess reply closes the panel and
        // redraws the detail.
        SendMsg(new MsgBaseObject((ushort)CmdID.C2SSkillStrengthe, chooseId, intensifyId));
    }

    #region 技能解锁

    private void Unlocked()
    {
        // Requests unlocking of the skill in chooseId with the fixed second value 2. The
        // SKillUnlocked reply updates cash, diamonds and the icon's lock state.
        SendMsg(new MsgBaseObject((ushort)CmdID.C2SSkillUnlock, chooseId, 2));
    }

    #endregion 技能解锁

    #region 换位置

    private void ChangePos()
    {
        Button[] change = skillLearndGrid.GetComponentsInChildren<Button>();
        for (int i = 0; i < change.Length; i++)
        {
            int j = i;
            if (change[j].transform.parent.GetComponentInChildren<SkillIconDetalScript>())
            {
                change[j].GetComponent<Image>().raycastTarget = true;
                change[j].GetComponent<Image>().color = new Color(0, 1, 0, 0.5f);
            }
        }
        changeCanel.gameObject.SetActive(true);
    }

    private void ChangeCanel()
    {
        // Disables raycasts and sets a fully transparent colour on every active button in the bar,
        // so the slots stop catching clicks. It also hides the cancel button and drops any
        // half-made swap selection.
        Button[] change = skillLearndGrid.GetComponentsInChildren<Button>();
        for (int i = 0; i < change.Length; i++)
        {
            int j = i;
            change[j].GetComponent<Image>().raycastTarget = false;
            change[j].GetComponent<Image>().color = new Color(0, 0, 0, 0);
        }
        changeCanel.gameObject.SetActive(false);
        skillchange1 = null;
        skillchange2 = null;
    }

    private void Change1()
    {
        // Forwards the first bar slot's button, whose parent is the slot chooseChange searches for
        // an icon.
        chooseChange(change1.transform);
    }

    private void Change2()
    {
        chooseChange(change2.transform);
    }

    private void Change3()
    {
        chooseChange(change3.transform);
    }

    private void Change4()
    {
        chooseChange(change4.transform);
    }

    private void chooseChange(Transform change)
    {
        // The first click only records the icon in the clicked slot and returns; the second click
        // performs the swap. A clicked slot must hold a SkillIconDetalScript child, because its
        // transform is read without a null check.
        if (skillchange1 == null)
        {
            Transform one = change.transform.parent;
            skillchange1 = one.GetComponentInChildren<SkillIconDetalScript>().transform;
            return;
        }
        else
        {
            Transform one = skillchange1.transform.parent;
            Transform two = change.transform.parent;
            skillchange2 = two.GetComponentInChildren<SkillIconDetalScript>().transform;
            if (skillchange1 != null && skillchange2 != null)
            {
                // Each icon moves under the other slot, is centred, and becomes the first child.
                // The slot's Button, a later sibling, is then drawn over it, since uGUI draws
                // later siblings on top.
                skillchange1.SetParent(two);
                skillchange1.transform.localPosition = Vector3.zero;
                skillchange1.transform.SetSiblingIndex(0);
                skillchange2.SetParent(one);
                skillchange2.transform.localPosition = Vector3.zero;
                skillchange2.transform.SetSiblingIndex(0);
                // Clearing both picks lets the next click start a new swap. Clicking the same slot
                // twice swaps the icon with itself and leaves the bar unchanged.
                skillchange1 = null;
                skillchange2 = null;
            }
        }
        ChangeCanel();
    }

    #endregion 换位置

    #region 学习升级

    private void LevelUp()
    {
        // Requests a level-up of the skill in chooseId. The replies SKillLevelUp and
        // SKillLevelUpSuccess carry the updated Skill back to ProcessEvent.
        SendMsg(new MsgBaseObject((ushort)CmdID.C2SSkillLevel, chooseId));
    }

    #endregion 学习升级

    #region 重置

    private void Reset()
    {
        // Requests a skill point reset with no payload. The SKillReset reply clears the bar and
        // all visible icon levels.
        SendMsg(new MsgBase((ushort)CmdID.C2SResetSkillPoint));
    }

    #endregion 重置

    #region 按钮响应

    private void Assist(bool arg0)
    {
        // Reacts only to the toggle turning on, so off events are ignored. The marker goes back
        // under skillChoosePos because the icon it sat on may have been hidden by ShowSkill.
        if (arg0)
        {
            skillGroup = 3;
            ShowSkill(skillGroup);
            skillChoose.transform.SetParent(skillChoosePos);
            skillChoose.transform.localPosition = Vector3.zero;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "nextpage",1f));
        }
    }

    private void Agility(bool arg0)
    {
        if (arg0)
        {
            // Selects category 2 (ids 19 to 36) and parks the selection marker, the same way
            // Assist does.
            skillGroup = 2;
            ShowSkill(skillGroup);
            skillChoose.transform.SetParent(skillChoosePos);
            skillChoose.transform.localPosition = Vector3.zero;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "nextpage",1f));
        }
    }

    private void Attack(bool arg0)
    {
        if (arg0)
        {
            // Selects category 1 (ids 1 to 18). The page sound is skipped while Show sets this
            // toggle, because isOpen is true then.
            skillGroup = 1;
            ShowSkill(skillGroup);
            skillChoose.transform.SetParent(skillChoosePos);
            skillChoose.transform.localPosition = Vector3.zero;
            if (!isOpen)
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "nextpage",1f));
            }
        }
    }

    private void Green(bool arg0)
    {
        if (arg0)
        {
            // A skill missing from PlayerManager.skill is still locked. The handler only shows a
            // prompt and changes nothing else.
            if (!PlayerManager.Instance.skill.Contains(chooseId))
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "请解锁技能");
                return;
            }
            bool isLearned = false;
            List<Skill> skill = PlayerManager.Instance.usedSkills;
            // intensifyId is set before the lookup, so a later Sure sends green (index 4).
            intensifyId = 4;
            for (int i = 0; i < skill.Count; i++)
            {
                if (skill[i].id == chooseId)
                {
                    // qh4 == 1 means green is already owned for this skill. intenType is set and
                    // C2SSkillStrengtheOriginal is sent at once, without the confirm panel.
                    if (skill[i].qh4 == 1)
                    {
                        intenType = IntensifyType.Green;
                        SendMsg(new MsgBaseObject((ushort)CmdID.C2SSkillStrengtheOriginal, chooseId, intensifyId));
                    }
                    else
                    {
                        skillSure.gameObject.SetActive(true);
                        ShowIntensify(chooseId, green.GetComponent<Image>(), intensifyId);
                    }
                    isLearned = true;
                }
            }
            // An unlocked skill that is not in usedSkills also gets the confirm panel, the same as
            // an unowned colour.
            if (!isLearned)
            {
                skillSure.gameObject.SetActive(true);
                ShowIntensify(chooseId, green.GetComponent<Image>(), intensifyId);
            }
        }
    }

    private void Blue(bool arg0)
    {
        if (arg0)
        {
            // Same flow as Green for blue: index 3, flag qh3, intenType Blue.
            if (!PlayerManager.Instance.skill.Contains(chooseId))
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "请解锁技能");
                return;
            }
            bool isLearned = false;
            List<Skill> skill = PlayerManager.Instance.usedSkills;
            intensifyId = 3;
            for (int i = 0; i < skill.Count; i++)
            {
                if (skill[i].id == chooseId)
                {
                    if (skill[i].qh3 == 1)
                    {
                        intenType = IntensifyType.Blue;
                        SendMsg(new MsgBaseObject((ushort)CmdID.C2SSkillStrengtheOriginal, chooseId, intensifyId));
                    }
                    else
                    {
                        skillSure.gameObject.SetActive(true);
                        ShowIntensify(chooseId, blue.GetComponent<Image>(), intensifyId);
                    }
                    isLearned = true;
                }
            }
            if (!isLearned)
            {
                skillSure.gameObject.SetActive(true);
                ShowIntensify(chooseId, blue.GetComponent<Image>(), intensifyId);
            }
        }
    }

    private void Yellow(bool arg0)
    {
        if (arg0)
        {
            // Same flow as Green for yellow: index 2, flag qh2, intenType Yellow.
            if (!PlayerManager.Instance.skill.Contains(chooseId))
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "请解锁技能");
                return;
            }
            bool isLearned = false;
            List<Skill> skill = PlayerManager.Instance.usedSkills;
            intensifyId = 2;
            for (int i = 0; i < skill.Count; i++)
            {
                if (skill[i].id == chooseId)
                {
                    if (skill[i].qh2 == 1)
                    {
                        intenType = IntensifyType.Yellow;
                        SendMsg(new MsgBaseObject((ushort)CmdID.C2SSkillStrengtheOriginal, chooseId, intensifyId));
                    }
                    else
                    {
                        skillSure.gameObject.SetActive(true);
                        ShowIntensify(chooseId, yellow.GetComponent<Image>(), intensifyId);
                    }
                    isLearned = true;
                }
            }
            if (!isLearned)
            {
                skillSure.gameObject.SetActive(true);
                ShowIntensify(chooseId, yellow.GetComponent<Image>(), intensifyId);
            }
        }
    }

    private void Red(bool arg0)
    {
        if (arg0)
        {
            // Same flow as Green for red: index 1, flag qh1, intenType Red.
            if (!PlayerManager.Instance.skill.Contains(chooseId))
            {
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "请解锁技能");
                return;
            }
            bool isLearned = false;
            List<Skill> skill = PlayerManager.Instance.usedSkills;
            intensifyId = 1;
            for (int i = 0; i < skill.Count; i++)
            {
                if (skill[i].id == chooseId)
                {
                    if (skill[i].qh1 == 1)
                    {
                        intenType = IntensifyType.Red;
                        SendMsg(new MsgBaseObject((ushort)CmdID.C2SSkillStrengtheOriginal, chooseId, intensifyId));
                    }
                    else
                    {
                        skillSure.gameObject.SetActive(true);
                        ShowIntensify(chooseId, red.GetComponent<Image>(), intensifyId);
                    }
                    isLearned = true;
                }
            }
            if (!isLearned)
            {
                skillSure.gameObject.SetActive(true);
                ShowIntensify(chooseId, red.GetComponent<Image>(), intensifyId);
            }
        }
    }

    #endregion 按钮响应

    #region 展示方法

    /// <summary>
    /// 展示技能类型
    /// </summary>
    /// <param name="group"></param>
    public void ShowSkill(int group)
    {
        // ClearSkill hides every slot first, so Show refills from the first slot in id order.
        // Group 1 lists ids 1 to 18 and group 2 ids 19 to 36; for those groups, slot k holds the
        // k-th id when enough slots exist.
        ClearSkill();
        if (group == 1)
        {
            for (int i = 1; i <= 18; i++)
            {
                int j = i;
                Show(j);
            }
        }
        if (group == 2)
        {
            for (int i = 19; i <= 36; i++)
            {
                int j = i;
                Show(j);
            }
        }
    }

    /// <summary>
    /// 初始化所有格子位置
    /// </summary>
    private void InitAllSkillPos()
    {
        // Calls InitPos once on every grid icon and every bar icon collected at load.
        for (int i = 0; i < allSkills.Length; i++)
        {
            int j = i;
            allSkills[i].InitPos();
        }
        for (int i = 0; i < learnSkills.Length; i++)
        {
            int j = i;
            learnSkills[i].InitPos();
        }
    }

    /// <summary>
    /// 技能显示
    /// </summary>
    /// <param name="index"></param>
    private void Show(int index)
    {
        // Fills the first hidden grid slot with skill index. Init sets level 0, base row
        // 25*(index-1)+1 and the unlock state from PlayerManager.skill. If usedSkills holds that
        // id, Refresh then overwrites the slot with the player's level, nowqh and four colour
        // flags. Example: index 3 gives base row 51.
        List<Skill> skill1 = PlayerManager.Instance.usedSkills;
        List<int> skill2 = PlayerManager.Instance.skill;
        for (int i = 0; i < allSkills.Length; i++)
        {
            int j = i;
            if (!allSkills[j].gameObject.activeSelf)
            {
                allSkills[j].gameObject.SetActive(true);
                allSkills[j].Init(index, 25 * (index - 1) + 1, 0, 0, new List<int>(), skill2.Contains(index));
                for (int k = 0; k < skill1.Count; k++)
                {
                    int x = k;
                    if (skill1[x].id == index)
                    {
                        List<int> datas = new List<int>();
                        datas.Add(skill1[x].qh1);
                        datas.Add(skill1[x].qh2);
                        datas.Add(skill1[x].qh3);
                        datas.Add(skill1[x].qh4);
                        allSkills[j].Refresh(skill1[x].id, (skill1[x].id - 1) * 25 + 1, skill1[x].level, skill1[x].nowqh, datas, skill2.Contains(index));
                    }
                }
                // Stops after the first hidden slot, so each call places at most one icon. When no
                // slot is hidden the id is not shown.
                break;
            }
        }
    }

    /// <summary>
    /// 清除所有展示的技能对象
    /// </summary>
    private void ClearSkill()
    {
        // Hides every collected grid slot, so the next Show(int) calls fill slots from the start.
        for (int i = 0; i < allSkills.Length; i++)
        {
            int j = i;
            allSkills[j].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 清除选用技能对象
    /// </summary>
    private void ClearLearnSkill()
    {
        for (int i = 0; i < learnSkills.Length; i++)
        {
            int j = i;
            // Each bar slot gets level 0 and is hidden. Ids are not changed here, so
            // ShowSkillLearnd can still match a hidden slot by id.
            learnSkills[i].SetLevel(0);
            learnSkills[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新已学技能
    /// </summary>
    /// <param name="id"></param>
    private void ShowSkillLearnd(int id)
    {
        // Looks for a bar slot, visible or hidden, whose id matches. A match is shown, gets
        // LevelUp, and takes the nowqh from usedSkills. skillLearndId stays 0 when nothing
        // matches, so the skill is then placed by LearnNewSkill.
        List<Skill> skill = PlayerManager.Instance.usedSkills;
        int skillLearndId = 0;
        for (int i = 0; i < learnSkills.Length; i++)
        {
            int j = i;
            if (learnSkills[j].id == id)
            {
                learnSkills[j].gameObject.SetActive(true);
                learnSkills[j].LevelUp();
                for (int k = 0; k < skill.Count; k++)
                {
                    int h = k;
                    if (skill[h].id == id)
                    {
                        learnSkills[j].SetCurrentIntensify(skill[h].nowqh);
                    }
                }
                skillLearndId = learnSkills[j].id;
            }
        }
        if (skillLearndId != id)
        {
            LearnNewSkill(id);
        }
    }

    /// <summary>
    /// 学习新技能
    /// </summary>
    /// <param name="id"></param>
    private void LearnNewSkill(int id)
    {
        // Uses only the first hidden bar slot, and fills it only when usedSkills holds the id. If
        // every bar slot is visible, nothing happens.
        List<Skill> skill1 = PlayerManager.Instance.usedSkills;
        List<int> skill2 = PlayerManager.Instance.skill;
        for (int i = 0; i < learnSkills.Length; i++)
        {
            int j = i;
            if (!learnSkills[j].gameObject.activeSelf)
            {
                for (int k = 0; k < skill1.Count; k++)
                {
                    int h = k;
                    if (skill1[h].id == id)
                    {
                        learnSkills[j].gameObject.SetActive(true);
                        List<int> all = new List<int>();
                        all.Add(skill1[h].qh1);
                        all.Add(skill1[h].qh2);
                        all.Add(skill1[h].qh3);
                        all.Add(skill1[h].qh4);
                        // The base row follows the same 25-per-skill layout, for example id 4
                        // gives row 76. The slot is marked unlocked because only usedSkills
                        // entries reach here.
                        learnSkills[j].Init(skill1[h].id, 25 * (skill1[h].id - 1) + 1, skill1[h].level, skill1[h].nowqh, all, true);
                        learnSkills[j].SetCurrentIntensify(skill1[h].nowqh);
                    }
                }
                break;
            }
        }
    }

    #region 技能详情展示内容

    /// <summary>
    /// 显示技能详情
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <param name="current"></param>
    /// <param name="all"></param>
    private void ShowSkillDetal(int id, int level, int current, List<int> all)
    {
        // Every detail text is blanked first, so values from a previously shown skill cannot
        // remain. JudgeValueIsOn at the end hides the ones still empty.
        ClearAllValue();
        int skillLevel = level;
        // Level 0 (not learned) is looked up as level 1, so the tables show level-1 data.
        // SkillIntensifyRound below still receives the raw level, which controls the mask.
        if (skillLevel == 0)
        {
            skillLevel = 1;
        }
        // All four locks and the grey material go on first. Only flags equal to 1 in all lift them
        // again.
        rock1.gameObject.SetActive(true);
        rock2.gameObject.SetActive(true);
        rock3.gameObject.SetActive(true);
        rock4.gameObject.SetActive(true);
        red.image.material = rockMater;
        yellow.image.material = rockMater;
        blue.image.material = rockMater;
        green.image.material = rockMater;

        SkilltypeSheet skillSheet = SkilltypeSheet.Get(id);
        // Row = (id-1)*25 + level + current*5, which steps 5 rows per intensify value and 1 per
        // level. Example: id 3, level 2, current 1 gives 50 + 2 + 5 = 57.
        SlgSkillSheet slgSkillSheet = SlgSkillSheet.Get((id - 1) * 25 + skillLevel + current * 5);
        // The detail icon is reloaded from the atlas as "sk" plus the id. This replaces the sprite
        // copied from the clicked icon.
        detalIcon.sprite = UIManager.Instance.ShowSprite("SkillIcon", "sk" + id.ToString(), "Panel_RoleBase");
        skillName.text = slgSkillSheet.Name;
        mainInfo.text = slgSkillSheet.Info;
        // The colour description is shown only when a colour is active; with current 0 that text
        // is emptied.
        if (current != 0)
        {
            intensifyInfo.text = slgSkillSheet.ColourInfo;
        }
        else
        {
            intensifyInfo.text = string.Empty;
        }
        // Each of the eight info rows is built from the current row's InfoN text. The helper steps
        // back to level 1 of the same variant and fills one column per level.
        ShowSkillIntrAllNum(allNum1, slgSkillSheet.Info1, slgSkillSheet.ID, skillLevel, 1);
        ShowSkillIntrAllNum(allNum2, slgSkillSheet.Info2, slgSkillSheet.ID, skillLevel, 2);
        ShowSkillIntrAllNum(allNum3, slgSkillSheet.Info3, slgSkillSheet.ID, skillLevel, 3);
        ShowSkillIntrAllNum(allNum4, slgSkillSheet.Info4, slgSkillSheet.ID, skillLevel, 4);
        ShowSkillIntrAllNum(allNum5, slgSkillSheet.Info5, slgSkillSheet.ID, skillLevel, 5);
        ShowSkillIntrAllNum(allNum6, slgSkillSheet.Info6, slgSkillSheet.ID, skillLevel, 6);
        ShowSkillIntrAllNum(allNum7, slgSkillSheet.Info7, slgSkillSheet.ID, skillLevel, 7);
        ShowSkillIntrAllNum(allNum8, slgSkillSheet.Info8, slgSkillSheet.ID, skillLevel, 8);
        // Cost rows use the same stepping: HP cost, MP cost and cooldown, one column per level.
        ShowAllHPMPCD(allhp, 1, slgSkillSheet.ID, current, skillLevel);
        ShowAllHPMPCD(allmp, 2, slgSkillSheet.ID, current, skillLevel);
        ShowAllHPMPCD(allcd, 3, slgSkillSheet.ID, current, skillLevel);
        // all is read at indices 0 to 3 whenever it is non-empty, so a non-empty list must have
        // four entries (red, yellow, blue, green). An empty list keeps every colour locked and
        // grey.
        if (all.Count > 0)
        {
            if (all[0] == 1)
            {
                rock1.gameObject.SetActive(false);
                red.image.material = null;
            }
            if (all[1] == 1)
            {
                rock2.gameObject.SetActive(false);
                yellow.image.material = null;
            }
            if (all[2] == 1)
            {
                rock3.gameObject.SetActive(false);
                blue.image.material = null;
            }
            if (all[3] == 1)
            {
                rock4.gameObject.SetActive(false);
                green.image.material = null;
            }
        }
        // intenType is set from current before SkillIntensifyRound reads it to pick the wheel
        // angle.
        SetCurrentIntenType(current);
        SkillIntensifyRound(intenType, level);
        // An unlocked skill shows the level-up button. A locked one shows the unlock button with
        // its CostRMB price from SkilltypeSheet.
        if (PlayerManager.Instance.skill.Contains(id))
        {
            unlocked.gameObject.SetActive(false);
            levelUp.gameObject.SetActive(true);
        }
        else
        {
            unlocked.gameObject.SetActive(true);
            lockDiamo.text = skillSheet.CostRMB.ToString();
            levelUp.gameObject.SetActive(false);
        }
        // Runs last, after every table cell has been written or left blank.
        JudgeValueIsOn();
    }

    /// <summary>
    /// 转换属性强化为类型
    /// </summary>
    /// <param name="current"></param>
    private void SetCurrentIntenType(int current)
    {
        // Maps 1 to Red, 2 to Yellow, 3 to Blue, 4 to Green, and 0 to None. Any other value leaves
        // intenType as it was.
        if (current != 0)
        {
            if (current == 1)
            {
                intenType = IntensifyType.Red;
            }
            else if (current == 2)
            {
                intenType = IntensifyType.Yellow;
            }
            else if (current == 3)
            {
                intenType = IntensifyType.Blue;
            }
            else if (current == 4)
            {
                intenType = IntensifyType.Green;
            }
        }
        else
        {
            intenType = IntensifyType.None;
        }
    }

    /// <summary>
    /// 展示强化面板
    /// </summary>
    /// <param name="id"></param>
    /// <param name="img"></param>
    /// <param name="type"></param>
    private void ShowIntensify(int id, Image img, int type)
    {
        // Reads the level-1 row of the colour variant: 25*(id-1)+1+type*5. Example: id 2, type 3
        // gives 25 + 1 + 15 = 41. The panel shows the toggle's sprite as the cost icon and that
        // row's ColourInfo as its text.
        SlgSkillSheet a = SlgSkillSheet.Get(25 * (id - 1) + 1 + type * 5);
        material.sprite = img.sprite;
        introduce.text = a.ColourInfo;
    }

    #region 刷新方法

    /// <summary>
    /// 初始化已学技能
    /// </summary>
    private void InitSkillUse()
    {
        // Rebuilds the bar from usedSkills in list order. Entries at level 0 are skipped, and each
        // other entry is either matched to its slot or placed in the first hidden one.
        List<Skill> skill = PlayerManager.Instance.usedSkills;
        for (int i = 0; i < skill.Count; i++)
        {
            int j = i;
            if (skill[j].level != 0)
            {
                ShowSkillLearnd(skill[j].id);
            }
        }
    }

    /// <summary>
    /// 技能重置
    /// </summary>
    private void SkillReset()
    {
        for (int i = 0; i < learnSkills.Length; i++)
        {
            int j = i;
            // Gives the same result as ClearLearnSkill: every collected bar slot is set to level 0
            // and hidden.
            learnSkills[i].SetLevel(0);
            learnSkills[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新技能的数据
    /// </summary>
    /// <param name="skill"></param>
    private void RefreshSkillData(Skill skill)
    {
        // The grids are queried again here, so only icons active right now are updated. Grid and
        // bar icons with this id both get the Skill's level, nowqh and four flags, base row
        // 25*(id-1)+1, and the unlock state from PlayerManager.skill.
        SkillIconDetalScript[] allSkill = skillIconGrid.GetComponentsInChildren<SkillIconDetalScript>();
        for (int i = 0; i < allSkill.Length; i++)
        {
            int j = i;
            if (allSkill[j].id == skill.id)
            {
                List<int> all = new List<int>();
                all.Add(skill.qh1);
                all.Add(skill.qh2);
                all.Add(skill.qh3);
                all.Add(skill.qh4);
                allSkill[j].Refresh(skill.id, 25 * (skill.id - 1) + 1, skill.level, skill.nowqh, all, PlayerManager.Instance.skill.Contains(skill.id));
            }
        }
        SkillIconDetalScript[] learnedSkill = skillLearndGrid.GetComponentsInChildren<SkillIconDetalScript>();
        for (int i = 0; i < learnedSkill.Length; i++)
        {
            int j = i;
            if (learnedSkill[j].id == skill.id)
            {
                List<int> all = new List<int>();
                all.Add(skill.qh1);
                all.Add(skill.qh2);
                all.Add(skill.qh3);
                all.Add(skill.qh4);
                learnedSkill[j].Refresh(skill.id, 25 * (skill.id - 1) + 1, skill.level, skill.nowqh, all, PlayerManager.Instance.skill.Contains(skill.id));
            }
        }
    }

    /// <summary>
    /// 刷新解锁技能
    /// </summary>
    /// <param name="id"></param>
    private void RefreshSkillUnlock(int id)
    {
        // Updates the lock display of visible grid icons with this id from PlayerManager.skill.
        // The detail buttons then switch to level-up without checking that list.
        SkillIconDetalScript[] allskill = skillIconGrid.GetComponentsInChildren<SkillIconDetalScript>();
        for (int i = 0; i < allskill.Length; i++)
        {
            int j = i;
            if (allskill[j].id == id)
            {
                allskill[j].ShowIsUnlocked(PlayerManager.Instance.skill.Contains(id));
            }
        }
        levelUp.gameObject.SetActive(true);
        unlocked.gameObject.SetActive(false);
    }

    /// <summary>
    /// 清除当前级别,重置点数用
    /// </summary>
    private void AllLevelClear()
    {
        // Only icons active in the grid are set to level 0. Hidden slots are refilled by ShowSkill
        // and refreshed from usedSkills when shown.
        SkillIconDetalScript[] allskill = skillIconGrid.GetComponentsInChildren<SkillIconDetalScript>();
        foreach (SkillIconDetalScript sk in allskill)
        {
            sk.SetLevel(0);
        }
    }

    #endregion 刷新方法

    /// <summary>
    /// 技能数值拼接
    /// </summary>
    /// <param name="texts"></param>
    /// <param name="textnum"></param>
    /// <param name="str"></param>
    /// <param name="skillId"></param>
    /// <param name="level"></param>
    private void ShowSkillIntrNum(Text texts, Text textnum, string str, int skillId, int level)
    {
        if (str != "0")
        {
            string skillIntr = GetSkillIntr(str, skillId, level);
            string[] stringSplit = skillIntr.Split(':');
            texts.text = stringSplit[0];
            textnum.text = stringSplit[1];
        }
    }

    /// <summary>
    /// 展示列表所有数值
    /// </summary>
    /// <param name="texts"></param>
    /// <param name="str"></param>
    /// <param name="skillId"></param>
    /// <param name="level"></param>
    /// <param name="info"></param>
    private void ShowSkillIntrAllNum(Text[] texts, string str, int skillId, int level, int info)
    {
        // skillId is the row of the shown level, and subtracting level-1 gives the level-1 row of
        // the same variant. Example: row 57 at level 2 becomes 56, so column 1 reads row 56 and
        // column 2 row 57. At level 1 the row is kept.
        int skillid = skillId;
        if (level != 1)
        {
            skillid = skillid - level + 1;
        }
        // "0" marks an unused info row. Its texts stay blank from ClearAllValue and are hidden by
        // JudgeValueIsOn.
        if (str != "0")
        {
            // In the & form, the text before & is the label. Each level column shows the part
            // after & in its own row's same InfoN, read through ShowFixedValue.
            if (str.Contains("&"))
            {
                string[] oneString = str.Split('&');
                texts[0].text = oneString[0];
                for (int i = 1; i < texts.Length; i++)
                {
                    int j = i;
                    ShowFixedValue(texts[j], info, (skillid - 1) + j);
                }
            }
            else
            {
                // In the | form, the part before | is both the label and the key GetSkillValue
                // switches on. Two parts give plain values; three parts append the third part to
                // each value, for example "label|x|s" adds "s". Any other part count leaves the
                // level columns blank.
                string[] stringSplit = str.Split('|');
                texts[0].text = stringSplit[0];
                if (stringSplit.Length == 2)
                {
                    for (int i = 1; i < texts.Length; i++)
                    {
                        int j = i;
                        // Column j reads row skillid + j - 1, so columns 1, 2, 3 show levels 1, 2,
                        // 3 of the same variant.
                        texts[j].text = GetSkillValue(skillid + j - 1, j, texts[0].text);
                    }
                }
                else if (stringSplit.Length == 3)
                {
                    for (int i = 1; i < texts.Length; i++)
                    {
                        int j = i;
                        texts[j].text = GetSkillValue(skillid + j - 1, j, texts[0].text) + stringSplit[2];
                    }
                }
            }
        }
    }

    /// <summary>
    /// 展示所有消耗信息
    /// </summary>
    /// <param name="texts"></param>
    /// <param name="numType"></param>
    /// <param name="skillId"></param>
    /// <param name="current"></param>
    /// <param name="level"></param>
    private void ShowAllHPMPCD(Text[] texts, int numType, int skillId, int current, int level)
    {
        // Uses the same level-1 stepping as ShowSkillIntrAllNum. numType 1 fills HPCost, 2 fills
        // MPCost and 3 fills CD, one column per level from row skillid + j - 1. The label in
        // texts[0] is written inside the loop, so it is set only when the array has at least one
        // value cell.
        int skillid = skillId;
        if (level != 1)
        {
            skillid = skillid - level + 1;
        }
        if (numType == 1)
        {
            for (int i = 1; i < texts.Length; i++)
            {
                int j = i;
                SlgSkillSheet slg = SlgSkillSheet.Get(skillid + j - 1);
                texts[j].text = slg.HPCost.ToString();
                texts[0].text = "消耗生命";
            }
        }
        else if (numType == 2)
        {
            for (int i = 1; i < texts.Length; i++)
            {
                int j = i;
                SlgSkillSheet slg = SlgSkillSheet.Get(skillid + j - 1);
                texts[j].text = slg.MPCost.ToString();
                texts[0].text = "消耗魔力";
            }
        }
        else if (numType == 3)
        {
            for (int i = 1; i < texts.Length; i++)
            {
                int j = i;
                SlgSkillSheet slg = SlgSkillSheet.Get(skillid + j - 1);
                texts[j].text = slg.CD.ToString();
                texts[0].text = "冷却时间";
            }
        }
    }

    /// <summary>
    /// 消耗值显示
    /// </summary>
    /// <param name="texts"></param>
    /// <param name="numType"></param>
    /// <param name="skillId"></param>
    private void ShowHPMPCD(Text texts, int numType, int skillId)
    {
        int skillid = skillId;
        SlgSkillSheet a = SlgSkillSheet.Get(skillid);
        int num = 0;
        if (numType == 1)
        {
            num = a.HPCost;
        }
        else if (numType == 2)
        {
            num = a.MPCost;
        }
        else if (numType == 3)
        {
            num = a.CD;
        }
        texts.text = num.ToString();
    }

    /// <summary>
    /// 展示固定数值
    /// </summary>
    /// <param name="texts"></param>
    /// <param name="infoNum"></param>
    /// <param name="skillId"></param>
    private void ShowFixedValue(Text texts, int infoNum, int skillId)
    {
        // Picks Info1 to Info8 of the row by infoNum and shows the part after the first &. That
        // text must contain an &, or index 1 throws IndexOutOfRangeException. An infoNum outside 1
        // to 8 leaves the text unchanged.
        SlgSkillSheet a = SlgSkillSheet.Get(skillId);
        if (infoNum == 1)
        {
            string str = a.Info1;
            texts.text = str.Split('&')[1];
        }
        else if (infoNum == 2)
        {
            string str = a.Info2;
            texts.text = str.Split('&')[1];
        }
        else if (infoNum == 3)
        {
            string str = a.Info3;
            texts.text = str.Split('&')[1];
        }
        else if (infoNum == 4)
        {
            string str = a.Info4;
            texts.text = str.Split('&')[1];
        }
        else if (infoNum == 5)
        {
            string str = a.Info5;
            texts.text = str.Split('&')[1];
        }
        else if (infoNum == 6)
        {
            string str = a.Info6;
            texts.text = str.Split('&')[1];
        }
        else if (infoNum == 7)
        {
            string str = a.Info7;
            texts.text = str.Split('&')[1];
        }
        else if (infoNum == 8)
        {
            string str = a.Info8;
            texts.text = str.Split('&')[1];
        }
    }

    /// <summary>
    /// 获取技能描述
    /// </summary>
    /// <param name="intr"></param>
    /// <param name="skillId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    private string GetSkillIntr(string intr, int skillId, int level)
    {
        if (intr.Contains("&"))
        {
            string[] strSplit = intr.Split('&');
            return strSplit[0] + " :" + strSplit[1];
        }
        else
        {
            string[] stringSplit = intr.Split('|');
            if (stringSplit.Length == 2)
            {
                string width = GetSkillValue(skillId, level, stringSplit[0]);
                if (stringSplit[1].Contains("#"))
                {
                    float rings = float.Parse(width);
                    width = rings.ToString();
                }
                return stringSplit[0] + " :" + width;
            }
            else if (stringSplit.Length == 3)
            {
                string width = GetSkillValue(skillId, level, stringSplit[0]);
                width = width + stringSplit[2];
                return stringSplit[0] + " :" + width;
            }
            else
                return string.Empty;
        }
    }

    /// <summary>
    /// 获取技能数值
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="level"></param>
    /// <param name="valueName"></param>
    /// <returns></returns>
    private string GetSkillValue(int skillId, int level, string valueName)
    {
        // The row comes from skillId alone. The label selects one sheet field. Array fields become
        // "a" for one element or "a*b" otherwise, for example [3,2] gives "3*2". One label divides
        // HitStiff by 1000 (500 gives "0.5") while another prints it raw. An unmatched label
        // returns an empty string, which leaves that cell blank.
        int skillLevel = skillId;
        SlgSkillSheet skill = SlgSkillSheet.Get(skillLevel);
        switch (valueName)
        {
            case "技能距离":
                // An array with more than two elements still shows only its first two values.
                if (skill.Range.Length == 1)
                {
                    return skill.Range[0].ToString();
                }
                else
                {
                    return skill.Range[0].ToString() + "*" + skill.Range[1].ToString();
                }
            case "作用范围":
                if (skill.From.Length == 1)
                {
                    return skill.From[0].ToString();
                }
                else
                {
                    return skill.From[0].ToString() + "*" + skill.From[1].ToString();
                }
            case "冰墙长度":
                if (skill.From.Length == 1)
                {
                    return skill.From[0].ToString();
                }
                else
                {
                    return skill.From[0].ToString() + "*" + skill.From[1].ToString();
                }
            case "打击硬直":
                float fStiff = skill.HitStiff / 1000f;
                return fStiff.ToString();
            case "物理攻击":
                return skill.PAtk.ToString();
            case "打击位移":
                return skill.HitMove.ToString();
            case "魔法攻击":
                return skill.MAtk.ToString();
            case "抛掷位移":
                return skill.HitMove.ToString();
            case "攻击次数":
                return skill.CoTimes.ToString();
            case "魔力燃烧":
                return skill.RecMP.ToString();
            case "冰冻时间":
                return skill.HitStiff.ToString();
            case "治疗生命":
                return skill.RecHP.ToString();
            case "补充魔力":
                return skill.RecMP.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// 展示与隐藏技能数值
    /// </summary>
    private void ShowSValue()
    {
        // Flips the all-levels table and the level header together. Show hides both, so they start
        // in step and this single button keeps them that way.
        allTextValue.gameObject.SetActive(!allTextValue.gameObject.activeSelf);
        skillvalueLv.gameObject.SetActive(!skillvalueLv.gameObject.activeSelf);
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.PlayButtonAudio, "button",1f));
    }

    /// <summary>
    /// 清除所有数值文字
    /// </summary>
    private void ClearAllValue()
    {
        // Blanks every collected detail text, including the per-level tables, before a new skill
        // is drawn.
        for (int i = 0; i < allValueText.Length; i++)
        {
            int j = i;
            allValueText[j].text = string.Empty;
        }
    }

    /// <summary>
    /// 判断文字是否需要打开
    /// </summary>
    private void JudgeValueIsOn()
    {
        // Shows each single-level and all-levels text that has content and hides the empty ones.
        // Rows left blank by ClearAllValue or by a "0" info entry do not appear.
        for (int i = 0; i < lvOneTexts.Length; i++)
        {
            int j = i;
            if (lvOneTexts[j].text != string.Empty)
            {
                lvOneTexts[j].gameObject.SetActive(true);
            }
            else
            {
                lvOneTexts[j].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < lvAllTexts.Length; i++)
        {
            int j = i;
            if (lvAllTexts[j].text != string.Empty)
            {
                lvAllTexts[j].gameObject.SetActive(true);
            }
            else
            {
                lvAllTexts[j].gameObject.SetActive(false);
            }
        }
    }

    #endregion 技能详情展示内容

    #endregion 展示方法

    #endregion 其他方法

    private void OnDestroy()
    {
        // Unregisters only when OnAwake has set msgIds, then asks Unity to unload assets that are
        // no longer referenced.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            Resources.UnloadUnusedAssets();
        }
    }
}
