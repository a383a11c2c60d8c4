using System.Linq;
using UnityEngine;
using System.Net.Sockets;
using protobuf;
using Xunit;

// Room jobs from the town: the user's panels, the other members on raw connections with the client's own framing and
// messages; then the room rules of the server stand-in.
public class RoomTests
{
	const string Pvp = "Canvas/Panel_PvpRoomA(Clone)/", Pve = "Canvas/Panel_PveChoosRoom(Clone)/", Mine = "Canvas/Panel_Arena_50V50(Clone)/";

	static void InTown() { Play.InTown("room"); }

	/// <summary>
	/// Waits for the path to show before clicking. A slow panel then fails the assert with a screen
	/// dump rather than with Play.Click's missing-object exception.
	/// </summary>
	static void Click(string path) { Assert.True(Play.Until(() => Play.Shows(path)), Play.Screen()); Play.Click(path); }

	// The list row that shows room rid (earlier tests' rooms may stand before it).
	static string RowOf(int rid)
	{
		string row = null;
		// The lambda assigns row as it tests, so once the wait succeeds row holds the first active
		// row whose PvpRoomAMsg has rid.
		Assert.True(Play.Until(() => (row = Rows().FirstOrDefault(r => Play.Find(r).GetComponent<PvpRoomAMsg>().roomId == rid)) != null), Play.Screen());
		return row;
	}
	static System.Collections.Generic.IEnumerable<string> Rows()
	{
		Transform grid = Play.Find(Pvp + "Room/RoomGrid").transform;
		for (int i = 0; i < grid.childCount; i++) if (grid.GetChild(i).gameObject.activeSelf) yield return Pvp + "Room/RoomGrid/" + grid.GetChild(i).name;
	}

	/// <summary>
	/// True only when the battle panel exists and BattleManager reports the expected map within
	/// Until's default 10 seconds.
	/// </summary>
	static bool InBattle(MapType map) { return Play.Until(() => Play.Find("Canvas/Panel_UINewBattleField(Clone)") != null && BattleManager.mapType == map); }

	/// <summary>A member on a raw connection (BattleTests.Other), once the game has started.</summary>
	class Member : BattleTests.Other
	{
		public Member(string name) : base(Started(name)) { }
		static string Started(string name) { Play.Start(); return name; }
		public T Read<T>(int id) where T : ProtoBuf.IExtensible { return Wait<T>(id); }
	}

	[Fact]
	public void PvpRoomIsListedJoinedWithItsPasswordAndStartedByItsHost()
	{
		Member host = new Member(Play.NewName("ph"));
		// The host makes a 3v3 room of cost 10 with password pw; the user later filters the list
		// with choose10 to find it.
		host.Send(200, new Client200 { map = (int)RoomType.Three, name = "pvp", password = "pw", rid = (int)CostType.Cost10, lx = 0 });
		int rid = host.Read<Server200>(200).room.id;
		InTown();
		Click("Canvas/MainButton/pvp");
		Assert.True(Play.Until(() => Play.Shows(Pvp + "Room/creatRoom")), Play.Screen());
		Click(Pvp + "Room/chooseTypeGrid/choose10");
		string row = RowOf(rid);
		Click(row + "/roomBg");
		// A wrong password must be refused on screen before the right one is typed into the same
		// field.
		Play.Type(Pvp + "Room/joinNeed/InputPassword", "wrong");
		Click(Pvp + "Room/joinNeed/sure");
		Assert.True(Play.Until(() => Play.Shows("房间密码错误")), Play.Screen());
		Play.Type(Pvp + "Room/joinNeed/InputPassword", "pw");
		Click(Pvp + "Room/joinNeed/sure");
		Assert.True(Play.Until(() => Play.Shows(Pvp + "Prepare/roleDetal/prepare")), Play.Screen());
		Assert.Equal(rid, PlayerManager.Instance.currentRoomId);
		Click(Pvp + "Prepare/Team1/pos2"); // an empty place of team 1: the change of group
		Click(Pvp + "Prepare/roleDetal/prepare");
		// The host sees the user's prepare as status 1 in 211 before sending 208 to start the
		// battle.
		Assert.Equal(1, host.Read<Server211>(211).status);
		host.Send(208, new Client208 { id = rid });
		Assert.True(InBattle(MapType.Map3V3), Play.Screen());
	}

	[Fact]
	public void PvpMemberIsKickedByTheHostThenJoinsAgainAndLeaves()
	{
		Member host = new Member(Play.NewName("kh"));
		host.Send(200, new Client200 { map = (int)RoomType.Three, name = "kick", password = "", rid = (int)CostType.Cost10, lx = 0 });
		int rid = host.Read<Server200>(200).room.id;
		InTown();
		Click("Canvas/MainButton/pvp");
		Click(Pvp + "Room/chooseTypeGrid/choose10");
		Click(RowOf(rid) + "/roomBg");
		Click(Pvp + "Room/joinNeed/sure");
		Assert.True(Play.Until(() => Play.Shows(Pvp + "Prepare/roleDetal/leave")), Play.Screen());
		host.Read<Server209>(209); // the join has reached the room (the view opens before its reply)
		// 205 with the user's id is the host's kick. The user must see the kick text and then
		// return to the room list.
		host.Send(205, new Client205 { id = rid, uid = PlayerManager.Instance.user.id });
		Assert.True(Play.Until(() => Play.Shows("你被踢了")), Play.Screen());
		Assert.True(Play.Until(() => Play.Shows(Pvp + "Room/creatRoom")), Play.Screen());
		Click(RowOf(rid) + "/roomBg");
		Click(Pvp + "Room/joinNeed/sure");
		Click(Pvp + "Prepare/roleDetal/leave");
		Assert.True(Play.Until(() => Play.Shows("离开了房间")), Play.Screen());
		Assert.True(Play.Until(() => Play.Shows(Pvp + "Room/creatRoom")), Play.Screen());
		Assert.Single(host.Read<Server209>(209).room.a); // the kick
		host.Read<Server209>(209); // the second join
		Assert.Single(host.Read<Server209>(209).room.a); // the leave
		// The host leaves as well, with the same 204 that the survival panel's cancel sends.
		host.Send(204, new Client204 { id = rid });
	}

	// Chapter 1 normal (room type 9, no other test's): both rooms are listed; one click on 加入 is one join request, so
	// the host's next room (209) after the join is the prepare's.
	[Fact]
	public void PveRoomsOfTheBigMapsChapterAreListedJoinedOnceAndStarted()
	{
		Member host = new Member(Play.NewName("vh")), other = new Member(Play.NewName("vl"));
		// Both rooms share map and lx 1, so both are listed under chapter 1 normal, with the
		// locked one second.
		host.Send(200, new Client200 { map = 1 + (int)RoomDiffType.Normal, name = "dungeon", password = "", rid = 0, lx = 1 });
		int rid = host.Read<Server200>(200).room.id;
		other.Send(200, new Client200 { map = 1 + (int)RoomDiffType.Normal, name = "locked", password = "pw", rid = 0, lx = 1 });
		other.Read<Server200>(200);
		InTown();
		Assert.True(Play.Until(() => Play.Shows("Canvas/BigMap/Chapters/btn1")), Play.Screen());
		Click("Canvas/BigMap/Chapters/btn1");
		Click("Canvas/BigMap/Chapters/Chapter1");
		Click(Pve + "chooseDiff/normal");
		Assert.True(Play.Until(() => Play.Shows("roomGrid/r1/roomName [text] dungeon") && Play.Shows("roomGrid/r2/roomName [text] locked")), Play.Screen());
		Click(Pve + "room/ChooseRoom/roomGrid/r1/jiaru");
		Click(Pve + "room/InRoom/prepare");
		host.Read<Server209>(209); // the join
		// The second 209 after the join must list the user with status 1, which the prepare click
		// set.
		Assert.Equal(1, host.Read<Server209>(209).room.a.Single(m => m.uid == PlayerManager.Instance.user.id).status);
		Assert.Equal(1, host.Read<Server211>(211).status);
		host.Send(208, new Client208 { id = rid });
		Assert.True(InBattle(MapType.MapPve), Play.Screen());
	}

	[Fact]
	public void MineRoomIsJoinedOnceTheCostIsPaid()
	{
		InTown();
		Click("Canvas/MainButton/arena");
		Assert.True(Play.Until(() => Play.Shows(Mine + "RoomGrid/m1/BgType/Gold")), Play.Screen());
		// A nonzero currentRoomId is taken as the sign that the arena's room list has arrived.
		Assert.True(Play.Until(() => PlayerManager.Instance.currentRoomId != 0)); // the list is in
		Click(Mine + "RoomGrid/m1/BgType/Gold");
		Click(Mine + "ChooseJoin/JoinRed");
		// With no cash the join is refused on screen. The big map's money button then raises cash
		// above zero, and the same join leads into battle.
		Assert.True(Play.Until(() => Play.Shows("金钱不足")), Play.Screen());
		Click("Canvas/BigMap/btn1"); // the big map's money button
		Assert.True(Play.Until(() => PlayerManager.Instance.user.cash > 0));
		Click(Mine + "ChooseJoin/JoinRed");
		Assert.True(InBattle(MapType.Map50V50), Play.Screen());
	}

	[Fact]
	public void ArenaJoinsBlue()
	{
		InTown();
		// UPLEVEL with 1 and 1000 is expected to set the user's cash to exactly 1000 before the
		// arena opens.
		MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)MsgIdConst.UPLEVEL, 1, 1000));
		Assert.True(Play.Until(() => PlayerManager.Instance.user.cash == 1000));
		Click("Canvas/MainButton/arena");
		Assert.True(Play.Until(() => PlayerManager.Instance.currentRoomId != 0)); // the rooms are in
		Click(Mine + "Arena/lan");
		Assert.True(InBattle(MapType.Map50V50), Play.Screen());
	}

	[Fact]
	public void JoinIsRefusedForAWrongPasswordAFullRoomAndCreateForAnEmptyName()
	{
		Member host = new Member(Play.NewName("host")), other = new Member(Play.NewName("guest"));
		// An empty room name is refused with status 0.
		host.Send(200, new Client200 { map = 1, name = "", password = "", rid = 1, lx = 1 });
		Assert.Equal(0, host.Read<Server200>(200).status);
		host.Send(200, new Client200 { map = 1, name = "room", password = "secret", rid = 1, lx = 1 });
		Room room = host.Read<Server200>(200).room;
		other.Send(202, new Client202 { id = room.id, password = "wrong" });
		// Status 4 for a wrong password, then 1 for each of three joins, then 2 for the next. The
		// host plus three members makes four, the room's limit here.
		Assert.Equal(4, other.Read<Server202>(202).status);
		for (int i = 0; i < 3; i++) { Member m = new Member(Play.NewName("m")); m.Send(202, new Client202 { id = room.id, password = "secret" }); Assert.Equal(1, m.Read<Server202>(202).status); }
		other.Send(202, new Client202 { id = room.id, password = "secret" });
		Assert.Equal(2, other.Read<Server202>(202).status);
		// Two 209s are skipped, and the third must list the host and three members, 4 in all.
		for (int i = 1; i < 3; i++) host.Read<Server209>(209);
		Assert.Equal(4, host.Read<Server209>(209).room.a.Count);
	}

	[Fact]
	public void SurvivalRoomChatShowsOverTheSender()
	{
		InTown();
		Click("Canvas/MainButton/Survival");
		Click("Canvas/Panel_Survival(Clone)/ChooseRoom/roomGrid/room1");
		Assert.True(Play.Until(() => Play.Shows("Panel_Survival(Clone)/RoomMsg/Chat/send")), Play.Screen());
		Play.Type("Canvas/Panel_Survival(Clone)/RoomMsg/Chat/InputField", "hello all");
		Click("Canvas/Panel_Survival(Clone)/RoomMsg/Chat/send");
		// The chat line is expected under the sender's own entry in the player grid.
		Assert.True(Play.Until(() => Play.Shows("RoomMsg/playerGrid/playerMsg/ChatGrid/chatText [text] hello all")), Play.Screen());
		Click("Canvas/Panel_Survival(Clone)/RoomMsg/btnGrid/canel"); // leaves (204): the panel closes
		Assert.True(Play.Until(() => !Play.Shows("Panel_Survival(Clone)")), Play.Screen());
	}

	[Fact]
	public void SurvivalStartsAtPlayerMinWithEveryMember()
	{
		Member a = new Member(Play.NewName("sa")), b = new Member(Play.NewName("sb"));
		// Type 1 and id 2 join a survival room, and the first join returns status 1. The second
		// member's join makes the server send 254 to the first, with map 2 and both members.
		a.Send(251, new Client251 { type = 1, id = 2 });
		Assert.Equal(1, a.Read<Server251>(251).status);
		b.Send(251, new Client251 { type = 1, id = 2 });
		Server254 start = a.Read<Server254>(254);
		Assert.Equal(2, start.map);
		Assert.Equal(2, start.warusers.Count);
	}
}
