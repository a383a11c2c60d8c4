/*
 * Shows one shop entry, reading its icon and name from GoodsItemSheet and its price from Value for
 * the normal shop or Value2 for the RMB shop. When its Toggle turns on, it broadcasts message 2249
 * with the goods id and icon. InitPos must run before Show, because it resolves the child
 * components and attaches the toggle handler.
 */
using com.protocol;
using UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class GoodsInShopScript : MonoBehaviour
{
    int goodId;
    Image icon;
    Text goodName;
    Text cost;

    Toggle myButton;

    public void InitPos()
    {
        icon = transform.Find("Icon").GetComponent<Image>();
        goodName = transform.Find("Name").GetComponent<Text>();
        cost = transform.Find("Cost").GetComponent<Text>();
        myButton = GetComponent<Toggle>();
        // Removing listeners first keeps repeated InitPos calls from sending 2249 more than once
        // per toggle.
        myButton.onValueChanged.RemoveAllListeners();
        myButton.onValueChanged.AddListener(ButtonEvent);
    }

    public void Show( int id , ShopType shop)
    {
        goodId = id;
        ShopType shoptype = shop;
        // For any other ShopType, goodId is updated but the previous icon, name and price stay on
        // screen.
        switch (shoptype)
        {
            case ShopType.NormalShop:
                
                ShowNormalShop( id );
                break;
            case ShopType.RMBShop:
                
                ShowRMBShop(id);
                break;
        }
    }

    void ShowNormalShop(int id)
    {
        ShopSheet shop = ShopSheet.Get( id.ToString() );
        GoodsItemSheet good = GoodsItemSheet.Get( id.ToString() );
        icon.sprite = UIManager.Instance.ShowSprite( "ItemIcon", good.Image, "Panel_UINewBattleField" );
        goodName.text = good.Name;
        // The normal shop price comes from Value; ShowRMBShop uses Value2 of the same
        // GoodsItemSheet row.
        cost.text = good.Value.ToString();
    }

    void ShowRMBShop(int id)
    {
        RMBshopSheet shop = RMBshopSheet.Get(id.ToString());
        GoodsItemSheet good = GoodsItemSheet.Get(id.ToString());
        icon.sprite = UIManager.Instance.ShowSprite("ItemIcon", good.Image, "Panel_UINewBattleField");
        goodName.text = good.Name;
        cost.text = good.Value2.ToString();
    }

    void ButtonEvent(bool arg)
    {
        // onValueChanged also fires when the toggle turns off; only turning on sends a message.
        if (!arg)
        {
            return;
        }
        MsgCenter.Instance.SendToMsg( new MsgBaseObject( 2249, goodId, icon ) );
    }
}
