using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Sound, effects, shaders, animation, the battle camera and scene changes, reached from the program's start.
public class FxTests
{
	const string Login = "Canvas/Panel_Login(Clone)/";
	static AudioSource Sound(string clip) { return Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.clip != null && a.clip.name == clip && a.isPlaying); }
	static string Role(string name) { return Object.FindObjectsOfType<SkeletonGraphic>().FirstOrDefault(g => g.name == name)?.AnimationState.GetCurrent(0)?.ToString(); }
	static void Send(ushort id, object data, object data1 = null) { MsgCenter.Instance.SendToMsg(new MsgBaseObject(id, data, data1)); }

	[Fact]
	public void LoginScreenPlaysItsMusicAndUiSoundsPlayUnderEachName()
	{
		Play.Start();
		Assert.True(Play.Until(() => Sound("login") != null));
		Assert.Equal(0.4f, Sound("login").volume);
		foreach (ushort id in new[] { (ushort)UISoundID.msg_SoundPlay, (ushort)NotifyEvents.PlayEffect, MsgDefine.PlayButtonAudio,
			MsgIdConst.ADDSOUNDMATCH, GameMsg.Mine_SOUND, (ushort)UserType.FirstPlayerPlayaudio })
		{
			foreach (var a in Object.FindObjectsOfType<AudioSource>().Where(a => a.clip.name == "close")) a.Stop();
			Send(id, "close", 1f);
			Assert.NotNull(Sound("close"));
		}
	}

	[Fact]
	public void AnEffectAppearsAndGoesAfterItsTime()
	{
		Play.Start();
		Assert.Contains("321", EffectManager.Instance.EffectAll());
		GameObject effect = EffectManager.Instance.ShowEffect("jinbi", "", 1f);
		Assert.True(effect.activeSelf);
		Assert.True(Play.Until(() => !effect.activeSelf, 3));
	}

	[Fact]
	public void HoverBrightensARegisteredButtonAndLeavingRestoresIt()
	{
		Play.Start();
		Assert.True(Play.Until(() => Play.Shows(Login + "Buttons/GotoRegister")));
		GameObject button = Play.Find(Login + "Buttons/GotoRegister");
		button.AddComponent<UIRegister>();
		button.GetComponent<UIBehaviour>().OnPointerEnter(null);
		Assert.Equal("Unlit/Transparent Colored (Bright)", button.GetComponent<Image>().material.shader.name);
		button.GetComponent<UIBehaviour>().OnPointerExit(null);
		Assert.Null(button.GetComponent<Image>().material);
	}

	[Fact]
	public void LoginRolesPlayTheirSpineAnimations()
	{
		Play.Start();
		Assert.True(Play.Until(() => Role("role3") == "animation3"));
		Assert.Equal("animation1", Role("role1"));
	}

	[Fact]
	public void BattleCameraPansInsideTheMapBoundsAndFollowsPvEBounds()
	{
		Play.Start();
		Assert.True(Play.Until(() => WarFogMixMapSheet.Get("1") != null));
		Transform cam = UIManager.Instance.ShowModule(UIEnum.Panel_UINewBattleField).transform.Find("Main Camera");
		Play.Frames(1);
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(18004, 1));
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(18001, -5000f, 5000f));
		Assert.Equal(new Vector3(-800, 400, 0), cam.localPosition);
		MsgCenter.Instance.SendToMsg(new MsgBase(18005));
		MsgCenter.Instance.SendToMsg(new MsgBaseObject(18001, -5000f, 0f));
		Assert.Equal(-4300, cam.localPosition.x);
	}

	[Fact]
	public void EverySceneChangeNameLoadsItsScene()
	{
		var current = typeof(GameObject).Assembly.GetType("UnityEngine.Views").GetField("current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		Play.Start();
		Play.Frames(1);
		foreach (var (id, scene) in new (ushort, string)[] { ((ushort)CsSysEvent.LoadingScene, "NewBattle"), (20000, "GameTown"), (MsgText.SCENECHANGE, "NewBattle"),
			(MsgBaseEvent.CHANGE_SCENE, UIWidth.GameTown.ToString()), ((ushort)MsgALL.LoadSceneTest, "NewBattle"), ((ushort)CreateOpenType.NewBattle, "GameTown"),
			((ushort)MsgId.SCENE_CHANGE_NODATA, "NewBattle") })
		{
			Send(id, scene);
			Play.Frames(1);
			Assert.Equal(scene, current.GetValue(null));
		}
	}
}
