using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Each test builds the scenes as example/ does, then sends clicks, contacts and time.
public class GameTests
{
	StringWriter printed = new StringWriter();
	Game game;

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Advertisement.ready = true;
		Advertisement.result = ShowResult.Finished;
		Console.SetOut(printed);
	}

	void Open()
	{
		game = new Game();
		PlayerLoop.Run(0);
	}

	void Play(string gender)
	{
		Open();
		game.Do(gender);
		game.Do("play");
		printed.GetStringBuilder().Clear();
	}

	int Jumps()
	{
		return printed.ToString().Split("trigger jump").Length - 1;
	}

	bool BoosterOn()
	{
		return game.ground.buttonBoster.GetComponent<SpriteButton>().enabled;
	}

	[Fact]
	public void CharacterSelectionOpensWithItsMusicScoresAndCamera()
	{
		PlayerPrefs.SetInt("KeyCountGirl", 3);
		PlayerPrefs.SetInt("KeyCountBoy", 7);
		game = new Game();
		SoundManager sound = Singleton<SoundManager>.Instance;
		sound.oneShot.isPlaying = sound.oneShotLooper.isPlaying = true;
		PlayerLoop.Run(0);
		Assert.False(sound.oneShot.isPlaying || sound.oneShotLooper.isPlaying);
		Assert.True(sound.backGround.isPlaying);
		Assert.Equal("music1", sound.backGround.clip.name);
		Assert.Equal("3", game.selection.girlScore.text);
		Assert.Equal("7", game.selection.guyScore.text);
		Canvas canvas = Assert.Single(game.selection.GetComponentsInChildren<Canvas>());
		Assert.Same(Camera.main, canvas.worldCamera);
	}

	[Fact]
	public void BoyAndGirlSaveTheGenderAndOpenTheirLevelSelection()
	{
		PlayerPrefs.SetInt("Gender", 1);
		Open();
		game.Do("boy");
		Assert.Equal(0, PlayerPrefs.GetInt("Gender"));
		Assert.Equal(GameManager.GameState.LevelSelectionScene, Singleton<GameManager>.Instance.initialState);
		Assert.True(game.menuManager.menus[1].gameObject.activeSelf);
		Assert.False(game.selection.gameObject.activeSelf);
		Assert.Contains("oneShot: plays Button", printed.ToString());
		Open();
		game.Do("girl");
		Assert.Equal(1, PlayerPrefs.GetInt("Gender"));
		Assert.True(game.menuManager.menus[2].gameObject.activeSelf);
		Assert.False(game.selection.gameObject.activeSelf);
	}

	[Fact]
	public void BackGoesOneScreenBackAndNotPastTheFirst()
	{
		Open();
		game.Do("back");
		Assert.True(game.selection.gameObject.activeSelf);
		game.menuManager.PushMenu(GameManager.GameState.LevelSelectionScene);
		game.menuManager.PushMenu(GameManager.GameState.CharacterSelectionScene);
		game.Do("back");
		Assert.True(game.menuManager.menus[1].gameObject.activeSelf);
		Assert.False(game.selection.gameObject.activeSelf);
	}

	[Theory]
	[InlineData("boy", "KeyCountBoy", 11, true)]
	[InlineData("boy", "KeyCountBoy", 10, false)]
	[InlineData("girl", "KeyCountGirl", 11, true)]
	[InlineData("girl", "KeyCountGirl", 10, false)]
	public void TheRunShowsTheGendersKeysAndOffersTheBoosterAboveTen(string gender, string key, int keys, bool offered)
	{
		PlayerPrefs.SetInt(key, keys);
		Play(gender);
		Assert.Equal("" + keys, game.ground.keyHit.text);
		Assert.Equal(offered, BoosterOn());
		CircularWorld world = game.ground.circularWorldScript;
		Assert.Same(offered ? world.enableButtonBoster : world.disableButtonBoster, game.ground.buttonBoster.GetComponent<UnityEngine.UI.Image>().sprite);
	}

	[Fact]
	public void JumpIsRefusedInTheAirAndInSuperManModeAndRunsAgainLater()
	{
		Play("boy");
		game.Do("jump");
		game.Do("jump");
		game.Do("stay slow");
		game.Do("jump");
		Assert.Equal(1, Jumps());
		game.Do("stay Floor");
		Assert.True(game.ground.flag);
		Assert.Contains("player: force 0, 550", printed.ToString());
		game.Do("enter Floor");
		game.Do("jump");
		game.Do("enter platform");
		game.Do("jump");
		Assert.Equal(3, Jumps());
		PlayerLoop.Run(0.5f);
		Assert.DoesNotContain("plays running", printed.ToString());
		PlayerLoop.Run(0.2f);
		Assert.Contains("plays running", printed.ToString());
		Singleton<GameManager>.Instance.isSuperManMode = true;
		game.Do("enter Floor");
		game.Do("jump");
		Assert.Equal(3, Jumps());
	}

	[Fact]
	public void SlideLowersThePlayerAndComesBackAfterPointEightSeconds()
	{
		Play("boy");
		isGround g = game.ground;
		Vector3 standing = g.boy_runner.transform.localPosition;
		game.Do("slide");
		Assert.False(g.collision.enabled || g.headCollider.enabled);
		Assert.True(g.groundCollision.enabled);
		Assert.Equal(g.playerSlide, g.boy_runner.transform.localPosition);
		Assert.Contains("trigger slide", printed.ToString());
		Assert.Contains("plays slides", printed.ToString());
		PlayerLoop.Run(0.7f);
		Assert.False(g.collision.enabled);
		PlayerLoop.Run(0.2f);
		Assert.True(g.collision.enabled && g.headCollider.enabled);
		Assert.False(g.groundCollision.enabled);
		Assert.Equal(standing, g.boy_runner.transform.localPosition);
		Assert.Contains("trigger running", printed.ToString());
	}

	[Theory]
	[InlineData("poof", 0)]
	[InlineData("hit", 1)]
	public void DeathShowsTheFailedPopupAfterTwoSecondsOfGameTime(string tag, int vibration)
	{
		PlayerPrefs.SetInt("Vibration", vibration);
		Play("girl");
		game.Do("enter " + tag);
		Assert.Equal(0.65f, Time.timeScale);
		Assert.True(game.ground.player.transform.Find("vortex").gameObject.activeSelf);
		Assert.False(game.ground.circularWorldScript.buttonJump.activeSelf);
		Assert.Contains("plays hit", printed.ToString());
		PlayerLoop.Run(1.9f / 0.65f);
		Assert.False(game.ground.levelFailedPopUp.activeSelf);
		Assert.DoesNotContain("plays failed", printed.ToString());
		PlayerLoop.Run(0.2f / 0.65f);
		Assert.True(game.ground.levelFailedPopUp.activeSelf);
		Assert.False(game.ground.buttonBoster.activeSelf || game.ground.buttonPause.activeSelf);
		Assert.Contains("plays whirPool", printed.ToString());
		Assert.Contains("plays failed", printed.ToString());
		Assert.Equal(vibration == 0, printed.ToString().Contains("Handheld: vibrate"));
	}

	[Theory]
	[InlineData("plantEat", "plantEatHolder")]
	[InlineData("flyAway", "flyAway")]
	public void PlantEatAndFlyAwayTakeThePlayerAndEndTheRun(string tag, string holder)
	{
		Play("boy");
		game.Do("enter " + tag);
		Assert.Equal(holder, game.ground.player.transform.parent.gameObject.name);
		PlayerLoop.Run(4);
		Assert.True(game.ground.levelFailedPopUp.activeSelf);
		Assert.Contains("plays failed", printed.ToString());
	}

	[Theory]
	[InlineData("boy", "boyLevel", 0, 1)]
	[InlineData("girl", "girlLevel", 5, 6)]
	[InlineData("girl", "girlLevel", 6, 6)]
	public void DoorRaisesTheLevelUpToSixAndShowsSuccess(string gender, string level, int from, int to)
	{
		PlayerPrefs.SetInt(level, from);
		Play(gender);
		game.Do("enter door");
		PlayerLoop.Run(0.6f);
		Assert.Equal(to, PlayerPrefs.GetInt(level));
		Assert.True(game.ground.levelSucessfulPopUp.activeSelf);
		Assert.DoesNotContain("plays sucess", printed.ToString());
		PlayerLoop.Run(1.5f);
		Assert.Contains("plays sucess", printed.ToString());
	}

	[Fact]
	public void SlowTakesTheBoosterAwayAndHalvesTime()
	{
		PlayerPrefs.SetInt("KeyCountBoy", 11);
		Play("boy");
		game.Do("enter slow");
		Assert.False(BoosterOn());
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Theory]
	[InlineData("boy", "KeyCountBoy")]
	[InlineData("girl", "KeyCountGirl")]
	public void AKeyCountsWhenItsFlameEndsAndOffersTheBoosterOnlyWhileStopBoster(string gender, string key)
	{
		PlayerPrefs.SetInt(key, 10);
		Play(gender);
		game.Do("enter coin");
		Assert.Equal("10", game.ground.keyHit.text);
		PlayerLoop.Run(0.6f);
		Assert.Equal(11, PlayerPrefs.GetInt(key));
		Assert.Equal("11", game.ground.keyHit.text);
		Assert.True(BoosterOn());
		Singleton<GameManager>.Instance.stopBoster = false;
		game.Do("enter coin");
		PlayerLoop.Run(0.6f);
		Assert.Equal("12", game.ground.keyHit.text);
		Assert.False(BoosterOn());
	}

	[Theory]
	[InlineData("boy", "KeyCountBoy")]
	[InlineData("girl", "KeyCountGirl")]
	public void TheBoosterSpendsTenKeysOnceAndFlies(string gender, string key)
	{
		PlayerPrefs.SetInt(key, 12);
		Play(gender);
		game.Do("booster");
		Assert.Equal(2, PlayerPrefs.GetInt(key));
		Assert.Equal("2", game.ground.keyHit.text);
		Assert.True(Singleton<GameManager>.Instance.isSuperManMode);
		Assert.Equal(2f, Time.timeScale);
		Assert.True(game.ground.boy_runner.transform.Find("Flying").gameObject.activeSelf);
		Assert.Contains("plays booster", printed.ToString());
		game.Do("booster");
		Assert.Equal(2, PlayerPrefs.GetInt(key));
	}

	[Fact]
	public void PauseAndResumeTheWorldAndTurnCollisionsBackOn()
	{
		Play("boy");
		isGround g = game.ground;
		game.Do("pause");
		Assert.All(g.tweens, t => Assert.False(t.enabled));
		game.Do("resume");
		Assert.All(g.tweens, t => Assert.True(t.enabled));
		game.Do("enter hit");
		game.Do("collisions");
		Assert.True(g.collision.enabled && g.groundCollision.enabled && g.bodyCollider.enabled && g.headCollider.isTrigger);
		Assert.Equal(2.5f, g.playerRigid.gravityScale);
		Assert.True(g.flag);
	}

	[Fact]
	public void AnInterstitialShowsWhenReadyAndNotOnceAdsAreRemoved()
	{
		Open();
		game.Do("interstitial");
		Assert.Contains("shows video", printed.ToString());
		printed.GetStringBuilder().Clear();
		AdManager.Instance.RemoveAds = true;
		game.Do("interstitial");
		Assert.DoesNotContain("shows", printed.ToString());
	}

	[Theory]
	[InlineData(ShowResult.Finished, true)]
	[InlineData(ShowResult.Skipped, false)]
	[InlineData(ShowResult.Failed, false)]
	public void ARewardedAdRewardsOnlyWhenFinished(ShowResult result, bool rewarded)
	{
		Open();
		Advertisement.result = result;
		bool granted = false;
		AdManager.Instance.ShowRewardedVideoAd(() => granted = true);
		Assert.Equal(rewarded, granted);
		Assert.Contains("shows rewardedVideo", printed.ToString());
	}

	[Fact]
	public void ARewardedAdShowsNothingWhenNotReady()
	{
		Open();
		Advertisement.ready = false;
		game.Do("rewarded");
		Assert.DoesNotContain("shows", printed.ToString());
	}
}
