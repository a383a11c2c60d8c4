/*
 * Fills one player slot of a PvE room from a RoomStatus. InitPos caches the child widgets. Show
 * then sets the name, equips the Spine figure through AnimationManager and plays an idle clip
 * picked from the equipped items. It also lights one icon per skill and shows the kick button only
 * when told the viewer is host. InitPos has to run before Show, because Show uses the cached
 * references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using System;
using LitJson;
using protobuf;

public class PveRoleMsg : MonoBehaviour
{
    public int roleId;
    public string roleName;
    Transform skillGrid;
    Text nameText;
    SkeletonGraphic player;
    Button kick;
    Image[] mySkills;

    public void InitPos()
    {
        skillGrid = transform.Find("skillGrid");
        nameText = transform.Find("roomName").GetComponent<Text>();
        player = transform.Find("player").GetComponent<SkeletonGraphic>();
        kick = transform.Find("leave").GetComponent<Button>();
        mySkills = skillGrid.GetComponentsInChildren<Image>();
    }

    /// <summary>
    /// hostId is a flag, not an id. True makes the kick button visible, and false hides it.
    /// </summary>
    public void Show(RoomStatus role,bool hostId)
    {
        roleId = (int)role.uid;
        roleName = role.nickname;
        nameText.text = roleName;
        SetWeapon(role);
        ShowSkillImage(role.skills);
        if (hostId)
        {
            kick.gameObject.SetActive(true);
        }
        else
        {
            kick.gameObject.SetActive(false);
        }
    }

    void SetWeapon(RoomStatus role)
    {
        AnimationManager.Instance.SetMyWeapon(role.items, player, 1);
        player.AnimationState.SetAnimation(0, GetPlayerIdle(role.items), true);
    }

    string GetPlayerIdle(List<Item> items)
    {
        // Builds the clip name as the idle name, then "_1_0_", then the weapon type, then "_1".
        // With type 2 the name ends in "_1_0_2_1".
        return GetActName.GetRoleActName(AnimationName.Idle) + "_1_" + 0 + "_" + GetActType(items).ToString() + "_1";
    }

    /// <summary>
    /// Reads the item types at pos 1 and pos 2. Each is 0 when its slot is empty, and a later item
    /// in the same slot wins. Both 1 gives 2, either one 2 gives 3, and anything else gives 1. So
    /// types 2 and 1 give 3, and a lone type 1 gives 1. Type must parse as an int.
    /// </summary>
    int GetActType(List<Item> items)
    {
        int a = 0;
        int b = 0;
        for (int i = 0; i < items.Count; i++)
        {
            GoodsItemSheet gis = GoodsItemSheet.Get(items[i].gid.ToString());
            if (items[i].pos == 1)
            {
                a = int.Parse(gis.Type);
            }
            if (items[i].pos == 2)
            {
                b = int.Parse(gis.Type);
            }
        }
        if (a == 1 && b == 1)
        {
            return 2;
        }
        else if (a == 2 || b == 2)
        {
            return 3;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// 根据技能列表显示技能图标
    /// </summary>
    /// <param name="skills"></param>
    private void ShowSkillImage(List<protobuf.Skill> skills)
    {
        // Hides every icon first so that slots past the new list stay invisible. The list must
        // hold no more skills than the images under skillGrid. Skill id 5 loads sprite "sk5".
        SkillClear();
        for (int i = 0; i < skills.Count; i++)
        {
            mySkills[i].color = new UnityEngine.Color(1, 1, 1, 1);
            mySkills[i].sprite = UIManager.Instance.ShowSprite("SkillIcon", "sk" + skills[i].id.ToString(), "Panel_PveChoosRoom");
        }
    }

    private void SkillClear()
    {
        for (int i = 0; i < mySkills.Length; i++)
        {
            mySkills[i].color = new UnityEngine.Color(1, 1, 1, 0);
        }
    }
    private void OnDestroy()
    {
        
    }
}
