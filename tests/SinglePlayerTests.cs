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
		Assert.Equal(5, PlayerPrefs.GetInt("numberOfTimesPlayed"));
	}

	[Fact]
	public void FirstTapIsSwallowedByThePopupWhichStartsTheSpawner(){
		Assert.Null(Find("Spanner"));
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
		Input.Press(new Vector3(0, 0, 0));
		Press(new Vector3(1, 0, 0));
		Assert.Equal(-5, body.velocity.y, 3);
	}

	[Fact]
	public void PlayerSlidesTowardItsPlace(){
		Engine.Run(0.5f);
		Assert.InRange(Find("Fish").transform.position.x, -2.6f, -2.4f);
		Engine.Run(1);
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
		Find("MainGame").BroadcastMessage("GameOver");
		Input.keyDown = KeyCode.Escape;
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EachLostLifeShowsTheLivesLeftAndTheLastEndsTheGame(){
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
}
