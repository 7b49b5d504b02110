/*
 * Exercises the two-player round. The constructor stores a play count of 2 and taps the menu's
 * two-player button. Round looks up the current MainGame_2Players each time it is read, so a
 * reload shows up as a different instance. EndRound turns the spawner off and plays a whole round,
 * so only the scores a test sets decide the result.
 */
using UnityEngine;
using Xunit;

public class TwoPlayersTests : Game {
	public TwoPlayersTests(){
		PlayerPrefs.SetInt("numberOfTimesPlayed", 2);
		Scenes.Tap("2PlayGameButton");
	}

	MainGame_2Players Round { get { return Find<MainGame_2Players>("MainGame_2Players"); } }

	/// <summary>
	/// A round with no spawns, so only the tests' own scores count.
	/// </summary>
	void EndRound(){
		Find("Spanner").SetActive(false);
		Find("Spanner").SetActive(false);
		Scenes.Tap("PreGamePopUp");
		// 30.1 s is just past the 30-second timer, so the round is over when this returns. The tap
		// before it starts the timer.
		Engine.Run(30.1f);
	}

	[Fact]
	public void OpeningSetsTextsPopupsAndPlayCount(){
		// Wins are stored before the reload so that the reopened round shows 2 and 1. Buy makes
		// that round hide its remove-ads button.
		PlayerPrefs.SetInt("Player1Wins", 2);
		PlayerPrefs.SetInt("Player2Wins", 1);
		Assert.True(Round.removeAdsButton.activeSelf);
		Buy();
		Load("acc_mainGame_2Players");
		Assert.Equal("Timer\n30", Text("Timer1Text"));
		Assert.Equal("Timer\n30", Text("Timer2Text"));
		Assert.Equal("Score\n0", Text("Score1Text"));
		Assert.Equal("Score\n0", Text("Score2Text"));
		Assert.Equal("P1 wins\n2", Text("Wins1Text"));
		Assert.Equal("P2 wins\n1", Text("Wins2Text"));
		Assert.Equal("Player 1 \n Tap Here", Text("PreGamePopUpText1"));
		Assert.Equal("Player 2 \n Tap here ", Text("PreGamePopUpText2"));
		foreach (string popUp in new[] { "Player1WinPopUp", "Player1LoosePopUp", "Player2WinPopUp", "Player2LoosePopUp", "DrawPopUp", "PostGamePopUp" }) Assert.Null(Find(popUp));
		Assert.False(Round.removeAdsButton.activeSelf);
		// 2 stored, plus one for the constructor's opening and one for the reload, gives 4.
		Assert.Equal(4, PlayerPrefs.GetInt("numberOfTimesPlayed"));
	}

	[Fact]
	public void FirstTapStartsTheTimerTickingDownToZero(){
		// The timer waits for the first tap, so two seconds pass without change.
		Engine.Run(2);
		Assert.Equal("Timer\n30", Text("Timer1Text"));
		Scenes.Tap("PreGamePopUp");
		Assert.Null(Find("PreGamePopUp"));
		Engine.Run(1.1f);
		Assert.Equal("Timer\n29", Text("Timer1Text"));
		// Running 31 s past the start, the timer stops at 0 instead of going negative.
		Engine.Run(31);
		Assert.Equal("Timer\n0", Text("Timer2Text"));
	}

	[Fact]
	public void DrawShowsTheDrawPopupAndCountsNoWin(){
		// The play count here is 3 (2 plus the opening), below the needed 4, so the rate button
		// stays hidden after the draw. The win test, without this setting, shows it.
		PlayerPrefs.SetInt("numberOfTimesNeededToPlayForRateGameToAppear", 4);
		EndRound();
		Assert.Contains("ad asked for: ShowChartboostAd_invoked", Printed);
		Assert.Null(Find("P1OneJumpHint"));
		Assert.Null(Find("P2TwoJumpHint"));
		Assert.NotNull(Find("DrawPopUp"));
		Assert.Null(Find("PostGamePopUp"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Wins") + PlayerPrefs.GetInt("Player2Wins"));
		Engine.Run(2);
		Assert.NotNull(Find("PostGamePopUp"));
		Assert.False(Round.rateGameButton.activeSelf);
	}

	[Fact]
	public void WinShowsBothPlayersPopupsAndCountsTheWin(){
		// Player 2 ends with 2 points against player 1's 1, so player 2 wins.
		Round.UpdatePlayer2Score(2);
		Round.UpdatePlayer1Score(1);
		EndRound();
		Assert.NotNull(Find("Player2WinPopUp"));
		Assert.NotNull(Find("Player1LoosePopUp"));
		Assert.Null(Find("DrawPopUp"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player2Wins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Wins"));
		Engine.Run(2);
		Assert.True(Round.rateGameButton.activeSelf);
	}

	[Fact]
	public void PostGameButtonsWorkThroughTheirCamerasAndEscapeLeaves(){
		MainGame_2Players round = Round;
		round.PostGamePopUp.SetActive(true);
		Scenes.Tap("PostGamePopUp/PlayAgainButton");
		Assert.NotSame(round, Round);
		round = Round;
		round.PostGamePopUp.SetActive(true);
		// ScreenPointToRay adds the screen point to the camera's position, so the button's
		// position minus camera2's aims the press at the button through the second camera.
		Press(round.PostGamePopUp.transform.Find("PlayAgainButton").position - round.camera2.transform.position);
		Assert.NotSame(round, Round);
		Round.PostGamePopUp.SetActive(true);
		Scenes.Tap("PostGamePopUp/RemoveAdsButton");
		Assert.Contains("purchase refused", Printed);
		Scenes.Tap("PostGamePopUp/MainMenuButton");
		Assert.Equal("acc_mainMenuScene", Application.loadedLevelName);
		Scenes.Tap("2PlayGameButton");
		Input.keyDown = KeyCode.Escape;
		Engine.Frame();
		Assert.Equal("acc_mainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void EachPlayerJumpsOnItsOwnHalfScoresItsOwnCoinsAndIsKnockedOutByAMine(){
		Rigidbody2D player1 = Find<Rigidbody2D>("Player1"), player2 = Find<Rigidbody2D>("Player2");
		// Each tap box belongs to its own player: tapping player 1's leaves player 2's vertical
		// speed at 0.
		Scenes.Tap("Player1/TapDetectionBox");
		Assert.True(player1.velocity.y > 0);
		Assert.Equal(0, player2.velocity.y);
		Scenes.Tap("Player2/TapDetectionBox");
		Assert.True(player2.velocity.y > 0);
		// A coin half a unit ahead of a player is met within one frame and scores only for that
		// player.
		Spawn(0, player1.transform.position.x + 0.5f);
		Engine.Frame();
		Assert.Equal("Score\n1", Text("Score1Text"));
		Assert.Equal("Score\n0", Text("Score2Text"));
		Spawn(0, player2.transform.position.x + 0.5f);
		Engine.Frame();
		Assert.Equal("Score\n1", Text("Score2Text"));
		Spawn(1, player1.transform.position.x + 0.5f);
		Engine.Frame();
		Assert.False(player1.collider2D.enabled);
		// With player 1's collider off after the mine, this coin is not collected, so its score
		// stays 1. The post-game popup is still absent 2.1 s later.
		Spawn(0, player1.transform.position.x + 0.5f);
		Engine.Run(2.1f);
		Assert.Contains("sound: Particles_mine(Clone)", Printed);
		Assert.Equal("Score\n1", Text("Score1Text"));
		Assert.Null(Find("PostGamePopUp"));
	}
}
