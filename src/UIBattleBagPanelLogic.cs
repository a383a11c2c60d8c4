using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle bag. Its left and right hand icons are shared, so the battle views can read which
/// hand is free (alpha 0) and show the same sprites. They follow the player's own equips
/// (SceneEvent.RefreshWeaponBar after 289): the held hand weapon's icon, or an empty hand.
/// </summary>
public class UIBattleBagPanelLogic : UIBase
{
    public static Image left;
    public static Image right;

    public override void OnAwake()
    {
        left = transform.Find("left").GetComponent<Image>();
        right = transform.Find("right").GetComponent<Image>();
        msgIds = new ushort[] { (ushort)SceneEvent.RefreshWeaponBar };
        RegistSelf(this, msgIds);
    }

    public override void ProcessEvent(MsgBase msg)
    {
        // (List<Equip>): pos 1 is the left hand, 2 the right one.
        List<protobuf.Item> fws = InterimManager.Instance.GetWeaponItemList((List<protobuf.Equip>)((MsgBaseObject)msg).data);
        ShowHand(left, fws.Find(i => i.pos == 1));
        ShowHand(right, fws.Find(i => i.pos == 2));
    }

    private void ShowHand(Image hand, protobuf.Item weapon)
    {
        Color c = hand.color;
        c.a = weapon == null ? 0 : 1;
        hand.color = c;
        hand.sprite = weapon == null ? null : UIManager.Instance.ShowSprite("ItemIcon", GoodsItemSheet.Get(weapon.gid.ToString()).Image, "Panel_UINewBattleField");
    }
}
