/*
 * Exercises the one-player game. The constructor stores a best score of 7 and a play count of 4,
 * then taps the menu's one-player button, so every test begins in that game with those values.
 * Tests place the spawner's bases near the player with Game.Spawn and run time with Engine.Run.
 * They then read texts, popups, PlayerPrefs and the printed sound and ad lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SinglePlayerTests : Game {
	public SinglePlayerTests(){
		PlayerPrefs.SetInt("bestScore", 7);
		PlayerPrefs.SetInt("numberOfTimesPlayed", 4);
		Scenes.Tap("1PlayGameButton");
	}

	[Fact]
	public void OpeningSetsPopupsTextsAndPlayCount(){
		Assert.NotNull(Find("PreGamePopUp"));
		Assert.Null(Find("PausePopUp"));
		Assert.Null(Find("YourScorePopUp"));
		Assert.Null(Find("PostGamePopUp"));
		Assert.Equal("Coins\n0", Text("CoinsText"));
		Assert.Equal("Best\n7", Text("BestText"));
		Assert.Equal("tap on Screen to jump", Text("PreGamePopUpText"));
		// Opening adds one to the count of 4 stored by the constructor.
		Assert.Equal(5, PlayerPrefs.GetInt("numberOfTimesPlayed"));
	}

	[Fact]
	public void FirstTapIsSwallowedByThePopupWhichStartsTheSpawner(){
		Assert.Null(Find("Spanner"));
		// The pre-game popup is still up, so this tap goes to it and not to the pause button: time
		// stays at 1 and the spawner appears. Only the second tap pauses.
		Scenes.Tap("PauseButton");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PreGamePopUp"));
		Assert.NotNull(Find("Spanner"));
		Scenes.Tap("PauseButton");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TouchJumpsOnTheGroundOrOnceInTheAirButNotWithTwoFingers(){
		Scenes.Tap("PreGamePopUp");
		Rigidbody2D body = Find<Rigidbody2D>("Fish");
		Animator anim = Find<Animator>("Fish");
		// In its opening position a tap replaces the falling -5 with 6 and leaves Jump off. Lifted
		// to y = 2, the tap counts as the air jump and sets Jump. A third tap in the air leaves
		// -5, so only one air jump is allowed.
		body.velocity = new Vector2(0, -5);
		Scenes.Tap("TapDetectionBox");
		Assert.Equal(6, body.velocity.y, 3);
		Assert.False(anim.GetBool("Jump"));
		body.transform.position = new Vector3(-2, 2, 0);
		body.velocity = new Vector2(0, -5);
		Scenes.Tap("TapDetectionBox");
		Assert.Equal(6, body.velocity.y, 3);
		Assert.True(anim.GetBool("Jump"));
		body.velocity = new Vector2(0, -5);
		Scenes.Tap("TapDetectionBox");
		Assert.Equal(-5, body.velocity.y, 3);
		body.transform.position = new Vector3(-2, -2, 0);
		// The first press gets no frame of its own, so the single frame run by Press sees both
		// touches, and no jump is expected.
		Input.Press(new Vector3(0, 0, 0));
		Press(new Vector3(1, 0, 0));
		Assert.Equal(-5, body.velocity.y, 3);
	}

	[Fact]
	public void PlayerSlidesTowardItsPlace(){
		Engine.Run(0.5f);
		Assert.InRange(Find("Fish").transform.position.x, -2.6f, -2.4f);
		Engine.Run(1);
		// After half a second x lies between -2.6 and -2.4, and one second later it is exactly -2,
		// so the slide stops at its place instead of overshooting.
		Assert.Equal(-2, Find("Fish").transform.position.x);
	}

	[Fact]
	public void PauseResumeAndEscapeTogglePauseUntilGameOver(){
		Scenes.Tap("PreGamePopUp");
		Scenes.Tap("PauseButton");
		Assert.Equal(0, Time.timeScale);
		Scenes.Tap("PausePopUp/ResumeButton");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PausePopUp"));
		Input.keyDown = KeyCode.Escape;
		Engine.Frame();
		Assert.NotNull(Find("PausePopUp"));
		// After a reload time runs again, and once GameOver has been sent, Escape leaves the time
		// scale at 1.
		Load("acc_mainGameScene");
		Assert.Equal(1, Time.timeScale);
		Find("MainGame").BroadcastMessage("GameOver");
		Input.keyDown = KeyCode.Escape;
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EachLostLifeShowsTheLivesLeftAndTheLastEndsTheGame(){
		// health is static, so it is set directly. Starting from 3, the first UpdateHealth shows
		// life2, the second life1, and the third brings up the score popup.
		PlayerLivesScript.health = 3;
		SpriteRenderer lives = Find<SpriteRenderer>("Lives");
		Find("Lives").BroadcastMessage("UpdateHealth");
		Assert.Equal("life2", lives.sprite.name);
		Find("Lives").BroadcastMessage("UpdateHealth");
		Assert.Equal("life1", lives.sprite.name);
		Assert.Null(Find("YourScorePopUp"));
		Find("Lives").BroadcastMessage("UpdateHealth");
		Assert.NotNull(Find("YourScorePopUp"));
	}

	[Fact]
	public void PostGameButtonsUseTheStoreFromTheSettings(){
		Load("acc_mainMenuScene");
		Find<GameSettings>("GameSettings").appstore = AppStores.samsung;
		// Awake is sent again by hand so the settings pick up the changed store before the game is
		// entered.
		Find("GameSettings").BroadcastMessage("Awake");
		Scenes.Tap("1PlayGameButton");
		Scenes.Tap("PreGamePopUp");
		Find<MainGame>("MainGame").PostGamePopUp.SetActive(true);
		Scenes.Tap("PostGamePopUp/RateGameButton");
		Assert.Contains("open url: samsungapps://ProductDetail/", Printed);
		Scenes.Tap("PostGamePopUp/MoreGamesButton");
		Assert.Contains("open url: samsungapps://SellerDetail/", Printed);
		// With an unknown store name saved, the rate and more-games taps open nothing, so the
		// count of "open url" lines stays at the two printed for the Samsung store.
		PlayerPrefs.SetString("appstore", "unknown");
		Scenes.Tap("PostGamePopUp/RateGameButton");
		Scenes.Tap("PostGamePopUp/MoreGamesButton");
		Assert.Equal(2, Printed.Split("open url").Length - 1);
		Scenes.Tap("PostGamePopUp/RemoveAdsButton");
		Assert.Contains("purchase refused", Printed);
		MainGame game = Find<MainGame>("MainGame");
		Scenes.Tap("PostGamePopUp/PlayAgainButton");
		Assert.NotSame(game, Find<MainGame>("MainGame"));
		Find<MainGame>("MainGame").PostGamePopUp.SetActive(true);
		// The reloaded game's pre-game popup takes the first tap, as in the second test, so it is
		// tapped away before the main menu button.
		Scenes.Tap("PreGamePopUp");
		Scenes.Tap("PostGamePopUp/MainMenuButton");
		Assert.Equal("acc_mainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void BasesSlideLeftAtTheSpawnersSpeed(){
		Scenes.Tap("PreGamePopUp");
		GameObject coin = Spawn(0, 2);
		Engine.Frame();
		// One frame moves the base 0.045 left at the opening speed. With moveSpeed at 0.1, the
		// next frame takes it 0.1 further, to 2 - 0.145.
		Assert.Equal(2 - 0.045f, coin.transform.position.x, 4);
		Find<SpannerScript>("Spanner").moveSpeed = 0.1f;
		Engine.Frame();
		Assert.Equal(2 - 0.145f, coin.transform.position.x, 4);
	}

	[Fact]
	public void CoinReachingThePlayerCountsAndGoes(){
		Scenes.Tap("PreGamePopUp");
		// Spawned at x = -1, near the player's place at -2, the coin meets the player within the
		// half second run below.
		GameObject coin = Spawn(0, -1);
		Engine.Run(0.5f);
		Assert.Equal("Coins\n1", Text("CoinsText"));
		Assert.Contains("sound: coinpickup", Printed);
		Assert.False(coin);
	}

	[Fact]
	public void MineSpinsThePlayerShowsParticlesAndEndsTheGame(){
		Scenes.Tap("PreGamePopUp");
		GameObject mine = Spawn(1, -1);
		Engine.Run(0.5f);
		Assert.False(mine);
		Assert.False(Find<Collider2D>("Fish").enabled);
		Assert.False(Find<Rigidbody2D>("Fish").fixedAngle);
		Assert.Contains("sound: Particles_mine(Clone)", Printed);
		// The particles are gone 1.5 s after the spawn, but the score popup appears only by 2.5 s,
		// so game over comes between those times.
		Engine.Run(1);
		Assert.Null(Find("Particles_mine(Clone)"));
		Assert.Null(Find("YourScorePopUp"));
		Engine.Run(1);
		Assert.NotNull(Find("YourScorePopUp"));
	}

	[Fact]
	public void SpawnsFollowTheShrinkingRangeAndBasesSpeedUpToTheirLimit(){
		Scenes.Tap("PreGamePopUp");
		SpannerScript spanner = Find<SpannerScript>("Spanner");
		// With both ends at 0.5, spawns come every half second, so two seconds give four objects
		// named "(Clone)".
		spanner.spawnMin = spanner.spawnMax = 0.5f;
		Engine.Run(2);
		Assert.Equal(4, Engine.Active().Count(o => o.name.EndsWith("(Clone)")));
		spanner.spawnMin = 1;
		spanner.spawnMax = 2;
		Engine.Run(1.1f);
		// The speed is expected at 0.055 against 0.045 at the start. After 9 s more, the range is
		// expected to have shrunk from 1–2 to 0.73–1.76. Thirty further calls must leave the speed
		// between 0.3 and 0.31, its limit.
		Assert.Equal(0.055f, spanner.moveSpeed, 4);
		Engine.Run(9);
		Assert.Equal(0.73f, spanner.spawnMin, 4);
		Assert.Equal(1.76f, spanner.spawnMax, 4);
		for (int i = 0; i < 30; i++) spanner.IncreaseMoveSpeed();
		Assert.InRange(spanner.moveSpeed, 0.3f, 0.31f);
	}

	[Fact]
	public void GameOverShowsCoinsAndBestSavesABeatenBestAndThenThePostGamePopup(){
		Find("MainGame").BroadcastMessage("UpdateScoreInGame", 9);
		Find("MainGame").BroadcastMessage("GameOver");
		// The score of 9 beats the stored best of 7, so both texts show 9 as the best.
		Assert.Equal("GameOver \n\nCoins \n9\nBest\n9", Text("YourScoreText"));
		Assert.Equal("Best\n9", Text("BestText"));
		Assert.Null(Find("PauseButton"));
		// This ad line ends in a newline, which tells it apart from the "_invoked" ad that the
		// menu's exit asks for.
		Assert.Contains("ad asked for: ShowChartboostAd\n", Printed);
		Assert.True(Find<MainGame>("MainGame").rateGameButton.activeSelf);
		Engine.Run(2);
		Assert.Null(Find("YourScorePopUp"));
		Assert.NotNull(Find("PostGamePopUp"));
		// With the needed count raised to 9, the reloaded game at play count 6 keeps the rate
		// button hidden. The first game, at count 5 and the stored default, showed it. The lower
		// score of 2 leaves the best at 9.
		PlayerPrefs.SetInt("numberOfTimesNeededToPlayForRateGameToAppear", 9);
		Load("acc_mainGameScene");
		Find("MainGame").BroadcastMessage("UpdateScoreInGame", 2);
		Find("MainGame").BroadcastMessage("GameOver");
		Assert.Equal("GameOver \n\nCoins \n2\nBest\n9", Text("YourScoreText"));
		Assert.Equal(9, PlayerPrefs.GetInt("bestScore"));
		Assert.False(Find<MainGame>("MainGame").rateGameButton.activeSelf);
	}

	[Fact]
	public void TimePickupAddsOneSecondShowsParticlesAndGoes(){
		Scenes.Tap("PreGamePopUp");
		GameObject clock = Spawn(2, -1);
		Engine.Run(0.5f);
		Assert.Equal(31, Find<MainGame>("MainGame").givenTimeInGame);
		Assert.Contains("sound: Particles_+1sec(Clone)", Printed);
		Assert.False(clock);
	}
}
