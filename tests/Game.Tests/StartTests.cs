using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	static string Label (string shown, string name)
	{
		return shown.Split ('\n').FirstOrDefault (l => l.StartsWith (name + ": "));
	}

	[Fact]
	public void ANewPlayerSignsUpAndTheGameSceneStarts ()
	{
		Play.NewGame ("start");
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.Null (Engine.LastException);
		string shown = GameHost.Show ();
		Assert.Contains ("label_khc_name: Hero", shown);
		Assert.Equal ("label_SwordView 0: Lv1,1강 검", Label (shown, "label_SwordView 0")); // the sword
		Assert.NotNull (Label (shown, "label_SwordView 7")); // gold
		Assert.Equal ("label_MonsterName: 슬라임 1", Label (shown, "label_MonsterName"));
		Assert.NotNull (Label (shown, "label_MonsterHp"));
	}

	[Fact]
	public void TheIdleGameRunsAMinuteWithoutAnException ()
	{
		Play.NewGame ("idle");
		string gold = Label (GameHost.Show (), "label_SwordView 7");
		Play.Do ("wait 60");
		string shown = GameHost.Show ();
		Assert.Equal (0, Engine.ExceptionCount);
		Assert.NotEqual (gold, Label (shown, "label_SwordView 7")); // the auto attack kills monsters for gold
		Assert.NotEqual ("label_MonsterName: 슬라임 1", Label (shown, "label_MonsterName"));
	}
}
