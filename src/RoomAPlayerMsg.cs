/*
 * Represents one player slot in a room. ShowRole fills it from a RoomStatus: it sets the ready and
 * host marks and the name, equips the skeleton and loops an idle clip chosen from the equipped
 * items. Clicking an occupied slot, one whose skeleton is active, asks for that player's details.
 * Clicking an empty slot requests a team change instead. InitPos, or InitPlayer, must run first to
 * cache the child widgets and attach the click listener.
 */
using System;
using System.Collections.Generic;
using protobuf;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class RoomAPlayerMsg : UIBase
{
    public int roleId;
    private string roleNames;
    Button showRole;
    SkeletonGraphic player;
    Image prepare;
    Image host;
    Text roleName;
    List<Item> items;
    List<Skill> skills;
    UIMoveEmptyScript[] tran;

    public void InitPlayer()
    {
        InitPos();
    }

    public void InitPos()
    {
        showRole = GetComponent<Button>();
        player = transform.Find("player").GetComponent<SkeletonGraphic>();
        prepare = transform.Find("isprepare").GetComponent<Image>();
        host = transform.Find("isHost").GetComponent<Image>();
        roleName = transform.Find("roleName").GetComponent<Text>();
        // Clear and Show toggle every child carrying this script together.
        tran = GetComponentsInChildren<UIMoveEmptyScript>();
        showRole.onClick.AddListener(ShowRoleMsg);
    }

    void ShowRoleMsg()
    {
        // An active skeleton marks an occupied slot, the same test CanAdd uses; the items and
        // skills sent are those kept from the last ShowRole.
        if (player.gameObject.activeSelf)
        {
           MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2S_OtherRoleMsg, roleId,roleNames,items,skills));
        }
        else
        {
            ChangeTeam();
        }
    }

    public void ShowRole(RoomStatus role,bool isHost)
    {
        roleId = role.uid;
        roleNames = role.nickname;
        ShowPic(role.status,isHost);
        roleName.text = role.nickname;
        AnimationManager.Instance.SetMyWeapon(role.items, player, 1);
        // The clip name is built from the same item list that was just passed to SetMyWeapon.
        player.AnimationState.SetAnimation(0, GetPlayerIdle(role.items), true);
        items = role.items;
        skills = role.skills;
    }

    void ShowPic(int status,bool isHost)
    {
        if (status == 0)
        {
            prepare.gameObject.SetActive(false);
        }
        else
        {
            prepare.gameObject.SetActive(true);
        }

        if (isHost)
        {
            host.gameObject.SetActive(true);
        }
        else
        {
            host.gameObject.SetActive(false);
        }
    }

    string GetPlayerIdle(List<Item> items)
    {
        // The name is the idle action name, then a body number, 0, the hand type and 1, joined by
        // underscores. The body number comes from PlayerManager, not from the shown role, and 3 is
        // written as 2. For example, body 3 with one-handed type 1 items in both hands gives the
        // idle name followed by _2_0_2_1.
        if (PlayerManager.Instance.GetBodyNum() != 3)
        {
            return GetActName.GetRoleActName(AnimationName.Idle) + "_" + PlayerManager.Instance.GetBodyNum() 
                                                                  + "_" + 0 + "_" + GetActType(items) + "_1";
        }
        else
        {
            return GetActName.GetRoleActName(AnimationName.Idle) + "_2" + "_" + 0 + "_" + GetActType(items) +"_1";
        }
    }

    int GetActType(List<Item> items)
    {
        // Only items at pos 1 and 2 count; when several share a pos the last one wins, and an
        // empty pos stays 0.
        int left = 0;
        int right = 0;
        for (int i = 0; i < items.Count; i++)
        {
            int j = i;
            GoodsItemSheet goods = GoodsItemSheet.Get(items[j].gid.ToString());
            if (items[j].pos == 1)
            {
                // int.Parse throws if the sheet's Type is not a whole number.
                left = int.Parse(goods.Type);
            }

            if (items[j].pos == 2)
            {
                right = int.Parse(goods.Type);
            }
        }

        // Type 1 in both hands gives 2, type 2 in either hand gives 3, and anything else,
        // including no items, gives 1.
        if (left == 1 && right == 1)
        {
            return 2;
        }
        else if (left == 2 || right == 2)
        {
            return 3;
        }
        else
        {
           return  1;
        }
    }

    public void Clear()
    {
        for (int i = 0; i<tran.Length; i++)
        {
            int j = i;
            tran[j].gameObject.SetActive(false);
        }
    }

    public void Show()
    {
        for (int i = 0;i < tran.Length;i++)
        {
            int j = i;
            tran[j].gameObject.SetActive(true);
        }
    }

    void ChangeTeam()
    {
        // The team number follows the parent object's name: Team1 sends 1 and any other parent
        // sends 2, together with the stored current room id.
        if (transform.parent.name == "Team1")
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_ChangeTean,PlayerManager.Instance.currentRoomId,1));
        }
        else
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgMacro.C2G_ChangeTean,PlayerManager.Instance.currentRoomId,2));
        }
    }

    public void ChangeStatus(int status)
    {
        if (status == 0)
        {
            prepare.gameObject.SetActive(false);
        }
        else
        {
            prepare.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A slot can take a new player only while its skeleton object is inactive.
    /// </summary>
    public bool CanAdd()
    {
        bool isHas = player.gameObject.activeSelf;
        return !isHas;
    }

    private void OnDestroy()
    {
    }
}
