/*
 * Shows one owned goods entry as a clickable inventory slot, using onlyId as the key into
 * PlayerManager.Instance.myGoods and the entry's gid to look up its GoodsItemSheet row for icon
 * and type. An "IsEquip" marker image shows whether the item is worn, and messages 2243 and 2244
 * carrying an id turn that marker on or off for the matching slot only. A click sends 2241 with
 * onlyId and the icon, and a double click sends 2245 with onlyId and a code taken from the marker.
 * Init must run before ShowGood, ShowEqu or Clear, because they use the components it resolves.
 */
using com.protocol;
using System;
using UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using com.talrevo.util;

public class GoodButtonScript : UIBase
{
    Button goodsButton;
    Image isEquip;
    Image icon;
    Text goodsNum;

    public int onlyId;
    public int goodType;

    /// <summary>
    /// Every slot receives the same broadcast, so each compares the int payload with its own onlyId
    /// and returns early on a mismatch; only the matching slot changes its marker.
    /// </summary>
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 2243:
                MsgBaseObject msg1 = (MsgBaseObject)msg;
                int a = (int)msg1.data;
                if (a != onlyId) return;
                Equip();
                break;
            case 2244:
                MsgBaseObject msg2 = (MsgBaseObject)msg;
                int id = (int)msg2.data;
                if (id != onlyId) return;
                Unsnatch();
                break;
        }
    }

    /// <summary>
    /// Resolves child and own components and registers for messages 2243 and 2244; OnDestroy undoes
    /// this registration through the same msgIds array.
    /// </summary>
    public void Init()
    {
        isEquip = transform.Find("IsEquip").GetComponent<Image>();
        goodsNum = transform.Find("num").GetComponent<Text>();
        icon = GetComponent<Image>();
        goodsButton = GetComponent<Button>();
        msgIds = new ushort[] { 2243, 2244 };
        RegistSelf( this, msgIds );
    }

    /// <summary>
    /// Fills an inventory slot. The marker is hidden first and then set again from the entry's pos,
    /// so a reused slot never keeps an old marker state.
    /// </summary>
    public void ShowGood(int ID, int num=1)
    {
        gameObject.SetActive( true );
        // Alpha goes back to 1 because Clear leaves the icon fully transparent.
        icon.color = new Color( 1, 1, 1, 1 );
        onlyId = ID;
        isEquip.gameObject.SetActive( false );
        goodsNum.text = num.ToString();
        // If the sheet has no row for this gid, the icon, goodType and click handlers are left as
        // they were, but the marker and interactable state are still updated below.
        if ( GoodsItemSheet.Get( PlayerManager.Instance.myGoods[onlyId].gid.ToString() ) != null )
        {
            GoodsItemSheet goodsid = GoodsItemSheet.Get( PlayerManager.Instance.myGoods[onlyId].gid.ToString() );
            icon.sprite = UIManager.Instance.ShowSprite( "ItemIcon", goodsid.Image, "Panel_RoleBase" );
            goodType = int.Parse( goodsid.Type );
            goodsButton = GetComponent<Button>();
            // Clearing listeners before adding keeps a reused slot from stacking handlers, so each
            // click sends exactly one 2241 message.
            goodsButton.onClick.RemoveAllListeners();
            goodsButton.onClick.AddListener( SetChooseId );
            // Types up to 9 hide the count. For example, Type "5" empties the text set from num
            // above, while Type "10" keeps it.
            if ( int.Parse( goodsid.Type ) <= 9 )
            {
                goodsNum.text = string.Empty;
            }
            UIBehaviour.Get( gameObject ).DoubleClick = DoubleClickEvent;
        }
        // Any nonzero pos shows the marker; zero hides it.
        if ( PlayerManager.Instance.myGoods[onlyId].pos != 0 ) //判断知否装备
        {
            Equip();
        }
        else
        {
            Unsnatch();
        }
        goodsButton.interactable = true;
    }
    /// <summary>
    /// Fills an equipped slot. The marker is forced on and the count is left empty, and unlike
    /// ShowGood this does not activate the GameObject. Icon colour and interactable are restored
    /// only when the sheet row exists.
    /// </summary>
    public void ShowEqu(int ID)
    {
        onlyId = ID;
        isEquip.gameObject.SetActive( true );
        goodsNum.text = string.Empty;
        if ( GoodsItemSheet.Get( PlayerManager.Instance.myGoods[onlyId].gid.ToString() ) != null )
        {
            GoodsItemSheet goodsid = GoodsItemSheet.Get( PlayerManager.Instance.myGoods[onlyId].gid.ToString() );
            icon.sprite = UIManager.Instance.ShowSprite( "ItemIcon", goodsid.Image, "Panel_RoleBase" );
            goodType = int.Parse( goodsid.Type );
            goodsButton = GetComponent<Button>();
            goodsButton.onClick.RemoveAllListeners();
            goodsButton.onClick.AddListener( SetChooseId );
            UIBehaviour.Get( gameObject ).DoubleClick = DoubleClickEvent;
            icon.color = new Color( 1, 1, 1, 1 );
            goodsButton.interactable = true;
        }
    }
    /// <summary>
    /// Leaves the slot visible but empty: the icon is transparent, the button is not clickable, and
    /// there are no click or double-click handlers. onlyId and the marker are left unchanged.
    /// </summary>
    public void Clear() {
        icon.sprite = null;
        icon.color = new Color( 1, 1, 1, 0 );
        goodsButton.interactable = false;
        UIBehaviour.Get( gameObject ).DoubleClick = null;
        goodsButton.onClick.RemoveAllListeners();
    }
    void SetChooseId()
    {
        SendMsg( new MsgBaseObject( 2241, onlyId, icon ) );
    }

    /// <summary>
    /// The same onlyId is sent either way; the second payload tells the receiver the marker state:
    /// 1 when it is hidden, 2 when it is shown.
    /// </summary>
    void DoubleClickEvent()
    {
        if ( !isEquip.gameObject.activeSelf )
        {
            SendMsg( new MsgBaseObject( 2245, onlyId, 1 ) );
        }
        else
        {
            SendMsg( new MsgBaseObject( 2245, onlyId, 2 ) );
        }
    }

    public void Unsnatch()
    {
        isEquip.gameObject.SetActive( false );
    }

    public void Equip()
    {
        isEquip.gameObject.SetActive( true );
    }

    /// <summary>
    /// msgIds is null if Init never ran, and then nothing is unregistered.
    /// </summary>
    void OnDestroy()
    {
        if ( msgIds != null )
        {
            UnRegistSelf( this, msgIds );
        }
    }
}
