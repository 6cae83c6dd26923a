using UnityEngine;
using IxlaVel.Gaming.Engine;
using Xunit;

/// <summary>
/// Jobs 10 to 18 and 20 to 26: loading the gun, the targets, shooting and the game's screens.
/// </summary>
public class GameTests
{
	static T Holder<T>() where T : Component
	{
		return GameObject.Find("ScriptHolder").GetComponent<T>();
	}

	[Fact]
	public void SidePathsSendAmmoTins()
	{
		using(Play play = new Play())
		{
			Random.seed = 7;
			play.ToShooting();
			bool seen = false;
			for(int i = 0; i < 300 && !seen; i++)
			{
				play.Do("wait 1");
				seen = Host.Find("Tin/AmmoTin") != null;
			}
			Assert.True(seen);
		}
	}
}
