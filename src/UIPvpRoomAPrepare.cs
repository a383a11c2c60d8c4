/*
 * Drives a PvP room preparation panel: two teams of player slots, a detail pane for the selected
 * player's equipment, skills and animated model, and buttons to ready up, start, leave or kick.
 * Server responses reach ProcessEvent once OnAwake registers the six message ids. A full room
 * message redraws every slot and the buttons. A change message compares the new room against
 * currentRoom to update single slots. A choose message fills the detail pane and picks buttons for
 * that player. Clicks only send requests carrying the current room id; the panel changes when the
 * responses arrive, and SynLoad must finish first because every handler indexes the widgets and
 * slot arrays it fills.
 */
using System;
using protobuf;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using System.Collections.Generic;
using Net;
using System.Collections;


public class UIPvpRoomAPrepare : UIBase
{
	Transform team1;
	Transform team2;
	Transform roleDetal;
	Button prepare;
	Button gotoBattle;
	Button canel;
	Button kick;
	SkeletonGraphic choosePlayer;
	Transform equPos;
	Transform skillPos;
	Text roleName;
	Image[] equImg;
	Image[] skillImg;
	/// <summary>
	/// Team slots in child order under Team1 and Team2; slot i shows the i-th RoomStatus of that
	/// team's list.
	/// </summary>
	RoomAPlayerMsg[] playersA;
	RoomAPlayerMsg[] playersB;
	/// <summary>
	/// Room list panel, found by absolute path and shown again when this panel closes after a kick
	/// or a leave.
	/// </summary>
	GameObject room;
	/// <summary>
	/// Last room snapshot: the baseline that RespOptionChange compares against and the room
	/// ShowKickOrLeave checks host status on.
	/// </summary>
	Room currentRoom;
	/// <summary>
	/// Id of the player last chosen in the room; Kick sends it as the target.
	/// </summary>
	int chooseId;
	public UIPvpRoomAPrepare ()
	{

	}
	public override void ProcessEvent (MsgBase msg)
	{
		switch (msg.msgId) {
		// A full snapshot replaces the baseline and redraws slots and buttons from scratch.
		case NetRegister.RespOptionRoom:
			{
				MsgBaseObject msgbase = (MsgBaseObject)msg;
				Room room = (Room)msgbase.data;
				currentRoom = room;
				ShowRoom (room);
				ShowButton (room);
				break;
			}
		case NetRegister.RespOptionChange:
			{
				MsgBaseObject msgbase = (MsgBaseObject)msg;
				Room room = (Room)msgbase.data;
				// Both teams are compared before currentRoom is replaced, because the old lists
				// are the baseline; a RespOptionRoom must have set currentRoom first.
				ShowChangeMsg (room.a, playersA, currentRoom.a);
				ShowChangeMsg (room.b, playersB, currentRoom.b);
				currentRoom = room;
				break;
			}
		case NetRegister.RespOptionChooseRoom:
			{
				MsgBaseObject msgbase = (MsgBaseObject)msg;
				chooseId = (int)msgbase.data;
				string rolename = (string)msgbase.data1;
				List<Item> items = (List<Item>)msgbase.data2;
				List<Skill> skills = (List<Skill>)msgbase.data3;
				ShowRoleMsg (rolename, items, skills);
				ShowPlayerAct (items);
				ShowKickOrLeave (chooseId);

				break;
			}
		case NetRegister.RespOptionGotoBattle:
			{
				MsgBaseObject msgbase = (MsgBaseObject)msg;
				int i = (int)msgbase.data;
				// The start button is active only for a host (ShowButton), so a guest ignores this
				// flag; 1 enables it, 0 disables it, any other value leaves it as is.
				if (gotoBattle.gameObject.activeSelf && i == 1) {
					gotoBattle.interactable = true;
				}
				else if (i == 0 && gotoBattle.gameObject.activeSelf) {
					gotoBattle.interactable = false;
				}

				break;
			}
		case NetRegister.RespKickOut:
			{
				// The room list is reactivated before this panel deactivates itself, which in turn
				// runs OnDisable and so Hide.
				room.gameObject.SetActive (true);
				UIManager.Instance.ShowText (UIWidth.ShowText, null, "你被踢了");
				gameObject.SetActive (false);
				break;
			}
		case NetRegister.RespLeaveRoom:
			{
				room.gameObject.SetActive (true);
				// Asks for a fresh room list for the panel that has just become visible again.
				SendMsg (new MsgBase (NetRegister.ReqRefreshRoom));
				UIManager.Instance.ShowText (UIWidth.ShowText, null, "离开了房间");
				gameObject.SetActive (false);
				break;
			}
		default:
			{
				break;
			}
		}
	}
	/// <summary>
	/// Yields one frame, then looks up all widgets, wires the four buttons, sets up the skeleton
	/// assets and slot positions, and runs the callback last.
	/// </summary>
	public override IEnumerator SynLoad (Action action = null)
	{
		yield return 0;
		team1 = transform.Find ("Team1");
		team2 = transform.Find ("Team2");
		roleDetal = transform.Find ("roleDetal");
		prepare = roleDetal.Find ("prepare").GetComponent<Button> ();
		gotoBattle = roleDetal.Find ("start").GetComponent<Button> ();
		canel = roleDetal.Find ("leave").GetComponent<Button> ();
		kick = roleDetal.Find ("kick").GetComponent<Button> ();
		choosePlayer = roleDetal.Find ("player").GetComponent<SkeletonGraphic> ();
		equPos = roleDetal.Find ("equpos");
		skillPos = roleDetal.Find ("skillPos");
		roleName = roleDetal.Find ("roleName").GetComponent<Text> ();
		equImg = equPos.GetComponentsInChildren<Image> ();
		skillImg = skillPos.GetComponentsInChildren<Image> ();
		playersA = team1.GetComponentsInChildren<RoomAPlayerMsg> ();
		playersB = team2.GetComponentsInChildren<RoomAPlayerMsg> ();
		// The path includes the cloned prefab's name, so the lookup fails if the parent panel is
		// named differently.
		room = GameObject.Find ("Canvas/Panel_PvpRoomA(Clone)/Room");
		prepare.onClick.AddListener (Prepare);
		gotoBattle.onClick.AddListener (GotoBattle);
		canel.onClick.AddListener (Canel);
		kick.onClick.AddListener (Kick);
		FirstInit ();
		InitPlayerPos ();
		if (action != null) {
			action ();
		}
	}

	public override void Show ()
	{
		gameObject.SetActive (false);
		base.Show ();
	}

	public override void OnAwake ()
	{
		// OnDestroy unregisters this same array.
		msgIds = new ushort[] { NetRegister.RespOptionRoom, NetRegister.RespOptionChange, NetRegister.RespOptionChooseRoom, NetRegister.RespOptionGotoBattle, NetRegister.RespKickOut, NetRegister.RespLeaveRoom };
		RegistSelf (this, msgIds);
	}

	void Kick ()
	{
		SendMsg (new MsgBaseObject (NetRegister.ReqKick, PlayerManager.Instance.currentRoomId, chooseId));
	}

	void Canel ()
	{
		SendMsg (new MsgBaseObject (NetRegister.ReqLeaveRoom, PlayerManager.Instance.currentRoomId));
	}

	void GotoBattle ()
	{
		SendMsg (new MsgBaseObject (NetRegister.ReqGotoBattle, PlayerManager.Instance.currentRoomId));
	}

	void Prepare ()
	{
		SendMsg (new MsgBaseObject (NetRegister.ReqPrepareOrCancel, PlayerManager.Instance.currentRoomId));
	}

	/// <summary>
	/// Every slot is cleared first so slots from a larger earlier room do not stay visible; both
	/// teams get the same host flag.
	/// </summary>
	void ShowRoom (Room room)
	{
		ClearPlayer ();
		ShowPlayers (room.a, TeamAB.TeamA, PlayerManager.Instance.IsHost (room));
		ShowPlayers (room.b, TeamAB.TeamB, PlayerManager.Instance.IsHost (room));
	}

	/// <summary>
	/// Assumes a team list no longer than its slot array, since index i is used on both.
	/// </summary>
	void ShowPlayers (List<RoomStatus> players, TeamAB team, bool ishost)
	{
		for (int i = 0; i < players.Count; i++) {
			int temp = i;
			switch (team) {
			case TeamAB.TeamA:
				playersA [temp].Show ();
				playersA [temp].ShowRole (players [temp], ishost);
				break;
			case TeamAB.TeamB:
				playersB [temp].Show ();
				playersB [temp].ShowRole (players [temp], ishost);
				break;
			}
		}
	}

	void ClearPlayer ()
	{
		for (int i = 0; i < playersA.Length; i++) {
			int tempi = i;
			playersA [tempi].Clear ();
		}
		for (int j = 0; j < playersB.Length; j++) {
			int tempj = j;
			playersB [tempj].Clear ();
		}
	}

	void InitPlayerPos ()
	{
		for (int i = 0; i < playersA.Length; i++) {
			int tempi = i;
			playersA [tempi].InitPos ();
		}
		for (int j = 0; j < playersB.Length; j++) {
			int tempj = j;
			playersB [tempj].InitPos ();
		}
	}

	/// <summary>
	/// The detail model and each slot from index 1 of team A and all of team B get their own
	/// instance of the skeleton data asset from team1/pos1; playersA[0] keeps the asset it already
	/// had.
	/// </summary>
	void FirstInit ()
	{
		SkeletonGraphic temp = team1.Find ("pos1").GetComponentInChildren<SkeletonGraphic> ();
		SkeletonDataAsset da = Instantiate (temp.skeletonDataAsset);
		choosePlayer.skeletonDataAsset = da;
		for (int i = 1; i < playersA.Length; i++) {
			int temp1 = i;
			SkeletonDataAsset da1 = Instantiate (temp.skeletonDataAsset);
			playersA [temp1].GetComponentInChildren<SkeletonGraphic> ().skeletonDataAsset = da1;
		}
		for (int i = 0; i < playersB.Length; i++) {
			int temp1 = i;
			SkeletonDataAsset da1 = Instantiate (temp.skeletonDataAsset);
			playersB [temp1].GetComponentInChildren<SkeletonGraphic> ().skeletonDataAsset = da1;
		}
	}

	/// <summary>
	/// A host gets a leave button and a start button that stays disabled until RespOptionGotoBattle
	/// sends 1; a guest gets ready and leave. Kick stays hidden until a player is chosen.
	/// </summary>
	void ShowButton (Room room)
	{
		if (PlayerManager.Instance.IsHost (room)) {
			gotoBattle.gameObject.SetActive (true);
			gotoBattle.interactable = false;
			prepare.gameObject.SetActive (false);
			canel.gameObject.SetActive (true);
			kick.gameObject.SetActive (false);
		} else {
			gotoBattle.gameObject.SetActive (false);
			prepare.gameObject.SetActive (true);
			canel.gameObject.SetActive (true);
			kick.gameObject.SetActive (false);
		}
	}

	void ShowRoleMsg (string rolename, List<Item> items, List<Skill> skills)
	{
		ClearAllImage ();
		roleName.text = rolename;
		ShowEquImage (items);
		ShowSkillImage (skills);
	}

	void ShowPlayerAct (List<Item> items)
	{
		AnimationManager.Instance.SetMyWeapon (items, choosePlayer);
		// Weapons are applied before the idle animation is set, looping on track 0.
		choosePlayer.AnimationState.SetAnimation (0, GetPlayerIdle (items), true);
	}

	string GetPlayerIdle (List<Item> items)
	{
		// Example: with an idle prefix P, body number 3 and act type 2, the name is "P_3_0_2_1".
		return GetActName.GetRoleActName (AnimationName.Idle) + "_" + PlayerManager.Instance.GetBodyNum () + "_" + 0 + "_" + GetActType (items) + "_1";
	}

	/// <summary>
	/// Reads the type of the items worn in positions 1 and 2 from GoodsItemSheet: both type 1 gives
	/// 2, either type 2 gives 3, anything else gives 1. Example: position 1 type 1 and nothing in
	/// position 2 leaves atttwice 0, so the result is 1. If a position appears twice, the later
	/// item's type wins, and a non-numeric Type makes int.Parse throw.
	/// </summary>
	int GetActType (List<Item> items)
	{
		int attonce = 0;
		int atttwice = 0;
		for (int j = 0; j < items.Count; j++) {
			int temp = j;
			GoodsItemSheet gis = GoodsItemSheet.Get (items [temp].gid.ToString ());
			if (items [temp].pos == 1) {
				attonce = int.Parse (gis.Type);
			}
			if (items [temp].pos == 2) {
				atttwice = int.Parse (gis.Type);
			}
		}
		if (attonce == 1 && atttwice == 1)
			return 2;
		if (attonce == 2 || atttwice == 2)
			return 3;
		return 1;
	}

	/// <summary>
	/// Fills images in list order, so it assumes no more items than equipment images.
	/// </summary>
	void ShowEquImage (List<Item> items)
	{
		for (int i = 0; i < items.Count; i++) {
			int temp = i;
			equImg [temp].color = new Color (1, 1, 1, 1);
			equImg [temp].sprite = Resources.Load<Sprite> ("skillIcon/skill" + items [temp].id);
		}
	}

	void ShowSkillImage (List<Skill> skills)
	{
		for (int i = 0; i < skills.Count; i++) {
			int temp = i;
			skillImg [temp].color = new Color (1, 1, 1, 1);
			skillImg [temp].sprite = UIManager.Instance.ShowSprite ("SkillIcon", "sk" + skills [temp].id, "Panel_PvpRoomA");
		}
	}

	/// <summary>
	/// Alpha 0 hides empty images; the two Show methods set alpha 1 only on the images they fill.
	/// </summary>
	void ClearAllImage ()
	{
		for (int i = 0; i < equImg.Length; i++) {
			int temp = i;
			equImg [temp].color = new Color (1, 1, 1, 0);
			equImg [temp].sprite = null;
		}
		for (int i = 0; i < skillImg.Length; i++) {
			int temp = i;
			skillImg [temp].color = new Color (1, 1, 1, 0);
			skillImg [temp].sprite = null;
		}
	}

	/// <summary>
	/// Four cases, by whether the chosen player is this user and whether this user hosts: own slot
	/// as guest shows leave and ready; host choosing another shows kick and start; host choosing
	/// self shows leave and start; guest choosing another shows leave only.
	/// </summary>
	void ShowKickOrLeave (int id)
	{
		if (id == PlayerManager.Instance.user.id && !PlayerManager.Instance.IsHost (currentRoom)) {
			canel.gameObject.SetActive (true);
			kick.gameObject.SetActive (false);
			prepare.gameObject.SetActive (true);
			gotoBattle.gameObject.SetActive (false);
		} else if (id != PlayerManager.Instance.user.id && PlayerManager.Instance.IsHost (currentRoom)) {
			canel.gameObject.SetActive (false);
			kick.gameObject.SetActive (true);
			prepare.gameObject.SetActive (false);
			gotoBattle.gameObject.SetActive (true);
		} else if (id == PlayerManager.Instance.user.id && PlayerManager.Instance.IsHost (currentRoom)) {
			canel.gameObject.SetActive (true);
			kick.gameObject.SetActive (false);
			prepare.gameObject.SetActive (false);
			gotoBattle.gameObject.SetActive (true);
		} else if (id != PlayerManager.Instance.user.id && !PlayerManager.Instance.IsHost (currentRoom)) {
			canel.gameObject.SetActive (true);
			kick.gameObject.SetActive (false);
			prepare.gameObject.SetActive (false);
			gotoBattle.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Compares one team's new list with the previous one: equal counts mean a status change, more
	/// entries mean a join, fewer mean a departure. Only one change is applied per call; if several
	/// entries differ, the last one found wins.
	/// </summary>
	void ShowChangeMsg (List<RoomStatus> room, RoomAPlayerMsg[] playerA, List<RoomStatus> current)
	{
		if (current.Count == room.Count) {
			int id = 0;
			int status = 0;
			for (int i = 0; i < room.Count; i++) {
				int temp = i;
				// Entries are matched by index, so this assumes the server keeps their order.
				if (room [temp].status != current [temp].status) {
					id = room [temp].uid;
					status = room [temp].status;
				}
			}
			// A uid of 0 means no differing status was found.
			if (id != 0) {
				for (int i = 0; i < playerA.Length; i++) {
					int tempi = i;
					if (playerA [tempi].roleId == id) {
						playerA [tempi].ChangeStatus (status);
					}
				}
			}
		} else if (current.Count < room.Count) {
			int id = 0;
			RoomStatus rs = null;
			List<int> c = new List<int> ();
			List<int> r = new List<int> ();
			for (int i = 0; i < current.Count; i++) {
				int temp = i;
				c.Add (current [temp].uid);
			}
			for (int i = 0; i < room.Count; i++) {
				int temp = i;
				r.Add (room [temp].uid);
			}
			for (int i = 0; i < r.Count; i++) {
				int temp = i;
				// The last uid absent from the old list is taken as the new player.
				if (!c.Contains (r [temp])) {
					id = r [temp];
				}
			}
			for (int i = 0; i < room.Count; i++) {
				int temp = i;
				if (room [temp].uid == id) {
					rs = room [temp];
				}
			}
			for (int i = 0; i < playerA.Length; i++) {
				int tempi = i;
				// The new player goes into the first free slot with the host flag false; rs stays
				// null if no new uid was found.
				if (playerA [tempi].CanAdd ()) {
					playerA [tempi].Show ();
					playerA [tempi].ShowRole (rs, false);
					break;
				}
			}
		} else if (current.Count > room.Count) {
			int id = 0;
			List<int> c = new List<int> ();
			List<int> r = new List<int> ();
			for (int i = 0; i < current.Count; i++) {
				int temp = i;
				c.Add (current [temp].uid);
			}
			for (int i = 0; i < room.Count; i++) {
				int temp = i;
				r.Add (room [temp].uid);
			}
			for (int i = 0; i < c.Count; i++) {
				int temp = i;
				if (!r.Contains (c [temp])) {
					id = c [temp];
				}
			}
			// The slot showing the departed uid is cleared; if none matches, nothing changes.
			for (int i = 0; i < playerA.Length; i++) {
				int tempi = i;
				if (playerA [tempi].roleId == id) {
					playerA [tempi].Clear ();
				}
			}
		}
	}

	/// <summary>
	/// Deactivating the panel, as after a kick or leave, hides it through Hide.
	/// </summary>
	void OnDisable ()
	{
		Hide ();
	}

	void OnDestroy ()
	{
		// msgIds is set only by OnAwake, so unregistering runs only if registration did.
		if (msgIds != null) {
			UnRegistSelf (this, msgIds);
		}
	}
}
