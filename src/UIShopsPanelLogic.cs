/*
 * Runs the shop window: it lists goods from two shop tables one page of twelve at a time, filtered
 * by shop (normal or RMB) and goods class, and shows the stats of the picked item. Picking a goods
 * slot arrives as a MSG_UI_ShowItemDetal message, which moves the selection frame, fills the
 * detail pane and enables Buy. Buy opens a quantity box, and confirming it sends a normal or RMB
 * buy message. Purchase-success messages update the cash or diamond text and close the box.
 * SynLoad must run before Show, since Show and every handler use the components it caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShopsPanelLogic : UIBase
{
    /// <summary>
    /// Ids from each shop table, rebuilt on every Show by InitGoodsId. ShowGoods filters these
    /// lists by goods class.
    /// </summary>
    private List<int> NormalGoodsId = new List<int>();
    private List<int> RMBGoodsId = new List<int>();

    private GoodsInShopScript[] goods;

    private Transform GoodsPos;
    private Transform propertyPos;
    private Transform inputNumPos;

    private Button close;

    private Toggle normalShop;
    private Toggle blackShop;
    private Toggle weaponType;
    private Toggle propType;

    private Image icon;

    private Text names;
    private Text introduce;
    private Text equType;

    private Button buy;
    private Button pageUp;
    private Button pageDowm;

    private InputField numInput;
    private Button buyOK;
    private Button canelInput;

    private Text myMoney;
    private Text myDiamo;

    /// <summary>
    /// shopType, goodsType and page together decide which slice ShowGoods draws. Each toggle
    /// handler resets page to 1 when it changes one of the types.
    /// </summary>
    private ShopType shopType;
    private GoodsType goodsType;

    /// <summary>
    /// Id of the selected goods, where 0 means nothing is picked. Buy keeps the quantity box closed
    /// while this is 0.
    /// </summary>
    private int currentChooseId;
    private int page;

    private Text pageNum;

    private Text[] detalTexts;

    /// <summary>
    /// Stays false while Show sets up the weapon toggle, so WeaponType skips its click sound during
    /// opening.
    /// </summary>
    private bool isOpen;

    /// <summary>
    /// Selection frame. It is hidden by moving it to (3000, 3000) rather than by deactivating it,
    /// and shown by parenting it to the clicked slot's image.
    /// </summary>
    private Transform chooseKuang;

    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            // data carries the goods id and data1 the slot's Image. The frame is parented to that
            // Image with zero local position and unit scale so it sits exactly over the slot.
            case (ushort)MsgKey.MSG_UI_ShowItemDetal:
                MsgBaseObject msg2 = (MsgBaseObject)msg;
                int id = (int)msg2.data;
                Image img2 = (Image)msg2.data1;
                Sprite sp = img2.sprite;
                chooseKuang.SetParent(img2.transform);
                chooseKuang.localPosition = Vector3.zero;
                chooseKuang.localScale = Vector3.one;
                icon.sprite = sp;
                currentChooseId = id;
                ShowGoodsDetal(id);
                buy.interactable = true;
                buy.gameObject.SetActive(true);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "button"));
                break;

            // data holds the player's new cash total, which replaces the shown value. The RMB case
            // below does the same for diamonds.
            case (ushort)MsgKey.MSG_UI_NormalPurchaseSuccess:
                MsgBaseObject normalMes = (MsgBaseObject)msg;
                int normalMoney = (int)normalMes.data;
                myMoney.text = normalMoney.ToString();
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "购买成功");
                inputNumPos.gameObject.SetActive(false);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "getmoney", 1.5f));
                break;

            case (ushort)MsgKey.MSG_UI_RMBPurchaseSuccess:
                MsgBaseObject RMBMes = (MsgBaseObject)msg;
                int RMBMoney = (int)RMBMes.data;
                myDiamo.text = RMBMoney.ToString();
                UIManager.Instance.ShowText(UIWidth.ShowText, null, "购买成功");
                inputNumPos.gameObject.SetActive(false);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "getmoney", 1.5f));
                break;
        }
    }

    public override IEnumerator SynLoad(Action action = null)
    {
        // Yielding once defers all lookups and listener wiring to the next frame. action runs only
        // after they finish.
        yield return 0;
        GoodsPos = transform.Find("GoodsGrid");

        close = transform.Find("close").GetComponent<Button>();

        propertyPos = transform.Find("GoodsDetal/Property/TextPos");

        inputNumPos = transform.Find("InputNum");


        // Slots come in hierarchy order under GoodsGrid, and ShowGoods fills them from index 0 up
        // to twelve per page, so at least twelve slots are needed.
        goods = GoodsPos.GetComponentsInChildren<GoodsInShopScript>();

        normalShop = transform.Find("LeftButton/NormalShop").GetComponent<Toggle>();
        blackShop = transform.Find("LeftButton/RMBShop").GetComponent<Toggle>();
        weaponType = transform.Find("BtnGrid/WeaponShop").GetComponent<Toggle>();
        propType = transform.Find("BtnGrid/PropShop").GetComponent<Toggle>();

        icon = transform.Find("GoodsDetal/Icon").GetComponent<Image>();

        names = transform.Find("GoodsDetal/Name").GetComponent<Text>();
        introduce = transform.Find("GoodsDetal/Introduce").GetComponent<Text>();
        equType = transform.Find("GoodsDetal/wType").GetComponent<Text>();

        buy = transform.Find("Buy").GetComponent<Button>();

        pageUp = transform.Find("Up").GetComponent<Button>();
        pageDowm = transform.Find("Down").GetComponent<Button>();

        numInput = transform.Find("InputNum/InputField").GetComponent<InputField>();
        buyOK = transform.Find("InputNum/Sure").GetComponent<Button>();
        canelInput = transform.Find("InputNum/Canel").GetComponent<Button>();

        myMoney = transform.Find("MyProperty/MoneyText").GetComponent<Text>();
        myDiamo = transform.Find("MyProperty/DiamoText").GetComponent<Text>();


        pageNum = transform.Find("Page").GetComponent<Text>();

        detalTexts = transform.Find("GoodsDetal").GetComponentsInChildren<Text>();



        chooseKuang = transform.Find("chooseKuang");


        normalShop.onValueChanged.AddListener(NormalShop);
        blackShop.onValueChanged.AddListener(BlackShop);
        weaponType.onValueChanged.AddListener(WeaponType);
        propType.onValueChanged.AddListener(PropType);

        buy.onClick.AddListener(Buy);

        // The Down button calls PageUp and the Up button calls PageDown, so Down moves to the next
        // page.
        pageDowm.onClick.AddListener(PageUp);
        pageUp.onClick.AddListener(PageDown);


        buyOK.onClick.AddListener(BuyOK);
        canelInput.onClick.AddListener(CanelInput);

        // Parks the frame off-screen until a goods slot is clicked.
        chooseKuang.localPosition = new Vector3(3000, 3000, 0);
        buy.gameObject.SetActive(false);
        // Closing hides the panel, closes the quantity box and blanks every detail text so the
        // next opening starts empty.
        close.onClick.AddListener(
            () =>
            {
                Hide();
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "close"));
                inputNumPos.gameObject.SetActive(false);
                ClearDetals();
            }
            );
        if (action != null)
        {
            action();
        }
    }

    public override void Show()
    {
        base.Show();
        this.enabled = true;

        buy.interactable = false;
        buy.gameObject.SetActive(false);
        icon.gameObject.SetActive(false);
        inputNumPos.gameObject.SetActive(false);

        page = 1;


        // Show always reopens on the RMB shop's weapon list at page 1, whatever was shown before.
        shopType = ShopType.RMBShop;
        goodsType = GoodsType.Weaopn;

        myMoney.text = PlayerManager.Instance.user.cash.ToString();
        myDiamo.text = PlayerManager.Instance.user.diamo.ToString();

        // Setting weaponType.isOn runs WeaponType only if the toggle was off, and isOpen stays
        // false over that call to keep it silent. That handler can run before InitGoodsId has
        // filled the id lists, so the ShowGoods call below redraws once they are built.
        isOpen = false;
        weaponType.isOn = true;
        InitGoodsId();
        InitGoodsGridPos();
        ShowGoods(shopType, goodsType, page);
        chooseKuang.localPosition = new Vector3(3000, 3000, 0);
        isOpen = true;
    }

    public override void Hide()
    {
        base.Hide();
        this.enabled = false;
    }

    public override void OnAwake()
    {
        // These three ids are the only messages ProcessEvent handles. Registering them here routes
        // them to it.
        msgIds = new ushort[] { (ushort)MsgKey.MSG_UI_ShowItemDetal, (ushort)MsgKey.MSG_UI_NormalPurchaseSuccess, (ushort)MsgKey.MSG_UI_RMBPurchaseSuccess };
        RegistSelf(this, msgIds);
    }

    private void ClearDetals()
    {
        for (int i = 0; i < detalTexts.Length; i++)
        {
            detalTexts[i].text = string.Empty;
        }
    }

    /// <summary>
    /// Stops at page 1, so page never drops below 1. The early return also skips the click sound,
    /// which plays only when the page changes.
    /// </summary>
    private void PageDown()
    {
        if (page <= 1)
        {
            return;
        }
        page--;
        ShowGoods(shopType, goodsType, page);
        pageNum.text = page.ToString();
        chooseKuang.localPosition = new Vector3(3000, 3000, 0);
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "button"));
    }

    /// <summary>
    /// The page limit uses the whole table's row count, not the class-filtered list. With 30 rows,
    /// 30 / 12 = 2.5, so pages 1 and 2 can advance and page 3 stops. The early return skips the
    /// click sound.
    /// </summary>
    private void PageUp()
    {
        switch (shopType)
        {
            case ShopType.NormalShop:
                int count = ShopSheet.GetDictionary().Count;
                if (page >= (float)count / 12)
                {
                    return;
                }
                else
                {
                    page++;
                    ShowGoods(shopType, goodsType, page);
                    pageNum.text = page.ToString();
                    chooseKuang.localPosition = new Vector3(3000, 3000, 0);
                }
                break;

            case ShopType.RMBShop:
                int count1 = RMBshopSheet.GetDictionary().Count;
                if (page >= (float)count1 / 12)
                {
                    return;
                }
                else
                {
                    page++;
                    ShowGoods(shopType, goodsType, page);
                    pageNum.text = page.ToString();
                    chooseKuang.localPosition = new Vector3(3000, 3000, 0);
                }
                break;
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "button"));
    }

    private void DressType(bool arg0)
    {
        if (arg0)
        {
            page = 1;
            pageNum.text = page.ToString();
            goodsType = GoodsType.Dress;
            ShowGoods(shopType, goodsType, page);
        }
    }

    /// <summary>
    /// Switches to the prop class, returns to page 1, and clears the frame, icon, detail text and
    /// Buy button. currentChooseId is left as it was.
    /// </summary>
    private void PropType(bool arg0)
    {
        if (arg0)
        {
            page = 1;
            pageNum.text = page.ToString();
            goodsType = GoodsType.Prop;
            ShowGoods(shopType, goodsType, page);
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "button"));
            chooseKuang.localPosition = new Vector3(3000, 3000, 0);
            icon.gameObject.SetActive(false);
            ClearDetals();
            buy.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does the same reset as PropType for the weapon class. The click sound plays only once isOpen
    /// is true, so it stays silent when Show selects this toggle.
    /// </summary>
    private void WeaponType(bool arg0)
    {
        if (arg0)
        {
            page = 1;
            pageNum.text = page.ToString();
            goodsType = GoodsType.Weaopn;
            ShowGoods(shopType, goodsType, page);
            chooseKuang.localPosition = new Vector3(3000, 3000, 0);
            buy.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
            ClearDetals();
            if (isOpen)
            {
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "button"));
            }
        }
    }

    private void CanelInput()
    {
        inputNumPos.gameObject.SetActive(false);
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "close"));
    }

    /// <summary>
    /// The quantity is read from the input's displayed text and parsed with int.Parse, which throws
    /// a FormatException if that text is empty or not a whole number. The box is closed by the
    /// purchase-success handlers, not here.
    /// </summary>
    private void BuyOK()
    {
        switch (shopType)
        {
            case ShopType.NormalShop:
                SendMsg(new MsgBaseObject((ushort)MsgKey.MSG_NormalBuy, currentChooseId, int.Parse(numInput.textComponent.text)));
                break;

            case ShopType.RMBShop:
                SendMsg(new MsgBaseObject((ushort)MsgKey.MSG_RMBBuy, currentChooseId, int.Parse(numInput.textComponent.text)));
                Debuger.Log("购买数量 = " + int.Parse(numInput.textComponent.text));
                break;
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "close"));
    }

    /// <summary>
    /// Only a non-zero currentChooseId opens the box. The quantity is reset to 1 in both the field
    /// and its displayed text, since BuyOK reads the displayed text.
    /// </summary>
    private void Buy()
    {
        if (currentChooseId != 0)
        {
            inputNumPos.gameObject.SetActive(true);
        }
        numInput.textComponent.text = "1";
        numInput.text = "1";
        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "close"));
    }

    /// <summary>
    /// Switching to this shop resets to page 1 and clears the selection frame, detail pane and
    /// currentChooseId from the previous shop.
    /// </summary>
    private void BlackShop(bool arg0)
    {
        if (arg0)
        {
            page = 1;
            pageNum.text = page.ToString();
            shopType = ShopType.RMBShop;
            ShowGoods(shopType, goodsType, page);
            currentChooseId = 0;
            chooseKuang.localPosition = new Vector3(3000, 3000, 0);
            buy.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
            ClearDetals();
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "button"));
        }
    }

    private void NormalShop(bool arg0)
    {
        if (arg0)
        {
            page = 1;
            pageNum.text = page.ToString();
            shopType = ShopType.NormalShop;
            ShowGoods(shopType, goodsType, page);
            currentChooseId = 0;
            chooseKuang.localPosition = new Vector3(3000, 3000, 0);
            buy.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
            ClearDetals();
            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)UISoundID.msg_SoundPlay, "button"));
        }
    }

    /// <summary>
    /// Each row's ID string goes through int.Parse, so a non-numeric ID throws. List order follows
    /// the dictionary's value order, and that order is the order in which goods appear on the
    /// pages.
    /// </summary>
    private void InitGoodsId()
    {
        NormalGoodsId.Clear();
        RMBGoodsId.Clear();

        foreach (var item in ShopSheet.GetDictionary().Values)
        {
            NormalGoodsId.Add(int.Parse(item.ID));
        }
        foreach (var item2 in RMBshopSheet.GetDictionary().Values)
        {
            RMBGoodsId.Add(int.Parse(item2.ID));
        }
    }

    /// <summary>
    /// Every Show calls InitPos on each slot again, and all slots start hidden until ShowGoods
    /// enables the ones it fills.
    /// </summary>
    private void InitGoodsGridPos()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            int num = i;
            goods[num].InitPos();
            goods[num].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the ids whose sheet Classes equals the goods type, then fills slots from index 0 with
    /// the items that start at (page - 1) * 12.
    /// </summary>
    private void ShowGoods(ShopType stype, GoodsType gtype, int page)
    {
        ClearBag();
        switch (stype)
        {
            case ShopType.NormalShop:
                List<int> showGoods = new List<int>();
                for (int i = 0; i < NormalGoodsId.Count; i++)
                {
                    int num = i;
                    ShopSheet sheet = ShopSheet.Get(NormalGoodsId[num].ToString());
                    if (sheet.Classes == (int)gtype)
                    {
                        showGoods.Add(NormalGoodsId[num]);
                    }
                }

                // With 15 matching items on page 2, begin is 12, so count stays below 15 - 12 = 3
                // and items 12 to 14 fill slots 0 to 2. On a page past the end that difference is
                // zero or negative, and no slot is shown.
                int begin = (page - 1) * 12;
                int count = 0;
                for (int i = begin; i < begin + 12; i++)
                {
                    int num1 = i;
                    if (count < showGoods.Count - begin)
                    {
                        goods[count].gameObject.SetActive(true);
                        goods[count].Show(showGoods[num1], stype);
                        count++;
                    }
                }
                break;

            case ShopType.RMBShop:
                List<int> showGoods2 = new List<int>();
                for (int i = 0; i < RMBGoodsId.Count; i++)
                {
                    int num = i;
                    RMBshopSheet sheet = RMBshopSheet.Get(RMBGoodsId[num].ToString());
                    if (sheet.Classes == (int)gtype)
                    {
                        showGoods2.Add(RMBGoodsId[num]);
                    }
                }
                // Same paging as the normal branch, applied to the RMB list.
                int begin2 = (page - 1) * 12;
                int count2 = 0;
                for (int i = begin2; i < begin2 + 12; i++)
                {
                    int num1 = i;
                    if (count2 < showGoods2.Count - begin2)
                    {
                        goods[count2].gameObject.SetActive(true);
                        goods[count2].Show(showGoods2[num1], stype);
                        count2++;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Hides every slot, so a page with fewer than twelve items shows no stale entries from the
    /// last draw.
    /// </summary>
    private void ClearBag()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            int num = i;
            goods[num].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps type codes "1" to "9" to a display label, with "1" and "3" giving the same label. Any
    /// other code, or a missing one, clears the label.
    /// </summary>
    private void ShowEquType(GoodsItemSheet item)
    {
        if (item.Type == "1")
        {
            equType.text = "单手";
        }
        else if (item.Type == "2")
        {
            equType.text = "双手";
        }
        else if (item.Type == "3")
        {
            equType.text = "单手";
        }
        else if (item.Type == "4")
        {
            equType.text = "衣服";
        }
        else if (item.Type == "5")
        {
            equType.text = "轻甲";
        }
        else if (item.Type == "6")
        {
            equType.text = "重甲";
        }
        else if (item.Type == "7")
        {
            equType.text = "戒指";
        }
        else if (item.Type == "8")
        {
            equType.text = "头饰";
        }
        else if (item.Type == "9")
        {
            equType.text = "背饰";
        }
        else
        {
            equType.text = string.Empty;
        }
    }

    /// <summary>
    /// Clears the property rows, then writes each non-zero stat into the next free row (Pos1, Pos2
    /// and so on) in the fixed order below. An item with only attack and HP puts attack in Pos1 and
    /// HP in Pos2. propertyPos needs as many Pos rows as the item has non-zero stats.
    /// </summary>
    private void ShowGoodsDetal(int Id)
    {
        icon.gameObject.SetActive(true);
        Text[] componentsInChildren = propertyPos.GetComponentsInChildren<Text>();
        foreach (Text item in componentsInChildren)
        {
            item.text = string.Empty;
        }
        GoodsItemSheet sheet = GoodsItemSheet.Get(Id.ToString());
        ShowEquType(sheet);
        names.text = sheet.Name;
        introduce.text = sheet.Info;
        int index = 1;
        if (sheet.PhyAtk != 0)
        {
            GetProName("攻击", sheet.PhyAtk, index);
            index++;
        }
        if (sheet.MagAtk != 0)
        {
            GetProName("魔攻", sheet.MagAtk, index);
            index++;
        }
        if (sheet.PhyDef != 0)
        {
            GetProName("防御", sheet.PhyDef, index);
            index++;
        }
        if (sheet.MagDef != 0)
        {
            GetProName("魔防", sheet.MagDef, index);
            index++;
        }
        if (sheet.Act != 0)
        {
            GetProName("行动力", sheet.Act, index);
            index++;
        }
        if (sheet.Cri != 0)
        {
            GetProName("暴击", sheet.Cri, index);
            index++;
        }
        if (sheet.CriValue != 0)
        {
            GetProName("暴伤", sheet.CriValue, index);
            index++;
        }
        if (sheet.ConRes != 0)
        {
            GetProName("抵抗", sheet.ConRes, index);
            index++;
        }
        if (sheet.HP != 0)
        {
            GetProName("HP", sheet.HP, index);
            index++;
        }
        if (sheet.MP != 0)
        {
            GetProName("MP", sheet.MP, index);
            index++;
        }
        if (sheet.HPRec != 0)
        {
            GetProName("回血", sheet.HPRec, index);
            index++;
        }
        if (sheet.MPRec != 0)
        {
            GetProName("回蓝", sheet.MPRec, index);
            index++;
        }
        if (sheet.Move != 0)
        {
            GetProName("移动", sheet.Move, index);
            index++;
        }
        if (sheet.View != 0)
        {
            GetProName("视距", sheet.View, index);
            index++;
        }
    }

    /// <summary>
    /// Finds the row by name, so index must match a child named "Pos" plus index under propertyPos
    /// that has "Text" and "Num" children.
    /// </summary>
    private void GetProName(string name, int pro, int index)
    {
        Transform transform = propertyPos.Find("Pos" + index);
        transform.Find("Text").GetComponent<Text>().text = name;
        transform.Find("Num").GetComponent<Text>().text = pro.ToString();
    }

    /// <summary>
    /// msgIds is set only in OnAwake, so this check skips unregistering for a panel that never
    /// registered.
    /// </summary>
    private void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
            Resources.UnloadUnusedAssets();
        }
    }
}
