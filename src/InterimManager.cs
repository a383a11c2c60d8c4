/*
 * Holds per-session item, skill, weapon and shop data for the local player and converts equipment
 * lists into battle item lists. Equipment lives in interItems keyed by its pid as a string;
 * SetFirstWeapon, GetItemId and GetItemInShop fill it, and ChangeEquType and WeaponEqu update the
 * status of entries already stored. Shop rectangles are stored in shops under an "x,y" key and
 * tested by IsInShop. GetWeaponPos maps an item's GoodsItemSheet type to a slot number used by the
 * two list builders, and ClearAll and OnDestroy empty every collection.
 */
using UnityEngine;
using System.Collections.Generic;
using protobuf;

public class InterimManager : ManagerBase
{
    public static InterimManager Instance;

    public SingletonDictionary<Equip> interItems  = new SingletonDictionary<Equip>();
	public List<Skill> interSkills = new List<Skill>();
	public List<Item> interWeapon = new List<Item>();
	public SingletonDictionary<XyWh> shops = new SingletonDictionary<XyWh>();
	public int leftHand;
	public int rightHand;
	public int body;
	public int rings;
    private void Awake()
    {
        Instance = this;
        leftHand = 0;
        rightHand = 0;
        body = 0;
        rings = 0;
    }
    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == ManagerId.InterimManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MsgCenter.Instance.SendToMsg(msg);
        }
    }
    //队伍的装备
    public void SetFirstWeapon(List<WarUser> waruser)
    {
        // Takes the equips of the entry whose uid equals the local player's id; if several match,
        // the last one wins, and if none matches nothing is added.
        List<Equip> combicom = new List<Equip>();
        for (int i = 0; i < waruser.Count; i++)
        {
            int y = i;
            if (waruser[y].uid == PlayerManager.Instance.user.id)
            {
                combicom = waruser[y].equips;
            }
        }
        for (int i = 0; i < combicom.Count; i++)
        {
            interItems.AddTemp(combicom[i].pid.ToString(), combicom[i]);
        }
    }

    //设定商店
    public void SetShops(List<XyWh> shop)
    {
        for (int i = 0; i < shop.Count; i++)
        {
            int y = i;
            shops.AddTemp(shop[y].x + "," + shop[y].y, shop[y]);
        }
    }

    //角色在商店
    public bool IsInShop(string roleKey)
    {
        bool tmp = false;
        // roleKey must be "x,y" with integer parts; a missing comma or a non-numeric part throws
        // from the indexing or from int.Parse.
        string[] coordinate = roleKey.Split(',');
        int shoppX = int.Parse(coordinate[0]);
        int shoppY = int.Parse(coordinate[1]);
        foreach (XyWh item in shops.GetTemp().Values)
        {
            int x = item.x;
            int y = item.y;
            // Bounds are inclusive on both ends, and width and height here hold far edges rather
            // than sizes: a shop at x=10 with w=3 covers X 10 through 13.
            int width = item.x + item.w;
            int height = item.y + item.h;
            if (shoppX < x || shoppX > width)
            {
                tmp = false;
            }
            else
            {
                if (shoppY < y || shoppY > height)
                {
                    tmp = false;
                }
                else
                {
                    // Returns at the first shop containing the point; the false assignments only
                    // matter when no shop matches.
                    tmp = true;
                    return tmp;
                }
            }

        }

        return tmp;
    }

    //获取道具
    public void GetItemId(XyId xyid)
    {
        // A new entry starts with status 0; ChangeEquType later copies a status onto it by
        // matching pid.
        Equip item = new Equip();
        item.pid = xyid.pid;
        item.id = xyid.id;
        item.status = 0;
        interItems.AddTemp(xyid.pid.ToString(), item);
    }

    //获取商店的道具
    public void GetItemInShop(List<Equip> equ)
    {
        // Clears first, so the shop list replaces the current equipment rather than merging into
        // it.
        interItems.Clear();
        for (int i = 0; i < equ.Count; i++)
        {
            int y = i;
            interItems.AddTemp(equ[y].pid.ToString(), equ[y]);
        }
    }

    //装备类型
    public void ChangeEquType(List<Equip> xyid)
    {
        // Updates the stored Equip objects in place; list entries whose pid is not stored are
        // ignored, and with duplicate pids in the list the last one wins.
        foreach (Equip item in interItems.GetTemp().Values)
        {
            for (int i = 0; i < xyid.Count; i++)
            {
                int y = i;
                if (xyid[y].pid == item.pid)
                {
                    if (xyid[y].status != item.status)
                    {
                        item.status = xyid[y].status;
                    }
                }
            }
        }
    }

    //穿装备
    public void WeaponEqu(List<Equip> equ)
    {
        ChangeEquType(equ);
    }
    //取得位置
    public int GetWeaponPos(int id)
    {
        // Types "1" to "3" give slot 1, "4" to "6" give slot 3, "7", "8" and "9" give slots 4, 5
        // and 6, and anything else gives 0; slot 2 is never returned here but is assigned by the
        // list builders.
        GoodsItemSheet goodsitem = GoodsItemSheet.Get(id.ToString());
        if (goodsitem.Type == "1" || goodsitem.Type == "2" || goodsitem.Type == "3")
        {
            return 1;

        }
        else if (goodsitem.Type == "4" || goodsitem.Type == "5" || goodsitem.Type == "6")
        {
            return 3;

        }
        else if (goodsitem.Type == "7")
        {
            return 4;

        }
        else if (goodsitem.Type == "8")
        {
            return 5;

        }
        else if (goodsitem.Type == "9")
        {
            return 6;

        }

        return 0;
    }
    //添加战斗中Item
    public List<Item> GetWeaponItemList(List<Equip> xyid)
    {
        // interWeapon is reused, so a list returned by an earlier call is emptied and refilled by
        // the next one.
        interWeapon.Clear();
        int temp = 0;
        for (int i = 0; i < xyid.Count; i++)
        {
            int y = i;
            if (xyid[y].status == 1)
            {
                Item item = new Item();
                item.id = 0;
                item.gid = xyid[y].id;
                item.pos = GetWeaponPos(xyid[y].id);
                // Only equips with status 1 are included, and slot-1 items alternate between slots
                // 1 and 2: for three type "1" equips, temp goes to 1 (pos 1), then 2 (pos 2, temp
                // reset to 0), then 1 (pos 1).
                if (item.pos == 1)
                {
                    temp++;
                }
                if (temp > 1)
                {
                    item.pos = 2;
                    temp = 0;
                }

                interWeapon.Add(item);
            }

        }
        return interWeapon;
    }

    //添加战斗中Item
    public List<Item> OtherWeaponList(List<Equip> xyid)
    {
        // Same conversion as GetWeaponItemList, but into a fresh list, leaving interWeapon
        // untouched.
        List<Item> combicom = new List<Item>();
        int temp = 0;
        for (int i = 0; i < xyid.Count; i++)
        {
            int y = i;
            if (xyid[y].status == 1)
            {
                Item item = new Item();
                item.id = 0;
                item.gid = xyid[y].id;
                item.pos = GetWeaponPos(xyid[y].id);
                if (item.pos == 1)
                {
                    temp++;
                }
                if (temp > 1)
                {
                    item.pos = 2;
                    temp = 0;
                }

                combicom.Add(item);
            }
        }
        return combicom;
    }
    //商店的类型
    public int GetEquType(int id)
    {
        GoodsItemSheet goodsitem = GoodsItemSheet.Get(id.ToString());
        // int.Parse throws if the sheet's Type is not numeric.
        return int.Parse(goodsitem.Type);
    }

    public void ClearAll()
    {
        interItems.Clear();
        interSkills.Clear();
        interWeapon.Clear();
		shops.Clear ();
    }

    void OnDestroy()
    {
        interItems.Clear();
        interSkills.Clear();
        interWeapon.Clear();
		shops.Clear ();
    }
}
