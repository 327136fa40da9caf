/*
 * Drives the ad scripts through menu and level loads and checks the ChartBoostAndroid cached and
 * shown lists. Scene.New clears both lists. Within one test, shown keeps its entries across
 * Application.LoadLevel, as the later asserts show.
 */
using Xunit;

public class AdTests
{
	/// <summary>
	/// Creates an object with the given game manager name and one Chartboost component, then runs
	/// one frame so they start.
	/// </summary>
	private static void AdScene (string gameManager)
	{
		new UnityEngine.GameObject(gameManager);
		new UnityEngine.GameObject("Chartboost").AddComponent<Chartboost>();
		Scene.Frames(1);
	}

	[Fact]
	public void AdsStartUpInTheMainMenuAndShowAfterTheLevelsNotifications ()
	{
		Scene.New("MainMenu");
		new UnityEngine.GameObject("ChartboostStartUp").AddComponent<Chartboost_StartUp>();
		AdScene("_GameManager_MainMenu");
		Assert.True(ChartBoostAndroid.started);
		Assert.Equal(new[] { "StartUp" }, ChartBoostAndroid.shown);
		Assert.Equal(new[] { "QuitGame" }, ChartBoostAndroid.cached);
		Scene.Post("QuitGame");
		Assert.Equal(new[] { "StartUp", "QuitGame" }, ChartBoostAndroid.shown);

		UnityEngine.Application.LoadLevel("Level1");
		AdScene("_GameManager");
		Assert.Equal(new[] { "RestartLevel", "BackToMainMenu", "LoadNextLevel" }, ChartBoostAndroid.cached);
		Scene.Post("RestartLevel");
		Scene.Post("LoadNextLevel");
		// Both ads are posted together. Shown still holds only the two menu ads after 50 frames
		// and all four after 10 more, so each posted ad shows between 51 and 60 frames later, in
		// posting order.
		Scene.Frames(50);
		Assert.Equal(2, ChartBoostAndroid.shown.Count);
		Scene.Frames(10);
		Assert.Equal(new[] { "StartUp", "QuitGame", "RestartLevel", "LoadNextLevel" }, ChartBoostAndroid.shown);
	}

	[Fact]
	public void NoNextLevelAdFromTheMainMenu ()
	{
		Scene.New("Level1");
		AdScene("_GameManager");
		Scene.Post("LoadMainMenu");
		Scene.Frames(60);
		Assert.Equal(new[] { "BackToMainMenu" }, ChartBoostAndroid.shown);

		UnityEngine.Application.LoadLevel("MainMenu");
		AdScene("_GameManager_MainMenu");
		Scene.Post("LoadNextLevel");
		Scene.Frames(60);
		Assert.Contains("LoadNextLevel", ChartBoostAndroid.cached);
		Assert.Equal(new[] { "BackToMainMenu" }, ChartBoostAndroid.shown);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SpawnerIsKeptAndLeavesOneAdObjectAfterEachLoad (bool levelHoldsAnAdObject)
	{
		Scene.New("MainMenu");
		UnityEngine.GameObject prefab = new UnityEngine.GameObject("Chartboost");
		prefab.AddComponent<Chartboost>();
		Chartboost_Spawner spawner = new UnityEngine.GameObject("Chartboost_Spawner").AddComponent<Chartboost_Spawner>();
		spawner.chartboost = UnityEngine.Host.Prefab(prefab);
		Scene.Frames(1);

		UnityEngine.Application.LoadLevel("MainMenu");
		if (levelHoldsAnAdObject)
			new UnityEngine.GameObject("Chartboost").AddComponent<Chartboost>();
		Scene.Frames(2);
		// A Unity object converts to false once destroyed, so kept is read before the destroy
		// below. True means the spawner outlived the load.
		bool kept = spawner;
		Scene.Post("QuitGame");
		// The spawner survives loads, so it is destroyed here, before any assert can fail, and
		// does not reach the next test's level.
		UnityEngine.Object.Destroy(spawner.gameObject);
		Assert.True(kept);
		// Exactly one QuitGame show, whether or not the level already held a Chartboost, means one
		// ad object per load.
		Assert.Equal(new[] { "QuitGame" }, ChartBoostAndroid.shown);
	}
}
