/*
 * Drives the battle HUD and map scene for the BeingSingle mode as a view on top of
 * SlgBattleBaseView that reacts to numbered messages. Awake runs Init, which looks up UI nodes by
 * path, wires the buttons and registers the message ids. It then runs Loading, which waits for
 * asset bundles and runs LoadMapRes as a chain of nested coroutine callbacks that build terrain,
 * roles, obstacles and pickups in a fixed order. Afterwards ProcessEvent routes each message to
 * helpers that spawn or remove roles and pickups, shrink the playable area, fill rank boards and
 * show weapon or revive prompts, then passes it on to ProcessEventBase. Minimap icons come from
 * two growing Image pools, friend and enemy, where a disabled icon counts as free. OnDestroy
 * unregisters the ids and clears the shared managers.
 */
using UnityEngine;
using System.Collections;
using System;
using protobuf;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;
public class SlgBattleView_BeingSingle : SlgBattleBaseView {

	/// <summary>
	/// Death panel, shown by message 2018 through SetDiedDaoJiShi and hidden by 2019 and by Init.
	/// </summary>
	private GameObject diedTime;

	private Text diedFont;
	/// <summary>
	/// Five icons shown from index 0 upward by SetAlive; Init fills every slot, so SetAlive must
	/// not run before Init.
	/// </summary>
	private Image[] alive = new Image[5];

	/// <summary>
	/// Shows the count carried by message 2078.
	/// </summary>
	private Text remainderText;

	/// <summary>
	/// Visible only while the map is open; Init hides it and both map-opening paths show it.
	/// </summary>
	private Button map_Btn_Open;

	/// <summary>
	/// Visible while the map is hidden, and clicking it opens the map; message 2038 checks whether
	/// it is active to decide between opening and closing.
	/// </summary>
	private Button map_Btn_Close;
	
	private GameObject map;

	/// <summary>
	/// This is the Button on the Map node itself, so a click on the open map closes it.
	/// </summary>
	private Button map_Close;

	/// <summary>
	/// Template cloned by AddRoleBaseFriend for ally minimap icons; tempEnemy plays the same part
	/// for enemies.
	/// </summary>
	private Image tempFriend;

	private Image tempEnemy;

	private Transform friendTs;

	private Transform enemyTs;

	/// <summary>
	/// Pool of ally minimap icons, where an enabled entry is in use and a disabled one is free for
	/// FindImageUnEnabled; the pool only grows, five at a time.
	/// </summary>
	public List<Image> friend = new List<Image>();

	public List<Image> enemy = new List<Image>();

	/// <summary>
	/// Parent under the map background that in-use icons are moved into.
	/// </summary>
	private Transform roleBase;

	/// <summary>
	/// Icon kept for the local player; CloseMapRoleBase does not disable it and the pools never
	/// hand it out.
	/// </summary>
	private Image myRoleBase;

	/// <summary>
	/// Parent of all rank rows; RankTextClear blanks the Texts under it.
	/// </summary>
	private Transform rankText;

	private Transform rankKill1;

	private Transform rankKill2;

	private Transform rankKill3;

	private Transform rankDamage1;

	private Transform rankDamage2;

	private Transform rankDamage3;

	private Transform rankHurt1;

	private Transform rankHurt2;

	private Transform rankHurt3;

	private Transform rankCure1;

	private Transform rankCure2;

	private Transform rankCure3;

	/// <summary>
	/// Text children of each rank row in hierarchy order; ShowRank writes indexes 0, 1 and 2, so
	/// each row needs at least three Text children.
	/// </summary>
	private Text[] kill1;
	private Text[] kill2;
	private Text[] kill3;

	private Text[] damage1;
	private Text[] damage2;
	private Text[] damage3;

	private Text[] hurt1;
	private Text[] hurt2;
	private Text[] hurt3;


	private Text[] cure1;
	private Text[] cure2;
	private Text[] cure3;

	/// <summary>
	/// Result panel, hidden in Init and shown by message 2075.
	/// </summary>
	private Transform battleWin;

	/// <summary>
	/// Shows the sprite of the pickup offered by message 2073; clicking it runs WeaponGet.
	/// </summary>
	private Button weaponGet;

	/// <summary>
	/// Hand choice buttons, shown by WeaponGet only when both hand icons are visible, and hidden
	/// again by either choice or by message 2074.
	/// </summary>
	private Button currentLeft;

	private Button currentRight;

	/// <summary>
	/// Panel of four quick equipment buttons wired by InitFirstEqu; clicking any of them hides the
	/// whole panel.
	/// </summary>
	private Transform FirstQuickEqu;

	private Button equ1;
	private Button equ2;
	private Button equ3;
	private Button equ4;

	/// <summary>
	/// Pickup offered by the latest message 2073, read later by WeaponGet, CurrentLeft and
	/// CurrentRight; only that message sets it.
	/// </summary>
	private XyId getXY;
	
	/// <summary>
	/// Each case casts the data fields of MsgBaseObject to the types that id carries, so a sender
	/// must match them or the cast throws. Ids registered in Init without a case here are handled
	/// only by ProcessEventBase, and ids with a case reach it too after their case has run.
	/// </summary>
	public override void ProcessEvent (MsgBase msg)
	{
		switch (msg.msgId) {		
		// Payload is the id of the user who is leaving, passed to ExitBattle.
		case 2040:
			MsgBaseObject exitBattle_BeingSingle =(MsgBaseObject)msg;
			int exitBattleID_BeingSingle = (int)exitBattle_BeingSingle.data;
			ExitBattle(exitBattleID_BeingSingle);
			break;
		// Payload is the count that SetAlive draws as zero to five icons.
		case 2041:
			MsgBaseObject surplusTimes_BeingSingle =(MsgBaseObject)msg;
			int surplusTimesID_BeingSingle = (int)surplusTimes_BeingSingle.data;
			SetAlive(surplusTimesID_BeingSingle);
			break;		
		// Toggles the map by invoking whichever control is live: while the opener is visible the
		// map is closed and gets opened, otherwise map_Close's handler closes it.
		case 2038:
			if(map_Btn_Close.gameObject.activeSelf)
			{
				map_Btn_Close.onClick.Invoke();
			}else
			{
				map_Close.onClick.Invoke();
			}
			break;	
		// Opens the map like the opener button but without its outgoing messages. It blanks all
		// rank texts first so rows left over from a longer earlier list disappear, then fills
		// boards 1 to 4 from data, data1, data2 and data3.
		case 2051:
			MsgBaseObject msgMap_BeingS =(MsgBaseObject)msg;
			List<Sort> msgMapKill_BeingS = (List<Sort>)msgMap_BeingS.data;
			List<Sort> msgMapDamage_BeingS = (List<Sort>)msgMap_BeingS.data1;
			List<Sort> msgMapHurt_BeingS = (List<Sort>)msgMap_BeingS.data2;
			List<Sort> msgMapCure_BeingS = (List<Sort>)msgMap_BeingS.data3;

			map_Btn_Open.gameObject.SetActive(true);
			map_Btn_Close.gameObject.SetActive(false);
			map.gameObject.SetActive(true);
			InitMapInfo(BattleManager.Instance.roleBaseMr);
			RankTextClear();
			ShowRank(msgMapKill_BeingS,1);
			ShowRank(msgMapDamage_BeingS,2);
			ShowRank(msgMapHurt_BeingS,3);
			ShowRank(msgMapCure_BeingS,4);
			break;
		// Each new user is stored in PlayerManager first, then the scene role is built from the
		// stored info looked up again by uid.
		case 2053:
			MsgBaseObject addRoleInfo_BeingS = (MsgBaseObject)msg;
			List<WarUser> roles_BeingS = (List<WarUser>)addRoleInfo_BeingS.data;
			for(int i = 0;i<roles_BeingS.Count;i++)
			{
				PlayerManager.Instance.AddRoleInfo(roles_BeingS[i]);
				AddRoleInfo(PlayerManager.Instance.GetRoleInfo(roles_BeingS[i].uid));
			}
			break;
		// Teardown is deferred through a SetInterval started with 5f; the lambda captures the
		// RoleBase and repeats the same removal steps that ExitBattle uses for other players.
		case 2052:
			MsgBaseObject reliveRank_BeingS =(MsgBaseObject)msg;
			RoleBase roleBase_BeingS = (RoleBase)reliveRank_BeingS.data;
			gameObject.AddComponent<SetInterval>().StartFun(5f, ()=>{
				if(!roleBase_BeingS.isReplace)
				{
					TerrainManager.Instance.RemoveRoleTerrain(roleBase_BeingS.terrainKey);
				}
				PlayerManager.Instance.RemoveRoleInfo(roleBase_BeingS.id);
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)2008,roleBase_BeingS.terrainKey));
				BattleManager.Instance.RemoveRoleBase(roleBase_BeingS.id);
				Destroy(roleBase_BeingS.gameObject);
			});
			break;
		// Cases 2061 to 2064 spawn pickups with the same helpers LoadMapRes uses for the map's
		// initial ones.
		case 2061:
			MsgBaseObject addItem_BeingS = (MsgBaseObject)msg;
			List<XyId> items_BeingS = (List<XyId>)addItem_BeingS.data;
			AddItem(items_BeingS);
			break;
		case 2062:
			MsgBaseObject addBuff_BeingS = (MsgBaseObject)msg;
			List<XyId> buffs_BeingS = (List<XyId>)addBuff_BeingS.data;
			AddBuff(buffs_BeingS);
			break;
		case 2063:
			MsgBaseObject addExp_BeingS = (MsgBaseObject)msg;
			List<XyId> exps_BeingS = (List<XyId>)addExp_BeingS.data;
			AddExp(exps_BeingS);
			break;
		case 2064:
			MsgBaseObject addDiamo_BeingS = (MsgBaseObject)msg;
			List<XyId> coins_BeingS = (List<XyId>)addDiamo_BeingS.data;
			AddDiamo(coins_BeingS);
			break;
		// Removal goes through the terrain with the collecting role's terrainKey, together with
		// openBag and roleHead from the base view.
		case 2065:
			MsgBaseObject removeItem_BeingS = (MsgBaseObject)msg;
			int removeRoleID_BeingS = (int)removeItem_BeingS.data;
			RoleBase removeRole_BeingS = BattleManager.Instance.GetRoleBaseByName(removeRoleID_BeingS);
			long removePid_BeingS = (long)removeItem_BeingS.data1;
			int removeType_BeingS = (int)removeItem_BeingS.data2;
			TerrainManager.Instance.GetTerrainBeingSingle().RemoveTerrainItem(removePid_BeingS,removeType_BeingS,removeRole_BeingS.terrainKey,removeRoleID_BeingS,openBag.transform,roleHead);
			break;
		// Payload is the new upper edge that MapRangeMix shrinks the area to.
		case 2066:
			MsgBaseObject mapRange_BeingS = (MsgBaseObject)msg;
			int mapSize_BeingS = (int)mapRange_BeingS.data;
			MapRangeMix(mapSize_BeingS);
			break;
		// Shows the result panel and hands the result, the map id and the local player's object to
		// SurvivalGameWin.
		case 2075:
			MsgBaseObject survival_BeingSingle =(MsgBaseObject)msg;
			Server290 exitBattleSurvival_BeingSingle = (Server290)survival_BeingSingle.data;
			battleWin.gameObject.SetActive(true);
			RoleBase role = BattleManager.Instance.GetRoleBaseByName(PlayerManager.Instance.user.id);
			battleWin.GetComponent<SurvivalGameWin>().StartAccountant(exitBattleSurvival_BeingSingle,BattleManager.MapId,role.gameObject);
			break;
		// Stores the offered pickup in getXY and shows its sprite on the weaponGet button.
		case 2073:
			MsgBaseObject weaponGet = (MsgBaseObject)msg;
			Sprite sprite = (Sprite)weaponGet.data;
			XyId xyGet = (XyId)weaponGet.data1;
			getXY = xyGet;
			this.weaponGet.image.sprite = sprite;
			this.weaponGet.gameObject.SetActive(true);
			break;
		case 2074:
			this.weaponGet.gameObject.SetActive(false);
			currentLeft.gameObject.SetActive(false);
			currentRight.gameObject.SetActive(false);
			break;
		// Payload is the count shown in remainderText; ExitBattle and LoadMapRes send it with
		// GetBattlePlayCount.
		case 2078:
			MsgBaseObject hideRole = (MsgBaseObject)msg;
			int hideRoleID = (int)hideRole.data;
			SetText(hideRoleID);
			break;
		case 2019:
			diedTime.SetActive(false);
			break;
		// Starts either the death countdown or, when no relives are left, the revive or settlement
		// path.
		case 2018:
			SetDiedDaoJiShi(10f);
			break;
		}
		ProcessEventBase(msg);
	}
	
	/// <summary>
	/// Init must come first, because LoadMapRes later calls SetAlive and uses other references that
	/// only Init looks up.
	/// </summary>
	private void Awake ()
	{
		Init ();
		Loading();
	}

	/// <summary>
	/// Parents the loading widget under the main camera at a fixed depth and scale, then runs
	/// LoadMapRes at once if bundles are loaded, or else polls IsLoad through a SetInterval with a
	/// 0.1f step.
	/// </summary>
	public void Loading()
	{
		GameObject battleUI =UIManager.Instance.ShowWidth(UIWidth.BattleLoading_BeingSingle,null);
		battleUI.AddComponent<BattleLoading_BeingSingle>();
		battleUI.transform.SetParent(mainCamera.transform);
		battleUI.transform.localPosition = new Vector3(0,0,450);
		battleUI.transform.localScale = new Vector3(1.3f,1.3f,1);
		if(AssetBundleManager.Instance.IsLoad())
		{
			LoadMapRes();
		}else
		{
			// Declared before it is assigned so the lambda can destroy its own SetInterval once
			// LoadMapRes has started, which ends the polling.
			SetInterval setInterval = null;
			setInterval = gameObject.AddComponent<SetInterval>().StartFun(0,Mathf.Infinity,0.1f,()=>{
				if(AssetBundleManager.Instance.IsLoad())
				{
					LoadMapRes();
					Destroy(setInterval);
				}
			});
		}

	}
	
	/// <summary>
	/// Nodes are found by fixed paths under this transform; if a node is renamed, Find returns null
	/// and the GetComponent chained after it throws.
	/// </summary>
	public override void Init ()
	{
		base.Init ();

		transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50").gameObject.SetActive(true);
		
		diedTime = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Died").gameObject;

		remainderText = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Crystal/enemy_Count").GetComponent<Text>();

		alive [0] = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang1").GetComponent<Image>();
		alive [1] = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang2").GetComponent<Image>();
		alive [2] = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang3").GetComponent<Image>();
		alive [3] = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang4").GetComponent<Image>();
		alive [4] = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Alive/touxiang5").GetComponent<Image>();

		map_Btn_Open = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map_Btn_Open").GetComponent<Button>();

		map_Btn_Close = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map_Btn_Close").GetComponent<Button>();

		map = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map").gameObject;

		map_Close = transform.Find("Main Camera/Camera/Canvas2/BattleUI/50V50/Map").GetComponent<Button>();

		tempFriend = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/tempFriend").GetComponent<Image>();

		tempEnemy = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/tempEnemy").GetComponent<Image>();

		friendTs = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Friend");

		enemyTs = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Enemy");

		roleBase = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/Bg/RoleBase");

		myRoleBase = roleBase.Find ("MyRoleBase").GetComponent<Image>();

		rankText = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText");

		rankKill1 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankKill/no1");

		rankKill2 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankKill/no2");

		rankKill3 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankKill/no3");

		rankDamage1 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankDamage/no1");

		rankDamage2 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankDamage/no2");

		rankDamage3 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankDamage/no3");

		rankHurt1 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankHurt/no1");

		rankHurt2 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankHurt/no2");

		rankHurt3 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankHurt/no3");

		rankCure1 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankCure/no1");

		rankCure2 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankCure/no2");

		rankCure3 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/50V50/Map/RankText/RankCure/no3");

		battleWin = transform.Find ("Main Camera/Camera/Canvas2/SurvivalWin");

		weaponGet = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/ChangeWeapon/currenIcon").GetComponent<Button>();

		currentLeft = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/ChangeWeapon/leftHand").GetComponent<Button>();

		currentRight = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/ChangeWeapon/RightHand").GetComponent<Button>();


		battleWin.gameObject.SetActive(false);
		
		kill1 = rankKill1.GetComponentsInChildren<Text>();
		kill2 = rankKill2.GetComponentsInChildren<Text>();
		kill3 = rankKill3.GetComponentsInChildren<Text>();

		damage1 = rankDamage1.GetComponentsInChildren<Text>();
		damage2 = rankDamage2.GetComponentsInChildren<Text>();
		damage3 = rankDamage3.GetComponentsInChildren<Text>();

		hurt1 = rankHurt1.GetComponentsInChildren<Text>();
		hurt2 = rankHurt2.GetComponentsInChildren<Text>();
		hurt3 = rankHurt3.GetComponentsInChildren<Text>();

		cure1 = rankCure1.GetComponentsInChildren<Text>();
		cure2 = rankCure2.GetComponentsInChildren<Text>();
		cure3 = rankCure3.GetComponentsInChildren<Text>();

		FirstQuickEqu = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu");

		equ1 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu/equ1").GetComponent<Button>();
		equ2 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu/equ2").GetComponent<Button>();
		equ3 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu/equ3").GetComponent<Button>();
		equ4 = transform.Find ("Main Camera/Camera/Canvas2/BattleUI/FirstQuickEqu/equ4").GetComponent<Button>();
		
		// InitFirstEqu reads the interim equipment at this moment, so the buttons keep the pids
		// found now even if the equipment changes later.
		InitFirstEqu();
		// Sends 12054 with the room id and hides the egg prompt that SetDiedDaoJiShi shows.
		AliveEgg.GetComponent<Button>().onClick.AddListener(()=>{ SendMsg(new MsgBaseObject((ushort)12054, PlayerManager.Instance.currentRoomId)); AliveEgg.gameObject.SetActive(false); });


		// Closing disables every pooled icon, so each opening reassigns them from scratch in
		// InitMapInfo.
		map_Close.onClick.AddListener(()=>{
			map.gameObject.SetActive(false);
			map_Btn_Close.gameObject.SetActive(true);
			map_Btn_Open.gameObject.SetActive(false);
			CloseMapRoleBase();
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)24011,"button",1f));
		});
		map_Btn_Open.gameObject.SetActive(false);
		// Opening shows the map, assigns icons, then sends 12055 and a 24011 message.
		map_Btn_Close.onClick.AddListener(()=>{
			map_Btn_Open.gameObject.SetActive(true);
			map_Btn_Close.gameObject.SetActive(false);
			map.gameObject.SetActive(true);
			InitMapInfo(BattleManager.Instance.roleBaseMr);
			SendMsg(new MsgBase((ushort)12055));
			MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)24011,"close",1f));
		});
		map.gameObject.SetActive(false);

		diedTime.SetActive (false);
		diedFont = diedTime.GetComponentInChildren<Text>();

		weaponGet.onClick.AddListener(WeaponGet);
		currentLeft.onClick.AddListener(CurrentLeft);
		currentRight.onClick.AddListener(CurrentRight);

		weaponGet.gameObject.SetActive(false);
		currentLeft.gameObject.SetActive(false);
		currentRight.gameObject.SetActive(false);



		// RegistSelf subscribes to exactly this array and OnDestroy unsubscribes the same one, so
		// a case added to ProcessEvent needs its id here too.
		msgIds = new ushort[]{
			2019, 2018, 2007, 2008, 2009, 2010, 2011, 2012, 2013, 2014, 2015, 2017, 2023, 2024, 2016, 2041,
			2040, 2043, 2044, 2046, 2047, 2038, 2051, 2058, 2059, 2060, 2053, 2061, 2062, 2063, 2064, 2065,
			2066, 2052, 2069, 2070, 2045, 2075, 2076, 2077, 2073, 2074, 2071, 2290, 2072, 2078, 2080
		};
		RegistSelf(this, msgIds);
	}

	private void SetText(int num)
	{
		remainderText.text = num.ToString();
	}



	/// <summary>
	/// Scans the interim equipment once for the ids 201, 401, 1 and 801 and captures their pids in
	/// the closures. If several items share an id, the last one enumerated wins, and an id not
	/// found leaves 0 in the message. equ1 and equ2 each send 2313 with one pid, while equ3 and
	/// equ4 both send the same two 2314 messages for slots 1 and 2.
	/// </summary>
	private void InitFirstEqu()
	{
		SingletonDictionary<Equip> interim = InterimManager.Instance.interItems;
		long id1 = 0;
		long id2 = 0;
		long id3 = 0;
		long id4 = 0;
		foreach(Equip item in interim.GetTemp().Values)
		{
			if(item.id == 201)
			{
				id1 = item.pid;
			}else if(item.id == 401)
			{
				id2 = item.pid;
			}else if(item.id == 1)
			{
				id3 = item.pid;
			}else if(item.id == 801)
			{
				id4 = item.pid;
			}
		}
	
		equ1.onClick.AddListener(()=>{
			SendMsg(new MsgBaseObject((ushort)2313,id1,1));
			FirstQuickEqu.gameObject.SetActive(false);
		});
		equ2.onClick.AddListener(()=>{
			SendMsg(new MsgBaseObject((ushort)2313,id2,1));
			FirstQuickEqu.gameObject.SetActive(false);
		});
		equ3.onClick.AddListener(()=>{
			SendMsg(new MsgBaseObject((ushort)2314,1,id3));
			SendMsg(new MsgBaseObject((ushort)2314,2,id4));
			FirstQuickEqu.gameObject.SetActive(false);
		});
		equ4.onClick.AddListener(()=>{
			SendMsg(new MsgBaseObject((ushort)2314,1,id3));
			SendMsg(new MsgBaseObject((ushort)2314,2,id4));
			FirstQuickEqu.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Sends getXY's pid for slot 2 with 2314 and hides the choice and pickup buttons; CurrentLeft
	/// does the same for slot 1.
	/// </summary>
	private void CurrentRight()
	{
		SendMsg(new MsgBaseObject((ushort)2314,2,getXY.pid));
		currentLeft.gameObject.SetActive(false);
		currentRight.gameObject.SetActive(false);
		weaponGet.gameObject.SetActive(false);
	}
	
	private void CurrentLeft()
	{
		SendMsg(new MsgBaseObject((ushort)2314,1,getXY.pid));
		currentLeft.gameObject.SetActive(false);
		currentRight.gameObject.SetActive(false);
		weaponGet.gameObject.SetActive(false);
	}


	/// <summary>
	/// Routes the offered pickup by equipment type: type 2 or types 4 to 9 go out as 2313, while
	/// types 1 and 3 go to a hand slot with 2314. Any other type does nothing and leaves the button
	/// shown. For example, type 3 with a left icon at alpha 0 goes to slot 1; with both icons
	/// visible, the player chooses instead.
	/// </summary>
	private void WeaponGet()
	{
		int type = InterimManager.Instance.GetEquType(getXY.id);
		if((type>=4 && type<= 9) || type==2)
		{
			SendMsg(new MsgBaseObject((ushort)2313,getXY.pid,1));
			weaponGet.gameObject.SetActive(false);
		}else if(type == 1 || type ==3)
		{

			// An alpha of 0 on the bag's left hand icon is treated as an open left slot, so the
			// pickup goes to slot 1 without asking.
			if(UIBattleBagPanelLogic.left.color.a==0)
			{
				SendMsg(new MsgBaseObject((ushort)2314,1,getXY.pid));
				weaponGet.gameObject.SetActive(false);
			}else
			{
				if(UIBattleBagPanelLogic.right.color.a == 0)
				{
					SendMsg(new MsgBaseObject((ushort)2314,2,getXY.pid));
					weaponGet.gameObject.SetActive(false);
				}else
				{
					// Both icons are visible at this point, so the choice buttons appear showing
					// each hand's current sprite, and CurrentLeft or CurrentRight sends the
					// choice.
					if(UIBattleBagPanelLogic.left.color.a!=0 && UIBattleBagPanelLogic.right.color.a!=0)
					{
						currentLeft.gameObject.SetActive(true);
						currentRight.gameObject.SetActive(true);
						currentLeft.image.sprite = UIBattleBagPanelLogic.left.sprite;
						currentRight.image.sprite = UIBattleBagPanelLogic.right.sprite;
					}
				}

			}


		}



	}


	/// <summary>
	/// UpdateView from the base view runs once per frame.
	/// </summary>
	void Update(){
		UpdateView ();
	}
	
	/// <summary>
	/// An id with no role is ignored. For the local player only 20000 with "GameTown" is sent. For
	/// anyone else, the terrain entry is removed unless isReplace is set, the role leaves both
	/// managers, 2008 goes out with its terrainKey, the object is destroyed and the new player
	/// count is sent as 2078.
	/// </summary>
	private void ExitBattle(int id)
	{
		RoleBase role = BattleManager.Instance.GetRoleBaseByName(id);
		if(role != null)
		{
			if(role.IsMyself())
			{
				SendMsg(new MsgBaseObject((ushort)20000,"GameTown"));
			}else
			{
				if(!role.isReplace)
				{
					TerrainManager.Instance.RemoveRoleTerrain(role.terrainKey);
				}
				PlayerManager.Instance.RemoveRoleInfo(id);
				BattleManager.Instance.RemoveRoleBase(id);
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)2008,role.terrainKey));
				Destroy(role.gameObject);
				SendMsg(new MsgBaseObject((ushort)2078, BattleManager.Instance.GetBattlePlayCount()));
			}
		}
	}
	
	/// <summary>
	/// Each stage starts from the completion callback of the one before, which fixes the order:
	/// audio, effects, skeleton data, background, synced objects, terrain, roles, obstacles, then
	/// pickups and HUD. After each stage, 2287 is sent with a rising fraction that reaches 1 only
	/// at the very end.
	/// </summary>
	public override void LoadMapRes ()
	{
		base.LoadMapRes ();
		AnimationManager.Instance.LoadHpMpController("Hp_Left");
		AnimationManager.Instance.LoadHpMpController("Mp_Left");
		AnimationManager.Instance.LoadHpMpController("Hp_Right");
		AnimationManager.Instance.LoadHpMpController("Mp_Right");
		AnimationManager.Instance.LoadHpMpController("Crit");
		AnimationManager.Instance.LoadHpMpController("Cash");
		AnimationManager.Instance.LoadHpMpController("SkillJT");
		AnimationManager.Instance.LoadHpMpController("HpCaster");
		string[] musicStr = MusicManager.musicString;		
		StartCoroutine (MusicManager.Instance.LoadAudioAssetBundle (musicStr, () => {
			
			SendMsg(new MsgBaseObject((ushort)2287,0.1f));
			string[] strBgm =  new string[]{"bgmmap99"};
			// The background music load is started but not awaited; the effect load begins right
			// after.
			StartCoroutine (MusicManager.Instance.LoadAudioBGAssetBundle(strBgm,null));
			string[] effectFontStr = EffectManager.effectString;
			StartCoroutine (EffectManager.Instance.LoadEffectAssetBundle (effectFontStr, () => {
				
				SendMsg(new MsgBaseObject((ushort)2287,0.25f));
				string[] strs =  new string[]{
					"1-rou","2-rou","m2","m3","m5","chi","m2G","m3G","m5G","biaoqing"
				};
				string[] resStrs =  new string[]{
					"m2_1G","m2_1G_b","m2_3G","m2_3G_b","m3_1G","m3_1G_b","m5_1G","m5_1G_b","m5_2G","m5_2G_b","m5_3G","m5_3G_b",
					"m2_1","m2_1_b","m2_3","m2_3_b","m3_1","m3_1_b","m5_1","m5_1_b","m5_2","m5_2_b","m5_3","m5_3_b",
					"chi1","chi1_b","chi2","chi2_b","chi3","chi3_b","chi4","chi4_b","chi5","chi5_b","chi6","chi6_b","chi7","chi7_b","chi8","chi8_b","chi9","chi9_b"
				};
				StartCoroutine (AnimationManager.Instance.LoadSkeletonDataAsset (strs, () => {
					
					SendMsg(new MsgBaseObject((ushort)2287,0.5f));
					GameObject combBg = UIManager.Instance.ShowWidth(UIWidth.BeingSingle_Res);
					combBg.transform.SetParent(gridBg.transform);
					combBg.transform.localPosition = Vector3.zero;
					
					BattleModen_BeingSingle battleModen = combBg.GetComponent<BattleModen_BeingSingle>();
					gridBg.transform.localPosition = new Vector3(-5556,1882,0);
					InitDragPic(combBg.name);						

					StartCoroutine (InitSynListObject (null, () => {
						
						SendMsg(new MsgBaseObject((ushort)2287,0.7f));
						// currentMapSize comes from the room sheet row for this map and is the
						// starting upper edge that MapRangeMix later shrinks.
						PvpRoomcSheet item = PvpRoomcSheet.Get(BattleManager.MapId);
						currentMapSize = item.MapSize;
						StartCoroutine (TerrainManager.Instance.LoadTerrain (MapType.BeingSingle, BattleManager.MapId.ToString(), () => {
							
							SendMsg(new MsgBaseObject((ushort)2287,0.8f));

							StartCoroutine (InitSynRole(PlayerManager.Instance.roleInfoList,()=>{

								SendMsg(new MsgBaseObject((ushort)2287,0.85f));
								StartCoroutine(AddTerrainObstacle(BattleManager.beingItem.map,BattleManager.beingItem.submap,()=>{

									SendMsg(new MsgBaseObject((ushort)2287,0.92f));
									AddShop(BattleManager.beingItem);

									AddItem(BattleManager.beingItem.items);

									AddBuff(BattleManager.beingItem.buffs);

									AddExp(BattleManager.beingItem.exps);

									AddDiamo(BattleManager.beingItem.coins);

									// The relive count must be set up before SetAlive reads
									// ReliveNum on the next line.
									BattleManager.Instance.roleBase.InitReliveNum(MapType.BeingSingle,BattleManager.MapId);

									SetAlive(BattleManager.Instance.roleBase.ReliveNum);
									my.InitMy();

									other.InitOther(BattleManager.Instance.roleBase);

									FontDiscrete();

									// The text and terrain batches start with no callback and run
									// alongside; only the skill-button batch gates the final
									// stage.
									StartCoroutine(AddSynTextFont (textFontList,200,null));

									StartCoroutine(AddSynListMoveGameObject(terrainList,200,null));

									StartCoroutine(AddSynListSkillButton(skillChioseRange,200,()=>{

										SendMsg(new MsgBaseObject((ushort)2078,BattleManager.Instance.GetBattlePlayCount()));

										BattleManager.Instance.AddTeamRoleBase();

										BattleManager.Instance.SetPlayerView();



										SendMsg(new MsgBaseObject((ushort)18004,BattleManager.MapId));

										SendMsg(new MsgBaseObject((ushort)18006,BattleManager.Instance.roleBase.gameObject.transform));

										SendMsg(new MsgBaseObject((ushort)2068,BattleManager.MapId));
										SendMapMix();

										SendMsg(new MsgBase((ushort)2058));

										SendMsg(new MsgBaseObject((ushort)12019,(Action)null));

										NetWorkManager.Instance.SetIsQue(true);

										SendMsg(new MsgBaseObject((ushort)2287,1f));


									}));

								}));

							}));
						}));
					}));
				},resStrs));
			}));
		}));
	}
	
	/// <summary>
	/// Waits one frame, then marks every cell of each obstacle's w-by-h footprint starting at its
	/// "x,y" key. For example, key "4,7" with w 2 and h 3 marks 4,7 4,8 4,9 5,7 5,8 5,9. Each
	/// obstacle then gets a sprite object that is recorded in terrainObstacle and placed on the
	/// grid, and the callback runs after all keys.
	/// </summary>
	private IEnumerator AddTerrainObstacle(int mapId,int subMap,Action action = null)
	{
		yield return 1;
		Dictionary<string,SingleMapDatas> tempMapDatas = TerrainManager.Instance.GetMapObstacleDic<SingleMapDatas> (MapType.BeingSingle, "size"+mapId+"_"+subMap,mapId,subMap);
		foreach (var key in tempMapDatas.Keys) {
			for (int i = 0; i<tempMapDatas [key].w; i++) {
				for (int j = 0; j<tempMapDatas [key].h; j++) {
					string[] temp = key.Split (',');
					int x = int.Parse (temp [0]);
					int y = int.Parse (temp [1]);
					int newX = x + i;
					string tempKey = newX + "," + (y + j);
					TerrainManager.Instance.AddObstacle (tempKey);
				}
			}
			GameObject go = null;
			if(tempMapDatas[key].isRoation==0)
			{
				go = TerrainManager.Instance.GetTerrainBeingSingle().ShowBeingSingleGameObject(tempMapDatas [key].spriteName, key,string.Empty);
			}else
			{
				// Rotated sprites are named as "WXH_suffix", and splitting on '_' and 'X' builds
				// both orientations; for example, "2X3_a" gives "2X3_a" and "3X2_a". Only the
				// segment right after the first '_' is kept as the suffix.
				string[] temp = tempMapDatas[key].spriteName.Split('_');
				string[] wh = temp[0].Split('X');
				int w = int.Parse(wh[0]);
				int h = int.Parse(wh[1]);
				string spriteName = w+"X"+h+"_"+temp[1];
				string spriteName1 = h+"X"+w+"_"+temp[1];
				go = TerrainManager.Instance.GetTerrainBeingSingle().ShowBeingSingleGameObject(spriteName,key, spriteName1);
			}
			go.name = tempMapDatas[key].spriteName;
			ScenesCompentType scp = new ScenesCompentType();
			scp.go = go;
			scp.key = key;
			scp.w = tempMapDatas[key].w;
			scp.h = tempMapDatas[key].h;
			scp.isRoation = tempMapDatas[key].isRoation;
			TerrainManager.Instance.GetTerrainBeingSingle().terrainObstacle.Add (scp);
			// A rotated obstacle is placed with width and height swapped and is mirrored on x
			// below, while the footprint marked above uses w and h as stored.
			if(scp.isRoation==0)
			{
				TerrainManager.Instance.SetTerrainPos(key,go,TransType.Role,0,scp.w,scp.h);
			}else
			{
				TerrainManager.Instance.SetTerrainPos(key,go,TransType.Role,0,scp.h,scp.w);
			}
			go.GetComponent<Image>().raycastTarget = false;
			if(tempMapDatas[key].isRoation==1)
			{
				go.transform.localScale = new Vector3(-1,1,1);
			}
			// The sheet's offsetX and offsetY are added on top of the terrain's own offset
			// correction, so both apply.
			go.transform.localPosition = TerrainManager.Instance.GetOffsetPos(tempMapDatas[key].spriteName,go.transform.localPosition,key);
			go.transform.localPosition = new Vector3(go.transform.localPosition.x+tempMapDatas[key].offsetX,go.transform.localPosition.y+tempMapDatas[key].offsetY,0);
		}
		if (action != null) {
			action ();
		}		
	}

	/// <summary>
	/// Each shop at x,y gets a new native-size image that is added to the terrain's shop list and
	/// recorded as a 3-by-3 unrotated entry in terrainObstacle; unlike AddTerrainObstacle, it marks
	/// no obstacle cells.
	/// </summary>
	private void AddShop(Server254 item)
	{
		for (int i = 0; i<item.shops.Count; i++) {
			string key = item.shops [i].x + "," + item.shops [i].y;

			Sprite sprite = UIManager.Instance.ShowSprite ("BeingSingle_Res", "商店", "BeingSingle_Res");
			GameObject go = new GameObject ();
			go.name = key;
			go.AddComponent<Image> ().sprite = sprite;
			go.GetComponent<Image> ().raycastTarget = false;

			go.GetComponent<Image>().SetNativeSize();
			go.AddComponent<UIDepth>().order = 1;

			TerrainManager.Instance.SetTerrainPos (key, go, TransType.Role, 0, 0, 0);
			TerrainManager.Instance.GetTerrainBeingSingle().AddShop(key);
			ScenesCompentType scp = new ScenesCompentType();
			scp.go = go;
			scp.key = key;
			scp.w = 3;
			scp.h = 3;
			scp.isRoation = 0;
			TerrainManager.Instance.GetTerrainBeingSingle().terrainObstacle.Add(scp);
		}
	}

	/// <summary>
	/// Places one bobbing icon per entry at its "x,y" key with an effect, picked from the goods
	/// row's Stratum, as a child. It registers each one with the terrain as type 1 and in xyId
	/// under its pid string.
	/// </summary>
	private void AddItem (List<XyId> item)
	{
		for (int i = 0; i<item.Count; i++) {
			int j = i;
			string key = item [i].x + "," + item [i].y;
			GoodsItemSheet goodsItemSheet = GoodsItemSheet.Get (item [j].id.ToString ());
			Sprite sprite = UIManager.Instance.ShowSprite ("ItemIcon", goodsItemSheet.DropIcon, "Panel_UINewBattleField");
			GameObject go = new GameObject ();
			go.AddComponent<Image> ().sprite = sprite;
			go.GetComponent<Image> ().raycastTarget = false;
			go.GetComponent<Image>().SetNativeSize();
			string effectEurChange = ItemType.GetItemType (goodsItemSheet.Stratum);
			GameObject effect = EffectManager.Instance.ShowEffect (effectEurChange, key);
			// A null effect is replaced by an empty object so the parenting and registration below
			// still work.
			if (effect == null) {
				effect = new GameObject ();
			}
			// Positioned before AddTweener is called, since the tween uses the current
			// localPosition as its base.
			TerrainManager.Instance.SetTerrainPos (key, go, TransType.Role, 15, 0, 0);
			effect.transform.SetParent (go.transform);
			effect.transform.localPosition = new Vector3 (0, 0, 0);
			effect.transform.localScale = Vector3.one;
		TerrainManager.Instance.GetTerrainBeingSingle().AddItem (key, go, item [i], effect, 1,AddTweener(go.transform));
		TerrainManager.Instance.GetTerrainBeingSingle().xyId.AddTemp(item[i].pid.ToString(),item[i]);
			go.name = key;
			EffectManager.Instance.SetEffectOrder(10,go);
			EffectManager.Instance.SetEffectImageHideOrShow(key, go);		
		}
	}

	/// <summary>
	/// Builds an endless bob that moves up 7 units over 1.2 s and back over 1.2 s, repeating
	/// forever because of -1. Both targets come from the y at call time: from y 100 it goes to 107
	/// and back to 100.
	/// </summary>
	public Sequence AddTweener (Transform pos)
	{
		Sequence seq = DOTween.Sequence ();
		seq.Append (pos.DOLocalMoveY (pos.localPosition.y + 7, 1.2f));
		seq.Append (pos.DOLocalMoveY (pos.localPosition.y, 1.2f));
		seq.SetLoops (-1);
		return seq;
	}

	/// <summary>
	/// Spawns buff pickups as effects and registers them as type 2 with no tween; an entry is
	/// skipped without notice when its sheet row or its effect is null.
	/// </summary>
	private void AddBuff (List<XyId> item)
	{
		for (int i = 0; i<item.Count; i++) {
			string key = item [i].x + "," + item [i].y;
			SlgBuffSheet slgBuffSheet = SlgBuffSheet.Get (item [i].id);
			if (slgBuffSheet != null) {
				GameObject go = EffectManager.Instance.ShowEffect (slgBuffSheet.DropIcon, key);
				if (go != null) {
					go.name = key;
					if (go.GetComponent<Image> () != null) {
						go.GetComponent<Image> ().raycastTarget = false;
					}
					TerrainManager.Instance.SetTerrainPos (key, go, TransType.Role, 15, 0, 0);
					TerrainManager.Instance.GetTerrainBeingSingle().AddBuff (key, go, item [i], 2, null);
					TerrainManager.Instance.GetTerrainBeingSingle().xyId.AddTemp(item[i].pid.ToString(),item[i]);
					EffectManager.Instance.SetEffectOrder(10,go);
				}
			}
		}
	}

	/// <summary>
	/// Same flow as AddBuff, but it reads ExpBallSheet and registers the entries as type 3.
	/// </summary>
	private void AddExp (List<XyId> item)
	{
		for (int i = 0; i<item.Count; i++) {
			string key = item [i].x + "," + item [i].y;
			ExpBallSheet expBallSheet = ExpBallSheet.Get (item [i].id);
			if (expBallSheet != null) {
				GameObject go = EffectManager.Instance.ShowEffect (expBallSheet.DropIcon, key);
				if (go != null) {
					go.name = key;
					if (go.GetComponent<Image> () != null) {
						go.GetComponent<Image> ().raycastTarget = false;
					}
					TerrainManager.Instance.SetTerrainPos (key, go, TransType.Role, 15, 0, 0);
				TerrainManager.Instance.GetTerrainBeingSingle().AddBuff (key, go, item [i], 3, null);
					TerrainManager.Instance.GetTerrainBeingSingle().xyId.AddTemp(item[i].pid.ToString(),item[i]);
					EffectManager.Instance.SetEffectOrder(10,go);
				}
			}
		}
	}

	/// <summary>
	/// Every coin uses the dropdiamond effect and is registered as type 4 with a bob tween.
	/// </summary>
	private void AddDiamo (List<XyId> item)
	{
		for (int i = 0; i<item.Count; i++) {
			string key = item [i].x + "," + item [i].y;
			GameObject go = EffectManager.Instance.ShowEffect ("dropdiamond", key);
			if (go != null) {
				go.name = key;
				if (go.GetComponent<Image> () != null) {
					go.GetComponent<Image> ().raycastTarget = false;
				}
				TerrainManager.Instance.SetTerrainPos (key, go, TransType.Role, 15, 0, 0);
				TerrainManager.Instance.GetTerrainBeingSingle().AddBuff (key, go, item [i], 4, AddTweener (go.transform));
				TerrainManager.Instance.GetTerrainBeingSingle().xyId.AddTemp(item[i].pid.ToString(),item[i]);
				EffectManager.Instance.SetEffectOrder(10,go);
			}
		}
	}

	/// <summary>
	/// Marks a band of width currentMapSize minus size on all four sides of the square [range,
	/// currentMapSize). The four loops cover low rows, low columns, high rows and high columns. For
	/// example, with range 0, currentMapSize 100 and size 90, the marked band is rows and columns
	/// 0–9 and 90–99 over 0–99, and the next call with 80 marks 10–19 and 80–89 over 10–89.
	/// </summary>
	private void MapRangeMix(int size) {
		int currentSize = currentMapSize - size;
		for (int i = range; i<range+currentSize; i++) {
			for (int j = range; j<currentMapSize; j++) {
				string tempKey = j + "," + i;
				TerrainManager.Instance.GetTerrainBeingSingle().SetMapRangeMix (tempKey);
			}
		}
		for (int i = range; i<range+currentSize; i++) {
			for (int j = range; j<currentMapSize; j++) {
				string tempKey = i + "," + j;
				TerrainManager.Instance.GetTerrainBeingSingle().SetMapRangeMix (tempKey);
			}
		}
		for (int i = currentMapSize-1; i>=size; i--) {
			for (int j = range; j<currentMapSize; j++) {
				string tempKey =j + "," + i;
				TerrainManager.Instance.GetTerrainBeingSingle().SetMapRangeMix (tempKey);
			}
		}
		for (int i = currentMapSize-1; i>=size; i--) {
			for (int j = range; j<currentMapSize; j++) {
				string tempKey =i + "," + j;
				TerrainManager.Instance.GetTerrainBeingSingle().SetMapRangeMix (tempKey);
			}
		}		
		// range and currentMapSize now describe the remaining square [range, size) for the next
		// shrink.
		range += currentSize;
		currentMapSize = size;
		SendMapMix();
		// 2008 is sent for the local player's cell after the new edges are set.
		MsgCenter.Instance.SendToMsg(new MsgBaseObject ((ushort)2008, BattleManager.Instance.roleBase.terrainKey));
	}

	/// <summary>
	/// Builds a scene role from a RoleModen widget and does nothing if the widget is null. The role
	/// is registered with BattleManager before LoadRoleTerrain, pushed to z -300, and then 2008 is
	/// sent with its terrainKey.
	/// </summary>
	private void AddRoleInfo(WarUser role)
	{
		GameObject pre= UIManager.Instance.ShowWidth(UIWidth.RoleModen);
		if(pre!=null)
		{
			RoleBase roleBase = pre.AddComponent<RoleBase>();
			roleBase.InitInfo(role);
			roleBase.GetAnimator().InitAnimator();
			roleBase.GetHPMPView().InitHpMp();
			BattleManager.Instance.AddRoleBase(roleBase.id,roleBase);
			TerrainManager.Instance.LoadRoleTerrain(roleBase);
			pre.name = roleBase.roleName;
			pre.transform.localPosition = new Vector3(pre.transform.localPosition.x,pre.transform.localPosition.y,-300);
			MsgCenter.Instance.SendToMsg(new MsgBaseObject ((ushort)2008, roleBase.terrainKey));
		}
	}

	/// <summary>
	/// Assigns minimap icons in enumeration order. The local player always uses myRoleBase. Allies
	/// and enemies take pooled icons by running index, and the pool grows by 5 when
	/// the index reaches its end.
	/// </summary>
	private void InitMapInfo(Dictionary<int,RoleBase> roleMgr)
	{

		int g_Index = 0;
		int r_Index = 0;
		foreach(RoleBase role in roleMgr.Values)
		{
			if(role.IsMyself())
			{
				role.mapBase = myRoleBase.GetComponent<Image>();
				role.mapBase.transform.SetParent(roleBase);
				role.SetMapRoleBase(role.terrainKey);
			}else
			{
				if(role.IsMyTeam())
				{
					if(friend.Count<=g_Index)
					{
						// The coroutine yields a frame before adding five icons, so this callback
						// runs after the foreach has finished and reads g_Index as it is at that
						// time, not as it was here.
						StartCoroutine(AddRoleBaseFriend(5,()=>{
							role.mapBase = friend[g_Index];
							role.mapBase.enabled = true;
							role.mapBase.transform.SetParent(roleBase);
							role.SetMapRoleBase(role.terrainKey);
							g_Index++;
						}));
					}else
					{
						role.mapBase = friend[g_Index];
						role.mapBase.enabled = true;
						role.mapBase.transform.SetParent(roleBase);
						role.SetMapRoleBase(role.terrainKey);
						g_Index++;
					}
				}else
				{
					if(enemy.Count<=r_Index)
					{
						// As with allies, this callback runs a frame later and uses r_Index's
						// value at that time.
						StartCoroutine(AddRoleBaseEnemy(5,()=>{
							role.mapBase = enemy[r_Index];
							role.mapBase.enabled = true;
							role.mapBase.transform.SetParent(roleBase);
							role.SetMapRoleBase(role.terrainKey);
							r_Index++;
						}));
					}else
					{
						role.mapBase = enemy[r_Index];
						role.mapBase.enabled = true;
						role.mapBase.transform.SetParent(roleBase);
						role.SetMapRoleBase(role.terrainKey);
						r_Index++;
					}
				}
			}
		}
	}

	
	/// <summary>
	/// Gives one role the first free icon from its side's pool, then moves the icon under roleBase
	/// and places it at the role's terrainKey.
	/// </summary>
	private void AddMapInfo(RoleBase role)
	{

		if(role.IsMyTeam())
		{
			role.mapBase = FindImageUnEnabled(friend);
			if(role.mapBase == null)
			{
				AddRoleBaseFriend(5,()=>{
					role.mapBase.enabled = true;
					role.mapBase.transform.SetParent(roleBase);
					role.SetMapRoleBase(role.terrainKey);
				});
			}else
			{
				role.mapBase.enabled = true;
				role.mapBase.transform.SetParent(roleBase);
				role.SetMapRoleBase(role.terrainKey);
			}
		}else
		{
			role.mapBase = FindImageUnEnabled(enemy);
			if(role.mapBase == null)
			{
				AddRoleBaseEnemy(5,()=>{
					role.mapBase.enabled = true;
					role.mapBase.transform.SetParent(roleBase);
					role.SetMapRoleBase(role.terrainKey);
				});
			}else
			{
				role.mapBase.enabled = true;
				role.mapBase.transform.SetParent(roleBase);
				role.SetMapRoleBase(role.terrainKey);
			}
		}
	}
	
	/// <summary>
	/// Returns the first disabled image, or null when the list is empty or every icon is in use.
	/// </summary>
	private Image FindImageUnEnabled(List<Image> list)
	{
		for(int i = 0;i<list.Count;i++)
		{
			if(!list[i].enabled)
			{
				return list[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Disabling frees every pooled icon for reuse; myRoleBase is not touched.
	/// </summary>
	private void CloseMapRoleBase()
	{
		for(int i = 0;i<enemy.Count;i++)
		{
			enemy[i].enabled = false;
		}

		for(int i = 0;i<friend.Count;i++)
		{
			friend[i].enabled = false;
		}
	}
	
	
	/// <summary>
	/// Yields one frame, then clones count icons from tempFriend under friendTs and appends them,
	/// so icons already handed out keep their indexes. Scale is reset to one after parenting, and
	/// the callback runs only once all clones are added.
	/// </summary>
	public IEnumerator AddRoleBaseFriend(int count,Action action = null)
	{
		yield return 0;
		for(int i = 0;i<count;i++)
		{
			GameObject go = Instantiate(tempFriend.gameObject);
			go.transform.SetParent(friendTs);
			go.transform.localScale = Vector3.one;
			friend.Add(go.GetComponent<Image>());
		}
		if (action != null) {
			action();
		}
	}
	
	/// <summary>
	/// Enemy counterpart of AddRoleBaseFriend, cloning tempEnemy under enemyTs into the enemy pool.
	/// </summary>
	public IEnumerator AddRoleBaseEnemy(int count,Action action = null)
	{
		yield return 0;
		for(int i = 0;i<count;i++)
		{
			GameObject go = Instantiate(tempEnemy.gameObject);
			go.transform.SetParent(enemyTs);
			go.transform.localScale = Vector3.one;
			enemy.Add(go.GetComponent<Image>());
		}
		if (action != null) {
			action();
		}
	}	
	
	/// <summary>
	/// Shows the first num icons and hides the rest; for example, 3 enables indexes 0 to 2 and
	/// disables 3 and 4. A value outside 0 to 5 leaves every icon as it was.
	/// </summary>
	public void SetAlive(int num)
	{
		switch (num)
		{
		case 5:
			alive[0].enabled = true;
			alive[1].enabled = true;
			alive[2].enabled = true;
			alive[3].enabled = true;
			alive[4].enabled = true;
			break;
		case 4:
			alive[0].enabled = true;
			alive[1].enabled = true;
			alive[2].enabled = true;
			alive[3].enabled = true;
			alive[4].enabled = false;
			break;
		case 3:
			alive[0].enabled = true;
			alive[1].enabled = true;
			alive[2].enabled = true;
			alive[3].enabled = false;
			alive[4].enabled = false;
			break;
		case 2:
			alive[0].enabled = true;
			alive[1].enabled = true;
			alive[2].enabled = false;
			alive[3].enabled = false;
			alive[4].enabled = false;
			break;
		case 1:
			alive[0].enabled = true;
			alive[1].enabled = false;
			alive[2].enabled = false;
			alive[3].enabled = false;
			alive[4].enabled = false;
			break;
		case 0:
			alive[0].enabled = false;
			alive[1].enabled = false;
			alive[2].enabled = false;
			alive[3].enabled = false;
			alive[4].enabled = false;
			break;
		}	
	}
	
	/// <summary>
	/// Runs the base cleanup, then clears the animation, effect, terrain, battle and music
	/// managers; OnDestroy calls it.
	/// </summary>
	public override void RemoveRes()
	{
		base.RemoveRes ();
		AnimationManager.Instance.ClearAll();
		EffectManager.Instance.ClearAll();
		TerrainManager.Instance.ClearAll();
		BattleManager.Instance.ClearAll();
		MusicManager.Instance.ClearAll();
	}
	
	/// <summary>
	/// Shows the death panel. With no relives left, it shows the revive egg if the player has one
	/// or else sends 12028. Otherwise it shows the role's countdown and fills it from a counter.
	/// </summary>
	private void SetDiedDaoJiShi(float time)
	{
		float times = time;
		diedTime.SetActive(true);
		if(BattleManager.Instance.roleBase.ReliveNum<=0)
		{
			if(PlayerManager.Instance.HaveEgg())
			{
				AliveEgg.gameObject.SetActive(true);
			}else
			{
				Debuger.Log("发送结算");
				SendMsg(new MsgBase((ushort)12028));
			}
		}else
		{
			float diedTimeNum = 0;
			BattleManager.Instance.roleBase.DiedDJS.SetActive(true);
			// The counter adds 0.02 per callback and the fill is counter/10, so 250 callbacks give
			// 5.0 and a fill of 0.5; once the counter passes 10, the countdown is hidden and reset
			// to 0.
			gameObject.AddComponent<SetInterval>().StartFun(0,10,0.02f,()=>{
				diedTimeNum +=0.02f;
				if(diedTimeNum>10)
				{
					BattleManager.Instance.roleBase.DiedDJS.SetActive(false);
					BattleManager.Instance.roleBase.DiedDJS.SetDiedAmount(0);
				}else
				{
					BattleManager.Instance.roleBase.DiedDJS.SetDiedAmount(diedTimeNum/10);
				}
			});
		}
	}
	
	/// <summary>
	/// Type 1 to 4 selects the kill, damage, hurt or cure board. Up to three entries fill rows 1 to
	/// 3 with num, nickname and val in that order. Rows past the list's length keep their earlier
	/// text, and any other type writes nothing.
	/// </summary>
	private void ShowRank(List<Sort> sort,int type)
	{
		switch (type) {
		case 1:
			if(sort.Count>0)
			{
				
				kill1[0].text = sort[0].num.ToString();
				kill1[1].text = sort[0].nickname.ToString();
				kill1[2].text = sort[0].val.ToString();
			}
			if(sort.Count>1)
			{
				kill2[0].text = sort[1].num.ToString();
				kill2[1].text = sort[1].nickname.ToString();
				kill2[2].text = sort[1].val.ToString();
			}
			if(sort.Count>2)
			{
				kill3[0].text = sort[2].num.ToString();
				kill3[1].text = sort[2].nickname.ToString();
				kill3[2].text = sort[2].val.ToString();
			}
			break;
		case 2:
			if(sort.Count>0)
			{
				
				damage1[0].text = sort[0].num.ToString();
				damage1[1].text = sort[0].nickname.ToString();
				damage1[2].text = sort[0].val.ToString();
			}
			if(sort.Count>1)
			{
				damage2[0].text = sort[1].num.ToString();
				damage2[1].text = sort[1].nickname.ToString();
				damage2[2].text = sort[1].val.ToString();
			}
			if(sort.Count>2)
			{
				damage3[0].text = sort[2].num.ToString();
				damage3[1].text = sort[2].nickname.ToString();
				damage3[2].text = sort[2].val.ToString();
			}
			break;
		case 3:
			if(sort.Count>0)
			{
				
				hurt1[0].text = sort[0].num.ToString();
				hurt1[1].text = sort[0].nickname.ToString();
				hurt1[2].text = sort[0].val.ToString();
			}
			if(sort.Count>1)
			{
				hurt2[0].text = sort[1].num.ToString();
				hurt2[1].text = sort[1].nickname.ToString();
				hurt2[2].text = sort[1].val.ToString();
			}
			if(sort.Count>2)
			{
				hurt3[0].text = sort[2].num.ToString();
				hurt3[1].text = sort[2].nickname.ToString();
				hurt3[2].text = sort[2].val.ToString();
			}
			break;
		case 4:
			if(sort.Count>0)
			{			
				cure1[0].text = sort[0].num.ToString();
				cure1[1].text = sort[0].nickname.ToString();
				cure1[2].text = sort[0].val.ToString();
			}
			if(sort.Count>1)
			{
				cure2[0].text = sort[1].num.ToString();
				cure2[1].text = sort[1].nickname.ToString();
				cure2[2].text = sort[1].val.ToString();
			}
			if(sort.Count>2)
			{
				cure3[0].text = sort[2].num.ToString();
				cure3[1].text = sort[2].nickname.ToString();
				cure3[2].text = sort[2].val.ToString();
			}
			break;
		}
	}
	
	
	/// <summary>
	/// Blanks every active Text under the rank panel so that ShowRank starts from empty rows.
	/// </summary>
	private void RankTextClear()
	{
		Text[] texts = rankText.GetComponentsInChildren<Text>();	
		for(int i = 0;i<texts.Length;i++)
		{
			texts[i].text = string.Empty;
		}
	}

	
	/// <summary>
	/// Unregisters only if Init has set msgIds, then releases the shared managers through
	/// RemoveRes.
	/// </summary>
	void OnDestroy(){

		if (msgIds != null) {
			UnRegistSelf(this,msgIds);
		}
		RemoveRes();
		
	}

}
