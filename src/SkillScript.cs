/*
 * Skill toggle slot. InitSkill must run before anything else, because InitPos caches the Toggle,
 * the Image, the name text and the four gem markers, and subscribes ChooseSkill. The Refresh
 * methods assume that cache already exists. They let any owned skill in skillIds whose type
 * matches override the given skill. ShowIntensify hides gem markers based on PlayerManager's skill
 * list, and Clear shows them all again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能按键脚本
/// </summary>
public class SkillScript : MonoBehaviour
{
    /// <summary>
    /// 要展示的技能ID
    /// </summary>
    private int id;

    /// <summary>
    /// 技能类型
    /// </summary>
    private int type;

    /// <summary>
    /// 解锁等级
    /// </summary>
    public int learnId;

    /// <summary>
    /// 技能标签
    /// </summary>
    private Text skillName;

    /// <summary>
    /// 技能图片
    /// </summary>
    private Image skillImage;

    /// <summary>
    /// 空技能图片
    /// </summary>
    private Sprite emptyImage;

    /// <summary>
    /// 技能按键
    /// </summary>
    private Toggle choose;

    /// <summary>
    /// 熔炼宝石
    /// </summary>
    private Image redkong;

    /// <summary>
    /// Yellow, blue and green counterparts of redkong, found under their own colour node.
    /// </summary>
    private Image yellowkong;
    private Image bluekong;
    private Image greenkong;

    private void Start()
    {
    }

    /// <summary>
    /// 选择事件
    /// </summary>
    /// <param name="arg0"></param>
    private void ChooseSkill(bool arg0)
    {
        // id 0 marks an empty slot, as Clear sets, so nothing is sent. The bool is ignored, so
        // turning the toggle on or off both send.
        if (id != 0)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)EMsgBaseObject.ChooseSkill, id, skillImage, transform, learnId));
        }
    }

    //获取技能图标
    private void InitPos()
    {
        choose = GetComponent<Toggle>();
        // Each InitPos call adds another listener, so calling InitSkill twice on one object sends
        // the message twice per change.
        choose.onValueChanged.AddListener(ChooseSkill);
        skillName = transform.Find("skillname").GetComponent<Text>();
        skillImage = gameObject.GetComponent<Image>();
        // Captures whatever sprite the Image holds when InitPos runs, so a second InitSkill takes
        // the previous skill's icon as the empty image.
        emptyImage = gameObject.GetComponent<Image>().sprite;
        redkong = transform.Find("red/kong").GetComponent<Image>();
        yellowkong = transform.Find("yellow/kong").GetComponent<Image>();
        bluekong = transform.Find("blue/kong").GetComponent<Image>();
        greenkong = transform.Find("green/kong").GetComponent<Image>();
    }

    /// <summary>
    /// 初始化技能
    /// </summary>
    /// <param name="Name">技能名字</param>
    /// <param name="ID">技能ID</param>
    /// <param name="Type">技能类型</param>
    /// <param name="skillIds">拥有技能ID</param>
    /// <param name="spr">技能图标</param>
    /// <param name="renID">熔炼ID</param>
    public void InitSkill(string Name, int ID, int Type, List<int> skillIds, int renID, Sprite spr = null)
    {
        InitPos();
        skillImage.sprite = emptyImage;
        skillName.text = Name;
        id = ID;
        type = Type;
        // Setting isOn to false fires onValueChanged if it was on. id is already the new ID at
        // that point, so the message carries it.
        choose.isOn = false;
        // Overwrites the empty image just set; a null spr leaves the Image with no sprite.
        skillImage.sprite = spr;
        // 展示熔炼
        ShowIntensify();
    }

    /// <summary>
    /// 刷新技能参数
    /// </summary>
    /// <param name="Name">技能名字</param>
    /// <param name="ID">技能ID</param>
    /// <param name="Type">技能类型</param>
    /// <param name="skillIds">拥有技能ID</param>
    /// <param name="spr">技能图标</param>
    /// <param name="renID">熔炼ID</param>
    public void RefreshSkill(string Name, int ID, int Type, List<int> skillIds, int renID, Sprite spr = null)
    {
        skillName.text = Name;
        skillImage.sprite = emptyImage;
        id = ID;
        type = Type;
        choose.isOn = false;
        // The last owned skill whose sheet Type matches wins. Each id must have a sheet row,
        // because the lookup is not null-checked.
        for (int i = 0; i < skillIds.Count; i++)
        {
            int a = i;
            SlgSkillSheet temp = SlgSkillSheet.Get(skillIds[a]);
            if (temp.Type == Type)
            {
                skillName.text = temp.Name;
                id = temp.ID;
                type = temp.Type;
                // Resets the Image to the default UI material.
                skillImage.material = null;
            }
        }

        // A matching owned skill changes the name and id but not the icon; spr always decides it.
        skillImage.sprite = spr;

        //展示熔炼
        ShowIntensify();
    }
    /// <summary>
    /// 刷新技能参数
    /// </summary>
    /// <param name="Name">技能名字</param>
    /// <param name="ID">技能ID</param>
    /// <param name="Type">技能类型</param>
    /// <param name="skillIds">拥有技能ID</param>
    /// <param name="spr">技能图标</param>
    public void RefreshSkillOK(string Name, int ID, int Type, List<int> skillIds, Sprite spr = null)
    {
        skillName.text = Name;
        skillImage.sprite = emptyImage;
        id = ID;
        type = Type;
        choose.isOn = false;
        for (int i = 0; i < skillIds.Count; i++)
        {
            int a = i;
            SlgSkillSheet temp = SlgSkillSheet.Get(skillIds[a]);
            if (temp.Type == Type)
            {
                skillName.text = temp.Name;
                id = temp.ID;
                type = temp.Type;
                skillImage.material = null;
            }
        }

        skillImage.sprite = spr;

    }

    /// <summary>
    /// 清空技能
    /// </summary>
    public void Clear()
    {
        skillName.text = string.Empty;
        id = 0;
        type = 0;
        skillImage.sprite = emptyImage;
        // ShowIntensify only hides markers, so Clear is what makes them visible again.
        redkong.gameObject.SetActive(true);
        yellowkong.gameObject.SetActive(true);
        bluekong.gameObject.SetActive(true);
        greenkong.gameObject.SetActive(true);
    }

    /// <summary>
    /// 获取技能ID
    /// </summary>
    /// <returns></returns>
    public int GetId()
    {
        return id;
    }

    /// <summary>
    /// 获取技能类型
    /// </summary>
    /// <returns></returns>
    public int Gettype()
    {
        return type;
    }
    /// <summary>
    /// 展示熔炼
    /// </summary>
    private void ShowIntensify()
    {

        // Each type owns a block of 25 ids. For type 2, temp is 26, and the checks are 31, 36, 41
        // and 46. For type 1, they are 6, 11, 16 and 21.
        int temp = (type - 1) * 25 + 1;
        if (PlayerManager.Instance.skill.Contains(temp + 5)) redkong.gameObject.SetActive(false);//红 
        if (PlayerManager.Instance.skill.Contains(temp + 10)) yellowkong.gameObject.SetActive(false);//黄 
        if (PlayerManager.Instance.skill.Contains(temp + 15)) bluekong.gameObject.SetActive(false);//蓝 
        if (PlayerManager.Instance.skill.Contains(temp + 20)) greenkong.gameObject.SetActive(false);//绿 
    }
}
