using System.Net.Sockets;
using protobuf;
using Xunit;

// Room rules of the server stand-in, met by members on raw connections with the client's own framing and messages.
public class RoomTests
{
	class Member
	{
		readonly NetworkStream s;
		public Member(string name)
		{
			Play.Start();
			s = new TcpClient("127.0.0.1", 82).GetStream();
			Send(101, new Client101 { username = name, password = "pw" });
			Read<Server101>(101);
		}
		public void Send(int id, ProtoBuf.IExtensible msg) { byte[] p = CloseSendBag.BuildDataPackage((short)id, ProtobuferTool.Serialize(msg)); s.Write(p, 0, p.Length); }
		public T Read<T>(int id)
		{
			while (true)
			{
				byte[] h = Full(4), b = Full(h[2] << 8 | h[3]);
				if ((h[0] << 8 | h[1]) == id) return ProtobuferTool.Deserialize<T>(b);
			}
		}
		byte[] Full(int n) { byte[] b = new byte[n]; for (int i = 0; i < n;) i += s.Read(b, i, n - i); return b; }
	}

	[Fact]
	public void JoinIsRefusedForAWrongPasswordAFullRoomAndCreateForAnEmptyName()
	{
		Member host = new Member(Play.NewName("host")), other = new Member(Play.NewName("guest"));
		host.Send(200, new Client200 { map = 1, name = "", password = "", rid = 1, lx = 1 });
		Assert.Equal(0, host.Read<Server200>(200).status);
		host.Send(200, new Client200 { map = 1, name = "room", password = "secret", rid = 1, lx = 1 });
		Room room = host.Read<Server200>(200).room;
		other.Send(202, new Client202 { id = room.id, password = "wrong" });
		Assert.Equal(4, other.Read<Server202>(202).status);
		for (int i = 0; i < 3; i++) { Member m = new Member(Play.NewName("m")); m.Send(202, new Client202 { id = room.id, password = "secret" }); Assert.Equal(1, m.Read<Server202>(202).status); }
		other.Send(202, new Client202 { id = room.id, password = "secret" });
		Assert.Equal(2, other.Read<Server202>(202).status);
		for (int i = 1; i < 3; i++) host.Read<Server209>(209);
		Assert.Equal(4, host.Read<Server209>(209).room.a.Count);
	}

	[Fact]
	public void SurvivalStartsAtPlayerMinWithEveryMember()
	{
		Member a = new Member(Play.NewName("sa")), b = new Member(Play.NewName("sb"));
		a.Send(251, new Client251 { type = 1, id = 2 });
		Assert.Equal(1, a.Read<Server251>(251).status);
		b.Send(251, new Client251 { type = 1, id = 2 });
		Server254 start = a.Read<Server254>(254);
		Assert.Equal(2, start.map);
		Assert.Equal(2, start.warusers.Count);
	}
}
