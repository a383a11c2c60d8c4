/*
 * Checks the client's packet framing over a real loopback socket. Two packets are built and the
 * first one's header is checked. Both are then sent one byte at a time, so UnPacket has to put
 * them back together and call back once per packet with that packet's id and body.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using protobuf;
using Xunit;

// The client's own framing: CloseSendBag builds [id16|len16|protobuf], UnPacket splits a stream that arrives in pieces.
public class FramingTests
{
	[Fact]
	public void UnPacketSplitsPacketsThatArriveInPieces()
	{
		byte[] body = ProtobuferTool.Serialize(new Client100 { username = "player01", password = "abc" });
		byte[] one = CloseSendBag.BuildDataPackage(100, body);
		byte[] two = CloseSendBag.BuildDataPackage(105, ProtobuferTool.Serialize(new Client105 { type = 1 }));
		// The header is big-endian: id 100 gives bytes 0, 100, and the length takes one byte here
		// because the body is short.
		Assert.Equal(new byte[] { 0, 100, 0, (byte)body.Length }, one[..4]);

		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		client.Connect((IPEndPoint)listener.LocalEndpoint);
		using var peer = listener.AcceptSocket();
		var stream = new byte[one.Length + two.Length];
		one.CopyTo(stream, 0); two.CopyTo(stream, one.Length);
		// Sending single bytes with a pause splits every header and body across reads. The
		// shutdown then ends the stream, so ReciveUnPacket returns and the asserts below can run.
		new Thread(() => { foreach (var b in stream) { peer.Send(new[] { b }); Thread.Sleep(1); } peer.Shutdown(SocketShutdown.Both); }).Start();

		var un = new UnPacket();
		var ids = new System.Collections.Generic.List<int>();
		Client100 got = null;
		// The callback runs once per packet while un.body holds that packet's body, so only the
		// first packet is decoded as Client100.
		un.ReciveUnPacket(client, () => { ids.Add(un.GetMsgId()); if (got == null) got = ProtobuferTool.Deserialize<Client100>(un.body); });
		Assert.Equal(new[] { 100, 105 }, ids);
		Assert.Equal("player01", got.username);
		listener.Stop();
	}
}
