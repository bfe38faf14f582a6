using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	[Fact]
	public void ANewPlayerSignsUpAndTheGameSceneStarts ()
	{
		Play.NewGame ("start");
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.Null (Engine.LastException);
		string shown = GameHost.Show ();
		Assert.Contains ("Hero", shown);
	}
}
