using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void J08_NewRoleReachesTheHomeScreenWithItsName()
	{
		Game.Run(() =>
		{
			Game.Home();
			Assert.True(Game.Shows(Dt.inst.dPlayerName), Player.Look());
			Assert.Equal(Dt.inst.dPlayerName, Dt.inst.dCub.n);
		});
	}
}
