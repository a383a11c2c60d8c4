/*
 * Runs the in-battle shop panel. OnAwake finds its child widgets, wires the buttons and toggles,
 * loads shop ids from ShopSheet, draws bag page 1 and shop page 1, and then registers for
 * messages. Shop goods are filtered by weapon or armour type and shown ten per page; the bag shows
 * 24 item buttons per page, taken from InterimManager's temp items. Picking a shop slot arrives as
 * message 2249 and switches the panel to buy mode, while clicking a bag icon switches it to sell
 * mode. Buy and sell send request messages, and replies 2250 and 2252 refresh the money text. A
 * shared selection frame is reparented onto the chosen slot and is hidden by moving it to
 * 3000,3000.
 */
using System;
using System.Collections.Generic;
using protobuf;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 商店ui
/// </summary>
public class UIInBattleShopPanelLogic : UIBase {
    /// <summary>
    /// 商店物品
    /// </summary>
    private Transform GoodsPos;
    /// <summary>
    /// 退出按钮
    /// </summary>
    private Button close;
    /// <summary>
    /// 商品数值详细
    /// </summary>
    private Transform propertyPos;
    /// <summary>
    /// 商店的物品
    /// </summary>
    private GoodsInShopScript[] goods;
    /// <summary>
    /// 物品的icon
    /// </summary>
    private Image icon;
    /// <summary>
    /// 物品名字
    /// </summary>
    private Text names;
    /// <summary>
    /// 物品的简介
    /// </summary>
    private Text introduce;
    /// <summary>
    /// 物品类型
    /// </summary>
    private Text equType;
    /// <summary>
    /// 商店翻页按钮
    /// </summary>
    private Button pageUp;
    /// <summary>
    /// 商店翻页按钮
    /// </summary>
    private Button pageDowm;
    /// <summary>
    /// 背包翻页按钮
    /// </summary>
    private Button bagPageUp;
    /// <summary>
    /// 背包翻页按钮
    /// </summary>
    private Button bagPageDown;
    /// <summary>
    /// 购买按钮
    /// </summary>
    private Button buyOK;
    /// <summary>
    /// 出售按钮
    /// </summary>
    private Button soldOk;
    /// <summary>
    /// 出售价格
    /// </summary>
    private Text soldCost;
    /// <summary>
    /// 自己的钱
    /// </summary>
    private Text myMoney;
    /// <summary>
    /// 自己的钻石数
    /// </summary>
    private Text myDiamo;
    /// <summary>
    /// 商店当前的页数
    /// </summary>
    private Text pageNum;
    /// <summary>
    /// 背包的物品button
    /// </summary>
    private Button[] goodButtons;
    /// <summary>
    /// 背包物品位置
    /// </summary>
    private Transform goodsPos;
    /// <summary>
    /// 商店类型
    /// </summary>
    private ShopType shopType;
    /// <summary>
    /// 物品类型
    /// </summary>
    private ShopGoodsType goodsType;
    /// <summary>
    /// 武器类型按钮
    /// </summary>
    private Toggle weaponBtn;
    /// <summary>
    /// 装备类型按钮
    /// </summary>
    private Toggle armorBtn;
    /// <summary>
    /// 当前选择的物品Id
    /// </summary>
    private int currentChooseId;
    /// <summary>
    /// 当前选择的背包物品id
    /// </summary>
    private long currentChooseBag;
    /// <summary>
    /// 商店页数
    /// </summary>
    private int page;
    /// <summary>
    /// 我的背包页数
    /// </summary>
    private int bagPages;
    /// <summary>
    /// 选择框
    /// </summary>
    private Transform chooseKunag;
    /// <summary>
    /// 物品详细
    /// </summary>
    private Transform goodsDetal;

    /// <summary>
    /// 普通商店的id列表
    /// </summary>
    private List<int> NormalGoodsId = new List<int>();
    /// <summary>
    /// rmb商店的id列表
    /// </summary>
    private List<int> RMBGoodsId = new List<int>();
    /// <summary>
    /// Set true by a bag icon click and false by a shop pick (2249). Shop paging and the type
    /// toggles hide the selection frame only while this is false, and bag paging only while it is
    /// true, so the frame stays on whichever side is not being paged.
    /// </summary>
    private bool inBag;//是否选择的背包


    #region 消息处理

    /// <summary>
    /// Handles the message ids registered in OnAwake: 2249 selects a shop item, 2250 completes a
    /// trade, 2252 updates money only, PlayerEquip replaces the battle bag.
    /// </summary>
    public override void ProcessEvent(MsgBase msg)
    {
        switch (msg.msgId)
        {
            case 2249:
                // For 2249, data holds the goods table id and data1 holds the Image of the clicked
                // shop slot; an unboxing cast to the wrong type throws InvalidCastException.
                MsgBaseObject show = (MsgBaseObject)msg;
                int ids = (int)show.data;
                var img = (Image)show.data1;
                Sprite spr = img.sprite;
                // Reparenting first and then zeroing local position and setting unit scale centres
                // the frame on the new slot at its own size.
                chooseKunag.SetParent(img.transform);
                chooseKunag.localPosition = Vector3.zero;
                chooseKunag.transform.localScale = Vector3.one;
                inBag = false;
                goodsDetal.gameObject.SetActive(true);
                icon.gameObject.SetActive(true);
                icon.sprite = spr;
                currentChooseId = ids;
                ShowGoodsDetal(ids);
                soldOk.gameObject.SetActive(false);
                buyOK.gameObject.SetActive(true);

                MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"button",1f));

                break;
            case 2250:
                MsgBaseObject msgs = (MsgBaseObject)msg;
                // data carries the updated money amount as an int.
                var mo = (int)msgs.data;
                myMoney.text = mo.ToString();
                UIManager.Instance.ShowText(UIWidth.ShowText,null,"交易成功",transform);
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"getmoney",1f));
                // Redraws the current bag page from InterimManager's temp items, so the bag
                // reflects the finished trade.
                ShowBag(bagPages);
                break;
            case (ushort)CSsysEvent.PlayerEquip://(List<Equip>) the battle bag after a trade
                // This case only hands the list to InterimManager and does not redraw; the bag is
                // redrawn only in the 2250 case.
                InterimManager.Instance.GetItemInShop((List<Equip>)((MsgBaseObject)msg).data);
                break;
            case 2252:
                MsgBaseObject mssg = (MsgBaseObject)msg;
                // Money-only update: unlike 2250, it shows no success text and does not redraw the
                // bag.
                var gg = (int)mssg.data;
                myMoney.text = gg.ToString();
                MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"getmoney",1f));
                break;

        }
    }

    #endregion
    
    #region 初始化
    public override void OnAwake()
    {
        // These paths must match the prefab hierarchy. Find returns null for a missing child, and
        // the chained GetComponent call then throws NullReferenceException.
        GoodsPos=transform.Find("Shop/GoodsGrid");//拿到商店的物品(单个物品)
        close=transform.Find("Shop/close").GetComponent<Button>();//拿到退出按钮
        propertyPos=transform.Find("Shop/GoodsDetal/Property/TextPos");
        // Hierarchy order of the GoodsInShopScript children fixes slot order; ShowGoods fills
        // slots 0 to 9, so at least ten are needed.
        goods=GoodsPos.GetComponentsInChildren<GoodsInShopScript>();
        icon=transform.Find("Shop/GoodsDetal/Icon").GetComponent<Image>();//图标
        names=transform.Find("Shop/GoodsDetal/Name").GetComponent<Text>();
        introduce=transform.Find("Shop/GoodsDetal/Introduce").GetComponent<Text>();//简介
        equType=transform.Find("Shop/GoodsDetal/wType").GetComponent<Text>();
        pageUp=transform.Find("Shop/shopPage/pageUp").GetComponent<Button>();
        pageDowm=transform.Find("Shop/shopPage/pageDown").GetComponent<Button>();
        bagPageUp=transform.Find("Shop/BagPage/pageUp").GetComponent<Button>();
        bagPageDown=transform.Find("Shop/BagPage/pageDown").GetComponent<Button>();
        buyOK=transform.Find("Shop/buy").GetComponent<Button>();
        soldOk=transform.Find("Shop/Sold").GetComponent<Button>();
        soldCost=transform.Find("Shop/Sold/soldCost").GetComponent<Text>();
        myMoney=transform.Find("Shop/MyProperty/MoneyText").GetComponent<Text>();
        myDiamo=transform.Find("Shop/MyProperty/DiamoText").GetComponent<Text>();
        pageNum=transform.Find("Shop/Page").GetComponent<Text>();
        // Every Button under Shop/Bag becomes a bag slot; ShowBag indexes up to 24 of them per
        // page.
        goodButtons=transform.Find("Shop/Bag").GetComponentsInChildren<Button>();
        goodsPos=transform.Find("Shop/Bag");
        chooseKunag=transform.Find("Shop/chooseKuang");
        goodsDetal=transform.Find("Shop/GoodsDetal");
        weaponBtn=transform.Find("Shop/weaponBtn").GetComponent<Toggle>();
        armorBtn=transform.Find("Shop/armorBtn").GetComponent<Toggle>();


        pageDowm.onClick.AddListener (PageUp);
        pageUp.onClick.AddListener (PageDown);
        bagPageUp.onClick.AddListener (BagPageUp);
        bagPageDown.onClick.AddListener (BagPageDown);
        buyOK.onClick.AddListener (BuyOK);
        soldOk.onClick.AddListener (SoldOk);
        weaponBtn.onValueChanged.AddListener (WeaponBtn);
        armorBtn.onValueChanged.AddListener (ArmorBtn);
        // Closing only deactivates the panel, so page, bagPages and the current selection survive
        // until it is shown again.
        close.onClick.AddListener (()=>{
            gameObject.SetActive(false);
            SendMsg(new MsgBase(2074));
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"close",1f));
        });//退出button监听

        icon.gameObject.SetActive(false);//隐藏图标

        // Both the shop page and the bag page are 1-based.
        page=1;
        bagPages=1;
        shopType=ShopType.NormalShop;
        goodsType=ShopGoodsType.weapon;

        //把自己的钱和钻石显示出来
        myMoney.text=PlayerManager.Instance.user.cash.ToString();
        myDiamo.text=PlayerManager.Instance.user.diamo.ToString();
        // Order matters: ShowGoods filters NormalGoodsId, so the ids must be loaded first, and
        // InitGoodsGridPos hides every slot before ShowGoods enables the used ones.
        InitGoodsId();//初始化商品id
        InitGoodsGridPos();//初始化商品位置
        ShowBag(bagPages);//显示我的物品
        ShowGoods(shopType,goodsType,page);//显示商品
        soldOk.gameObject.SetActive(false);//隐藏出售按钮
        buyOK.gameObject.SetActive(false);//隐藏购买按钮
        goodsDetal.gameObject.SetActive(false);//隐藏详细物品
        // The frame is parked far outside the view instead of being deactivated, so the selection
        // handlers only need to reparent it and reset its position.
        chooseKunag.localPosition=new Vector3(3000f,3000f);//选择框藏到看不见的位置
        inBag=false;
        msgIds=new ushort[]{
            2249,//选择
            2250,//购买
            2252,
            (ushort)CSsysEvent.PlayerEquip
        };
        // msgIds must be assigned before registering; OnDestroy unregisters only when msgIds is
        // non-null.
        RegistSelf (this,msgIds);
    }

    #endregion
    #region 按钮定义
    /// <summary>
    /// 装备按钮
    /// </summary>
    /// <param name="arg0"></param>
    private void ArmorBtn(bool arg0)
    {
        // onValueChanged fires for both on and off, so only the toggle being switched on resets to
        // page 1 and reloads the goods.
        if(arg0)
        {
            goodsType=ShopGoodsType.aromur;
            page=1;
            ShowGoods(shopType,goodsType,page);
            pageNum.text="1";
            if(!inBag)
                chooseKunag.localPosition=new Vector3(3000f,3000f);//选择框藏到看不见的位置
        }
    }

    /// <summary>
    /// 武器按钮
    /// </summary>
    /// <param name="arg0"></param>
    private void WeaponBtn(bool arg0)
    {
        if(arg0)
        {
            goodsType=ShopGoodsType.weapon;
            page=1;
            ShowGoods(shopType,goodsType,page);
            pageNum.text="1";
            if(!inBag)
                chooseKunag.localPosition=new Vector3(3000f,3000f);//选择框藏到看不见的位置
        }
    }

    /// <summary>
    /// 翻页下
    /// </summary>
    private void PageDown()
    {
        // Stops at page 1; the click sound is sent only when the page really changes.
        if(page<=1)
            return;
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"button",1f));
        page--;
        ShowGoods(shopType,goodsType,page);
        pageNum.text=page.ToString();
        if(!inBag)
            chooseKunag.localPosition=new Vector3(3000f,3000f);//选择框藏到看不见的位置

    }

    /// <summary>
    /// 翻页上
    /// </summary>
    private void PageUp()
    {
        //每页显示 10个
        int sum=0;
        // Repeats the ShowGoods filter (weapon types "1"–"3", armour types "4"–"7") to count the
        // pages, always over NormalGoodsId whatever shopType is.
        List<int> temps = new List<int>();
        for(int i=0;i<NormalGoodsId.Count;i++)
        {
            int index=i;
            GoodsItemSheet t=GoodsItemSheet.Get(NormalGoodsId[index].ToString());
            if(goodsType==ShopGoodsType.weapon)
            {
                if(t.Type=="1"||t.Type=="2"||t.Type=="3")
                {
                    temps.Add(NormalGoodsId[index]);
                }
            }else if(goodsType==ShopGoodsType.aromur)
            {
                if(t.Type=="4"||t.Type=="5"||t.Type=="6"||t.Type=="7")
                {
                    temps.Add(NormalGoodsId[index]);
                }
            }

        }
        // This loop only counts, so sum ends equal to temps.Count.
        for(int i=0;i<temps.Count;i++)
        {
            int index=i;
            sum++;
        }
        // Float division gives a partial last page. With 23 items the limit is 2.3, so pages 1 and
        // 2 can advance and page 3 stops; with 20 items page 2 stops; with 0 items page 1 stops.
        if(page>=(float)sum/10f)
            return;
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"button",1f));
        page++;
        if(!inBag)
            chooseKunag.localPosition=new Vector3(3000f,3000f);//选择框藏到看不见的位置
        ShowGoods(shopType,goodsType,page);
        pageNum.text=page.ToString();

    }

    /// <summary>
    /// 背包页往下
    /// </summary>
    private void BagPageDown()
    {
        // The bag is redrawn even when already on page 1.
        if(bagPages>1)
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"button",1f));
            bagPages--;
            if(inBag)
                chooseKunag.localPosition = new Vector3(3000f,3000f);
        }
        ShowBag(bagPages);
    }

    /// <summary>
    /// 背包页往上
    /// </summary>
    private void BagPageUp()
    {
        // Pages hold 24 items. With 50 items the limit is about 2.08, so pages 1 and 2 advance and
        // page 3 stops. The redraw below runs either way.
        if(bagPages<(InterimManager.Instance.interItems.GetTemp().Count/ 24f))
        {
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"button",1f));
            if(inBag)
                chooseKunag.localPosition = new Vector3(3000f,3000f);
            bagPages++;
        }
        ShowBag(bagPages);

    }

    /// <summary>
    /// 购买
    /// </summary>
    private void BuyOK()
    {
        // Normal shop purchases send 12035 and RMB shop purchases send 12036, each with the
        // selected table id and a count of 1. The buy button is shown only after a shop pick
        // (2249), so currentChooseId is then a shop item.
        switch(shopType)
        {
            case ShopType.NormalShop:
                SendMsg((new MsgBaseObject(12035, currentChooseId,1)));
                break;
            case ShopType.RMBShop:
                SendMsg((new MsgBaseObject(12036, currentChooseId,1)));
                break;
        }
        MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"button",1f));
    }

    /// <summary>
    /// 出售
    /// </summary>
    private void SoldOk()
    {
        switch(shopType)
        {
            // On the new-player map the sale is reported by goods table id to
            // Battle_NewPlayerLogic, followed by message 2292. Every other sale sends 12037 with
            // the bag instance id (a long) stored by the icon click.
            case ShopType.NormalShop:
                //新手
                if(BattleManager.mapType==MapType.MapNewPlayer)//新手
                {
                    //选择的物品id,报给新手
                    Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.SellEquip,currentChooseId);
                    if(BattleManager.mapType==MapType.MapNewPlayer)//新手
                    {
                        SendMsg(new MsgBase(2292));
                    }
                }
                else
                {
                    SendMsg((new MsgBaseObject(12037, currentChooseBag,1)));
                }
                break;
            case ShopType.RMBShop:
                SendMsg((new MsgBaseObject(12037, currentChooseBag,1)));
                break;
        }


        //隐藏所有详细信息
        names.text=string.Empty;
        introduce.text=string.Empty;
        equType.text=string.Empty;
        foreach(var item in propertyPos.GetComponentsInChildren<Text>())
        {
            item.text=string.Empty;
        }

    }
    #endregion

    #region 初始化函数

    /// <summary>
    /// 初始化商品id
    /// </summary>
    private void InitGoodsId()
    {
        // Appends one id per ShopSheet row. int.Parse throws FormatException on a non-numeric ID,
        // and order follows the dictionary's enumeration.
        foreach(var item in ShopSheet.GetDictionary().Values)
        {
            NormalGoodsId.Add(int.Parse(item.ID));
        }
    }

    /// <summary>
    /// 初始化商品表格
    /// </summary>
    private void InitGoodsGridPos()
    {
        for(int i=0;i<goods.Length;i++)
        {
            int index=i;
            // Each slot runs its InitPos and then starts hidden; ShowGoods re-enables only the
            // slots that get an item.
            goods[index].InitPos();
            goods[index].gameObject.SetActive(false);
        }
    }



    #endregion


    #region 商店相关函数

    /// <summary>
    ///展示商品显示
    /// </summary>
    ///<param name="stype">商店类型</param>
    ///<param name="gtype">物品类型（武器，装备）</param>
    ///<param name="page">当前页数</param>
    public void ShowGoods(ShopType stype,ShopGoodsType gtype,int page )
    {
        // Despite the name, ClearBag hides the shop slots, so a page with fewer than ten items
        // leaves no stale slots.
        ClearBag();//清除商店
        switch(stype)
        {
            case ShopType.NormalShop:
                List<int> temp = new List<int>();
                for(int i=0;i<NormalGoodsId.Count;i++)
                {
                    int index=i;
                    GoodsItemSheet t=GoodsItemSheet.Get(NormalGoodsId[index].ToString());
                    if(gtype==ShopGoodsType.weapon)
                    {
                        if(t.Type=="1"||t.Type=="2"||t.Type=="3")
                        {
                            temp.Add(NormalGoodsId[index]);
                        }
                    }else if(gtype==ShopGoodsType.aromur)
                    {
                        if(t.Type=="4"||t.Type=="5"||t.Type=="6"||t.Type=="7")
                        {
                            temp.Add(NormalGoodsId[index]);
                        }
                    }
                }
                // count always equals i − pageMin, so the test is the same as index < temp.Count.
                // Example: page 2 with 14 matches gives pageMin 10, and slots 0–3 show
                // temp[10]–temp[13].
                int pageMin=(page-1)*10;
                int count=0;
                for(int i=pageMin;i<(pageMin+10);i++)
                {
                    int index=i;
                    if(count<(temp.Count-pageMin))
                    {
                        goods[count].gameObject.SetActive(true);
                        goods[count].Show(temp[index],stype);
                        count++;
                    }
                }
                break;
            case ShopType.RMBShop:
                List<int> temps = new List<int>();
                for(int i=0;i<RMBGoodsId.Count;i++)
                {
                    int index=i;
                    RMBshopSheet t=RMBshopSheet.Get(RMBGoodsId[index].ToString());
                    // RMB goods are matched by comparing the sheet's Classes value to the integer
                    // value of the goods-type enum.
                    if(t.Classes==(int)gtype)
                    {
                        temps.Add(RMBGoodsId[index]);
                    }
                }
                int pageMins=(page-1)*10;
                int counts=0;
                for(int i=pageMins;i<(pageMins+10);i++)
                {
                    int index=i;
                    if(counts<(temps.Count-pageMins))
                    {
                        goods[counts].gameObject.SetActive(true);
                        goods[counts].Show(temps[index],stype);
                        counts++;
                    }
                }
                break;
        }

    }
    /// <summary>
    /// 清除商店
    /// </summary>
    private void ClearBag()
    {
        for(int i=0;i<goods.Length;i++)
        {
            goods[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 展示物品的详细数据
    /// </summary>
    private void ShowGoodsDetal(int Id)
    {
        // Clears every property row, then fills rows Pos1, Pos2… in a fixed stat order for each
        // nonzero stat, so rows are packed with no gaps. For example, with only PhyAtk 5 and HP
        // 100, Pos1 shows 攻击 5 and Pos2 shows HP 100. Up to 14 rows can be needed.
        icon.gameObject.SetActive(true);
        //清除物品详细
        foreach(var items in propertyPos.GetComponentsInChildren<Text>())
        {
            items.text=string.Empty;
        }
        //显示物品详细
        GoodsItemSheet items2=GoodsItemSheet.Get(Id.ToString());
        ShowEquType(items2);
        names.text=items2.Name;
        introduce.text=items2.Info;
        int index = 1;
        if(items2.PhyAtk!=0)
        {
            GetProName("攻击",items2.PhyAtk,index);
            index++;
        }
        if(items2.MagAtk!=0)
        {
            GetProName("魔攻",items2.MagAtk,index);
            index++;
        }
        if(items2.PhyDef!=0)
        {
            GetProName("防御",items2.PhyDef,index);
            index++;
        }
        if(items2.MagDef!=0)
        {
            GetProName("魔防",items2.MagDef,index);
            index++;
        }
        if(items2.Act!=0)
        {
            GetProName("行动力",items2.Act,index);
            index++;
        }
        if(items2.Cri!=0)
        {
            GetProName("暴击",items2.Cri,index);
            index++;
        }
        if(items2.CriValue!=0)
        {
            GetProName("暴伤",items2.CriValue,index);
            index++;
        }
        if(items2.ConRes!=0)
        {
            GetProName("抵抗",items2.ConRes,index);
            index++;
        }
        if(items2.HP!=0)
        {
            GetProName("HP",items2.HP,index);
            index++;
        }
        if(items2.MP!=0)
        {
            GetProName("MP",items2.MP,index);
            index++;
        }
        if(items2.HPRec!=0)
        {
            GetProName("回血",items2.HPRec,index);
            index++;
        }
        if(items2.MPRec!=0)
        {
            GetProName("回蓝",items2.MPRec,index);
            index++;
        }
        if(items2.Move!=0)
        {
            GetProName("移动",items2.Move,index);
            index++;
        }
        if(items2.View!=0)
        {
            GetProName("视距",items2.View,index);
            index++;
        }
    }

    /// <summary>
    /// 拿到数值详细的界面，并赋值
    /// </summary>
    private void GetProName(string name,int pro,int index)
    {
        // Needs a child named "Pos" plus the index, holding "Text" and "Num" children; if one is
        // missing, Find returns null and the next call throws.
        Transform t = propertyPos.Find("Pos"+index);
        t.Find("Text").GetComponent<Text>().text=name;
        t.Find("Num").GetComponent<Text>().text=pro.ToString();
    }

    /// <summary>
    /// 展示物品类型（武器，装备类型）
    /// </summary>
    private void ShowEquType(GoodsItemSheet item)
    {
        // Types 1 and 3 share one label, and any unlisted type clears the label.
        if(item.Type=="1"||item.Type=="3")
        {
            equType.text="单手";
        }else if(item.Type=="2")
        {
            equType.text="双手";
        }else if(item.Type=="4")
        {
            equType.text="衣服";
        }else if(item.Type=="5")
        {
            equType.text="轻甲";
        }else if(item.Type=="6")
        {
            equType.text="重甲";
        }else if(item.Type=="7")
        {
            equType.text="戒指";
        }else if(item.Type=="8")
        {
            equType.text="头饰";
        }else if(item.Type=="9")
        {
            equType.text="背饰";
        }else
        {
            equType.text=string.Empty;
        }
    }

    /// <summary>
    /// 展示我的背包
    /// </summary>
    public void ShowBag(int page)
    {
        // index counts every item from 1 in dictionary enumeration order, so page p covers items
        // (p−1)*24+1 to p*24. For example, page 2 maps items 25–48 to buttons 0–23. count advances
        // for every item in range, so an item whose status is not 0 leaves its button hidden.
        ClearMyBag();//先清理背包
        int count = 0;
        int index = 1;//背包是有序的，1表示第一个
        foreach(var items in InterimManager.Instance.interItems.GetTemp().Values)
        {
            if(index>(page*24))
            {
                break;//如果超出范围就停止寻找
            }
            if(index>((page-1)*24))
            {
                // Only items whose status is 0 get an icon.
                if(items.status==0)//返回数据库中的背包物品
                {
                    ShowBagIcon(items.pid,items.id,goodButtons[count].image);//调用展示物品，并传入位置信息

                }
                count++;
            }
            index++;
            //一页只展示24个，所以要往后寻找
        }
    }

    /// <summary>
    /// 商店回到第一页并隐藏按钮和物品详细
    /// </summary>
    public void SetCurrentPage()
    {
        // Only resets the page number and hides the buy, sell and detail widgets; it does not
        // redraw the goods or update pageNum's text.
        page = 1;
        buyOK.gameObject.SetActive(false);
        soldOk.gameObject.SetActive(false);
        goodsDetal.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示物品icon并允许点击详细出现 
    /// </summary>
    private void ShowBagIcon(long id,int gid,Image img)
    {
        img.gameObject.SetActive(true);
        img.name=id.ToString();
        GoodsItemSheet items = GoodsItemSheet.Get(gid.ToString());
        // The icon sprite is looked up in "ItemIcon" by the table's Image name.
        Sprite spr=UIManager.Instance.ShowSprite("ItemIcon",items.Image,"Panel_UINewBattleField");
        img.sprite=spr;
        //按下展示详细物品
        img.GetComponent<Button>().onClick.AddListener(()=>{
            chooseKunag.SetParent(img.transform);
            chooseKunag.localPosition=Vector3.zero;
            chooseKunag.transform.localScale=Vector3.one;
            currentChooseBag=id;
            goodsDetal.gameObject.SetActive(true);
            icon.sprite=spr;
            currentChooseId=int.Parse(items.ID);
            ShowGoodsDetal(int.Parse(items.ID));
            
            MsgCenter.Instance.SendToMsg(new MsgBaseObject(24011,"button",1f));
            soldOk.gameObject.SetActive(true);
            // The sell price is a quarter of the table Value, truncated: a Value of 130 gives
            // 32.5, shown as 32.
            soldCost.text=((int)(items.Value*0.25)).ToString();
            buyOK.gameObject.SetActive(false);
            if(BattleManager.mapType==MapType.MapNewPlayer)//新手
            {
                SendMsg(new MsgBase(2292));
            }
            inBag=true;
        });

    }

    /// <summary>
    /// 清除背包
    /// </summary>
    private void ClearMyBag()
    {
        for(int i=0;i<goodButtons.Length;i++)
        {
            int index=i;
            // RemoveAllListeners drops only listeners added from code; listeners set up in the
            // inspector remain.
            goodButtons[index].onClick.RemoveAllListeners();
            goodButtons[index].gameObject.SetActive(false);
        }
    }

    #endregion
    #region OnDestroy
    private void OnDestroy()
    {
        // msgIds is null only if OnAwake never ran, and unused assets are unloaded only when
        // unregistering.
        if(msgIds!=null)
        {
            UnRegistSelf(this,msgIds);
            Resources.UnloadUnusedAssets();
        }  
    }
    #endregion
}
