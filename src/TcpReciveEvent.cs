/*
 * Turns server responses and pushes into client-side effects. Each message arrives already tagged
 * with a message id. ProcessEvent first hands every message to the Lua layer and then switches on
 * msgId. Most branches cast the message to MsgBaseObject, deserialize its byte payload into the
 * protobuf class with the same number, and read a status code. From there a branch may forward
 * fields as events through SendMsg or MsgCenter, drive BattleManager state changes, write
 * singleton or static fields, or show a text through UIManager. Some branches leave state that
 * later branches read: Server271 records the cash and coin balances that Server274 subtracts, and
 * Server223 stores the time that failure branches reuse. Start passes the handled ids to
 * RegistSelf, and OnDestroy passes the same array to UnRegistSelf.
 */
using System.Collections.Generic;
using UnityEngine;
using protobuf;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 网络收到事件
/// </summary>
public class TcpReciveEvent :NetWorkBase {

    public TcpReciveEvent() {
    }

    /// <summary>
    /// Dispatches one incoming message by its msgId. Nearly every branch follows the same shape:
    /// cast, deserialize, check status, forward or display. Status values that a branch does not
    /// list produce no effect and no log. Nothing here catches exceptions, so a failed cast, a
    /// failed deserialization or a null role reference leaves ProcessEvent as an exception. The
    /// branches that remain run only on later messages.
    /// </summary>
    public override void ProcessEvent(MsgBase tmpmsg) {
        // Runs before the switch, so the Lua side receives every message routed here. That
        // includes ids whose case only breaks and ids that reach the default label, whether or not
        // C# code below reacts to them.
        LuaManager.Instance.SendCallLua(tmpmsg);
        switch (tmpmsg.msgId) {

		// Ids whose case holds only a break get no C# handling here, but are still listed in
		// Start, so they reach the Lua call above. These are this one, 105, 206, 207, 228, 252,
		// 278 and 281.
		case (ushort)TcpFix.Server000:
			break;
		case (ushort)TcpFix.Server101: {
				// This is the shared first step of most branches. The message must be a
				// MsgBaseObject whose data field is a byte array holding the serialized payload.
				// Either cast throws InvalidCastException otherwise.
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server101 server101 = ProtobuferTool.Deserialize<Server101> (data);
				Debuger.Log ("账户状态 = " + server101.status);
					// Status 1 is a successful account operation. Statuses 0, 2, 3 and 4 each show
					// a fixed text. Any other value does nothing beyond the log line above.
					switch (server101.status) {
					case 1:
						// The same user object feeds four separate events. CjInfo instead gets the
						// cjs and cjdots fields as two arguments. The heartbeat is started before
						// the GameTown scene load is requested, so it is running when that request
						// goes out.
						SendMsg (new MsgBaseObject ((ushort)CSsysEvent.UserInfo, server101.user));
						SendMsg (new MsgBaseObject ((ushort)CSsysEvent.GoodsInfos, server101.user));
						SendMsg (new MsgBaseObject ((ushort)CSsysEvent.MonthCard, server101.user));
						SendMsg (new MsgBaseObject ((ushort)CSsysEvent.VipInfo, server101.user));
						SendMsg (new MsgBaseObject ((ushort)CSsysEvent.CjInfo, server101.user.cjs, server101.user.cjdots));
						NetWorkManager.Instance.StarHearBeat();
						SendMsg (new MsgBaseObject ((ushort)CsSysEvent.LoadingScene, "GameTown"));
						break;
					case 0:
						UIManager.Instance.ShowText (UIWidth.ShowText, null, "未知错误");
						break;
					case 2:
					//账号密码不符合规定，只能使用英文或者数字
						UIManager.Instance.ShowText (UIWidth.ShowText, null, "账号密码不符合规定，只能使用数字或英文");
						break;
					case 3:
					//用户名已经存在
						UIManager.Instance.ShowText (UIWidth.ShowText, null, "用户名已经存在");
						break;
					case 4:
					//昵称已经存在
						UIManager.Instance.ShowText (UIWidth.ShowText, null, "昵称已经存在");
						break;
					}
					// Ends the Server101 case. The breaks inside the inner switch only leave that
					// inner switch, and C# forbids falling through into the next case label.
					break;
			
			}
		case (ushort)TcpFix.Server100:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server100 server100 = ProtobuferTool.Deserialize<Server100> (data);
				// Success runs the same sequence as Server101 status 1: four user events, CjInfo,
				// heartbeat, then the GameTown load. Status 0 and 2 show two different texts. Any
				// other failing value is silent.
				if(server100.status == 1){
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.UserInfo,server100.user));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.GoodsInfos,server100.user));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.MonthCard,server100.user));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.VipInfo,server100.user));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.CjInfo,server100.user.cjs,server100.user.cjdots));
					NetWorkManager.Instance.StarHearBeat();
					SendMsg(new MsgBaseObject ((ushort)CsSysEvent.LoadingScene, "GameTown"));
				}else{
					if(server100.status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "账号或密码错误");
					}else if(server100.status == 2){
						UIManager.Instance.ShowText (UIWidth.ShowText, null, "你被封了");
					}
				}
			}
			break;
		case (ushort)TcpFix.Server105:
			break;
		case (ushort)TcpFix.Server106:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server106 server106 = ProtobuferTool.Deserialize<Server106> (data);
				int status = server106.status;
				// Each id is sent as its own PutLoad event with a second argument of 0. Then the
				// whole oids list goes out once as PutDown, and then the ids list is sent again as
				// ChangeTask. For example, ids [5, 9] and oids [3] give PutLoad(5,0),
				// PutLoad(9,0), PutDown([3]) and ChangeTask([5,9]).
				if(status == 1){
					List<int> ids = server106.ids;
					for(int i =0;i<ids.Count;i++){
						int j =i;
						MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.PutLoad, ids[j],0));
					}

					List<int> oids = server106.oids;
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.PutDown, oids));

					MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)CSsysEvent.ChangeTask, ids));
				}else if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "装卸失败");
				}
			}
			break;
		case (ushort)TcpFix.Server107:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server107 server107 = ProtobuferTool.Deserialize<Server107> (data);
				int status = server107.status;
				// Success needs no client action in this branch. Only status 0 shows a text, and
				// other values are silent.
				if(status == 1){
				}else if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "装备切换失败");
				}
			}
			break;
		case (ushort)TcpFix.Server108:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server108 server108 = ProtobuferTool.Deserialize<Server108> (data);
				int status = server108.status;
				// On success the item list goes to PlayerEquip. The new cash total is then
				// published to three listeners: UpdateCash, BattleCash and the TestEvent.CashInfo
				// event. Status 0 and 2 to 4 each map to their own text.
				if(status == 1){
					List<Equip> items = server108.items;
					int cash = server108.cash;
					SendMsg (new MsgBaseObject ((ushort)CSsysEvent.PlayerEquip, server108.items));
					SendMsg (new MsgBaseObject ((ushort)CSsysEvent.UpdateCash, cash));
					SendMsg (new MsgBaseObject ((ushort)BagEvent.BattleCash, cash));
					SendMsg (new MsgBaseObject ((ushort)TestEvent.CashInfo, server108.cash));
				}else if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "购买失败");
				}
				else if(status == 2){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "钱不够");
				}
				else if(status == 3){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "房间不存在");
				}
				else if(status == 4){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "请移动至商店内");
				}
			}
			break;
		case (ushort)TcpFix.Server109:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server109 server109 = ProtobuferTool.Deserialize<Server109> (data);
				int status =server109.status;
				if(status == 1){
					List<Item> list = server109.items;
					int coin = server109.coin;
					// Each item becomes its own AddItem event before the coin total is published.
					// An empty items list still updates the coin display through the two events
					// after the loop.
					for(int i=0;i<list.Count;i++){
						int j =i;
						SendMsg(new MsgBaseObject((ushort)BagEvent.AddItem,list[j]));
					}
					SendMsg (new MsgBaseObject ((ushort)TestEvent.CoinInfo, coin));
					SendMsg(new MsgBaseObject((ushort)BagEvent.UpdateCoin ,coin));
				}else if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "购买失败");
				}
			}
			break;
		case (ushort)TcpFix.Server110:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server110 server110 = ProtobuferTool.Deserialize<Server110> (data);
				int status =server110.status;
				// On a successful sale, cash goes to BattleCash and the returned items go to
				// PutEquip through MsgCenter. The same cash value then goes to UpdateCash and
				// CashInfo through SendMsg. Statuses 0, 2, 3 and 4 each show their own text.
				if(status == 1){
					int cash = server110.cash;
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCash ,cash));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.PutEquip, server110.items));
					SendMsg (new MsgBaseObject ((ushort)CSsysEvent.UpdateCash, cash));
					SendMsg (new MsgBaseObject ((ushort)TestEvent.CashInfo, server110.cash));
				}else if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "出售失败");
				}
				else if(status == 2){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "请先卸下装备");
				}
				else if(status == 3){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "房间不存在");
				}
				else if(status == 4){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "请移动至商店内");
				}
			}
			break;
		case (ushort)TcpFix.Server111:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server111 server111 = ProtobuferTool.Deserialize<Server111> (data);
				int status =server111.status;
				// Status 1 and status 4 both apply the server's result. The sid entry gets the
				// returned qhlevel, the item with the returned id is destroyed, and cash and coin
				// are refreshed. The two differ in the text shown, and only status 1 also sends
				// TestEvent.UpdateCash. Status 0, 2 and 3 only show texts.
				if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "强化失败");
				}else if(status == 1){
					int id = server111.id;
					int sid = server111.sid;
					int cash = server111.cash;
					string qhlevel = server111.qhlevel;
					int coin = server111.coin;
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.QhLevelUp, sid, qhlevel));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCash, cash));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.DestoryItem, id));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.UpdateCoin, coin));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)TestEvent.UpdateCash, cash));
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "强化成功");
				}else if(status == 2){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "材料不足");
				}else if(status == 3){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "金币不足");
				}else if(status == 4){
					int id = server111.id;
					int sid = server111.sid;
					int cash = server111.cash;
					string qhlevel = server111.qhlevel;
					int coin =server111.coin;
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.QhLevelUp, sid, qhlevel));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCash, cash));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.DestoryItem, id));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.UpdateCoin, coin));
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "人品太臭");
				}
			}
			break;
		case (ushort)TcpFix.Server112:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server112 server112 = ProtobuferTool.Deserialize<Server112> (data);
				int status =server112.status;
				// Status 1 shows the success text first, then adds the returned item and destroys
				// the item with the returned id. Status 0 shows a text, and other values are
				// silent.
				if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "物品数量不够");
				}else if(status ==1){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "开启宝箱成功");
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.AddItem, server112.item));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.DestoryItem, server112.id));
				}
			}
			break;
		case (ushort)TcpFix.Server120://创建角色
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server120 server120 = ProtobuferTool.Deserialize<Server120> (data);
				int status = server120.status;
				// Success here sends the four user events but no CjInfo. It does not start the
				// heartbeat and requests no scene load. Instead it sends an InitClothes event with
				// no payload. Status 0, 2 and 3 show texts.
				if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "发生未知错误");
				}else if(status == 1){
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.UserInfo,server120.user));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.GoodsInfos,server120.user));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.MonthCard,server120.user));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.VipInfo,server120.user));
					SendMsg(new MsgBase((ushort)BagEvent.InitClothes));
				}else if(status == 2){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "名称不符合规定");
				}else if(status == 3){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "昵称已经存在");
				}
			}
			break;
		case (ushort)TcpFix.Server121:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server121 server121 = ProtobuferTool.Deserialize<Server121> (data);
                // No status is checked. The level, skill dots and exp from the payload are handed
                // straight to PlayerManager in that argument order.
                PlayerManager.Instance.RefreshSkillDotsLevelExp(server121.level,server121.skilldot,server121.exp);
			}
			break;
		case (ushort)TcpFix.Server130:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server130 server130 = ProtobuferTool.Deserialize<Server130> (data);
				List<Cj> cjs = server130.cjs;
				int cjdots = server130.cjdots;
				// No status is checked. The cjs list and the cjdots count are forwarded together
				// as one UpdateAchievement event.
				SendMsg(new MsgBaseObject((ushort)SettingEvent.UpdateAchievement, cjs, cjdots));
			}break;
		case (ushort)TcpFix.Server131:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server131 server131 = ProtobuferTool.Deserialize<Server131> (data);
				
				// On success each returned item is added through its own AddItem event before the
				// success text appears. Statuses 0, 2, 3 and 4 each show their own text.
				if(server131.status == 1){
					for(int i = 0;i<server131.items.Count;i++){
						int j =i;
						SendMsg (new MsgBaseObject ((ushort)BagEvent.AddItem, server131.items[j]));
					}
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "领取成功");
				}else if(server131.status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "未知错误");
				}else if(server131.status == 2){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "奖励已领取");
				}else if(server131.status == 3){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "成就尚未达标");
				}else if(server131.status == 4){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "无奖励");
				}
			}break;
		case (ushort)TcpFix.Server140:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server140 server140 = ProtobuferTool.Deserialize<Server140> (data);
				// Forwards the single task object from the push to UpdateTask without any status
				// check.
				SendMsg(new MsgBaseObject((ushort)TaskEvent.UpdateTask,server140.task));
			}break;
		case (ushort)TcpFix.Server141:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server141 server141 = ProtobuferTool.Deserialize<Server141> (data);
				// On success the cash and coin totals go out first, then each reward item. After
				// that the task is sent twice: once as UpdateTask and once to the reward log
				// reporter. The success text comes last.
				if(server141.status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "奖励领取失败");			
				}else if(server141.status == 1){
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.UpdateCash, server141.cash));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.UpDateCoin, server141.coin));
					for(int i = 0;i<server141.items.Count;i++){
						int j = i;
						SendMsg(new MsgBaseObject((ushort)BagEvent.AddItem,server141.items[j]));
					}
					SendMsg(new MsgBaseObject((ushort)TaskEvent.UpdateTask,server141.task));
					SendMsg(new MsgBaseObject((ushort)LogReportEvent.RewardTask,server141.task));//成就&日常 奖励日志
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "领取奖励成功");
				}
			}break;
		case (ushort)TcpFix.Server142:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server142 server142 = ProtobuferTool.Deserialize<Server142> (data);
				// On success this publishes cash and coin and then sends the task to two
				// listeners, TaskEvent.UpdateTask and SettingEvent.UpdateTask. Only status 0 shows
				// a failure text.
				if(server142.status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "重置失败");			
				}else if(server142.status == 1){
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.UpdateCash, server142.cash));
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.UpDateCoin, server142.coin));
					SendMsg(new MsgBaseObject((ushort)TaskEvent.UpdateTask,server142.task));
					SendMsg(new MsgBaseObject((ushort)SettingEvent.UpdateTask, server142.task));
				}
			}break;
		case (ushort)TcpFix.Server150:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server150 server150 = ProtobuferTool.Deserialize<Server150> (data);
				if(server150.status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "请求失败");
				}else if(server150.status == 1){
					// The five paging and content fields are passed as separate positional
					// arguments in this order: page, pages, num, val, data.
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.UpdateShopLog, server150.page, server150.pages, server150.num, server150.val, server150.data));
				}
			}break;
		case (ushort)TcpFix.Server160:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server160 server160 = ProtobuferTool.Deserialize<Server160> (data);
				// Success replaces the whole bodyTypes collection on PlayerManager with the server
				// list. Any non-1 status only logs.
				if(server160.status == 1){
					PlayerManager.Instance.bodyTypes = server160.bodys;
				}else{
					Debuger.Log("获取体型失败");
				}
			}break;
		case (ushort)TcpFix.Server161:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server161 server161 = ProtobuferTool.Deserialize<Server161> (data);
				int status = server161.status;
				if(status == 1){
					// The body list is replaced before BodyInfo is sent, and BodyInfo carries no
					// payload. The returned coin value is published under UpdateDiamo. Statuses 0,
					// 2 and 3 show three different texts.
					PlayerManager.Instance.bodyTypes = server161.bodys;
					SendMsg(new MsgBaseObject((ushort)CSsysEvent.UpdateDiamo,server161.coin));
					SendMsg(new MsgBase((ushort)ShopEvent.BodyInfo));
				}else if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "解锁体型失败");
				}else if(status == 2){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "已解锁当前体型");
				}else if(status == 3){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "钻石不足");
				}
			}break;
		case (ushort)TcpFix.Server162:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server162 server162 = ProtobuferTool.Deserialize<Server162> (data);
				int status = server162.status;
				if(status == 1){
                    // The new body is written to PlayerManager first, and the event then forwards
                    // currentBodyType read back from PlayerManager. The success text is shown
                    // last. Statuses 0 and 2 show texts.
                    PlayerManager.Instance.currentBodyType = server162.body;
                    SendMsg(new MsgBaseObject((ushort)ShopEvent.UpDateBody, PlayerManager.Instance.currentBodyType));
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "切换成功");			
				}else if(status == 0){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "切换体型失败");
				}else if(status == 2){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "未解锁当前体型");
				}
			}break;
		case (ushort)TcpFix.Server200:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server200 server200 = ProtobuferTool.Deserialize<Server200> (data);
				if(server200.status == 0){
					Debuger.Log("房间创建失败");
				}else if(server200.status == 1){
					// An lx of 0 routes to CreateRoom. Every other lx value, not only 1, routes to
					// CreateFriendRoom. Failure only logs, with no on-screen text.
					if(server200.room.lx == 0){
						SendMsg(new MsgBaseObject((ushort)BattleEvent.CreateRoom,server200.room));
					}else{
						SendMsg(new MsgBaseObject((ushort)BattleEvent.CreateFriendRoom,server200.room));
					}
				}
			}break;
		case (ushort)TcpFix.Server201:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server201 server201 = ProtobuferTool.Deserialize<Server201> (data);
				SendMsg(new MsgBaseObject((ushort)BattleEvent.UpdateRoomList, server201.rooms, server201.page, server201.pages));
			}break;
		case (ushort)TcpFix.Server202:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server202 server202 = ProtobuferTool.Deserialize<Server202> (data);
				if(server202.status == 0){
					Debuger.Log("加入失败");
				}else if(server202.status == 1){
					// Statuses 0 and 3 only log. Statuses 2, 4, 5 and 6 show texts. Success picks
					// JoinRoom or JoinFriendRoom by whether lx is 0, as in Server200.
					if(server202.room.lx == 0){
						SendMsg(new MsgBaseObject((ushort)BattleEvent.JoinRoom,server202.room));
					}else{
						SendMsg(new MsgBaseObject((ushort)BattleEvent.JoinFriendRoom,server202.room));
					}
				}else if(server202.status == 2){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "房间人已满");
				}else if(server202.status == 3){
					Debuger.Log("已经开始战斗");
				}else if(server202.status == 4){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "房间密码错误");
				}else if(server202.status == 5){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "加入等级过低");
				}else if(server202.status == 6){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "金币或钻石不足");
				}
			}break;
		case (ushort)TcpFix.Server203:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server203 server203 = ProtobuferTool.Deserialize<Server203> (data);
				// Forwards the room snapshot to RefreshRoom with no status check and no lx check.
				SendMsg (new MsgBaseObject((ushort)BattleEvent.RefreshRoom, server203.room));
		}break;
		case (ushort)TcpFix.Server204:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server204 server204 = ProtobuferTool.Deserialize<Server204> (data);
				if(server204.status == 1){
                    // ClearRoomInfo here carries no payload, while Server213 sends the same event
                    // id with an id argument.
                    SendMsg(new MsgBase((ushort)SceneEvent.ClearRoomInfo));
					Debuger.Log("退出房间成功");
				}else if(server204.status == 0){
					Debuger.Log("退出失败");
				}
			}break;
		case (ushort)TcpFix.Server205:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server205 server205 = ProtobuferTool.Deserialize<Server205> (data);
				if(server205.status == 1){
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "踢人成功");
				}else if(server205.status == 0){
					Debuger.Log("踢人失败");
				}
			}break;
		case (ushort)TcpFix.Server206:
			break;
		case (ushort)TcpFix.Server207:
			break;
		case (ushort)TcpFix.Server211:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server211 server211 = ProtobuferTool.Deserialize<Server211> (data);
				// The raw status field is forwarded as the event payload rather than being checked
				// here.
				SendMsg(new MsgBaseObject((ushort)SceneEvent.UpdateReadyStatus,server211.status));
		}break;
		case (ushort)TcpFix.Server213:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server213 server213 = ProtobuferTool.Deserialize<Server213> (data);
                SendMsg(new MsgBaseObject((ushort)SceneEvent.ClearRoomInfo,server213.id));
		}break;
		case (ushort)TcpFix.Server214:
		{	
				// No payload is read for this id. The message itself is the signal, and it becomes
				// a RoomStartFight event.
				SendMsg(new MsgBase((ushort)SceneEvent.RoomStartFight));
		}break;
		case (ushort)TcpFix.Server209:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server209 server209 = ProtobuferTool.Deserialize<Server209> (data);
				Room room = server209.room;
				Debuger.Log("房间ID = "+server209.room.id);
				// Unlike Server200 and Server202, lx is matched exactly here. Values 0, 1 and 2
				// choose RefreshRoom, RefreshBasis or RefreshMonopoly, and any other value sends
				// nothing.
				if(room.lx == 0){
					SendMsg ((new MsgBaseObject ((ushort)BattleEvent.RefreshRoom, room)));
				}else if(room.lx == 1){
					SendMsg ((new MsgBaseObject ((ushort)BattleEvent.RefreshBasis, room)));
				}else if(room.lx == 2){
					SendMsg ((new MsgBaseObject ((ushort)BattleEvent.RefreshMonopoly, room)));
				}
		}break;
		case (ushort)TcpFix.Server208:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server208 server208 = ProtobuferTool.Deserialize<Server208> (data);
				if(server208.status == 0){
					Debuger.Log("开启战斗失败");
				}else if(server208.status == 1){
					Debuger.Log("开启战斗成功");
				}
				
		}break;
		case (ushort)TcpFix.Server210:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server210 server210 = ProtobuferTool.Deserialize<Server210> (data);
				string nickname = server210.sms.nickname;
				string chatMsg = server210.sms.msg;
				int chatUid = server210.sms.uid;

                RoleBase role = null;
                // The null check on BattleManager.Instance lets this branch run when no battle
                // manager exists. In that case only the chat event below is sent.
                if (BattleManager.Instance != null) {
                    role = BattleManager.Instance.GetRoleBaseByName(server210.sms.uid);
                }
                // A chat bubble over the role appears only when the role is found and
                // IsSharedWarfog is true for its terrainKey. The GetChatMsg event after this block
                // is sent in every case.
                if (role != null && BattleManager.Instance.IsSharedWarfog(role.terrainKey)) {
                    role.ChatMsg(chatMsg);
                }
				SendMsg(new MsgBaseObject((ushort)FriendEvent.GetChatMsg,nickname,chatMsg,chatUid));

                break;
		}
        
		case (ushort)TcpFix.Server212:
		{	
			MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
			byte[] data = (byte[])msgobj.data;
			Debuger.Log ("准备完毕全部进入战场");
			Server212 server212 = ProtobuferTool.Deserialize<Server212> (data);
				// MapId and the zys list are stored in BattleManager statics, and SetFight and the
				// start log are sent, all before the NewBattle load is requested.
				BattleManager.MapId = server212.map;
				Debuger.Log (BattleManager.MapId);
				BattleManager.res = server212.zys;
				SendMsg(new MsgBaseObject((ushort)BattleEvent.SetFight,server212.warusers));
				SendMsg(new MsgBaseObject((ushort)LogReportEvent.StartBattle,server212.warusers));
				MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CsSysEvent.LoadingScene, "NewBattle"));
		}break;
		//移动的返回
		case (ushort)TcpFix.Server220:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server220 server220 = ProtobuferTool.Deserialize<Server220> (data);
				// Status 1 is silent. Status 0 and status 4 get their own log lines, and every
				// other value logs a generic failure.
				if(server220.status == 0){
					Debuger.Log("不可移动");
				}else if(server220.status == 4){	
					Debuger.Log("移动卡死了-----------------------------");
				}else if(server220.status != 1){
					Debuger.Log("移动未成功");
				}
				
		}break;
		//其他人移动
		case (ushort)TcpFix.Server221:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server221 server221 = ProtobuferTool.Deserialize<Server221> (data);
				int uid = server221.uid;
				List<string> xys = server221.xys;
				int time = server221.time;
                RoleBase roleBase = null;
                // Another player's path keys (xys) and time are packed into a ReadyValue and
                // handed to the RoleMoveReady state with the trailing true flag. An unknown uid is
                // dropped without a log.
                roleBase = BattleManager.Instance.GetRoleBaseByName(uid);
				if(roleBase != null ){
					ReadyValue roleMoveReadyValue = new ReadyValue();
					roleMoveReadyValue.key = xys;
					roleMoveReadyValue.time = time;
					BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveReady,roleBase,roleMoveReadyValue,true);
				}
				
		}break;
		//休息回复
		case (ushort)TcpFix.Server222:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server222 server222 = ProtobuferTool.Deserialize<Server222> (data);
				// Only a failed rest is reported, as a log line. Success is handled by the
				// Server223 push.
				if(server222.status == 0){
					Debuger.Log("休息失败");
				}
		}break;
		//休息状态
		case (ushort)TcpFix.Server223:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server223 server223 = ProtobuferTool.Deserialize<Server223> (data);
                RoleBase roleBase = null;
                roleBase = BattleManager.Instance.GetRoleBaseByName(server223.uid);
				// Only the local player's role reacts. Its time field is stored first. The failure
				// branches of Server226 and Server232 later read the time field of
				// BattleManager.Instance.roleBase when they re-enter ReadTheArticle.
				if(roleBase != null && roleBase.IsMyself() ){
					roleBase.time = server223.time;
					// Types 1 and 2 both enter ReadTheArticle with time cast to float. Type 2 also
					// plays the Defence animation. Other type values only store the time.
					if(server223.type == 1){
					BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle,roleBase,(float)server223.time,true);
					}else if(server223.type == 2){
						BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle,roleBase,(float)server223.time,true);
						roleBase.GetAnimator().RolePlayAnimator(RoleAnimation.Defence,0,roleBase.roleEnum);
					}
					
				}
		}break;
		//移动定位
		case (ushort)TcpFix.Server225:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
                Server225 server225 = ProtobuferTool.Deserialize<Server225>(data);
                int uid = server225.uid;
                string finalKey = server225.exy;
                RoleBase role = BattleManager.Instance.GetRoleBaseByName(uid);
                // Both status paths wait for changeKey.PlayServer to call back before changing
                // state. Status 0 ends the move with RoleMoveEnd. Status 1 repositions the role
                // with RoleMoveOffset toward the exy key. Other statuses and unknown uids are
                // ignored.
                if (role != null)
                {
                    //走到终点，下一步走状态
                    if (server225.status == 0)
                    {
                        role.changeKey.PlayServer(() =>
                        {
                            if (role != null)
                            {
                                BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveEnd, role);
                            }
                        });
                        
                    }
                    //中间被卡住的定位
                    else if (server225.status == 1)
                    {
                        role.changeKey.PlayServer(() =>
                        {
                            if (role != null)
                            {
                                BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveOffset, role, finalKey);
                            }
                        });
                    }
                }
        }break;
		//角色释放技能的返回  2015年5月22日
		case (ushort)TcpFix.Server226:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server226 server226 = ProtobuferTool.Deserialize<Server226> (data);
				if(server226.status == 0){
					Debuger.Log("技能释放失败");
					// Only status 0 restores the local player's ReadTheArticle state, using the
					// time stored by Server223. Codes 10 to 13 only log.
					BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle,BattleManager.Instance.roleBase,(float)BattleManager.Instance.roleBase.time,true);
				}else if(server226.status == 10){
					Debuger.Log("房间不在");
				}else if(server226.status == 11){
					Debuger.Log("玩家不在或者时间不对");
				}else if(server226.status == 12){
					Debuger.Log("技能不存在或者技能坐标不允许");
				}else if(server226.status == 13){
					Debuger.Log("hpmp不足");
				}
		}
			break;
		//其他玩家释放技能   2015年5月22日
		case (ushort)TcpFix.Server227:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server227 server227 = ProtobuferTool.Deserialize<Server227> (data);
                // The SkillValue is built from xy and skill before the role is checked, but it is
                // used only when the role is found.
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(server227.uid);
                SkillValue skillValue = new SkillValue();
				skillValue.chioseKey = server227.xy;
				skillValue.skillId = server227.skill;
				if(roleBase != null){
					// hp here is the loss, not a total. For example, a local Hp of 100 and a
					// pushed hp of 70 give 30, so SubHp(30, 70, 100, CasterHp) runs for the local
					// player. A heal or no change gives 0 or less and shows no damage text.
					int hp = roleBase.Hp - server227.hp;
					//直接扣玩家的血量
					if(roleBase.IsMyself() && hp > 0){
						roleBase.SubHp(hp,server227.hp,roleBase.Hp,TextType.CasterHp);
					}
					
					// Hp and Mp are overwritten for every found role after the optional damage
					// text, so SubHp above still receives the old Hp as its third argument.
					roleBase.Hp = server227.hp;
					roleBase.Mp = server227.mp;

                    BattleManager.Instance.ProcessMenu(SlgBattleState.SkillCasterReady,roleBase,skillValue,true);
				}else{
					Debuger.Log("找不到此玩家id"+server227.uid);
				}
		}
			break;
		case (ushort)TcpFix.Server228:
			break;
		case (ushort)TcpFix.Server229:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				
				Server229 server229 = ProtobuferTool.Deserialize<Server229> (data);
                int playType = server229.type;
                int casterId = server229.suid;
                int roleId = server229.uid;
                string target = server229.xy;
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(roleId);
                RoleBase casterRoleBase = BattleManager.Instance.GetRoleBaseByName(casterId);

                if (roleBase != null)
                {
                    // Type 1 waits for casterMove.PlayServer before entering SkillCasterMove
                    // toward xy. Type 2 starts SkillAttackMove at once. Other type values do
                    // nothing.
                    if (playType == 1)
                    {
                        roleBase.casterMove.PlayServer(() =>
                        {
                            if (roleBase != null)
                            {
                                BattleManager.Instance.ProcessMenu(SlgBattleState.SkillCasterMove, roleBase, target);
                            }
                        });
                    }
                    else if (playType == 2)
                    {
                        Debuger.Log("位移的角色名字：" + roleBase.roleName);
                        if (roleBase != null)
                        {
                            // The move value scales with grid distance from the role's terrainKey
                            // to the target. For example, 4 grids give 4 × 0.05 = 0.2 in the
                            // SkillAttackMoveValue.
                            int num = roleBase.GetGridRange(roleBase.terrainKey, target);
                            BattleManager.Instance.ProcessMenu(SlgBattleState.SkillAttackMove, roleBase, new SkillAttackMoveValue(target, num * 0.05f));
                        }
                    }
                }
                else
                {
                    Debuger.Log("找不到此玩家id" + server229.uid);
                }
				
		}
			break;
		case (ushort)TcpFix.Server230:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				
				Server230 server230 = ProtobuferTool.Deserialize<Server230> (data);
                int skillId = server230.skill;
                int uid = server230.uid;
                int isConres = server230.bjflag;
                // The damage pass is queued on the caster's casterHit instead of running now. If
                // the caster uid is unknown, nothing from this message is applied, even for
                // targets that exist.
                RoleBase myRole = BattleManager.Instance.GetRoleBaseByName(uid);
                SlgSkillSheet skill = SlgSkillSheet.Get(skillId);
                if (myRole != null) {
                    myRole.casterHit.AddRoleQueue(() => {

                        // Each entry in kills is handled in list order. Targets that cannot be
                        // found are skipped, and so is the RoleDamageProcess call for them.
                        for (int i = 0; i < server230.kills.Count; i++) {
                            RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(server230.kills[i].uid);
                            if (roleBase != null) {
                                DamageValue value = new DamageValue();
                                value.hp = server230.kills[i].hp;
                                value.animationHp = roleBase.Hp;
                                // num is the loss from the target's current Hp, and animationHp
                                // keeps that old Hp. For example, Hp 80 and pushed hp 50 give num
                                // 30 and animationHp 80.
                                value.num = roleBase.Hp - server230.kills[i].hp;
                                // The crit flag comes from bjflag equal to 1 and applies to every
                                // target alike. isPlaySD is true only for the first entry, index
                                // 0.
                                value.isCrit = isConres == 1 ? true : false;
                                value.slgSkill = skill;
                                value.casterId = myRole.id;
                                value.isPlaySD = i == 0 ? true : false;
                                BattleManager.Instance.ProcessMenu(SlgBattleState.SkillDamage, roleBase, value);
                            }
                            // RoleDamageProcess runs only when SlgSkillSheet.Get found the skill
                            // id. It uses the target's currentBattleState as read after the
                            // SkillDamage call above.
                            if (skill != null && roleBase != null) {
                                BattleManager.Instance.RoleDamageProcess(roleBase.currentBattleState, roleBase, skill);
                            }
                        }

                        // IsQue is set after every entry in kills has been handled.
                        myRole.casterHit.IsQue = true;
                    });
                }
				break;
		}
		case (ushort)TcpFix.Server231:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				
				Server231 server231 = ProtobuferTool.Deserialize<Server231> (data);
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(server231.uid);
                Debuger.Log("技能被打断了");
				Debuger.Log("技能ID = "+server231.skill);
				// The log shows the role name when the uid is found, or the raw uid otherwise. No
				// state changes.
				Debuger.Log("玩家ID = "+(roleBase != null ? roleBase.roleName : server231.uid.ToString()));
				break;
		}
		case (ushort)TcpFix.Server232:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				
				Server232 server232 = ProtobuferTool.Deserialize<Server232> (data);
                int status = server232.status;
                int skillId = server232.skill;
                int uId = server232.uid;
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(uId);
                // Status 1 plays the charge via SkillPlaying with the skill id. Every other status
                // logs, and if the role is the local player it returns to ReadTheArticle.
                if (status == 1)  //蓄力成功后播放蓄力动画
                {
                    if (roleBase != null)
                    {
                        BattleManager.Instance.ProcessMenu(SlgBattleState.SkillPlaying, roleBase, skillId);
                    }
                    else
                    {
                        Debuger.Log("找不到此玩家id" + server232.uid);
                    }

                }
                else
                {
                    Debuger.Log("蓄力失败");
                    if (roleBase != null && roleBase.IsMyself())
                    {
                        // Unlike the status-0 path of Server226, this call passes no trailing true
                        // flag. The role and time are read from BattleManager.Instance.roleBase,
                        // not from the looked-up role.
                        BattleManager.Instance.ProcessMenu(SlgBattleState.ReadTheArticle, BattleManager.Instance.roleBase, (float)BattleManager.Instance.roleBase.time);
                    }
                }
				break;
		}
		case (ushort)TcpFix.Server233:
		{
			MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
			byte[] data = (byte[])msgobj.data;
			Server233 server233 = ProtobuferTool.Deserialize<Server233> (data);
            int casterId = server233.uid;
            int hp = server233.hp;
            int mp = server233.mp;
			RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(casterId);
                if (roleBase != null)
                {
                    // Same loss rule as Server227. For example, Hp 60 and pushed hp 45 give subHp
                    // 15, which is shown only for the local player. Hp and Mp are then overwritten
                    // for any found role.
                    int subHp = roleBase.Hp - hp;
                    if (roleBase.IsMyself() && subHp > 0)
                    {
                        roleBase.SubHp(subHp, hp, roleBase.Hp, TextType.CasterHp);
                    }
                    roleBase.Hp = hp;
                    roleBase.Mp = mp;
                }
			break;
		}
		case (ushort)TcpFix.Server234:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server234 server234 = ProtobuferTool.Deserialize<Server234> (data);
                List<Barrier> barriers = server234.barriers;
                // The barrier list goes into the SkillBarrier state through ProcessMenu with no
                // role.
                BattleManager.Instance.ProcessMenu(SlgBattleState.SkillBarrier,null,barriers);
			break;
		}
		case (ushort)TcpFix.Server235:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server235 server235 = ProtobuferTool.Deserialize<Server235> (data);
                List<Barrier> barriers = server235.barriers;
                // The same SkillBarrier state with a list is passed to RoleDamageProcess instead
                // of ProcessMenu, again with a null role.
                BattleManager.Instance.RoleDamageProcess(SlgBattleState.SkillBarrier, null , barriers);
			break;
		}
		case (ushort)TcpFix.Server236:
		{
			MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
			byte[] data = (byte[])msgobj.data;
			Server236 server236 = ProtobuferTool.Deserialize<Server236> (data);
			// The whole buff list is handed to BattleManager, with no per-role lookup in this
			// branch.
			BattleManager.Instance.ProcessSkillBuff(server236.buffs);
		break;
		}
		case (ushort)TcpFix.Server237:
			{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server237 server237 = ProtobuferTool.Deserialize<Server237> (data);
                List<Buff> buffs = server237.buffs;

                // Each buff is matched to its own uid. Buffs whose role is not found are skipped
                // without a log.
                for (int i = 0; i < buffs.Count; i++)
                {
                    RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(buffs[i].uid);
                    if (roleBase != null)
                    {
                        BattleManager.Instance.RoleDamageProcess(SlgBattleState.SkillBuff, roleBase, buffs[i]);
                    }

                }
			break;
		}
		case (ushort)TcpFix.Server239:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server239 server239 = ProtobuferTool.Deserialize<Server239> (data);
				int uid = server239.uid;
				// A win is signalled only when the static mapType is Map3V3. On other maps this
				// push only deserializes.
				if(BattleManager.mapType == MapType.Map3V3){
					SendMsg (new MsgBaseObject ((ushort)BattleEvent.ThreeWin, uid));
				}
		}
		break;
		case (ushort)TcpFix.Server240:
		{	
				// Unlike Server239, no payload is read and no map type is checked before ThreeLose
				// is sent.
				SendMsg (new MsgBase((ushort)BattleEvent.ThreeLose));
		}
		break;
		case (ushort)TcpFix.Server242:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server242 server242 = ProtobuferTool.Deserialize<Server242> (data);
                int uid = server242.uid;
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(uid);

                if (roleBase != null)
                {
                    // The RoleMoveGrid state starts only after moveTrue.PlayServer calls back. An
                    // unknown uid only logs.
                    roleBase.moveTrue.PlayServer(() =>
                    {
                        if (roleBase != null)
                        {
                            BattleManager.Instance.ProcessMenu(SlgBattleState.RoleMoveGrid, roleBase);
                        }
                    });
                }
                else {
                    Debuger.Log("找不到移动确定玩家id：" + uid);
                }
				break;
		}
		case (ushort)TcpFix.Server243:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				
				Server243 server243 = ProtobuferTool.Deserialize<Server243> (data);
				// The uid list is read and a log line is written. No role state changes in this
				// branch.
				List<int> uids = server243.uid;
				Debuger.Log("移动被打断");
				
		}
		break;
		case (ushort)TcpFix.Server244:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				
				Server244 server244 = ProtobuferTool.Deserialize<Server244> (data);
				int exp = server244.exp;
                // The experience always goes to BattleManager.Instance.roleBase, the local role.
                // No uid lookup is done.
                BattleManager.Instance.ProcessMenu(SlgBattleState.RoleAddExp, BattleManager.Instance.roleBase, exp);
		}
		break;
			case (ushort)TcpFix.Server245:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server245 server245 = ProtobuferTool.Deserialize<Server245> (data);
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(server245.user.uid);
                if (roleBase != null)
                {
                    // The level-up state receives the whole Server245 payload. For the local
                    // player, RoleLevel is then read after that call and published as
                    // RefreshMyselfLevel.
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleLevelUp, roleBase, server245);
                }
                if (roleBase != null && roleBase.IsMyself()) {
                    SendMsg(new MsgBaseObject((ushort)SceneEvent.RefreshMyselfLevel, roleBase.RoleLevel));
                }
				break;
		}
		case (ushort)TcpFix.Server246:
		{
			MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
			byte[] data = (byte[])msgobj.data;
			Server246 server246 = ProtobuferTool.Deserialize<Server246> (data);
			int status = server246.status;
            // The role is found by PlayerManager's user id rather than by a uid from the payload,
            // so this branch only updates the local player.
            RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(PlayerManager.Instance.user.id);
			if(status == 1){
				List<int> skills = server246.skills;
                // ReplaceSkillId takes the whole returned list. The log line reads only its first
                // entry.
                roleBase.Skill.ReplaceSkillId(skills);
				Debuger.Log("已学习技能ID = "+skills[0]);
			}else{
				Debuger.Log("技能学习失败");
			}
		break;
		}
		case (ushort)TcpFix.Server247:
		{	
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server247 server247 = ProtobuferTool.Deserialize<Server247> (data);
				// The whole deserialized payload object is forwarded. Listeners of RoleChangeEquip
				// unpack it themselves.
				MsgCenter.Instance.SendToMsg (new MsgBaseObject((ushort)BattleEvent.RoleChangeEquip, server247));
				break;
		}
		#region loading阶段的消息预处理
		case (ushort)TcpFix.Server248:
			{

			// No payload is read. A loading failure sends the player back to GameTown.
			Debuger.Log("loading失败");
				SendMsg (new MsgBaseObject ((ushort)CsSysEvent.LoadingScene, "GameTown"));
			}break;
		#endregion

		case (ushort)TcpFix.Server250:
			{
			MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
			byte[] data = (byte[])msgobj.data;
			Server250 server250 = ProtobuferTool.Deserialize<Server250> (data);
                int uid = server250.uid;
                // A uid of 0 skips the floating effect. The four balance events after this block
                // are sent in every case.
                if (uid != 0)
                {
                    RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(uid);
                    if (roleBase != null)
                    {
                        string currentkey = roleBase.terrainKey;
                        GameObject effectObj = EffectManager.Instance.ShowEffect("jinbi", currentkey, 2);
                        if (effectObj != null)
                        {
                            // The first Text found under the effect shows the gain with a plus
                            // sign, so an addcash of 30 shows "+30". The effect is then placed in
                            // the EffectFront layer at the role's current key.
                            effectObj.GetComponentInChildren<UnityEngine.UI.Text>().text = "+" + server250.addcash;
                            TerrainManager.Instance.SetTerrainPos(currentkey, effectObj, TransType.EffectFront);
                        }
                    }
                }
				SendMsg(new MsgBaseObject((ushort)CSsysEvent.UpdateCash,server250.cash));
                SendMsg(new MsgBaseObject((ushort)CSsysEvent.UpDateCoin, server250.coin));
				SendMsg(new MsgBaseObject((ushort)TestEvent.CashInfo, server250.cash));
                SendMsg(new MsgBaseObject((ushort)SceneEvent.UpdateMyselfMoney, server250.cash));
			}
			break;
		case (ushort)TcpFix.Server251:
			{
			MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
			byte[] data = (byte[])msgobj.data;
			Server251 server251 = ProtobuferTool.Deserialize<Server251> (data);
				// Only status 0 is reported, and only as a log line.
				if(server251.status == 0){
					Debuger.Log("加入生存失败");
				}
			}break;
		#region server252
		case (ushort)TcpFix.Server252:
			break;
		#endregion
		#region server253
		case (ushort)TcpFix.Server253:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server253 server253 = ProtobuferTool.Deserialize<Server253> (data);
				if(server253.status == 0){
					// Only status 0 is reported, as an on-screen text. Other values are silent.
					UIManager.Instance.ShowText (UIWidth.ShowText, null, "对方人数小于我方，不能切换队伍");
				}
			}break;
		#endregion
		#region server254
		case (ushort)TcpFix.Server254:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server254 server254 = ProtobuferTool.Deserialize<Server254> (data);
				
					// None of the battle setup runs until whoever handles EnterBeignTip invokes
					// the callback. If it never does, MapId, mapType, beingItem and the NewBattle
					// load stay untouched.
					SendMsg(new MsgBaseObject((ushort)BattleEvent.EnterBeignTip,()=>{
					BattleManager.MapId = server254.map;
					BattleManager.mapType =MapType.BeingSingle;
						BattleManager.beingItem = server254;
					// Inside the callback the map id, BeingSingle mode and the payload are stored,
					// and the cash queue is switched on. SetFight is sent before the NewBattle
					// load is requested, and SetFirstWeapon and the start log come after it.
					NetWorkManager.Instance.SetCashQue(true);
					SendMsg (new MsgBaseObject ((ushort)BattleEvent.SetFight, server254.warusers));
						MsgCenter.Instance.SendToMsg (new MsgBaseObject ((ushort)CsSysEvent.LoadingScene, "NewBattle"));
						InterimManager.Instance.SetFirstWeapon(server254.warusers);
						SendMsg (new MsgBaseObject ((ushort)LogReportEvent.StartBattle, server254.warusers));
					}));
			}break;
		#endregion 
		#region server255
		case (ushort)TcpFix.Server255:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server255 server255 = ProtobuferTool.Deserialize<Server255> (data);
				List<WarUser> warusers = server255.warusers;
				// The warusers list is forwarded to GradingPanel as is. Server285 uses the same
				// event id with its waruser field.
				SendMsg (new MsgBaseObject ((ushort)BattleEvent.GradingPanel, warusers));
			}break;
		#endregion
		#region server256
		case (ushort)TcpFix.Server256:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server256 server256 = ProtobuferTool.Deserialize<Server256> (data);
				List<XyId> items = server256.items;
				// The XyId item list is forwarded whole, with no status check.
				SendMsg (new MsgBaseObject ((ushort)BattleEvent.GradingPanelItem, items));
			}break;
		#endregion
		#region server257

		case (ushort)TcpFix.Server257:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server257 server257 = ProtobuferTool.Deserialize<Server257> (data);
				List<XyId> buffs = server257.buffs;
				// The XyId buff list is forwarded whole to GradingPanelBuff.
				SendMsg (new MsgBaseObject((ushort)BattleEvent.GradingPanelBuff, buffs));
			}


			break;
		#endregion
		#region server258 更新击杀信息

		case (ushort)TcpFix.Server258:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server258 server258 = ProtobuferTool.Deserialize<Server258> (data);
				int uid = server258.uid;
				long pid = server258.pid;
				int type = server258.type;
				// uid, the long pid and type are passed as three positional arguments in that
				// order.
				SendMsg (new MsgBaseObject ((ushort)BattleEvent.UpdateKDZ, uid, pid, type));
			}break;
		#endregion
		#region server259 更新地图信息

		case (ushort)TcpFix.Server259:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server259 server259 = ProtobuferTool.Deserialize<Server259> (data);
				int mapsize = server259.mapsize;
				// Only the mapsize value is forwarded.
				SendMsg(new MsgBaseObject((ushort)BattleEvent.UpdateMapSize,mapsize));
			}break;
		#endregion
		#region server260

		case (ushort)TcpFix.Server260:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server260 server260 = ProtobuferTool.Deserialize<Server260> (data);
				int status = server260.status;
				Debuger.Log("进来了没");
				// The first log runs for every status. Status 1 sends the returned skills to both
				// the bag and the skills panel. Status 0 and 2 only log.
				if(status == 0){
					Debuger.Log("技能强化失败");
				}else if(status == 1){
					Debuger.Log("强化成功");
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.UpSkillList, server260.skills));
					MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SkillsEvent.SkillUpSucc,server260.skills));
				}else if(status == 2){
					Debuger.Log("扣钱失败");
				}
			}break;
		case (ushort)TcpFix.Server261:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Debuger.Log("进入复活");
				Server261 server261 = ProtobuferTool.Deserialize<Server261> (data);
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(server261.user.uid);
                if (roleBase != null)
                {
                    if (roleBase.IsMyself())
                    {
                        // Both branches make the same call. The WarUser is wrapped in a new
                        // Server277 carrying the role's current ReliveNum, so the RoleAlive state
                        // receives the same payload type that the Server277 branch passes.
                        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleAlive, roleBase, new Server277 { waruser = server261.user, num = roleBase.ReliveNum });
                    }
                    else
                    {
                        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleAlive, roleBase, new Server277 { waruser = server261.user, num = roleBase.ReliveNum });
                    }
                }
			}break;
		#endregion
		#region 复活
		case (ushort)TcpFix.Server263:
			{
				MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
				byte[] data = (byte[])msgobj.data;
				Server263 server263 = ProtobuferTool.Deserialize<Server263> (data);
                int uid = server263.uid;
                int hp = server263.hp;
                int mp = server263.mp;
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(uid);
                if (roleBase != null)
                {
                    // Hp moves toward the pushed value with visible feedback only for the local
                    // player. For example, Hp 50 and pushed 80 give AddHp(30), while Hp 50 and
                    // pushed 20 give SubHp(30, 20, 20, CasterHp). Other roles just get the new
                    // values.
                    if (hp > roleBase.Hp && roleBase.IsMyself())
                    {
                        roleBase.AddHp(hp - roleBase.Hp);
                    }
                    if (hp < roleBase.Hp && roleBase.IsMyself())
                    {
                        roleBase.SubHp(roleBase.Hp - hp, hp, hp, TextType.CasterHp);
                    }
                    roleBase.Hp = hp;
                    roleBase.Mp = mp;
                    if (roleBase.IsMyself())
                    {
                        // Only the local player's HUD refresh is requested, after Hp and Mp have
                        // been overwritten.
                        MsgCenter.Instance.SendToMsg(new MsgBase((ushort)SceneEvent.RefreshMyselfHpMp));
                    }
                }
                else
                {
                    Debuger.Log("找不到这个玩家id：" + uid);
                }
			}break;
		#endregion

        case (ushort)TcpFix.Server270:
            {
                Debuger.Log("返回房间信息");
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server270 server270 = ProtobuferTool.Deserialize<Server270>(data);
                // The RoomB list is forwarded without a status check.
                List<RoomB> roomBs = server270.rooms;
                SendMsg(new MsgBaseObject((ushort)BattleEvent.RefreshBasisData, roomBs));
            }
            break;

        case (ushort)TcpFix.Server271:  //这个是创建小队的返回
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server271 server271 = ProtobuferTool.Deserialize<Server271>(data);
                int status = server271.status;
                int cash = server271.cash;
                int coin = server271.coin;
                // Status values 0, 2 and 3 show texts, and any other value outside 0 to 3 is
                // silent.
                switch (status)
                {
                    case 0:
                        UIManager.Instance.ShowText(UIWidth.ShowText, null, "人数不符合");
                        break;
                    case 1:
                        //创建成功
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCash, cash));
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCoin, coin));
                        // These are read after the two bag events are sent. They become the
                        // baseline that Server274 subtracts to compute how much cash and coin were
                        // gained.
                        BattleManager.currenCash = PlayerManager.Instance.user.cash;
                        BattleManager.currenCoin = PlayerManager.Instance.user.diamo;
                        break;
                    case 2:
                        UIManager.Instance.ShowText(UIWidth.ShowText, null, "加入等级不够");
                        break;
                    case 3:
                        UIManager.Instance.ShowText(UIWidth.ShowText, null, "金钱不足");
                        break;
                }
            }
            break;
        case (ushort)TcpFix.Server272:
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server272 server272 = ProtobuferTool.Deserialize<Server272>(data);
                // The payload, the Map50V50 mode and the room id are stored before the cash queue
                // is switched on and before either follow-up event.
                BattleManager.item = server272;
                BattleManager.mapType = MapType.Map50V50;
                PlayerManager.Instance.currentRoomId = server272.room.id;
                //同步
                NetWorkManager.Instance.SetCashQue(true);
                //让金钱确认的队列同步。
                if (BattleManager.Instance == null)
                {
                    Debuger.Log("开始加载游戏");
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)CsSysEvent.LoadingScene, "NewBattle"));
                }
                else {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SceneEvent.UpDateBasisInfo, BattleManager.item));
                }
            }
            break;
        case (ushort)TcpFix.Server273:  //扣血量推送
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server273 server273 = ProtobuferTool.Deserialize<Server273>(data);
                List<Sj> sjs = server273.sjs;
                Debuger.Log("水晶扣血");
                for (int i = 0; i < sjs.Count; i++)
                {
                    // Each crystal is found in BattleManager's crystal collection by its id
                    // converted to a string. Unknown ids are skipped.
                    RoleBase roleBase = BattleManager.Instance.crystal.GetT(sjs[i].id.ToString());
                    if (roleBase != null)
                    {
                        BattleManager.Instance.ProcessMenu(SlgBattleState.UpdateCrystalInfo, roleBase, sjs[i]);
                    }
                }
                // Sent once after the loop, with the full sjs list and the local role's team.
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SceneEvent.UpdateCrystalHp, sjs, BattleManager.Instance.roleBase.team));
            }
            break;
        case (ushort)TcpFix.Server274:   //通知玩家结束的消息
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server274 server274 = ProtobuferTool.Deserialize<Server274>(data);
                int changeCash = server274.cash;
                int changeCoin = server274.coin;
                // Gains are measured against the baselines recorded by Server271. For example,
                // currenCash 500 and a pushed cash of 650 give addCash 150.
                int addCash = changeCash - BattleManager.currenCash;
                int addCoin = changeCoin - BattleManager.currenCoin;
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCash, changeCash));
                MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCoin, changeCoin));
                for (int i = 0; i < server274.items.Count; i++)
                {
                    int j = i;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.AddItem, server274.items[j]));
                }

                // Room id -4 shows a cash gain and room id -5 shows a coin gain. Other rooms show
                // no text. The shown number is the gain since the previous push. For example,
                // addCash 150 with frontCash 100 shows 50.
                if (PlayerManager.Instance.currentRoomId == -4)
                {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)TestEvent.AddCash, addCash));
                    TextHpMpValue cashHp = new TextHpMpValue();
                    cashHp.num = addCash - BattleManager.frontCash;
                    cashHp.type = TextType.Cash;
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleTextAddRes, BattleManager.Instance.roleBase, cashHp);
                }
                else if (PlayerManager.Instance.currentRoomId == -5)
                {
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)TestEvent.AddCoin, addCoin));
                    TextHpMpValue coinHp = new TextHpMpValue();
                    coinHp.num = addCoin- BattleManager.frontCoin;
                    coinHp.type = TextType.Cash;
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleTextAddRes, BattleManager.Instance.roleBase, coinHp);
                }

                // The running totals are stored as the next push's baseline, so repeated pushes
                // each show only their increment. For example, cash of 650 and then 700 against a
                // base of 500 show 150 and then 50.
                BattleManager.frontCash = addCash;
                BattleManager.frontCoin = addCoin;

                // The user's balances are overwritten last, after the bag events and the floating
                // text have used the pushed values.
                PlayerManager.Instance.user.diamo = changeCoin;
                PlayerManager.Instance.user.cash = changeCash;
            }
            break;
        case (ushort)TcpFix.Server276:   //玩家推出
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server276 server276 = ProtobuferTool.Deserialize<Server276>(data);
                int uid = server276.uid;
                Debuger.Log("玩家退出");
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(uid);
                // In BeingSingle mode the local player's own exit is ignored, and only other found
                // roles are removed. On other maps any found role is removed.
                if (BattleManager.mapType != MapType.BeingSingle)
                {
                    if (roleBase != null)
                    {
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NetWorkEvent.ExitRole, uid));
                    }
                }
                else
                {
                        if (roleBase != null && !roleBase.IsMyself())
                        {
                            MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)NetWorkEvent.ExitRole, uid));
                        }
                    
                }
            }
            break;
        case (ushort)TcpFix.Server277:
            {
                //复活通知
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server277 server277 = ProtobuferTool.Deserialize<Server277>(data);
                WarUser warUser = server277.waruser;
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(warUser.uid);
                if (roleBase != null)
                {
                    // One's own relive waits for the death timer of the views that take it off the queue (3v3, 10v10, 50v50).
                    if (roleBase.IsMyself() && (BattleManager.mapType == MapType.Map3V3 || BattleManager.mapType == MapType.Map10V10 || BattleManager.mapType == MapType.Map50V50))
                    {
                        // AddRoleQueue receives the same ProcessMenu call as a lambda instead of
                        // running it now. The lambda captures roleBase and this message's payload.
                        roleBase.roleAlive.AddRoleQueue(() => BattleManager.Instance.ProcessMenu(SlgBattleState.RoleAlive, roleBase, server277));
                    }
                    else
                    {
                        BattleManager.Instance.ProcessMenu(SlgBattleState.RoleAlive, roleBase, server277);
                    }
                }
            }
            break;

		case (ushort)TcpFix.Server278:
			break;
        case (ushort)TcpFix.Server279:   //复活的返回
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server279 server279 = ProtobuferTool.Deserialize<Server279>(data);
                int status = server279.status;
                // Status 0 shows a text and also sends CloseCameraClick. Status 1 only logs. Other
                // values are silent.
                switch (status)
                {
                    case 0:
                        UIManager.Instance.ShowText(UIWidth.ShowText, null, "复活币不够");
                        SendMsg(new MsgBase((ushort)SceneEvent.CloseCameraClick));
                        break;
                    case 1:
                        Debuger.Log("复活成功");
                        break;
                }

            }break;
        case (ushort)TcpFix.Server280:   //通知玩家可以复活了
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server280 server280 = ProtobuferTool.Deserialize<Server280>(data);
                // The local player's own notice is skipped. Only other players produce
                // PlayerWaitRebirth.
                if (server280.waruser.uid != PlayerManager.Instance.user.id)
                {
                    SendMsg(new MsgBaseObject((ushort)BattleEvent.PlayerWaitRebirth, server280.waruser));
                }

            }break;

        //战队匹配协议
        #region server281
        case (ushort)TcpFix.Server281:
            break;
        #endregion
        #region server282
        case (ushort)TcpFix.Server282:
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server282 server282 = ProtobuferTool.Deserialize<Server282>(data);
                List<Sort> sort1 = server282.sort1;
                List<Sort> sort2 = server282.sort2;
                List<Sort> sort3 = server282.sort3;
                List<Sort> sort4 = server282.sort4;
                // The four sort lists are passed as positional arguments in the order sort1 to
                // sort4.
                SendMsg(new MsgBaseObject((ushort)BattleEvent.UpdateBasisScore, sort1, sort2, sort3, sort4));
            }
            break;

        #endregion
        #region server283
        case (ushort)TcpFix.Server283:
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server283 server283 = ProtobuferTool.Deserialize<Server283>(data);
                if (server283.status == 1)
                {
                    // Each resource compares the pushed total against the user's stored value, and
                    // only a rise produces text and an event. For example, a pushed wood of 12
                    // against a stored 10 shows a gain of 2 and sends UpdateWood with 12. Metal is
                    // compared against user.material.
                    int restwood = server283.wood - PlayerManager.Instance.user.wood;
                    if (restwood > 0)
                    {
                        UIManager.Instance.ShowText(UIWidth.ShowText, null, "领取木材" + restwood + "个", BattleManager.Instance.roleBase.transform);
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.UpdateWood, server283.wood));
                    }
                    int reststone = server283.stone - PlayerManager.Instance.user.stone;
                    if (reststone > 0)
                    {
                        UIManager.Instance.ShowText(UIWidth.ShowText, null, "领取石材" + reststone + "个", BattleManager.Instance.roleBase.transform);

                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.UpdateStone, server283.stone));
                    }
                    int restmaterial = server283.metal - PlayerManager.Instance.user.material;
                    if (restmaterial > 0)
                    {
                        UIManager.Instance.ShowText(UIWidth.ShowText, null, "领取金属" + restmaterial + "个", BattleManager.Instance.roleBase.transform);
                        MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.UpdateMetal, server283.metal));
                    }
                }
                else {
                    // The failure text is anchored to the local role's transform, like the gain
                    // texts, so it needs BattleManager.Instance.roleBase.
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "领取失败", BattleManager.Instance.roleBase.transform);
                }

            }
            break;
        #endregion
        #region server284
        case (ushort)TcpFix.Server284:
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server284 server284 = ProtobuferTool.Deserialize<Server284>(data);
                // The resource id is passed to RoleDamageProcess in the TerrainResources state,
                // always with the local role.
                BattleManager.Instance.RoleDamageProcess(SlgBattleState.TerrainResources, BattleManager.Instance.roleBase, server284.id);
                Debuger.Log("资源id消失");
            }
            break;
        #endregion

        #region server285
        case (ushort)TcpFix.Server285:
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server285 server285 = ProtobuferTool.Deserialize<Server285>(data);
                // Same GradingPanel event as Server255, but fed with this payload's waruser field.
                SendMsg(new MsgBaseObject((ushort)BattleEvent.GradingPanel, server285.waruser));
            }
            break;
        #endregion

        case (ushort)TcpFix.Server289: //server289改变装备
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server289 server289 = ProtobuferTool.Deserialize<Server289>(data);
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(server289.waruser.uid);
                if (roleBase != null) {
                    // The equip-change state runs for any found role. Only then does the branch
                    // split into local and remote weapon setup.
                    BattleManager.Instance.ProcessMenu(SlgBattleState.RoleChangeEquip, roleBase, server289);
                }
                if (roleBase != null)
                {
                    // For the local player, the bag and weapon bar get the equips list. Weapon
                    // items come from GetWeaponItemList and decide AttType and both weapon slots.
                    // A deep copy of the equips is kept in firstSurWeaopn, and the configured
                    // skill ids are refreshed.
                    if (server289.waruser.uid == PlayerManager.Instance.user.id)
                    {
                        SendMsg(new MsgBaseObject((ushort)BagEvent.PlayerEquip, server289.waruser.equips));
                        SendMsg(new MsgBaseObject((ushort)SceneEvent.RefreshWeaponBar, server289.waruser.equips));
                        List<protobuf.Item> fws = InterimManager.Instance.GetWeaponItemList(server289.waruser.equips);
                        roleBase.AttType = AnimationManager.Instance.GetActType(fws);
                        AnimationManager.Instance.SetMyWeapon(fws, roleBase.GetAnimator().GetSg1(), roleBase.type, roleBase);
                        AnimationManager.Instance.SetMyWeapon2(fws, roleBase.GetAnimator().GetSg2(), roleBase);
                        roleBase.firstSurWeaopn = Untils.DeepCopy<List<protobuf.Equip>>(server289.waruser.equips);
                        roleBase.Skill.UpdateConfigSkillId();
                    }
                    else
                    {
                        // Remote players resolve their weapon items through OtherWeaponList and
                        // only get their two weapon slots updated.
                        List<protobuf.Item> fws = InterimManager.Instance.OtherWeaponList(server289.waruser.equips);
                        AnimationManager.Instance.SetMyWeapon(fws, roleBase.GetAnimator().GetSg1(), roleBase.type, roleBase);
                        AnimationManager.Instance.SetMyWeapon2(fws, roleBase.GetAnimator().GetSg2(), roleBase);
                    }
                }
            }
            break;
        case (ushort)TcpFix.Server290: //server290领取新手礼包
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server290 server290 = ProtobuferTool.Deserialize<Server290>(data);

                // The tip is closed and the gift payload forwarded first. Then gettask is sent
                // with the current room id, and the local user's level is set to 1 last.
                SendMsg(new MsgBase((ushort)NetEvent.CloseTip));
                SendMsg(new MsgBaseObject((ushort)ChatEvent.GetGift, server290));
                SendMsg(new MsgBaseObject((ushort)JumpCtrlType.gettask, PlayerManager.Instance.currentRoomId));


                PlayerManager.Instance.user.level = 1;
            }
            break;
        case (ushort)TcpFix.Server291://server291 支援
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                // The payload is deserialized, but no field is read.
                Server291 server291 = ProtobuferTool.Deserialize<Server291>(data);
            }
            break;
        case (ushort)TcpFix.Server292://server292 返回玩家经验
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server292 server292 = ProtobuferTool.Deserialize<Server292>(data);
                List<XyId> ids = server292.exps;
                // The exps list is forwarded to BattleReward.
                SendMsg(new MsgBaseObject((ushort)BagEvent.BattleReward, ids));
            }break;

        case (ushort)TcpFix.Server293://server293战争迷雾寻路
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server293 server293 = ProtobuferTool.Deserialize<Server293>(data);
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(server293.uid);
                if (roleBase != null) {
                    // The pushed view value becomes the role's WarFogRange. Unknown uids are
                    // ignored.
                    roleBase.WarFogRange = server293.view;
                }
            }
            break;
        case (ushort)TcpFix.Server294://server294 返回玩家当局使用的金币
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server294 server294 = ProtobuferTool.Deserialize<Server294>(data);
                List<XyId> ids = server294.coins;
                // The coins list is forwarded to ChangeSettle.
                SendMsg(new MsgBaseObject((ushort)BagEvent.ChangeSettle, ids));
            }
            break;
        case (ushort)TcpFix.Server295://server295 聊天表情接收
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server295 server295 = ProtobuferTool.Deserialize<Server295>(data);
                RoleBase roleBase = BattleManager.Instance.GetRoleBaseByName(server295.uid);
                // As with chat in Server210, the expression plays only when the role is found and
                // IsSharedWarfog holds for its terrainKey. For the local player, ChatNoExit is
                // also sent.
                if (roleBase != null && BattleManager.Instance.IsSharedWarfog(roleBase.terrainKey))
                {
                    roleBase.RoleFaceExpression.PlayFaceExpression(server295.msg);
                    if (roleBase.IsMyself())
                    {
                        SendMsg(new MsgBase((ushort)SkillsEvent.ChatNoExit));
                    }
                }
            }
            break;

        #region server 技能强化后端
        case (ushort)TcpFix.Server300://强化技能
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server300 server300 = ProtobuferTool.Deserialize<Server300>(data);
                int status = server300.status;
                // Status 0 only logs. Statuses 2 and 3 show texts. Success publishes cash and
                // coin, adds the learned skill, and then notifies the skills panel with cash, id
                // and coin in that order.
                if (status == 0)
                {
                    Debuger.Log("未知错误");
                }
                else if (status == 1)
                {
                    int skillId = server300.id;
                    int cash = server300.cash;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCash, cash));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCoin, server300.coin));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.AddLearnSkill,skillId));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SkillsEvent.LearnSkillSucceed, cash, skillId,server300.coin));
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "解锁成功");
                }
                else if (status == 2)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "没钱啦");
                }
                else if(status == 3)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "已解锁");
                }
            }
            break;
        case (ushort)TcpFix.Server301://升级技能
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server301 server301 = ProtobuferTool.Deserialize<Server301>(data);
                int status = server301.status;
                if (status == 0)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "位置错误");
                }
                else if (status == 1)
                {
                    Skill skill = server301.skill;
                    int points = server301.skilldots;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.SkillLevalUp, skill));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.SkillPoints, points));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SkillsEvent.FreshBattleSkillLevel, points,skill));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SceneEvent.RefreshSkillLevel, skill, points));
                    // The level-up cooldown is applied to the id that GetFinalSkillId maps the
                    // returned skill id to, on BattleManager.Instance.roleBase.
                    int configSkillId = BattleManager.Instance.roleBase.Skill.GetFinalSkillId(server301.skill.id);
                    BattleManager.Instance.roleBase.Skill.SkillLevelUpCD(configSkillId);
                    // Only on the MapNewPlayer map, the tutorial task request and the new-player
                    // logic step follow a successful upgrade.
                    if (BattleManager.mapType == MapType.MapNewPlayer)
                    {
                        if (BattleManager.mapType == MapType.MapNewPlayer)
                        {
                            MsgCenter.Instance.SendToMsg(new MsgBase((ushort)TaskEvent.GostGetTask));
                        }
                        Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.OpenTheArtlice);
                    }
                }
                else if (status == 2)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "技能未解锁");
                }
                else if (status == 3)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "技能超过4个");
                }
                else if (status == 4)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "技能已达最高级");
                }
                else if (status == 5)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "技能点不足");
                }

            }
            break;
        case (ushort)TcpFix.Server302://强化材料
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server302 server302 = ProtobuferTool.Deserialize<Server302>(data);
                int status = server302.status;
                if (status == 0)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "位置错误");
                }
                else if (status == 1)
                {
                    Skill skill = server302.skill;
                    int id = server302.id;
                    int num = server302.num;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.SkillLevalUp, skill));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.SkillNeed, id,num));
                    // Unlike the other events here, this one uses MsgDefine.SKillIntensifySuccess
                    // directly instead of a cast enum member.
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject(MsgDefine.SKillIntensifySuccess, skill));
                    Debuger.Log("升级成功");
                }
                else if (status == 2)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "技能未解锁");
                }
                else if (status == 3)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "已强化");
                }
                else if (status == 4)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "材料不足");
                }
            }
            break;
        case (ushort)TcpFix.Server303://切换技能
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server303 server303 = ProtobuferTool.Deserialize<Server303>(data);
                int status = server303.status;
                if (status == 0)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "位置错误");
                }
                else if (status == 1)
                {
                    // On success the returned skill goes to the bag as SkillLevalUp and to the
                    // skills panel as ReplaceSkill. Status 0 and 2 show texts.
                    Skill skill = server303.skill;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.SkillLevalUp, skill));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SkillsEvent.ReplaceSkill,skill));
                }
                else if (status == 2)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "切换失败");
                }
            }
            break;
        case (ushort)TcpFix.Server304://减少技能点
            {
                MsgBaseObject msgobj = (MsgBaseObject)tmpmsg;
                byte[] data = (byte[])msgobj.data;
                Server304 server304 = ProtobuferTool.Deserialize<Server304>(data);
                int status = server304.status;
                // Status 0 has an empty branch and produces no output. Success sends the skills
                // list, the cash and the remaining skill dots to the bag and skills panel.
                if (status == 0)
                {
                }
                else if (status == 1)
                {
                    List<Skill> skills = server304.skills;
                    int cash = server304.cash;
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.ReturnLevalUp, skills));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.BattleCash, cash));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)BagEvent.SkillPoints, server304.skilldots));
                    MsgCenter.Instance.SendToMsg(new MsgBaseObject((ushort)SkillsEvent.ReturnSucceed, cash, server304.skilldots));
                }
                else if (status == 2)
                {
                    UIManager.Instance.ShowText(UIWidth.ShowText, null, "没钱啦");
                }
            }
            break;
        #endregion

        // Ids without a case reach here and get no C# handling, though the Lua call at the top has
        // already seen them.
        default:
		        break;
		}
	
			
		
	}

    /// <summary>
    /// Builds the array of ids that this handler takes and passes it with this instance to
    /// RegistSelf. The array holds the same ids as the case labels in ProcessEvent. An id handled
    /// there but missing here is not passed to RegistSelf.
    /// </summary>
    void Start()
    {
        msgIds = new ushort[]{(ushort)TcpFix.Server000,(ushort)TcpFix.Server101,(ushort)TcpFix.Server100,
                (ushort)TcpFix.Server105,(ushort)TcpFix.Server106,(ushort)TcpFix.Server107,
                (ushort)TcpFix.Server108,(ushort)TcpFix.Server109,(ushort)TcpFix.Server110,
                (ushort)TcpFix.Server111,(ushort)TcpFix.Server120,(ushort)TcpFix.Server112,
                (ushort)TcpFix.Server121,(ushort)TcpFix.Server130,(ushort)TcpFix.Server131,
                (ushort)TcpFix.Server140,(ushort)TcpFix.Server141,(ushort)TcpFix.Server142,
                (ushort)TcpFix.Server150,(ushort)TcpFix.Server160,(ushort)TcpFix.Server161,
                (ushort)TcpFix.Server162,(ushort)TcpFix.Server200,(ushort)TcpFix.Server201,
                (ushort)TcpFix.Server204,(ushort)TcpFix.Server213,(ushort)TcpFix.Server211,
                (ushort)TcpFix.Server202,(ushort)TcpFix.Server205,(ushort)TcpFix.Server214,
                (ushort)TcpFix.Server206,(ushort)TcpFix.Server207,(ushort)TcpFix.Server209,
                (ushort)TcpFix.Server203,(ushort)TcpFix.Server208,(ushort)TcpFix.Server210,
                (ushort)TcpFix.Server212,(ushort)TcpFix.Server220,(ushort)TcpFix.Server221,
                (ushort)TcpFix.Server222,(ushort)TcpFix.Server223,(ushort)TcpFix.Server225,
                (ushort)TcpFix.Server226,(ushort)TcpFix.Server227,(ushort)TcpFix.Server228,
                (ushort)TcpFix.Server229,(ushort)TcpFix.Server230,(ushort)TcpFix.Server231,
                (ushort)TcpFix.Server232,(ushort)TcpFix.Server233,(ushort)TcpFix.Server234,
                (ushort)TcpFix.Server235,(ushort)TcpFix.Server236,(ushort)TcpFix.Server237,
                (ushort)TcpFix.Server239,(ushort)TcpFix.Server240,(ushort)TcpFix.Server242,
                (ushort)TcpFix.Server243,(ushort)TcpFix.Server244,(ushort)TcpFix.Server245,
                (ushort)TcpFix.Server246,(ushort)TcpFix.Server247,(ushort)TcpFix.Server248,
                (ushort)TcpFix.Server250,(ushort)TcpFix.Server260,(ushort)TcpFix.Server261,
                (ushort)TcpFix.Server263,(ushort)TcpFix.Server270,(ushort)TcpFix.Server271,
                (ushort)TcpFix.Server272,(ushort)TcpFix.Server273,(ushort)TcpFix.Server274,
                (ushort)TcpFix.Server276,(ushort)TcpFix.Server277,(ushort)TcpFix.Server278,
                (ushort)TcpFix.Server279,(ushort)TcpFix.Server300,(ushort)TcpFix.Server301,
                (ushort)TcpFix.Server302,(ushort)TcpFix.Server303,(ushort)TcpFix.Server304,
                (ushort)TcpFix.Server280,(ushort)TcpFix.Server281,(ushort)TcpFix.Server282,
                (ushort)TcpFix.Server283,(ushort)TcpFix.Server284,(ushort)TcpFix.Server285,
                (ushort)TcpFix.Server251,(ushort)TcpFix.Server252,(ushort)TcpFix.Server253,
                (ushort)TcpFix.Server254,(ushort)TcpFix.Server255,(ushort)TcpFix.Server256,
                (ushort)TcpFix.Server257,(ushort)TcpFix.Server258,(ushort)TcpFix.Server259,
                (ushort)TcpFix.Server289,(ushort)TcpFix.Server290,(ushort)TcpFix.Server291,
                (ushort)TcpFix.Server292,(ushort)TcpFix.Server293,(ushort)TcpFix.Server294,
                (ushort)TcpFix.Server295
         };
        RegistSelf(this, msgIds);
    }
    /// <summary>
    /// Unregisters with the same msgIds array that Start built. The null check skips the call when
    /// Start never assigned it.
    /// </summary>
    void OnDestroy()
    {
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }
}
