/*
 * Drives the battle HUD's four skill buttons for the current battle role. OnAwake looks up each
 * slot's button, icon, cooldown text, masks, level pips, level-up arrow and gem images, binds the
 * buttons through InitSkill, and then registers for the message ids that ProcessEvent handles. A
 * slot whose skill has Range[0] of 0 is cast by press and release: the press picks the range on
 * the role's own tile and the release sends 12017. Any other skill enters SkillRange targeting on
 * click. Learned, level and gem state come from PlayerManager.Instance, and cast checks read
 * BattleManager.Instance.roleBase, so both must be ready before OnAwake runs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using DG.Tweening;
using System;
using System.Collections.Generic;
using protobuf;
using DG.Tweening.Plugins.Options;

public class RoleSkillView : UIBase
{
    /// <summary>
    /// Selection frame that SetChioseKuangPos moves over the chosen button; it is hidden at awake
    /// and again by message 2021.
    /// </summary>
    private Transform skillChoose;
    private Button skill1;
    private Image icon1;
    private Text cd1;
    /// <summary>
    /// Shown with the cooldown number while the slot's skill is unusable and on cooldown.
    /// </summary>
    private Image mask1;
    /// <summary>
    /// Shown instead of the mask while the slot's skill is unusable but not on cooldown.
    /// </summary>
    private Image mask_lan1;
    /// <summary>
    /// Level pips, read as a block of five by ShowLevel.
    /// </summary>
    private Image[] level1;
    /// <summary>
    /// Level-up arrow; its parent is moved and squashed once the slot's icon is opaque.
    /// </summary>
    private Image levelup1;
    /// <summary>
    /// Gem images; InitIntensify shows at most one of them, picked by the skill's nowqh.
    /// </summary>
    private Image[] qh1;
    private Button skill2;
    private Image icon2;
    private Text cd2;
    private Image mask2;
    private Image mask_lan2;
    private Image[] level2;
    private Image levelup2;
    private Image[] qh2;
    private Button skill3;
    private Image icon3;
    private Text cd3;
    private Image mask3;
    private Image mask_lan3;
    private Image[] level3;
    private Image levelup3;
    private Image[] qh3;
    private Button skill4;
    private Text cd4;
    private Image icon4;
    private Image mask4;
    private Image mask_lan4;
    private Image[] level4;
    private Image levelup4;
    private Image[] qh4;

    /// <summary>
    /// Not assigned or read anywhere in this class.
    /// </summary>
    private Transform skillIcon;
   
    /// <summary>
    /// Used by PlaySkillAnimation as the target scale, not as a time. At 1.2 the button grows to
    /// 120% and then returns to 100%.
    /// </summary>
    public float playTime = 1.20f;
    /// <summary>
    /// Duration of each half of the pulse, so with 0.1 a full grow-and-shrink takes 0.2 seconds.
    /// </summary>
    public float deplay = 0.1f;

    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            // Registered but ignored.
            case 2278:
                break;
            //隐藏选中技能框
            case 2021:
                skillChoose.gameObject.SetActive(false);
                break;
            case 2022:
                MsgBaseObject m = (MsgBaseObject)msg;
                // data is the slot index from 0 to 3, and chiosePos stores it 1-based. Any other
                // value leaves the frame at Vector3.zero and chiosePos unchanged, yet targeting
                // still opens for skillId.
                int v = (int)m.data;
                int skillId = (int)m.data1;

                Vector3 chioseKuangPos = Vector3.zero;
                if (v == 0)
                {
                    chioseKuangPos = skill1.transform.position;
                    BattleManager.Instance.roleBase.Skill.chiosePos = 1;
                }
                if (v == 1)
                {
                    chioseKuangPos = skill2.transform.position;
                    BattleManager.Instance.roleBase.Skill.chiosePos = 2;
                }
                if (v == 2)
                {
                    chioseKuangPos = skill3.transform.position;
                    BattleManager.Instance.roleBase.Skill.chiosePos = 3;
                }
                if (v == 3)
                {
                    chioseKuangPos = skill4.transform.position;
                    BattleManager.Instance.roleBase.Skill.chiosePos = 4;
                }
                SetChioseKuangPos(chioseKuangPos);
                // Opens range targeting for the skill id sent in data1, which need not match the
                // slot's bound skill.
                BattleManager.Instance.ProcessMenu(SlgBattleState.SkillRange, BattleManager.Instance.roleBase,skillId,true);
                break;
            //重置技能mask
            case 2025:
                SetSkillMask(BattleManager.Instance.roleBase.Skill.skillId, BattleManager.Instance.roleBase);
                break;
            //Z技能操作
            case 2032:
                // The count guard keeps skillId[0] in range when no skill is bound to the slot.
                if(BattleManager.Instance.roleBase.Skill.skillId.Count > 0)
                {
                    SlgSkillSheet slgSkill = SlgSkillSheet.Get(BattleManager.Instance.roleBase.Skill.skillId[0]);
                    if (slgSkill != null)
                    {
                        // Mirrors the split in SkillInvoke. A press-style skill gets down and up
                        // fired at once, so range choice opens and 12017 is sent for the role's
                        // current tile with no drag in between.
                        if (slgSkill.Range[0] == 0)
                        {
                            // These delegates are only set when SkillInvoke bound this slot as
                            // press-style, which is the case this branch tests.
                            UIBehaviour.Get(skill1.gameObject).onDown(skill1.gameObject);
                            UIBehaviour.Get(skill1.gameObject).onUp(skill1.gameObject);
                        }else
                        {
                            // Invoking onClick runs every listener on the button. That includes
                            // the learn listener from SkillLearnAddEvent, which was added first
                            // and therefore runs first.
                            skill1.onClick.Invoke();
                        }
                    }
                }
                break;
            //X技能操作
            case 2033:
                // Same flow as slot 1, guarded so that skillId[1] exists.
                if (BattleManager.Instance.roleBase.Skill.skillId.Count > 1)
                {
                    SlgSkillSheet slgSkill = SlgSkillSheet.Get(BattleManager.Instance.roleBase.Skill.skillId[1]);
                    if (slgSkill != null)
                    {
                        if (slgSkill.Range[0] == 0)
                        {
                            UIBehaviour.Get(skill2.gameObject).onDown(skill2.gameObject);
                            UIBehaviour.Get(skill2.gameObject).onUp(skill2.gameObject);
                            
                        }
                        else
                        {
                            skill2.onClick.Invoke();
                        }
                    }
                }
                break;
            //V技能操作
            case 2034:
                // Same flow as slot 1, guarded so that skillId[2] exists.
                if (BattleManager.Instance.roleBase.Skill.skillId.Count > 2)
                {
                    SlgSkillSheet slgSkill = SlgSkillSheet.Get(BattleManager.Instance.roleBase.Skill.skillId[2]);
                    if (slgSkill != null)
                    {
                        if (slgSkill.Range[0] == 0)
                        {
                            UIBehaviour.Get(skill3.gameObject).onDown(skill3.gameObject);
                            UIBehaviour.Get(skill3.gameObject).onUp(skill3.gameObject);
                        }
                        else
                        {
                            skill3.onClick.Invoke();
                        }
                    }
                }
                break;
            //B技能操作
            case 2035:
                // Same flow as slot 1, guarded so that skillId[3] exists.
                if (BattleManager.Instance.roleBase.Skill.skillId.Count > 3)
                {
                    SlgSkillSheet slgSkill = SlgSkillSheet.Get(BattleManager.Instance.roleBase.Skill.skillId[3]);
                    if (slgSkill != null)
                    {
                        if (slgSkill.Range[0] == 0)
                        {
                            UIBehaviour.Get(skill4.gameObject).onDown(skill4.gameObject);
                            UIBehaviour.Get(skill4.gameObject).onUp(skill4.gameObject);
                        }
                        else
                        {
                            skill4.onClick.Invoke();
                        }
                    }
                }
                break;
            //播放技能按钮动画
            case 2048:
                // Only skills that pass every cast check pulse, because ViewSkillAnimation tests
                // them silently.
                ViewSkillAnimation(BattleManager.Instance.roleBase.Skill.skillId, BattleManager.Instance.roleBase);
                break;
            //技能洗点镶嵌完成
            case 2049:
                MsgBaseObject hc = (MsgBaseObject)msg;
                int mountId = (int)hc.data1;
                // Looks the role up by the player's user id instead of using roleBase.
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(PlayerManager.Instance.user.id);
                List<int> list = PlayerManager.Instance.LearnSkill;
                // Only replaces the role's skill id list; the buttons stay bound to the old skills
                // until InitSkill runs, for example through message 2050.
                roleBase.Skill.ReplaceSkillId(list);
                break;
            case 2050:
                MsgBaseObject msgObj = (MsgBaseObject)msg;
                int index = (int)msgObj.data;
                // Applies index to the skill-point state before the rebuild, so the level-up
                // arrows read the updated skilldots.
                PlayerManager.Instance.IsSurplusDots(index);
                InitSkill(BattleManager.Instance.roleBase.Skill.skillId, BattleManager.Instance.roleBase);
                break;
        }
    }

    public override void OnAwake()
    {
        // Every Find below assumes the prefab layout; a missing child throws here and leaves the
        // view unregistered.
        skillChoose = transform.Find("Choose");
        skillChoose.gameObject.SetActive(false);
       
        skill1 = transform.Find("Skill1").GetComponent<Button>();
        icon1 = transform.Find("Skill1/skillIcon").GetComponent<Image>();
        cd1 = transform.Find("Skill1/CD").GetComponent<Text>();
        mask1 = transform.Find("Skill1/mask").GetComponent<Image>();
        mask_lan1 = transform.Find("Skill1/mask_lan").GetComponent<Image>();
        level1 = transform.Find("Skill1/Level").GetComponentsInChildren<Image>();
        levelup1 = transform.Find("Skill1/LevelUpParent/LevelUp").GetComponent<Image>();
        qh1 = skill1.transform.Find("baoshi").GetComponentsInChildren<Image>();
        // Each level-up arrow gets its own Animator running the "SkillJT" controller.
        var animtor = levelup1.gameObject.AddComponent<Animator>();
        animtor.runtimeAnimatorController = AnimationManager.Instance.GetController("SkillJT");

        skill2 = transform.Find("Skill2").GetComponent<Button>();
        icon2 = transform.Find("Skill2/skillIcon").GetComponent<Image>();
        cd2 = transform.Find("Skill2/CD").GetComponent<Text>();
        mask2 = transform.Find("Skill2/mask").GetComponent<Image>();
        mask_lan2 = transform.Find("Skill2/mask_lan").GetComponent<Image>();
        level2 = transform.Find("Skill2/Level").GetComponentsInChildren<Image>();
        levelup2 = transform.Find("Skill2/LevelUpParent/LevelUp").GetComponent<Image>();
        qh2 = skill2.transform.Find("baoshi").GetComponentsInChildren<Image>();
        var animtor2 = levelup2.gameObject.AddComponent<Animator>();
        animtor2.runtimeAnimatorController = AnimationManager.Instance.GetController("SkillJT");

        skill3 = transform.Find("Skill3").GetComponent<Button>();
        icon3 = transform.Find("Skill3/skillIcon").GetComponent<Image>();
        cd3 = transform.Find("Skill3/CD").GetComponent<Text>();
        mask3 = transform.Find("Skill3/mask").GetComponent<Image>();
        mask_lan3 = transform.Find("Skill3/mask_lan").GetComponent<Image>();
        level3 = transform.Find("Skill3/Level").GetComponentsInChildren<Image>();
        levelup3 = transform.Find("Skill3/LevelUpParent/LevelUp").GetComponent<Image>();
        qh3 = skill3.transform.Find("baoshi").GetComponentsInChildren<Image>();
        var animtor3 = levelup3.gameObject.AddComponent<Animator>();
        animtor3.runtimeAnimatorController = AnimationManager.Instance.GetController("SkillJT");

        skill4 = transform.Find("Skill4").GetComponent<Button>();
        icon4 = transform.Find("Skill4/skillIcon").GetComponent<Image>();
        cd4 = transform.Find("Skill4/CD").GetComponent<Text>();
        mask4 = transform.Find("Skill4/mask").GetComponent<Image>();
        mask_lan4 = transform.Find("Skill4/mask_lan").GetComponent<Image>();
        level4 = transform.Find("Skill4/Level").GetComponentsInChildren<Image>();
        levelup4 = transform.Find("Skill4/LevelUpParent/LevelUp").GetComponent<Image>();
        qh4 = skill4.transform.Find("baoshi").GetComponentsInChildren<Image>();
        var animtor4 = levelup4.gameObject.AddComponent<Animator>();
        animtor4.runtimeAnimatorController = AnimationManager.Instance.GetController("SkillJT");

        // Masks lie over the buttons; turning off raycasts lets presses pass through to the button
        // underneath.
        mask1.raycastTarget = false;
        mask2.raycastTarget = false;
        mask3.raycastTarget = false;
        mask4.raycastTarget = false;


        // InitSkill binds the buttons and icons, InitLevelAndIntensify then clears pips and gems
        // for unlearned slots, and the level-up arrows are wired once here.
        InitSkill(BattleManager.Instance.roleBase.Skill.skillId, BattleManager.Instance.roleBase);
        InitLevelAndIntensify();
        SkillLevelUpAddEvent();
        SetAndirodSkillBtn();


        msgIds = new ushort[]
        {
            2278,
            2021,
            2022,
            2025,
            2032,
            2033,
            2034,
            2035,
            2048,
            2049,
            2050
        };
        // Registration comes last, after every field a handler touches has been assigned.
        RegistSelf(this, msgIds);
    }

    private void SetAndirodSkillBtn()
    {
    }

    /// <summary>
    /// Requires at least four learned skills. skillLevelUpPos records slot 4 for later use, and
    /// 12041 carries LearnSkillPos[4], since LearnSkillPos is read 1-based by slot.
    /// </summary>
    private void LevelUp4()
    {
        if (BattleManager.Instance.roleBase.Skill.skillId.Count >= 4)
        {
            BattleManager.Instance.roleBase.Skill.skillLevelUpPos = 4;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(12041, PlayerManager.Instance.LearnSkillPos[4]));
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "button", 1.0f));
        }
    }

    /// <summary>
    /// Slot 3 version of LevelUp4; it needs at least three learned skills and sends
    /// LearnSkillPos[3].
    /// </summary>
    private void LevelUp3()
    {
        if (BattleManager.Instance.roleBase.Skill.skillId.Count >= 3)
        {
            BattleManager.Instance.roleBase.Skill.skillLevelUpPos = 3;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(12041, PlayerManager.Instance.LearnSkillPos[3]));
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "button", 1.0f));
        }
    }

    /// <summary>
    /// Slot 2 version of LevelUp4; it needs at least two learned skills and sends LearnSkillPos[2].
    /// </summary>
    private void LevelUp2()
    {
        if (BattleManager.Instance.roleBase.Skill.skillId.Count >= 2)
        {
            BattleManager.Instance.roleBase.Skill.skillLevelUpPos = 2;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(12041, PlayerManager.Instance.LearnSkillPos[2]));
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "button", 1.0f));
        }
    }

    /// <summary>
    /// Slot 1 version of LevelUp4; it needs one learned skill and sends LearnSkillPos[1].
    /// </summary>
    private void LevelUp1()
    {
        if (BattleManager.Instance.roleBase.Skill.skillId.Count >= 1)
        {
            BattleManager.Instance.roleBase.Skill.skillLevelUpPos = 1;
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(12041, PlayerManager.Instance.LearnSkillPos[1]));
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "button", 1.0f));
        }
    }

    private void OnDestroy()
    {
        // msgIds is null when OnAwake never reached registration, and then there is nothing to
        // remove.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }

    /// <summary>
    /// Rebuilds the whole bar. CloseSkill must run before SkillLearnAddEvent, otherwise each
    /// rebuild would stack another onClick listener. CloseSkill also clears onDown and onUp, so a
    /// slot whose skill now casts on click keeps no press handler. The loop runs over LearnSkill's
    /// count but reads skillList, so the two lists are expected to stay in step.
    /// </summary>
    public void InitSkill(List<int> skillList, RoleInfo info)
    {
        CloseSkill();
        SkillLearnAddEvent();
        SetSkillMask(skillList, info);
        List<int> learnSkillList = PlayerManager.Instance.LearnSkill;
        // Runs before the loop using the icons' current alpha; learned slots are refreshed again
        // inside the loop once their icons are opaque.
        SetLevelUpPos(0);
        SetLevelUpPos(1);
        SetLevelUpPos(2);
        SetLevelUpPos(3);
        // Slots past the fourth are ignored. A slot with no learned skill keeps whatever icon
        // state it already had, because this method only ever makes icons opaque.
        for (int i = 0; i < learnSkillList.Count; i++)
        {
            SlgSkillSheet slgSkill = SlgSkillSheet.Get(skillList[i]);
            if (i == 0)
            {
                int index = i;
                // The handlers capture info and slgSkill at bind time, so a later change to the
                // role's skills needs another InitSkill call.
                SkillInvoke(slgSkill, skill1, 1, info);
                //初始化时根据角色是否解锁显示技能icon
                icon1.enabled = true;
                icon1.sprite = UIManager.Instance.ShowSprite("SkillIcon", "sk" + slgSkill.Type.ToString(), "Panel_UINewBattleField", null);
                // Alpha 1 marks the slot as learned, which SetLevelUpPos, CanelLevelUpSkill and
                // the learn listener all test.
                icon1.color = new Color(1, 1, 1, 1);
                //设置学习技能的技能花环，和等级
                ShowLevel(level1, IdGetLevel(PlayerManager.Instance.LearnSkillPos[index + 1]));
                // Called again now that the icon is opaque, so the arrow is repositioned and
                // becomes clickable.
                SetLevelUpPos(index);
                // Applied after SetLevelUpPos so that the level cap can hide an arrow that
                // SetLevelUpPos just showed.
                CanelLevelUpSkill(1, IdGetLevel(PlayerManager.Instance.LearnSkillPos[index + 1]));
            }
            if (i == 1)
            {
                int index = i;
                SkillInvoke(slgSkill, skill2, 2, info);
                icon2.enabled = true;                //初始化时根据角色是否解锁显示技能icon
                icon2.sprite = UIManager.Instance.ShowSprite("SkillIcon", "sk" + slgSkill.Type.ToString(), "Panel_UINewBattleField", null);
                icon2.color = new Color(1, 1, 1, 1);

                ShowLevel(level2, IdGetLevel(PlayerManager.Instance.LearnSkillPos[index + 1]));
                SetLevelUpPos(index);
                CanelLevelUpSkill(2, IdGetLevel(PlayerManager.Instance.LearnSkillPos[index + 1]));
            }
            if (i == 2)
            {
                int index = i;
                SkillInvoke(slgSkill, skill3, 3, info);
                icon3.enabled = true;                //初始化时根据角色是否解锁显示技能icon
                icon3.sprite = UIManager.Instance.ShowSprite("SkillIcon", "sk" + slgSkill.Type.ToString(), "Panel_UINewBattleField", null);
                icon3.color = new Color(1, 1, 1, 1);

                ShowLevel(level3, IdGetLevel(PlayerManager.Instance.LearnSkillPos[index + 1]));
                SetLevelUpPos(index);
                CanelLevelUpSkill(3, IdGetLevel(PlayerManager.Instance.LearnSkillPos[index + 1]));
            }
            if (i == 3)
            {
                int index = i;
                SkillInvoke(slgSkill, skill4, 4, info);
                icon4.enabled = true;
                //初始化时根据角色是否解锁显示技能icon
                icon4.sprite = UIManager.Instance.ShowSprite("SkillIcon", "sk" + slgSkill.Type.ToString(), "Panel_UINewBattleField", null);
                icon4.color = new Color(1, 1, 1, 1);

                ShowLevel(level4, IdGetLevel(PlayerManager.Instance.LearnSkillPos[index + 1]));
                SetLevelUpPos(index);
                CanelLevelUpSkill(4, IdGetLevel(PlayerManager.Instance.LearnSkillPos[index + 1]));
            }
        }
    }

    /// <summary>
    /// Index is 0-based. An opaque icon moves the arrow parent to x 105 with a 0.75 x-scale and
    /// lets it take clicks; a transparent icon keeps it unclickable. Visibility depends only on
    /// skilldots, so with zero dots every arrow is hidden.
    /// </summary>
    private void SetLevelUpPos(int index)
    {
        switch (index)
        {
            case 0:
                Color c0 = icon1.color;
                if (c0.a != 0)
                {
                    levelup1.transform.parent.localPosition = new Vector3(105, levelup1.transform.parent.localPosition.y, levelup1.transform.parent.localPosition.z);
                    levelup1.transform.parent.localScale = new Vector3(0.75f, 1f, 1f);
                    levelup1.raycastTarget = true;
                }else
                levelup1.raycastTarget = false;

                if (PlayerManager.Instance.skilldots == 0)
                {
                    levelup1.gameObject.SetActive(false);
                }else
                    levelup1.gameObject.SetActive(true);
                break;
            // Same as case 0 for slot 2.
            case 1:
                Color c1 = icon2.color;
                if (c1.a != 0)
                {
                    levelup2.transform.parent.localPosition = new Vector3(105, levelup2.transform.parent.localPosition.y, levelup2.transform.parent.localPosition.z);
                    levelup2.transform.parent.localScale = new Vector3(0.75f, 1f, 1f);
                    levelup2.raycastTarget = true;
                }else
                    levelup2.raycastTarget = false;
                if (PlayerManager.Instance.skilldots == 0)
                {
                    levelup2.gameObject.SetActive(false);
                }else
                    levelup2.gameObject.SetActive(true);
                break;
            // Same as case 0 for slot 3.
            case 2:
                Color c2 = icon3.color;
                if (c2.a != 0)
                {
                    levelup3.transform.parent.localPosition = new Vector3(105, levelup3.transform.parent.localPosition.y, levelup3.transform.parent.localPosition.z);
                    levelup3.transform.parent.localScale = new Vector3(0.75f, 1f, 1f);
                    levelup3.raycastTarget = true;
                }else
                    levelup3.raycastTarget = false;
                if (PlayerManager.Instance.skilldots == 0)
                {

                    levelup3.gameObject.SetActive(false);
                }else
                    levelup3.gameObject.SetActive(true);
                break;
            // Same as case 0 for slot 4.
            case 3:
                Color c3 = icon4.color;
                if (c3.a != 0)
                {
                    levelup4.transform.parent.localPosition = new Vector3(105, levelup4.transform.parent.localPosition.y, levelup4.transform.parent.localPosition.z);
                    levelup4.transform.parent.localScale = new Vector3(0.75f, 1f, 1f);
                    levelup4.raycastTarget = true;
                }else
                    levelup4.raycastTarget = false;
                if (PlayerManager.Instance.skilldots == 0)
                {
                    levelup4.gameObject.SetActive(false);
                }else
                    levelup4.gameObject.SetActive(true);
                break;
        }
    }

    private void SkillInvoke(SlgSkillSheet slgSkill, Button btn, int pos, RoleInfo info)
    {
        // Range[0] of 0 selects the press-and-release flow; any other value selects click
        // targeting.
        if (slgSkill.Range[0] == 0)
        {
            UIBehaviour.Get(btn.gameObject).onDown = (go) =>
            {
                // The press checks silently and the release checks again and shows the reason, so
                // a blocked cast gives only one message.
                if (ShowTextAddEvent(info, slgSkill.ID, btn.transform, false))
                    return;
                SkillRangeValue range = new SkillRangeValue();
                range.skillId = slgSkill.ID;
                // The range is centred on the role's current terrain key.
                range.chioseKey = info.terrainKey;
                BattleManager.Instance.ProcessMenu(SlgBattleState.SkillChioseRange, BattleManager.Instance.roleBase, range, false);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(2009, BattleManager.Instance.roleBase.roleName));
                SetChioseKuangPos(btn.transform.position);
            };
            UIBehaviour.Get(btn.gameObject).onUp = (go) =>
            {
                if (ShowTextAddEvent(info, slgSkill.ID, btn.transform))
                    return;
                // Sends the skill id with the same terrainKey that the press used, which makes
                // this a cast on the role's own tile.
                SendMsg(new MsgBaseObject(12017,slgSkill.ID,info.terrainKey));
                Debuger.Log("选中的位置：" + info.terrainKey);
            };
        }
        else
        {
            // Added after the learn listener from SkillLearnAddEvent, so a click runs both.
            btn.onClick.AddListener(() => 
            {
                if (ShowTextAddEvent(info, slgSkill.ID, btn.transform))
                    return;
                BattleManager.Instance.ProcessMenu(SlgBattleState.SkillRange, BattleManager.Instance.roleBase, slgSkill.ID,true);
                SetChioseKuangPos(btn.transform.position);
                // Keeps the 1-based slot so later code can tell which button started the
                // targeting.
                BattleManager.Instance.roleBase.Skill.chiosePos = pos;
                if (BattleManager.mapType == MapType.MapNewPlayer)
                {
                    SendMsg(new MsgBase(2292));//完成技能释放后发送消息
                }
            });
        }
    }

    /// <summary>
    /// 回调检查是否满足技能释放的条件
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private bool ShowTextAddEvent(RoleInfo info,int id, Transform ts,bool isShow = true)
    {
        // Returns true when casting is blocked, and only the first failing check is reported. The
        // first three checks read roleBase, while cooldown, HP, MP and the Noatk buff are read
        // from info.
        if (BattleManager.Instance.roleBase.IsPlaySkillAnimator())
        {
            // This message also appends info.currentBattleState.
            if(isShow)UIManager.Instance.ShowText(UIWidth.ShowText,null, "正在播放技能中不可操作" + info.currentBattleState, ts);
            return true;
        }
        if (BattleManager.Instance.roleBase.IsMoveing())
        {
            if (isShow) UIManager.Instance.ShowText(UIWidth.ShowText, null, "正在移动中不可操作", ts);
            return true;
        }
        if (BattleManager.Instance.roleBase.IsTheArtlice())
        {
            if (isShow) UIManager.Instance.ShowText(UIWidth.ShowText, null, "正在读条中不可操作", ts);
            return true;
        }
        if (info.Skill.IsCD(id))
        {
            if (isShow) UIManager.Instance.ShowText(UIWidth.ShowText, null, "技能正在CD中", ts);
            return true;
        }
        if (!info.Skill.IsHP(id))
        {
            if (isShow) UIManager.Instance.ShowText(UIWidth.ShowText, null, "Hp不够不能释放技能", ts);
            return true;
        }
        if (!info.Skill.IsMP(id))
        {
            if (isShow) UIManager.Instance.ShowText(UIWidth.ShowText, null, "Mp不够不能释放技能", ts);
            return true;
        }
        if (info.Buff.IsBuff(RoleBuff.Noatk))
        {
            if (isShow) UIManager.Instance.ShowText(UIWidth.ShowText, null, "禁魔了不能施法", ts);
            return true;
        }
        return false;
    }




    /// <summary>
    /// 设置选中技能花环
    /// </summary>
    /// <param name="pos"></param>
    public void SetChioseKuangPos(Vector3 pos)
    {
        // The position is in world space because it is copied from a button's transform.position.
        skillChoose.gameObject.SetActive(true);
        skillChoose.transform.position = pos;
    }
    /// <summary>
    /// 设置技能使用的Mask图片CD状态
    /// </summary>
    /// <param name="skillList"></param>
    /// <param name="info"></param>
    private void SetSkillMask(List<int> skillList, RoleInfo info)
    {
        // Everything is hidden first so that slots beyond skillList.Count stay clear; their
        // cooldown text is not touched.
        mask1.gameObject.SetActive(false); mask2.gameObject.SetActive(false); mask3.gameObject.SetActive(false); mask4.gameObject.SetActive(false);
        mask_lan1.gameObject.SetActive(false); mask_lan2.gameObject.SetActive(false); mask_lan3.gameObject.SetActive(false); mask_lan4.gameObject.SetActive(false);
        for (int i = 0; i < skillList.Count; i++)
        {
            if (i == 0)
            {
                // For an unusable skill exactly one overlay remains. With skill 0 on a 3-turn
                // cooldown, mask1 shows "3" and mask_lan1 is hidden; if it is unusable but off
                // cooldown, only mask_lan1 shows.
                mask1.gameObject.SetActive(!info.Skill.IsSkillUse(skillList[0]));
                mask_lan1.gameObject.SetActive(mask1.gameObject.activeSelf);
                if (mask1.gameObject.activeSelf)
                {
                    if (info.Skill.IsCD(skillList[0]))
                    {
                        cd1.enabled = true;
                        cd1.text = info.Skill.GetSkillCD(skillList[0]).ToString();
                        mask_lan1.gameObject.SetActive(false);
                    }
                    else
                    {
                        mask1.gameObject.SetActive(false);
                        cd1.enabled = false;
                    }
                       
                }else
                      cd1.enabled = false;

            }
            if (i == 1)
            {
                // Same rules as slot 1.
                mask2.gameObject.SetActive(!info.Skill.IsSkillUse(skillList[1]));
                mask_lan2.gameObject.SetActive(mask2.gameObject.activeSelf);
                if (mask2.gameObject.activeSelf)
                {
                    if (info.Skill.IsCD(skillList[1]))
                    {
                        cd2.enabled = true;
                        cd2.text = info.Skill.GetSkillCD(skillList[1]).ToString();
                        mask_lan2.gameObject.SetActive(false);
                    }
                    else
                    {
                        mask2.gameObject.SetActive(false);
                        cd2.enabled = false;
                    }
                       
                }else
                       cd2.enabled = false;
            }
            if (i == 2)
            {
                // Same rules as slot 1.
                mask3.gameObject.SetActive(!info.Skill.IsSkillUse(skillList[2]));
                mask_lan3.gameObject.SetActive(mask3.gameObject.activeSelf);
                if (mask3.gameObject.activeSelf)
                {
                    if (info.Skill.IsCD(skillList[2]))
                    {
                        cd3.enabled = true;
                        cd3.text = info.Skill.GetSkillCD(skillList[2]).ToString();
                        mask_lan3.gameObject.SetActive(false);
                    }
                    else
                    {
                        mask3.gameObject.SetActive(false);
                        cd3.enabled = false;
                    }
                        
                }else
                       cd3.enabled = false;
            }
            if (i == 3)
            {
                // Same rules as slot 1.
                mask4.gameObject.SetActive(!info.Skill.IsSkillUse(skillList[3]));
                mask_lan4.gameObject.SetActive(mask4.gameObject.activeSelf);
                if (mask4.gameObject.activeSelf)
                {
                    if (info.Skill.IsCD(skillList[3]))
                    {
                        cd4.enabled = true;
                        cd4.text = info.Skill.GetSkillCD(skillList[3]).ToString();
                        mask_lan4.gameObject.SetActive(false);
                    }
                    else
                    {
                        mask4.gameObject.SetActive(false);
                        cd4.enabled = false;
                    }
                        
                }else
                        cd4.enabled = false;
            }

        }
    }
    /// <summary>
    /// 显示CD数值状态
    /// </summary>
    /// <param name="img"></param>
    /// <param name="num"></param>
    private void ShowCDNum(Image img,int num)
    {
    }

    private void ViewSkillAnimation(List<int> skillList, RoleInfo info)
    {
        for (int i = 0; i < skillList.Count; i++)
        {
            if (i == 0)
            {
                // With isShow set to false the transform argument is never used, and a blocked
                // skill does not pulse.
                if (!ShowTextAddEvent(info, skillList[0], mask1.transform, false))
                {
                    PlaySkillAnimation(skill1);
                }
            }
            if (i == 1)
            {
                if (!ShowTextAddEvent(info, skillList[1], mask2.transform, false))
                {
                    PlaySkillAnimation(skill2);
                }
            }
            if (i == 2)
            {
                if (!ShowTextAddEvent(info, skillList[2], mask3.transform, false))
                {
                    PlaySkillAnimation(skill3);
                }
            }
            if(i == 3)
            {
                if (!ShowTextAddEvent(info, skillList[3], mask4.transform, false))
                {
                    PlaySkillAnimation(skill4);
                }
            }
        }
    }

    /// <summary>
    /// Runs on every click of the button, learned or not. A transparent icon, meaning an unlearned
    /// slot, together with spare skill points sends 2069, and 24011 is always sent.
    /// </summary>
    private void SkillLearnAddEvent()
    {
        skill1.onClick.AddListener(() => 
        {
            if (icon1.color.a == 0 && PlayerManager.Instance.skilldots != 0) 
            {
                // Only slot 1 also sends 2292 on the new-player map.
                if (BattleManager.mapType == MapType.MapNewPlayer)
                {
                    SendMsg(new MsgBase(2292));//完成技能学习后发送消息
                }
                SendMsg(new MsgBase(2069));
            }
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "button", 1.0f));
        });
        skill2.onClick.AddListener(() =>
        {
            if (icon2.color.a == 0 && PlayerManager.Instance.skilldots != 0)
            {
                SendMsg(new MsgBase(2069));
            }
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "button", 1.0f));
        });
        skill3.onClick.AddListener(() =>
        {
            if (icon3.color.a == 0 && PlayerManager.Instance.skilldots != 0)
            {
                SendMsg(new MsgBase(2069));
            }
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "button", 1.0f));
        });
        skill4.onClick.AddListener(() =>
        {
            if (icon4.color.a == 0 && PlayerManager.Instance.skilldots != 0)
            {
                SendMsg(new MsgBase(2069));
            }
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011, "button", 1.0f));
        });
    }

    /// <summary>
    /// Uses assignment rather than +=, so calling this again replaces the handlers instead of
    /// stacking them.
    /// </summary>
    private void SkillLevelUpAddEvent()
    {
        UIBehaviour.Get(levelup1.gameObject).onClick = (go) =>
        {
            LevelUp1();
        };
        UIBehaviour.Get(levelup2.gameObject).onClick = (go) =>
        {
            LevelUp2();
        };
        UIBehaviour.Get(levelup3.gameObject).onClick = (go) =>
        {
            LevelUp3();
        };
        UIBehaviour.Get(levelup4.gameObject).onClick = (go) =>
        {
            LevelUp4();
        };
    }

    /// <summary>
    /// 学习，镶嵌技能后更新现有的技能数据
    /// </summary>
    /// <param name="skillList"></param>
    /// <param name="info"></param>
    public void UpdateSkillInfo(List<int> skillList, RoleInfo info)
    {
        // InitSkill alone does not refresh gems or clear unlearned slots; InitLevelAndIntensify
        // does that.
        InitSkill(skillList, info);
        InitLevelAndIntensify();
    }

    /// <summary>
    /// 移除技能按钮的点击事件
    /// </summary>
    public void CloseSkill()
    {
        // This also removes the learn listeners, which InitSkill adds back straight after.
        skill1.onClick.RemoveAllListeners();
        skill2.onClick.RemoveAllListeners();
        skill3.onClick.RemoveAllListeners();
        skill4.onClick.RemoveAllListeners();
        UIBehaviour.Get(skill1.gameObject).onDown = null;
        UIBehaviour.Get(skill1.gameObject).onUp = null;
        UIBehaviour.Get(skill2.gameObject).onDown = null;
        UIBehaviour.Get(skill2.gameObject).onUp = null;
        UIBehaviour.Get(skill3.gameObject).onDown = null;
        UIBehaviour.Get(skill3.gameObject).onUp = null;
        UIBehaviour.Get(skill4.gameObject).onDown = null;
        UIBehaviour.Get(skill4.gameObject).onUp = null;
    }

    private void PlaySkillAnimation(Button btn)
    {
        // The shrink back to scale 1 starts only when the grow tween completes.
        btn.transform.DOScale(playTime, deplay).OnComplete(() =>
        {
            btn.transform.DOScale(1, deplay);
        });
    }

    private void ShowLevel(Image[] imgs, int level)
    {
        // All pips are turned on first, then the first (5 - level) are hidden. Level 3 hides
        // indices 0 and 1; level 0 hides five, so the array needs at least five entries.
        for (int i = 0; i < imgs.Length; i++)
        {
            int index = i;
            imgs[index].gameObject.SetActive(true);
        }
        for (int i = 0; i < 5 - level; i++)
        {
            int index = i;
            imgs[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// All gems are hidden, then the one matching nowqh 1 to 4 is shown; other values show none.
    /// nowqh 3 shows only qh[2], and an id with no entry in usedSkills leaves all of them hidden.
    /// </summary>
    private void InitIntensify(Image[] qh, int id)
    {
        for (int i = 0; i < qh.Length; i++)
        {
            int index = i;
            qh[index].gameObject.SetActive(false);
        }
        List<Skill> usedSkillList = PlayerManager.Instance.usedSkills;
        for (int i = 0; i < usedSkillList.Count; i++)
        {
            int index = i;
            if (id == usedSkillList[index].id)
            {
                if (usedSkillList[index].nowqh == 1)
                {
                    qh[0].gameObject.SetActive(true);
                }
                else
                if (usedSkillList[index].nowqh == 2)
                {
                    qh[1].gameObject.SetActive(true);
                }
                else
                if (usedSkillList[index].nowqh == 3)
                {
                    qh[2].gameObject.SetActive(true);
                }
                else
                if (usedSkillList[index].nowqh == 4)
                {
                    qh[3].gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns the level of the first usedSkills entry with this id, or 0 when none matches, and
    /// ShowLevel treats 0 as no pips.
    /// </summary>
    private int IdGetLevel(int id)
    {
        for (int i = 0; i < PlayerManager.Instance.usedSkills.Count; i++)
        {
            int index = i;
            if (PlayerManager.Instance.usedSkills[index].id == id)
            {
                return PlayerManager.Instance.usedSkills[index].level;
            }
        }
        return 0;
    }

    /// <summary>
    /// pos is 1-based. Level 5 hides the arrow. Below 5 the arrow shows only when the icon is
    /// opaque, otherwise it keeps its current state. Zero skill points hide it in every case; for
    /// example, level 4 with 2 points and an opaque icon shows it.
    /// </summary>
    private void CanelLevelUpSkill(int pos,int level)
    {
        int dots = PlayerManager.Instance.skilldots;
        switch (pos)
        {
            case 1:
                if (level == 5)
                {
                    levelup1.gameObject.SetActive(false);
                }else
                {
                    Color c = icon1.color;
                    if (c.a !=0 && level < 5)
                    {
                        levelup1.gameObject.SetActive(true);
                    }
                }
                if(dots == 0)
                {
                    levelup1.gameObject.SetActive(false);
                }
                break;
            case 2:
                if (level == 5)
                {
                    levelup2.gameObject.SetActive(false);
                }else
                {
                    Color c2 = icon2.color;
                    if (c2.a != 0 && level < 5)
                    {
                        levelup2.gameObject.SetActive(true);
                    }
                }
                if (dots == 0)
                {
                    levelup2.gameObject.SetActive(false);
                }
                break;
            case 3:
                if (level == 5)
                {
                    levelup3.gameObject.SetActive(false);
                }else
                {
                    Color c3 = icon3.color;
                    if (c3.a != 0 && level < 5)
                    {
                        levelup3.gameObject.SetActive(true);
                    }
                }
                if (dots == 0)
                {
                    levelup3.gameObject.SetActive(false);
                }
                break;
            case 4:
                if (level == 5)
                {
                    levelup4.gameObject.SetActive(false);
                }else
                {
                    Color c4 = icon4.color;
                    if (c4.a != 0 && level < 5)
                    {
                        levelup4.gameObject.SetActive(true);
                    }
                }
                if (dots == 0)
                {
                    levelup4.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 初始化强化、等级显示
    /// </summary>
    private void InitLevelAndIntensify()
    {
        List<int> learnSkillList = PlayerManager.Instance.LearnSkill;
        // Gems are matched by LearnSkill ids, while the icons in InitSkill come from skillList.
        for (int i = 0; i < learnSkillList.Count; i++)
        {
            if (i == 0)
            {
                InitIntensify(qh1, learnSkillList[i]);
            }
            if (i == 1)
            {
                InitIntensify(qh2, learnSkillList[i]);
            }
            if (i == 2)
            {
                InitIntensify(qh3, learnSkillList[i]);
            }
            if (i == 3)
            {
                InitIntensify(qh4, learnSkillList[i]);
            }
        }
        //未学习的技能位置不显示等级和强化
        if (learnSkillList.Count == 1)
        {
            ShowLevel(level2, 0);
            ShowLevel(level3, 0);
            ShowLevel(level4, 0);
            InitIntensify(qh2, 0);
            InitIntensify(qh3, 0);
            InitIntensify(qh4, 0);
        }
        else if (learnSkillList.Count == 2)
        {
            ShowLevel(level3, 0);
            ShowLevel(level4, 0);
            InitIntensify(qh3, 0);
            InitIntensify(qh4, 0);
        }
        else if (learnSkillList.Count == 3)
        {
            ShowLevel(level4, 0);
            InitIntensify(qh4, 0);
        }
        else if (learnSkillList.Count == 0)
        {
            // With nothing learned, every slot's pips and gems are cleared; with four or more
            // learned skills, none are cleared here.
            ShowLevel(level1, 0);
            ShowLevel(level2, 0);
            ShowLevel(level3, 0);
            ShowLevel(level4, 0);
            InitIntensify(qh1, 0);
            InitIntensify(qh2, 0);
            InitIntensify(qh3, 0);
            InitIntensify(qh4, 0);
        }
    }
}
