/*
 * Runs the tool scenes through the test host. The Test scene's bot buttons and keys log in clients
 * and join survival, and its error display toggles with F11 and F12. The other tests cover scene
 * buttons, a key that swaps roles, a camera snapshot written as PNG and a QR code decoded back to
 * its text.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The tool scenes (Test bot, ScenesTest, RoleActTest, ErrorDisplay, MakeCamera, TwoMa), run as the host runs them.
public class ToolTests
{
	// README's start of the bot: the Test scene first (its own MsgCenter); its accounts are the server's from its start.
	static void TestScene()
	{
		Play.Start("Test");
		Play.Frames(1);
	}

	/// <summary>
	/// One frame after the press lets the scene react before the next step.
	/// </summary>
	static void Key(KeyCode k) { EngineHost.PressKey(k); Play.Frames(1); }

	[Fact]
	public void BotLogsInTwoClientsAndJoinsSurvival()
	{
		TestScene();
		Play.Type("Canvas/playerInput", "2");
		Play.Click("Canvas/btn1");
		Play.Click("Canvas/btn10");
		Key(KeyCode.F11);
		Play.Click("Canvas/btn2");
		// Both of the bot's clients must be in netWorkMgr, and each must be connected.
		Assert.True(Play.Until(() => NetWorkManager.Instance.netWorkMgr.Count == 2), Play.Screen());
		Play.Click("Canvas/btn3");
		Assert.True(Play.Until(() => Play.Shows("加入房间2")), Play.Screen());
		Assert.All(NetWorkManager.Instance.netWorkMgr.Values, c => Assert.True(c.IsConnect()));
	}

	[Fact]
	public void ErrorDisplayShowsTheLogOnF11AndHidesItOnF12()
	{
		TestScene();
		Play.Type("Canvas/playerInput", "1");
		Play.Click("Canvas/btn10");
		Play.Click("Canvas/btn1");
		// No log lines show before F11, and F12 must hide them again.
		Assert.False(Play.Shows("gui:"));
		Key(KeyCode.F11);
		Assert.True(Play.Shows("连接成功"), Play.Screen());
		Key(KeyCode.F12);
		Assert.False(Play.Shows("gui:"));
	}

	[Fact]
	public void ScenesTestButtonsKeepTheScene()
	{
		Play.Start("ScenesTest");
		Play.Frames(1);
		foreach (string b in new[] { "skill", "equip", "config", "ui" }) Play.Click("Canvas/" + b);
		Play.Frames(2);
		Assert.True(Play.Shows("Canvas/ui [button]"), Play.Screen());
	}

	[Fact]
	public void RoleActTestKeySMovesTheSecondRoleToTheFront()
	{
		Play.Start("RoleActTest");
		// The scene's layout: role 1 in front (x 0), role 2 left, role 3 right.
		Transform p1 = Play.Find("Canvas/player1").transform, p2 = Play.Find("Canvas/player2").transform, p3 = Play.Find("Canvas/player3").transform;
		p2.position = new Vector3(-124, 0, 0); p3.position = new Vector3(124, 0, 0);
		Play.Frames(1);
		// S is expected to rotate the three roles: role 2 to the front at 0, role 3 to -124 and
		// role 1 to 124.
		Key(KeyCode.S);
		Assert.True(Play.Until(() => p2.position.x == 0 && p3.position.x == -124 && p1.position.x == 124), p1.position + " " + p2.position + " " + p3.position);
	}

	[Fact]
	public void MakeCameraWritesThePng()
	{
		Play.Start();
		// MakeCameraImg is expected to write Resources/Change/1.png, so the folder is created
		// first.
		Directory.CreateDirectory(Application.dataPath + "/Resources/Change");
		Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
		MakeCamera.MakeCameraImg(cam, 64, 48);
		byte[] png = File.ReadAllBytes(Application.dataPath + "/Resources/Change/1.png");
		// A PNG's first four bytes are its signature, and bytes 16 to 23 hold the IHDR width and
		// height, big-endian: 64 and 48.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(new byte[] { 0, 0, 0, 64, 0, 0, 0, 48 }, png.Skip(16).Take(8));
		Assert.Null(cam.targetTexture);
	}

	[Fact]
	public void TwoMaDrawsTheQrCodeOfItsText()
	{
		Play.Start("TwoMa");
		Play.Frames(1);
		TwoMa qr = Play.Find("Canvas").GetComponent<TwoMa>();
		// The red channel of each pixel serves as gray luminance for ZXing, with the texture read
		// as 256 by 256.
		byte[] lum = qr.encoded.GetPixels().Select(c => (byte)(c.r * 255)).ToArray();
		var bitmap = new ZXing.BinaryBitmap(new ZXing.Common.HybridBinarizer(new ZXing.RGBLuminanceSource(lum, 256, 256, ZXing.RGBLuminanceSource.BitmapFormat.Gray8)));
		Assert.Equal("https://www.taptap.com/app/YOUR_APP_ID", new ZXing.QrCode.QRCodeReader().decode(bitmap).Text);
		Assert.Equal(222, qr.encoded1.width);
	}
}
