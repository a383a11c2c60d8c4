using System.Linq;
using UnityEngine;
using Xunit;

// Sound, effects, shaders, animation, the battle camera and scene changes, reached from the program's start.
public class FxTests
{
	static AudioSource Sound(string clip) { return Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.clip != null && a.clip.name == clip && a.isPlaying); }

	[Fact]
	public void LoginScreenPlaysTheLoginMusic()
	{
		Play.Start();
		Assert.True(Play.Until(() => Sound("login") != null));
		Assert.Equal(0.4f, Sound("login").volume);
		Assert.True(Sound("login").loop);
	}
}
