/*
 * Battle inventory slot that shows one stored item by its unique id and marks it as equipped or
 * not. Init must run first to cache the child components. ShowGood or ShowEqu then fill the slot
 * from InterimManager's item store and GoodsItemSheet, and Clear empties it. A click posts
 * InBattleChooseGood with the id and icon. A double click posts InBattleArrayOption, asking to
 * equip or unequip depending on whether the IsEquip marker is visible.
 */
using System;
using DG.Tweening;
using protobuf;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 物品脚本
/// </summary>
public class InBattleGoodScript : UIBase
{
    /// <summary>
    /// 物品按键
    /// </summary>
    private Button goodsButton;

    /// <summary>
    /// 物品是否装备
    /// </summary>
    private Image isEquip;

    /// <summary>
    /// 物品图片
    /// </summary>
    private Image icon;

    /// <summary>
    /// 物品数量
    /// </summary>
    private Text goodsNum;

    /// <summary>
    /// 物品ID
    /// </summary>
    public long onlyId;

    /// <summary>
    /// Parsed from the sheet row's Type column; Clear resets it to 0.
    /// </summary>
    public int goodType;

    public void Init()
    {
        isEquip = transform.Find("IsEquip").GetComponent<Image>();
        goodsNum = transform.Find("num").GetComponent<Text>();
        icon = GetComponent<Image>();
        goodsButton = GetComponent<Button>();
        // Alpha 0 keeps an empty slot invisible while still active.
        icon.color = new Color(1, 1, 1, 0);

        // The array is empty but non-null, so OnDestroy still passes it to UnRegistSelf.
        msgIds = new ushort[]
        {

        };
        RegistSelf(this, msgIds);
    }

    /// <summary>
    /// 展示物品
    /// </summary>
    /// <param name="ID">物品ID</param>
    /// <param name="num">物品数量</param>
    public void ShowGood(long ID, int num = 1)
    {
        gameObject.SetActive(true);
        icon.color = new Color(1, 1, 1, 1);
        onlyId = ID;
        isEquip.gameObject.SetActive(false); //不论什么情况先取消装备状态
        goodsNum.text = num.ToString();
        // The result is dereferenced without a check, so ID must exist in the item store.
        Equip temp = InterimManager.Instance.interItems.GetT(ID.ToString());
        // Without a sheet row, the sprite, goodType and handlers from the previous item stay in
        // place.
        if (GoodsItemSheet.Get(temp.id.ToString()) != null)
        {
            GoodsItemSheet temp2 = GoodsItemSheet.Get(temp.id.ToString());
            icon.sprite = UIManager.Instance.ShowSprite("ItemIcon", temp2.Image, "Panel_UINewBattleField");
            // int.Parse throws if the Type column is not an integer.
            goodType = int.Parse(temp2.Type);
            goodsButton = GetComponent<Button>();
            // Clearing first stops repeated ShowGood calls from stacking SetChooseId handlers.
            goodsButton.onClick.RemoveAllListeners();
            goodsButton.onClick.AddListener(SetChooseId);
            UIBehaviour.Get(gameObject).DoubleClick = DoubleClickEvent;
        }

        if (temp.status == 1)//通过状态判断是否装备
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
    /// 显示装备
    /// </summary>
    /// <param name="ID"></param>
    public void ShowEqu(long ID)
    {
        // Unlike ShowGood, this does not activate the GameObject. The count is blanked because
        // equipment is shown without a number.
        onlyId = ID;
        isEquip.gameObject.SetActive(true);
        goodsNum.text = string.Empty;
        Equip temp = InterimManager.Instance.interItems.GetT(ID.ToString());
        // Both a sheet row and status 1 are required. Otherwise only the marker is hidden, and
        // icon alpha and handlers stay as before.
        if (GoodsItemSheet.Get(temp.id.ToString()) != null && temp.status == 1)
        {
            GoodsItemSheet temp2 = GoodsItemSheet.Get(temp.id.ToString());
            icon.sprite = UIManager.Instance.ShowSprite("ItemIcon", temp2.Image, "Panel_UINewBattleField");
            goodType = int.Parse(temp2.Type);
            goodsButton = GetComponent<Button>();
            goodsButton.onClick.RemoveAllListeners();
            goodsButton.onClick.AddListener(SetChooseId);
            UIBehaviour.Get(gameObject).DoubleClick = DoubleClickEvent;
            icon.color = new Color(1, 1, 1, 1);
            goodsButton.interactable = true;
            Equip();
        }
        else
        {
            Unsnatch();
        }

    }

    /// <summary>
    /// 清空物品状态
    /// </summary>
    public void Clear()
    {
        icon.sprite = null;
        icon.color = new Color(1, 1, 1, 0);
        // The slot stays active but transparent and unclickable.
        goodsButton.interactable = false;
        isEquip.gameObject.SetActive(false);
        goodType = 0;
        onlyId = 0;
        UIBehaviour.Get(gameObject).DoubleClick = null;
        goodsButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 设置要交换的物品ID
    /// </summary>
    private void SetChooseId()
    {
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)EMsgBaseObject.InBattleChooseGood, onlyId, icon));
    }

    //双击事件
    private void DoubleClickEvent()
    {
        // Hidden marker means an equip request; visible marker means an unequip request.
        if (!isEquip.gameObject.activeSelf)
        {
            //装备
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)EMsgBaseObject.InBattleArrayOption, onlyId, (int)EquipOption.Equip));
        }
        else
        {
            //卸载
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)EMsgBaseObject.InBattleArrayOption, onlyId, (int)EquipOption.UnEquip));
        }
    }

    /// <summary>
    /// 如果存在脱战操作，隐藏身上装备
    /// </summary>
    public void Unsnatch()
    {
        isEquip.gameObject.SetActive(false);
    }

    /// <summary>
    /// 如果存在装备操作，展示身上装备
    /// </summary>
    public void Equip()
    {
        isEquip.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        if (msgIds != null) UnRegistSelf(this, msgIds);
    }
}
