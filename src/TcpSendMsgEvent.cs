/*
 * Turns client-side request events into outgoing protobuf packets. ProcessEvent switches on the
 * event id and reads arguments from the data to data4 slots of a MsgBaseObject by explicit cast.
 * It fills the matching ClientNNN message and queues it through
 * NetWorkManager.Instance.PutSendMesgToPool, whose second argument is in each case the number in
 * the message class name. Some cases read nothing from the event and instead take the current room
 * id or user id from PlayerManager.Instance. 12001 only starts the connection, and 12017 may
 * divert to the offline new-player logic. Start registers the id list through RegistSelf, and
 * OnDestroy passes the same array to UnRegistSelf.
 */
using UnityEngine;
using protobuf;
using UnityEngine.UI;

/// <summary>
/// msgIds, RegistSelf and UnRegistSelf are inherited through NetWorkBase. The class keeps no other
/// state, so any room id the caller does not supply is read from PlayerManager at the moment the
/// event is handled.
/// </summary>
public class TcpSendMsgEvent : NetWorkBase
{
    public TcpSendMsgEvent()
    {
    }

    /// <summary>
    /// Each case relies on the caller having boxed every slot with exactly the type cast here. That
    /// means an int where int is read, a long for the player ids in 12037, 12026 and 12027, and a
    /// string or List&lt;string&gt; where those are read. A mismatch throws InvalidCastException,
    /// and a null slot unboxed to int or long throws NullReferenceException; either way it happens
    /// before anything is queued. An id with no case leaves the switch without sending.
    /// </summary>
    public override void ProcessEvent(MsgBase tmpmsg)
    {
        switch (tmpmsg.msgId)
        {
            #region 链接服务器

            // No payload is read and no cast is made, so 12001 works with a plain MsgBase as well
            // as a MsgBaseObject.
            case 12001:
                NetWorkManager.Instance.StarConnet();
                break;

            #endregion

            #region 用户操作

            case 12002:
                {
                    // The data slot is the user name and data1 the plain password. The password is
                    // passed through GetMd5Hash while the packet is built, so Client100 only ever
                    // holds the hashed value.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    string username = (string)msg.data;
                    string password = (string)msg.data1;
                    Client100 send = new Client100()
                    {
                        username = username,
                        password = NetWorkManager.Instance.GetMd5Hash(password)
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 100);
                    break;
                }

            case 12003:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    string username = (string)msg.data;
                    string password = (string)msg.data1;
                    // This has the same slots and hashing as 12002. The packet also gets a fixed
                    // channel value of 2, which no event slot can change.
                    Client101 send = new Client101()
                    {
                        username = username,
                        password = NetWorkManager.Instance.GetMd5Hash(password),
                        channel = 2
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 101);
                    break;
                }

            case 12031:
                {
                    // The single int from data becomes the type field of Client105.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int type = (int)msg.data;
                    Client105 send = new Client105()
                    {
                        type = type
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 105);
                    break;
                }

            case 12033:
                {
                    // The three ints are read in slot order data, data1, data2 into id, pos and
                    // type. Swapping the order at the caller silently sends the wrong fields,
                    // because all three are int.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;
                    int pos = (int)msg.data1;
                    int type = (int)msg.data2;

                    Client106 send = new Client106()
                    {
                        id = id,
                        pos = pos,
                        type = type
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 106);
                    break;
                }

            //穿装备
            case 12034:
                {
                    // For an event carrying (5, 9, 2), the packet is id 5, nid 9, pos 2. The slot
                    // order here, not the field order in Client107, decides which value lands
                    // where.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;
                    int nid = (int)msg.data1;
                    int pos = (int)msg.data2;

                    Client107 send = new Client107()
                    {
                        id = id,
                        nid = nid,
                        pos = pos,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 107);
                    break;
                }

            case 12035:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;
                    int num = (int)msg.data1;

                    // The rid field is not taken from the event but from
                    // PlayerManager.Instance.currentRoomId. The packet therefore names whatever
                    // room PlayerManager records when the event is handled.
                    Client108 send = new Client108()
                    {
                        rid = PlayerManager.Instance.currentRoomId,
                        id = id,
                        num = num,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 108);
                    break;
                }

            case 12036:
                {
                    // The same id and num slots as 12035 are read, but Client109 carries no room
                    // id.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;
                    int num = (int)msg.data1;

                    Client109 send = new Client109()
                    {
                        id = id,
                        num = num,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 109);
                    break;
                }

            case 12037:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The pid slot is unboxed as long. A caller that boxes an int player id here
                    // gets InvalidCastException, because unboxing never widens.
                    long pid = (long)msg.data;

                    Client110 send = new Client110()
                    {
                        rid = PlayerManager.Instance.currentRoomId,
                        pid = pid
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 110);
                    break;
                }

            case 12038:
                {
                    // Three int slots, data to data2, fill id, type and lx respectively.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;
                    int type = (int)msg.data1;
                    int lx = (int)msg.data2;
                    Client111 send = new Client111()
                    {
                        id = id,
                        type = type,
                        lx = lx,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 111);
                    break;
                }

            case 12039:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;

                    Client112 send = new Client112()
                    {
                        id = id,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 112);
                    break;
                }

            case 12045:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The slots are reversed compared with the packet fields. The string nickname
                    // comes from data1, and the int in data becomes the body field.
                    string nickname = (string)msg.data1;
                    int gender = (int)msg.data;
                    Client120 send = new Client120()
                    {
                        body = gender,
                        nickname = nickname
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 120);
                    break;
                }

            case 12046:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // 12046 and 12047 share this one-int shape and differ only in the packet
                    // built, Client131 with id 131 versus Client141 with id 141.
                    int id = (int)msg.data;
                    Client131 send = new Client131()
                    {
                        id = id,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 131);
                    break;
                }

            case 12047:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;
                    Client141 send = new Client141()
                    {
                        id = id,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 141);
                    break;
                }

            case 12048:
                {
                    // 12048, 12049 and 12044 read nothing from the event and send a message whose
                    // id is fixed at 0. Raising them with any payload has the same effect.
                    Client142 send = new Client142()
                    {
                        id = 0,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 142);
                    break;
                }

            case 12049:
                {
                    Client143 send = new Client143()
                    {
                        id = 0,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 143);
                    break;
                }

            case 12050:
                {
                    // For an event carrying (7, 20, 3), Client150 gets id 7, pagesize 20 and page
                    // 3.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;
                    int pagesize = (int)msg.data1;
                    int page = (int)msg.data2;
                    Client150 send = new Client150()
                    {
                        id = id,
                        pagesize = pagesize,
                        page = page
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 150);
                    break;
                }

            case 12057:
                {
                    // The id comes from PlayerManager.Instance.user rather than the event. If user
                    // is null at this point, reading its id throws NullReferenceException and
                    // nothing is queued.
                    Client160 send = new Client160()
                    {
                        id = PlayerManager.Instance.user.id
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 160);
                    break;
                }

            case 12058:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // 12058 and 12059 read the same single int into body. They differ only in
                    // building Client161 with id 161 versus Client162 with id 162.
                    int body = (int)msg.data;
                    Client161 send = new Client161()
                    {
                        body = body
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 161);
                    break;
                }

            case 12059:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int body = (int)msg.data;
                    Client162 send = new Client162()
                    {
                        body = body
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 162);
                    break;
                }

            #endregion

            #region 房间操作

            case 12004:
                {
                    // Five slots are read in order: map (int), room name (string), room password
                    // (string), rid (int) and lx (int). The room password is copied unchanged,
                    // unlike the login password in 12002 and 12003, which is hashed first.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int map = (int)msg.data;
                    string name = (string)msg.data1;
                    string password = (string)msg.data2;
                    int rid = (int)msg.data3;
                    int lx = (int)msg.data4;
                    Client200 send = new Client200()
                    {
                        map = map,
                        name = name,
                        password = password,
                        rid = rid,
                        lx = lx,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 200);
                    break;
                }

            case 12005:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The slot order is rid, page size, page, lx, while the initialiser lists page
                    // before pagesize. For an event carrying (0, 10, 2, 1), the packet gets rid 0,
                    // pagesize 10, page 2 and lx 1.
                    int rid = (int)msg.data;
                    int pageSize = (int)msg.data1;
                    int page = (int)msg.data2;
                    int lx = (int)msg.data3;
                    Client201 send = new Client201()
                    {
                        rid = rid,
                        page = page,
                        pagesize = pageSize,
                        lx = lx,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 201);
                    break;
                }

            // Event ids and packet ids do not rise together. 12008 sends 204, 12007 sends 203,
            // 12011 sends 206, 12006 sends 202 and 12009 sends 205, so a request has to be found
            // by its case, not by arithmetic on the id.
            case 12008:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int rid = (int)msg.data;
                    Client204 send = new Client204()
                    {
                        id = rid,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 204);
                    break;
                }

            case 12007:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int rid = (int)msg.data;
                    Client203 send = new Client203()
                    {
                        id = rid,
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 203);
                    break;
                }

            case 12011:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int rid = (int)msg.data;
                    int pos = (int)msg.data1;
                    Client206 send = new Client206()
                    {
                        id = rid,
                        pos = pos
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 206);
                    break;
                }

            case 12006:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int rid = (int)msg.data;
                    // The room id is an int from data and the room password a string from data1.
                    // Both go into Client202 as given.
                    string password = (string)msg.data1;
                    Client202 send = new Client202()
                    {
                        id = rid,
                        password = password
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 202);
                    break;
                }

            case 12009:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int rid = (int)msg.data;
                    int uid = (int)msg.data1;
                    Client205 send = new Client205()
                    {
                        id = rid,
                        uid = uid
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 205);
                    break;
                }

            case 12010:
                {
                    // The int from data goes into the packet's id field and the string from data1
                    // into msg, whatever the local names suggest.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int type = (int)msg.data;
                    string name = (string)msg.data1;
                    Client207 send = new Client207()
                    {
                        id = type,
                        msg = name
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 207);
                    break;
                }

            case 12013:
                {
                    // No arguments are read. The room sent is whatever
                    // PlayerManager.Instance.currentRoomId holds when the event is handled.
                    Client208 send = new Client208()
                    {
                        id = PlayerManager.Instance.currentRoomId
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 208);
                    break;
                }
            case 12014:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int id = (int)msg.data;
                    // The data1 slot must be a List<string>. Its entries are appended to send.xys
                    // in list order, so an empty list queues the packet with no entries, and a
                    // null list throws NullReferenceException in the foreach before anything is
                    // queued.
                    System.Collections.Generic.List<string> xys = (System.Collections.Generic.List<string>)msg.data1;
                    var send = new Client220()
                    {
                        id = id
                    };
                    foreach (var item in xys)
                    {
                        send.xys.Add(item);
                    }
                    NetWorkManager.Instance.PutSendMesgToPool(send, 220);
                    break;
                }

            // 房间场景开始游戏（确认担任角色）
            case 12015:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The int in data is sent as the packet id and the int in data1 as type. The
                    // current room id is not added.
                    int passType = (int)msg.data;
                    int type = (int)msg.data1;
                    Client222 send = new Client222()
                    {
                        id = passType,
                        type = type
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 222);
                    break;
                }

            // 团队战退出房间
            case 12016:
                {
                    int rid = PlayerManager.Instance.currentRoomId;
                    Client224 send = new Client224()
                    {
                        id = rid
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 224);
                    break;
                }

            // 使用技能
            case 12017:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int skill = (int)msg.data;
                    string xy = (string)msg.data1;
                    // On the MapNewPlayer map, the skill id and xy string go to
                    // Battle_NewPlayerLogic as a SkillAttack. The break then leaves the case
                    // before Client226 is built, so nothing is queued for the server.
                    if (BattleManager.mapType == MapType.MapNewPlayer) { Battle_NewPlayerLogic.SendNewPlayerLogic(BattleLogicType.SkillAttack, new SkillValue { skillId = skill, chioseKey = xy }); break; }//新手: offline
                    Client226 send = new Client226()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                        skill = skill,
                        xy = xy
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 226);
                    break;
                }

            // 技能选择完毕
            case 12018:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int skillId = (int)msg.data;
                    // The room id comes from PlayerManager and the skill from the event. The
                    // payload-free 12028 further down sends Client290 with only the room id.
                    Client228 send = new Client228()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                        skill = skillId
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 228);
                    break;
                }

            // 战斗行为回放确认
            case 12019:
                {
                    // 12019, 12020, 12021 and 12032 each read nothing from the event and send only
                    // PlayerManager.Instance.currentRoomId, in Client238, 241, 249 and 262
                    // respectively.
                    Client238 send = new Client238()
                    {
                        id = PlayerManager.Instance.currentRoomId
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 238);
                    break;
                }

            // 房间场景继续游戏（查战斗结果）（同意重建）
            case 12020:
                {
                    Client241 send = new Client241()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 241);
                    break;
                }

            // 选择技能场景退出房间
            case 12029:
                {
                    // The skill int comes from the event and is paired with the current room id in
                    // Client246.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int skill = (int)msg.data;
                    Client246 send = new Client246()
                    {
                        skill = skill,
                        id = PlayerManager.Instance.currentRoomId
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 246);
                    break;
                }

            // 战斗结果返回自由战房间
            case 12021:
                {
                    Client249 send = new Client249()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 249);
                    break;
                }

            // 自由战房间开始游戏（开始战斗）
            case 12022:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // Unlike the other 1202x room cases, 12022 does not add currentRoomId. The
                    // data int goes to type and the data1 int to id.
                    int battleType = (int)msg.data;
                    int bl = (int)msg.data1;

                    Client251 send = new Client251()
                    {
                        type = battleType,
                        id = bl
                    };
                    NetWorkManager.Instance.PutSendMesgToPool(send, 251);
                    break;
                }

            // 自由战房间开始游戏（取消开始战斗）
            case 12023:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The type comes from data and the room id from PlayerManager.
                    int type = (int)msg.data;
                    Client252 send = new Client252()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                        type = type
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 252);
                    break;
                }

            // 自由战场景退出房间
            case 12024:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The int in data is sent as pos alongside the current room id.
                    int pos = (int)msg.data;
                    Client253 send = new Client253()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                        pos = pos
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 253);
                    break;
                }

            // 踢人（房主权限）（自由战房间）
            case 12026:
                {
                    // Client258 here and Client289 in 12027 carry the same three fields: current
                    // room id, a long player id from data and an int type from data1. Only the
                    // event id the caller raises decides which packet is sent.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    long pid = (long)msg.data;
                    int type = (int)msg.data1;
                    Client258 send = new Client258()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                        pid = pid,
                        type = type
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 258);
                    break;
                }

            // 踢人（房主权限）（团队战/积分积分战房间）
            case 12027:
                {
                    // This case has the same slot layout as 12026. The room id placed in the
                    // packet is read from PlayerManager.Instance.currentRoomId.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int rid = PlayerManager.Instance.currentRoomId;
                    long pid = (long)msg.data;
                    int type = (int)msg.data1;
                    Client289 send = new Client289()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                        pid = pid,
                        type = type
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 289);
                    break;
                }

            //团队战房间选择技能
            case 12030:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The data int is sent as the skill field only, with no room id.
                    int id = (int)msg.data;

                    Client260 send = new Client260()
                    {
                        skill = id
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 260);
                    break;
                }

            //团队战房间退出房间
            case 12032:
                {
                    Client262 send = new Client262()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 262);
                    break;
                }

            //积分战房间进入
            case 12051:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // For 12051 and 12052, the room id is supplied by the caller in data rather
                    // than read from PlayerManager. 12052 also reads the group from data1.
                    int rid = (int)msg.data;
                    Client270 send = new Client270()
                    {
                        id = rid,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 270);
                    break;
                }

            //积分战房间分组
            case 12052:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int rid = (int)msg.data;
                    int group = (int)msg.data1;
                    Client271 send = new Client271()
                    {
                        id = rid,
                        group = group,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 271);
                    break;
                }

            //积分战房间开始游戏（确认担任角色）
            case 12053:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The int in data becomes the id field of Client275.
                    int type = (int)msg.data;
                    Client275 send = new Client275()
                    {
                        id = type,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 275);
                    break;
                }

            // 积分战退出房间
            case 12054:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // 12054 takes the id from the event, while 12055 below reads currentRoomId
                    // itself. Callers of 12054 must therefore pass the room id explicitly.
                    int id = (int)msg.data;
                    Client279 send = new Client279()
                    {
                        id = id,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 279);
                    break;
                }

            // 积分战战斗完
            case 12055:
                {
                    int id = PlayerManager.Instance.currentRoomId;
                    Client282 send = new Client282()
                    {
                        id = id,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 282);
                    break;
                }

            //积分战开始战斗
            case 12056:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The zid comes from data, and the room id is added from PlayerManager.
                    int zid = (int)msg.data;
                    Client283 send = new Client283()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                        zid = zid,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 283);
                    break;
                }

            // 技能选择完毕（发消息）
            case 12028:
                {
                    Client290 send = new Client290()
                    {
                        id = PlayerManager.Instance.currentRoomId
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 290);
                    break;
                }


            // 在房间聊天
            case 12060:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The chat payload is an int, not text. The int from data is sent as msg
                    // together with the current room id, so a boxed string here throws
                    // InvalidCastException.
                    int message = (int)msg.data;
                    Client295 send = new Client295()
                    {
                        id = PlayerManager.Instance.currentRoomId,
                        msg = message
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 295);
                    break;
                }

            #endregion

            #region 好友

            // 同意好友申请 或 重建（查）
            case 12040:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // The friend id comes from data and type from data1. The same two ints are
                    // sent to id and type of Client300.
                    int fid = (int)msg.data;
                    int type = (int)msg.data1;
                    Client300 send = new Client300()
                    {
                        id = fid,
                        type = type,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 300);
                    break;
                }

            // 删除好友
            case 12041:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int fid = (int)msg.data;
                    Client301 send = new Client301()
                    {
                        id = fid,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 301);
                    break;
                }

            // 新增好友（加）
            case 12042:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    // 12042 and 12043 share this shape: an int id from data and an int pos from
                    // data1. They build Client302 and Client303 respectively.
                    int fid = (int)msg.data;
                    int pos = (int)msg.data1;
                    Client302 send = new Client302()
                    {
                        id = fid,
                        pos = pos
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 302);
                    break;
                }

            // 第二次游戏确定后发起匹配验证申请（加）
            case 12043:
                {
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int uid = (int)msg.data;
                    int pos = (int)msg.data1;
                    Client303 send = new Client303()
                    {
                        id = uid,
                        pos = pos
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 303);
                    break;
                }

            // 建立匹配关系
            case 12044:
                {
                    Client304 send = new Client304()
                    {
                        id = 0,
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 304);
                    break;
                }

            #endregion

            #region 领取

            // 每日领取
            case 12061:
                {
                    // The type and num ints come from data and data1. This is the only case that
                    // builds Client0, and it is queued with packet id 0.
                    MsgBaseObject msg = (MsgBaseObject)tmpmsg;
                    int type = (int)msg.data;
                    int num = (int)msg.data1;

                    Client0 send = new Client0()
                    {
                        type = type,
                        num = num
                    };

                    NetWorkManager.Instance.PutSendMesgToPool(send, 0);
                    break;
                }

            #endregion

        }
    }

    void Start()
    {
        // Every id that has a case in ProcessEvent appears in this array. An id added to the
        // switch must also be added here for RegistSelf to be given it. The order and grouping
        // inside the array have no effect on the switch, and all values fit in ushort.
        msgIds = new ushort[]{
            //链接
            12001,

            // 用户操作 
            12003,12002,12031,12033,12034,12035,12036,12037,12038,12039,
            12045,12046,12047,12048,12049,12050,12057,12058,12059,
            12051,

            // 房间操作
            12004,12005,12008,12007,12011,12006,12009,12010,12013,12014,12015,12016,12017,12018,12019,12020,12029,
            12021,12030,12032,

            // 好友
            12040,12041,12042,12043,12044,12052,12053,12054,12055,12056,

            // 团队战
            12022,12023,12024,12025,12026,12027,12028,

            //在房间聊天
            12060,

            //每日领取
            12061
            
        };

        // This is the point at which the list is handed over. Within this class, msgIds remains
        // null until Start has run.
        RegistSelf(this, msgIds);

    }



    void OnDestroy()
    {
        // In this class msgIds is assigned only in Start. If the component is destroyed before
        // Start ran, this check skips UnRegistSelf rather than passing it a null array.
        if (msgIds != null)
        {
            UnRegistSelf(this, msgIds);
        }
    }

}
