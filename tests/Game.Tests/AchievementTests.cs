using UnityEngine;
using Xunit;

public class AchievementTests : LevelPlayTest
{
	public static AbstractAchievement Of(Achievement.Type type)
	{
		foreach (AbstractAchievement achievement in AchievementManager.Instance.achievementList)
			if (achievement.type == type) return achievement;
		return null;
	}

	static SpriteText Banner()
	{
		return GameObject.Find("HUD/AchievementsPopup/Title").GetComponent<SpriteText>();
	}

	// A hat and a shirt worn in a level unlock FASHION_MODE with its banner, once: the save keeps it and the next level shows no banner.
	[Fact]
	public void AnAchievementUnlocksOnceAndIsSaved()
	{
		Managers();
		AccessoryManager.Instance.EquipAccessory("HatBasket");
		AccessoryManager.Instance.EquipAccessory("Tshirt_N");
		LevelScene.Register("Beach03", null);
		LevelScene.Play("Beach", 3);
		RunUntil(delegate { return Banner().Text != ""; }, 3f, "the banner");
		Assert.Equal(Language.Get("ACHIEVEMENTS_FASHIONZOMBIE_TITLE"), Banner().Text);
		Assert.True(Of(Achievement.Type.FASHION_MODE).unlocked);
		Assert.Empty(Host.Exceptions);
		Host.Quit();

		Restart();
		Managers();
		Assert.True(Of(Achievement.Type.FASHION_MODE).unlocked);
		LevelScene.Register("Beach03", null);
		LevelScene.Play("Beach", 3);
		Host.RunSeconds(3f);
		Assert.Equal("", Banner().Text);
	}

	// AchievementManager.ValidateOpponent: the birds killed in won levels add up across levels and starts, and the tenth unlocks BIRD_KILLER.
	[Fact]
	public void BirdKillsAddUpToTheAchievement()
	{
		Managers();
		WinKilling(6);
		Assert.False(Of(Achievement.Type.BIRD_KILLER).unlocked);
		Host.Quit();

		Restart();
		Managers();
		WinKilling(4);
		Assert.True(Of(Achievement.Type.BIRD_KILLER).unlocked);
		RunUntil(delegate { return Banner().Text == Language.Get("ACHIEVEMENTS_CROWKILLER_TITLE"); }, 3f, "the banner");
		Assert.Empty(Host.Exceptions);
	}

	// A level where that many birds fall on spikes before the zombie reaches the exit.
	static void WinKilling(int birds)
	{
		GameObject feathers = Host.Prefab(delegate { return new GameObject("Feathers"); });
		LevelScene.Register("Beach03", delegate
		{
			LevelScene.Spikes(-5).tag = "Pikes";
			for (int i = 0; i < birds; i++)
			{
				GameObject bird = LevelScene.Go("Bird", null, -5, 5, 0);
				LevelScene.Go("Crow", bird, 0, 0, 0);
				bird.AddComponent<Bird>().feather_fx = feathers;
			}
		});
		LevelScene.Play("Beach", 3);
		Collider spikes = GameObject.Find("Pikes").collider;
		foreach (Bird bird in Object.FindObjectsOfType(typeof(Bird))) bird.SendMessage("OnTriggerEnter", spikes);
		LevelScene.ReachExit();
		RunUntil(delegate { return WinPopup.Instance != null; }, 5f, "the results popup");
	}
}
