/*
 * Drives the menu scene through the Game base class. Each test taps buttons by name with
 * Scenes.Tap and moves time on with Engine.Frame or Engine.Run. It then checks scene objects,
 * PlayerPrefs, the loaded level name and the console text gathered in Printed.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game {
	[Fact]
	public void OpeningZeroesWinsHidesRestoreAndHidesRemoveAdsOncePurchased(){
		Assert.NotNull(Find("RemoveAdsButton"));
		Assert.Null(Find("RestorePurchasesButton"));
		PlayerPrefs.SetInt("Player1Wins", 3);
		PlayerPrefs.SetInt("Player2Wins", 2);
		Buy();
		// The checks below come after this reload, so they test what the menu does on opening with
		// wins stored and a purchase made.
		Load("acc_mainMenuScene");
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Wins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player2Wins"));
		Assert.Null(Find("RemoveAdsButton"));
	}

	[Fact]
	public void PlayButtonsLoadTheirGames(){
		Scenes.Tap("1PlayGameButton");
		Assert.Contains("sound: touch", Printed);
		Assert.Equal("acc_mainGameScene", Application.loadedLevelName);
		Load("acc_mainMenuScene");
		Scenes.Tap("2PlayGameButton");
		Assert.Equal("acc_mainGame_2Players", Application.loadedLevelName);
	}

	[Fact]
	public void ExitAsksForAnAdAndQuitsTwoSecondsLater(){
		Scenes.Tap("ExitGameButton");
		Assert.Contains("ad asked for: ShowChartboostAd_invoked", Printed);
		// The 1.9 s and 0.1 s runs bracket the two-second delay: quit must still be false just
		// before it and true once it has passed.
		Engine.Run(1.9f);
		Assert.False(Engine.quit);
		Engine.Run(0.1f);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RemoveAdsAndRestoreAreAnsweredUnpaid(){
		Scenes.Tap("RemoveAdsButton");
		Assert.Contains("purchase refused", Printed);
		Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
		// The restore button starts hidden, as the first test checks, so it is switched on by hand
		// before it can be tapped.
		Find<MainMenu>("MainMenu").restorePurchasesButton.SetActive(true);
		Scenes.Tap("RestorePurchasesButton");
		Assert.Contains("restore refused", Printed);
	}

	[Fact]
	public void MenuFigureWalksLeftAndWrapsAndTheOtherMovesEachSecond(){
		Transform figure = Find("MenuPlayer").transform, other = Find("MenuBubble").transform;
		Engine.Frame();
		Assert.Equal(4.9f, figure.position.x, 4);
		Engine.Run(2.3f);
		// After 2.3 s the figure is expected between 5 and 6, right of where it began, so it must
		// have wrapped round after walking left.
		Assert.InRange(figure.position.x, 5, 6);
		Assert.InRange(other.position.x, -1.5f, 1.5f);
		Assert.InRange(other.position.y, -3.3f, 0.1f);
		// The y range includes -1, so this also demands that the other object has left y = -1.
		Assert.NotEqual(-1, other.position.y);
	}
}
