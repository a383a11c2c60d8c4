/*
 * Shows a battle role's stat labels, HP and MP text and fill bars, level and name in a UIBase
 * panel, and keeps them current from broadcast messages. InitMy or InitOther must run first. Each
 * finds the panel's child transforms, calls InitRoleValuePos to cache the Text and Image widgets,
 * fills them through InitRoleValue, and registers for a set of message ids that OnDestroy later
 * unregisters. ProcessEvent unpacks each message and hands it to a matching Refresh method. For
 * most ids it does so only when the message's uid is the local player's id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using protobuf;

public class RoleInfoView : UIBase
{
    private Transform roleHead;//角色头像信息
    private Transform roleValue;//角色信息
    private Transform roleProperty;//角色属性信息
    /// <summary>
    /// 头像按钮
    /// </summary>
    private Button ShowCanel;
    /// <summary>
    /// Stat labels under roleValue, assigned in InitRoleValuePos. Each is overwritten by
    /// InitRoleValue, RefreshProperty, InitStartProperty or its own single-stat Refresh method.
    /// </summary>
    private Text adAtt;
    private Text adDef;
    private Text hpRec;
    private Text apAtt;
    private Text apDef;
    private Text mpRec;
    private Text cri;
    private Text conRes;
    private Text criValue;
    private Text move;
   //---
    private Text myHp;
    private Text myMp;
    private Text myLevel;
    private Text myName;
    /// <summary>
    /// myAct and myView sit under roleValue rather than the head, so they are assigned even when
    /// the panel has no head.
    /// </summary>
    private Text myAct;
    private Text myView;

    /// <summary>
    /// hpImg and mpImg are only found when the head exists. expImg is looked up by name across the
    /// whole scene.
    /// </summary>
    private Image hpImg;
    private Image mpImg;
    private Image expImg;

    /// <summary>
    /// Every message arrives as a MsgBaseObject. For uid-keyed ids, data holds the uid, data1 the
    /// new value and, for HP and MP, data2 the maximum. Example: updateHp with data 7, data1 30 and
    /// data2 120 redraws the HP text and bar only when the local player's id is 7. Updates for any
    /// other uid fall through without touching the labels.
    /// </summary>
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case MsgIdConst.updateHp:
                MsgBaseObject m1 = (MsgBaseObject)msg;
                int uid1 = (int)m1.data;
                int newHp = (int)m1.data1;
                int newMaxHP=(int)m1.data2;
                if (uid1 == PlayerManager.Instance.user.id)
                {
                    RefreshHp(newHp,newMaxHP);
                }
                break;
            case MsgIdConst.updateMp:
                MsgBaseObject m2 = (MsgBaseObject)msg;
                int uid2 = (int)m2.data;
                int newMp = (int)m2.data1;
                int newMaxMp = (int)m2.data2;
                if (uid2 == PlayerManager.Instance.user.id)
                {
                    RefreshMp(newMp, newMaxMp);
                }
                break;
            // The Buff payload carries every stat at once, so one message rewrites all twelve stat
            // labels through RefreshProperty.
            case MsgIdConst.updateBuff:
                MsgBaseObject m3 = (MsgBaseObject)msg;
                Buff buff = (Buff)m3.data;
                if (buff.uid == PlayerManager.Instance.user.id)
                {
                    RefreshProperty(buff);
                }
                break;
            case MsgIdConst.refreshadAtt:
                MsgBaseObject m4 = (MsgBaseObject)msg;
                int uid1_1 = (int)m4.data;
                int adatt = (int)m4.data1;
                if (uid1_1 == PlayerManager.Instance.user.id)
                {
                    RefreshadAtt(adatt);
                }
                break;
            case MsgIdConst.refreshadDef:
                MsgBaseObject m5 = (MsgBaseObject)msg;
                int uid2_2 = (int)m5.data;
                int addef = (int)m5.data1;
                if (uid2_2 == PlayerManager.Instance.user.id)
                {
                    RefreshadDef(addef);
                }
                break;
            case MsgIdConst.refreshhpRec:
                MsgBaseObject m6 = (MsgBaseObject)msg;
                int uid3_3 = (int)m6.data;
                int hprec = (int)m6.data1;
                if (uid3_3 == PlayerManager.Instance.user.id)
                {
                    RefreshhpRec(hprec);
                }
                break;
            case MsgIdConst.refreshapAtt:
                MsgBaseObject m7 = (MsgBaseObject)msg;
                int uid4 = (int)m7.data;
                int apatt = (int)m7.data1;
                if (uid4 == PlayerManager.Instance.user.id)
                {
                    RefreshapAtt(apatt);
                }
                break;
            case MsgIdConst.refreshapDef:
                MsgBaseObject m8 = (MsgBaseObject)msg;
                int uid5 = (int)m8.data;
                int apdef = (int)m8.data1;
                if (uid5 == PlayerManager.Instance.user.id)
                {
                    RefreshapDef(apdef);
                }
                break;
            case MsgIdConst.refreshmpRec:
                MsgBaseObject m9= (MsgBaseObject)msg;
                int uid6 = (int)m9.data;
                int mprec = (int)m9.data1;
                if (uid6 == PlayerManager.Instance.user.id)
                {
                    RefreshmpRec(mprec);
                }
                break;
            case MsgIdConst.refreshCri:
                MsgBaseObject m10 = (MsgBaseObject)msg;
                int uid7 = (int)m10.data;
                int cri = (int)m10.data1;
                if (uid7 == PlayerManager.Instance.user.id)
                {
                    Refreshcri(cri);
                }
                break;
            case MsgIdConst.refreshConRes:
                MsgBaseObject m11 = (MsgBaseObject)msg;
                int uid8 = (int)m11.data;
                int conres = (int)m11.data1;
                if (uid8== PlayerManager.Instance.user.id)
                {
                    RefreshconRes(conres);
                }
                break;
            case MsgIdConst.refreshMove:
                MsgBaseObject m12 = (MsgBaseObject)msg;
                int uid9 = (int)m12.data;
                int move = (int)m12.data1;
                if (uid9 == PlayerManager.Instance.user.id)
                {
                    Refreshmove(move);
                }
                break;
            case MsgIdConst.refreshCriValue:
                MsgBaseObject m13 = (MsgBaseObject)msg;
                int uid10 = (int)m13.data;
                int crivalue = (int)m13.data1;
                if (uid10 == PlayerManager.Instance.user.id)
                {
                    RefreshcriValue(crivalue);
                }
                break;
            // No uid filter here: the whole WarUser list is passed on, and InitStartProperty picks
            // out the local player's entry itself.
            case MsgIdConst.refreshGuideStartProperty:
                MsgBaseObject m15 = (MsgBaseObject)msg;
                List<WarUser> user = (List<WarUser>)m15.data;
                InitStartProperty(user);
                break;
            case MsgIdConst.refreshMyInfo:
                MsgBaseObject m16 = (MsgBaseObject)msg;
                int uid12 = (int)m16.data;
                int level = (int)m16.data1;
                if (uid12 == PlayerManager.Instance.user.id)
                {
                    myLevel.text = level.ToString();
                }
                break;
            case MsgIdConst.refreshViewValue:
                MsgBaseObject m17 = (MsgBaseObject)msg;
                int uid13 = (int)m17.data;
                int viewValue = (int)m17.data1;
                if (uid13 == PlayerManager.Instance.user.id)
                {
                    myView.text = viewValue.ToString();
                }
                break;
            case MsgIdConst.refreshActValue:
                MsgBaseObject m18 = (MsgBaseObject)msg;
                int uid14 = (int)m18.data;
                int actValue = (int)m18.data1;
                if (uid14 == PlayerManager.Instance.user.id)
                {
                    myAct.text = actValue.ToString();
                }
                break;
            // This id carries no uid. It shows or hides the whole panel, and refills the labels
            // from the RoleBase only when the panel ends up active and a role was given. A hide
            // message may therefore carry a null role.
            case MsgIdConst.refreshIsShow:
              MsgBaseObject m19 = (MsgBaseObject)msg;
                RoleBase roleinfo = (RoleBase)m19.data;
                bool isShow = (bool)m19.data1;
                gameObject.SetActive(isShow);
                if (gameObject.activeSelf&&roleinfo != null)
                {
                    InitRoleValue(roleinfo);
                }
              break;
        }
    }
    /// <summary>
    /// Click handler on the head button. It flips the property panel's visibility, reloads all
    /// labels from BattleManager's current role so the panel opens with fresh values, then
    /// broadcasts ShowAndincrease with that role's transform.
    /// </summary>
    void ShowAndCanel()
    {      
        roleProperty.gameObject.SetActive(!roleProperty.gameObject.activeSelf);
        InitRoleValue(BattleManager.Instance.roleBase);
        SendMsg(new MsgBaseObject(MsgIdConst.ShowAndincrease, BattleManager.Instance.roleBase.transform));
    }
    //初始化我的角色属性信息
    public void InitMy()
    {
        // Set-up for the local player's panel. The three transforms must be found before
        // InitRoleValuePos, which reads its widgets from them. Unlike InitOther, it assumes the
        // head exists and wires its button without a check.
        roleHead = transform.Find("MyroleHead");
        roleValue = transform.Find("MyroleProperty/top/num");
        roleProperty = transform.Find("MyroleProperty");
        ShowCanel = roleHead.GetComponent<Button>();
        ShowCanel.onClick.AddListener(ShowAndCanel);
        InitRoleValuePos();
        InitRoleValue(BattleManager.Instance.roleBase);
        // Registration comes after the labels are filled. This set includes refreshMyInfo and
        // refreshViewValue but not refreshIsShow.
        msgIds = new ushort[] { MsgIdConst.updateHp, MsgIdConst.updateMp, MsgIdConst.updateBuff, MsgIdConst.refreshadAtt, MsgIdConst.refreshadDef,
            MsgIdConst.refreshhpRec,MsgIdConst.refreshapAtt,MsgIdConst.refreshapDef,MsgIdConst.refreshmpRec,MsgIdConst.refreshCri,
            MsgIdConst.refreshConRes,MsgIdConst.refreshMove,MsgIdConst.refreshCriValue,MsgIdConst.refreshGuideStartProperty,MsgIdConst.refreshMyInfo,MsgIdConst.refreshViewValue,MsgIdConst.refreshActValue,
        };
        RegistSelf(this, msgIds);
        // The property panel starts closed; the head button toggles it.
        roleProperty.gameObject.SetActive(false);
    }
    public void InitOther(RoleInfo role)
    {
        // Set-up for another role's panel, using the same child paths as InitMy. The head may be
        // absent here. The button hookup is therefore guarded, and InitRoleValuePos leaves the
        // head widgets null.
        roleHead = transform.Find("MyroleHead");
        roleValue = transform.Find("MyroleProperty/top/num");
        roleProperty = transform.Find("MyroleProperty");
        if (roleHead!=null)
        {
            ShowCanel = roleHead.GetComponent<Button>();
            ShowCanel.onClick.AddListener(ShowAndCanel);
        }
        InitRoleValuePos();
        InitRoleValue(role);
        // Unlike InitMy, this set includes refreshIsShow, which is what later shows the panel, and
        // omits refreshMyInfo and refreshViewValue.
        msgIds = new ushort[] { MsgIdConst.updateHp, MsgIdConst.updateMp, MsgIdConst.updateBuff, MsgIdConst.refreshadAtt, MsgIdConst.refreshadDef,
            MsgIdConst.refreshhpRec,MsgIdConst.refreshapAtt,MsgIdConst.refreshapDef,MsgIdConst.refreshmpRec,MsgIdConst.refreshCri,
            MsgIdConst.refreshConRes,MsgIdConst.refreshMove,MsgIdConst.refreshCriValue,MsgIdConst.refreshActValue,MsgIdConst.refreshGuideStartProperty,MsgIdConst.refreshIsShow
        };
        RegistSelf(this, msgIds);
        // The whole panel stays hidden until a refreshIsShow message turns it on.
        gameObject.SetActive(false);
    }
   /// <summary>
   /// 初始化角色控件位置
   /// </summary>
    public void InitRoleValuePos()
    {
        // Requires roleValue to be set. Each widget is looked up by child name under roleValue, so
        // these names must match the panel's hierarchy.
        adAtt = roleValue.FindChild("adatt").GetComponent<Text>();
        adDef = roleValue.FindChild("addef").GetComponent<Text>();
        hpRec = roleValue.FindChild("hprec").GetComponent<Text>();
        apAtt = roleValue.FindChild("apatt").GetComponent<Text>();
        apDef = roleValue.FindChild("apdef").GetComponent<Text>();
        mpRec = roleValue.FindChild("mprec").GetComponent<Text>();
        cri = roleValue.FindChild("cri").GetComponent<Text>();
        criValue = roleValue.Find("crivalue").GetComponent<Text>();
        conRes = roleValue.FindChild("oppose").GetComponent<Text>();
        move = roleValue.FindChild("move").GetComponent<Text>();
        myView = roleValue.FindChild("view").GetComponent<Text>();
        myAct = roleValue.FindChild("act").GetComponent<Text>();
        // Head widgets are only cached when the head exists. Otherwise they stay null, and the
        // null checks in InitRoleValue and RefreshHp skip them.
        if (roleHead!=null)
        {
            myHp = roleHead.FindChild("hptext").GetComponent<Text>();
            myMp = roleHead.FindChild("mptext").GetComponent<Text>();
            myLevel = roleHead.FindChild("level").GetComponent<Text>();
            myName = roleHead.FindChild("Name").GetComponent<Text>();
            hpImg = roleHead.FindChild("hp").GetComponent<Image>();
            mpImg = roleHead.FindChild("mp").GetComponent<Image>();
        }
        expImg = GameObject.Find("exp").GetComponent<Image>();
    }
    //初始化角色
    public void InitRoleValue(RoleInfo role)
    {
        // Requires InitRoleValuePos to have run. The stat labels and myView and myAct are written
        // unconditionally, while level and name are skipped when the head widgets are absent.
        adAtt.text = role.AdAtt1.ToString();
        adDef.text = role.AdDef1.ToString();
        hpRec.text = role.HpRec1.ToString();
         apAtt.text = role.ApAtt1.ToString();
        apDef.text = role.ApDef1.ToString();
        mpRec.text = role.MpRec1.ToString();
        cri.text = role.Cri1.ToString();
        conRes.text = role.ConRes1.ToString();
        move.text =role.MoveRange.ToString();
        criValue.text = role.CriValue.ToString();
        if (myLevel!=null)
        {
            myLevel.text = role.RoleLevel.ToString();;
        }
        if (myName!=null)
        {
            myName.text = role.roleName.ToString();
        }
        myView.text = role.WarFogRange.ToString();
        myAct.text = role.Act.ToString();
        // HP and MP go through the shared refresh methods, so text and fill bars match the format
        // of live updates.
        RefreshHp(role.Hp, role.MaxHp);
        RefreshMp(role.Mp, role.MaxMp);
    }
    public void ShowOther(RoleInfo role)
    {

    }
    /// <summary>
    /// Writes HP as current over maximum text and sets the bar fill to their ratio. For example, hp
    /// 30 and maxHp 120 show 30/120 and a fill of 0.25. Both casts to float are needed, since
    /// integer division would give 0 here.
    /// </summary>
    public void RefreshHp(int hp,int maxHp)
    {
        if (myHp!=null)
        {
            myHp.text = hp + "/" + maxHp;
        }
        if (hpImg != null)
        {
            hpImg.fillAmount = (float)hp / (float)maxHp;
        }
    }
    /// <summary>
    /// Same scheme for MP: the text reads mp/maxMp and the fill is mp divided by maxMp.
    /// </summary>
    public void RefreshMp(int mp, int maxMp)
    {
        if (myHp != null)
        {
            myMp.text = mp + "/" + maxMp;
        }
        if (mpImg != null)
        {
            mpImg.fillAmount = (float)mp / (float)maxMp;
        }
    }
    /// <summary>
    /// Single-stat setters called from ProcessEvent. Each rewrites one label with the integer as
    /// text and needs InitRoleValuePos to have run.
    /// </summary>
    public void RefreshadAtt(int adatt)
    {
        adAtt.text = adatt.ToString();
    }
    public void RefreshadDef(int addef)
    {
        adDef.text = addef.ToString();
    }
    public void RefreshhpRec(int hprec)
    {
        hpRec.text = hprec.ToString();
    }
    public void RefreshapAtt(int apatt)
    {
        apAtt.text = apatt.ToString();
    }
    public void RefreshapDef(int apdef)
    {
        apDef.text = apdef.ToString();
    }
    public void RefreshmpRec(int mprec)
    {
        mpRec.text = mprec.ToString();
    }
    public void Refreshcri(int Cri)
    {
        cri.text = Cri.ToString();
    }
    public void RefreshconRes(int conres)
    {
        conRes.text = conres.ToString();
    }
    public void Refreshmove(int Move)
    {
        move.text = Move.ToString();
    }
    public void RefreshcriValue(int crivalue)
    {
        criValue.text = crivalue.ToString();
    }
    public void RefreshviewValue(int view)
    {
        myView.text = view.ToString();
    }
    /// <summary>
    /// Overwrites all twelve stat labels with the buff's values, so the labels show what the Buff
    /// carries rather than adding to earlier text. HP, MP, level and name are left untouched.
    /// </summary>
    public void RefreshProperty(Buff buff)
    {
        adAtt.text=buff.phyAtk.ToString();
        adDef.text = buff.phyDef.ToString();
        hpRec.text = buff.hpRec.ToString();
         apAtt.text = buff.magAtk.ToString();
        apDef.text = buff.magDef.ToString();
        mpRec.text = buff.mpRec.ToString();
        cri.text = buff.cri.ToString();
        conRes.text = buff.conRes.ToString();
        move.text = buff.move.ToString();
        criValue.text = buff.criValue.ToString();
        myView.text = buff.view.ToString();
        myAct.text = buff.act.ToString();
    }
    public void InitStartProperty(List<WarUser> user)
    {
        // Scans the list for the entry whose uid is the local player's and copies nine stats from
        // it; crit value, view and act keep their earlier text. If no entry matches, nothing
        // changes. If several match, the last one wins.
        for (int i = 0; i < user.Count; i++)
        {
            var user1 = user[i];
            if (user1.uid==PlayerManager.Instance.user.id)
            {
                adAtt.text = user1.phyAtk.ToString();
                adDef.text = user1.phyDef.ToString();
                hpRec.text = user1.hpRec.ToString();
                apAtt.text = user1.magAtk.ToString();
                apDef.text = user1.magDef.ToString();
                mpRec.text = user1.mpRec.ToString();
                cri.text = user1.cri.ToString();
                conRes.text = user1.conRes.ToString();
                move.text = user1.move.ToString();
            }
        }
    }
    void OnDestroy()
    {
        // msgIds is only set by InitMy or InitOther, so a panel destroyed before either ran skips
        // unregistering.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
