/*
 * Each level is a builder method stored under its name in Engine.levels. Application.LoadLevel
 * records only the name; at the end of the next Engine.Frame the unkept root objects go, the
 * builder runs, and Awake and Start follow. The small factories place an object and attach the
 * components the game scripts look up. Tap turns an object's position into a press relative to the
 * nearest camera.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part: builds the three levels and the two resources that the scripts expect, each
/// object that they find by name, tag or public field, and no more. The art is left out.
/// </summary>
public static class Scenes {
	/// <summary>
	/// A new start: the levels, the resources, the ad and billing stand-ins, then the menu.
	/// </summary>
	public static void Boot(){
		// Reset also clears the levels, the resource registry and PlayerPrefs, so a second Boot
		// starts from nothing.
		Engine.Reset();
		Engine.levels["acc_mainMenuScene"] = MainMenuScene;
		Engine.levels["acc_mainGameScene"] = MainGameScene;
		Engine.levels["acc_mainGame_2Players"] = TwoPlayersScene;
		// Register passes each template through Engine.Prefab, which takes it out of the scene, so
		// it never runs and only Instantiate puts copies in.
		Resources.Register("Particles_mine", Particles("Particles_mine"));
		Resources.Register("Particles_+1sec", Particles("Particles_+1sec"));
		// Kept objects survive level switches, which remove only unkept root objects.
		Object.DontDestroyOnLoad(Obj("ChartboostPersistentObject").AddComponent<ChartboostPersistentObject>());
		Object.DontDestroyOnLoad(Obj("IAPPersistentObject").AddComponent<IAPPersistentObject>());
		// LoadLevel only records the name; the frame below builds the menu at its end and runs
		// Awake and Start, so GameSettings has written its PlayerPrefs before Boot returns.
		Application.LoadLevel("acc_mainMenuScene");
		Engine.Frame();
	}

	/// <summary>
	/// Presses for one frame where the object is seen through the camera nearest it.
	/// </summary>
	public static void Tap(string path){
		// A path is a name or parent/child, the child being a direct child; a third part is
		// ignored, and a name not found throws.
		string[] names = path.Split('/');
		Transform t = GameObject.Find(names[0]).transform;
		if (names.Length > 1) t = t.Find(names[1]);
		// Nearness is |dx| + |dy| between camera and object: an object at x 105 is 5 from Camera2
		// at 100 and 105 from Camera1, so Camera2 wins.
		UnityEngine.Camera camera = Engine.Live<UnityEngine.Camera>().OrderBy(c => System.Math.Abs(c.transform.position.x - t.position.x) + System.Math.Abs(c.transform.position.y - t.position.y)).First();
		// The press is the object's offset from that camera: at (105, 0, -2) with Camera2 at (100,
		// 0, -10) it is (5, 0, 8).
		Input.Press(t.position - camera.transform.position);
		Engine.Frame();
	}

	/// <summary>
	/// The parent is set before the position, so x, y, z are world coordinates and the child's
	/// localPosition holds the offset.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null){
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Button(string name, float x, float y, GameObject parent = null){
		GameObject o = Obj(name, x, y, -2, parent);
		o.AddComponent<Collider2D>();
		return o;
	}

	static TextMesh Text(string name, float x, float y, GameObject parent = null){
		return Obj(name, x, y, -1, parent).AddComponent<TextMesh>();
	}

	static GameObject Particles(string name){
		GameObject o = Obj(name);
		o.AddComponent<AudioSource>();
		o.AddComponent<ParicleDestroyScript>();
		return o;
	}

	static Camera Camera(string name, float x, string tag){
		Camera camera = Obj(name, x, 0, -10).AddComponent<Camera>();
		camera.gameObject.tag = tag;
		return camera;
	}

	/// <summary>
	/// Each sound is an AudioSource on its own child; the stub's Play prints the child's name, as
	/// in sound: jump.
	/// </summary>
	static void Sounds(){
		Sounds sounds = Obj("Sounds").AddComponent<Sounds>();
		sounds.touch = Obj("touch", 0, 0, 0, sounds.gameObject).AddComponent<AudioSource>();
		sounds.jump = Obj("jump", 0, 0, 0, sounds.gameObject).AddComponent<AudioSource>();
		sounds.dead = Obj("dead", 0, 0, 0, sounds.gameObject).AddComponent<AudioSource>();
		sounds.coinpickup = Obj("coinpickup", 0, 0, 0, sounds.gameObject).AddComponent<AudioSource>();
	}

	static void MainMenuScene(){
		Camera("Main Camera", 0, "MainCamera");
		Sounds();
		MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
		Button("1PlayGameButton", 0, 2);
		Button("2PlayGameButton", 0, 0);
		menu.exitGameButton = Button("ExitGameButton", 0, -2);
		menu.restorePurchasesButton = Button("RestorePurchasesButton", 3, -2);
		menu.removeAdsButton = Button("RemoveAdsButton", -3, -2);
		PlayerMainMenuMoveScript figure = Obj("MenuPlayer", 5, -4).AddComponent<PlayerMainMenuMoveScript>();
		figure.startPoint = 6;
		figure.endPoint = -6;
		Obj("MenuBubble", 0, -1).AddComponent<playerRandomMovement>();
		Obj("GameSettings").AddComponent<GameSettings>();
	}

	/// <summary>
	/// A spawner with its bases: a coin, a mine and, in the single-player game, a +1 s pickup.
	/// </summary>
	static GameObject Spanner(float x, bool withTimer){
		SpannerScript spanner = Obj("Spanner", x, 0).AddComponent<SpannerScript>();
		spanner.spawnPosition = new Vector3(0, -2, 0);
		GameObject coin = Obj("Coin");
		// These tags are what the two-player trigger handler checks: Apple scores and is
		// destroyed, Mine spins the player.
		coin.tag = "Apple";
		GameObject mine = Obj("Mine");
		mine.tag = "Mine";
		mine.AddComponent<MineDestroyScript>();
		GameObject clock = Obj("Clock");
		clock.AddComponent<TimerScript>();
		// Without the timer the clock stays out of bases, yet the loop still makes it a template.
		spanner.bases = withTimer ? new[] { coin, mine, clock } : new[] { coin, mine };
		foreach (GameObject b in new[] { coin, mine, clock }) {
			// The trigger flag is needed: Triggers pairs colliders only if one is a trigger, and
			// the player's collider is not.
			b.AddComponent<Collider2D>().isTrigger = true;
			b.AddComponent<BaseMoveScript>();
			// Templates leave the scene here, so only their spawned copies move and collide.
			Engine.Prefab(b);
		}
		return spanner.gameObject;
	}

	static T Player<T>(string name, float x, GameObject ground) where T : PlayerScript, new() {
		GameObject o = Obj(name, x, -2);
		o.tag = "Player";
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<Collider2D>();
		o.AddComponent<Animator>();
		// GroundCheck sits 0.5 below the player as its child; PlayerScript_2Players.Awake finds it
		// by this name.
		Obj("GroundCheck", x, -2.5f, 0, o);
		T player = o.AddComponent<T>();
		player.jumpForce = 300;
		// A mask of the ground's layer: layer 8 gives 1 << 8 = 256.
		player.whatIsGround = 1 << ground.layer;
		return player;
	}

	static GameObject Ground(float x){
		GameObject ground = Obj("Ground", x, -3);
		ground.layer = 8;
		// Centred at y -3, a 20 by 1 box spans x -10 to 10 and y -3.5 to -2.5.
		ground.AddComponent<Collider2D>().size = new Vector2(20, 1);
		return ground;
	}

	static void MainGameScene(){
		Camera("Main Camera", 0, "MainCamera");
		Sounds();
		MainGame game = Obj("MainGame").AddComponent<MainGame>();
		game.PreGamePopUp = Obj("PreGamePopUp", 0, 0, -3);
		game.PreGamePopUp.tag = "PreGamePopUp";
		game.PreGamePopUp.AddComponent<Collider2D>().size = new Vector2(20, 12);
		Text("PreGamePopUpText", 0, 0, game.PreGamePopUp).gameObject.AddComponent<PreGamePopUpText>();
		game.PausePopUp = Obj("PausePopUp", 0, 0, -1);
		Button("ResumeButton", 0, 0, game.PausePopUp);
		game.YourScorePopUp = Obj("YourScorePopUp", 0, 0, -1);
		game.yourScoreGUI3DText = Text("YourScoreText", 0, 0, game.YourScorePopUp);
		game.PostGamePopUp = Obj("PostGamePopUp", 0, 0, -1);
		Button("PlayAgainButton", 0, 2, game.PostGamePopUp);
		Button("MoreGamesButton", -3, 0, game.PostGamePopUp);
		Button("MainMenuButton", 0, -2, game.PostGamePopUp);
		game.rateGameButton = Button("RateGameButton", 3, 0, game.PostGamePopUp);
		Button("RemoveAdsButton", 3, -2, game.PostGamePopUp);
		game.pauseButton = Button("PauseButton", 8, 5);
		game.oneJumpButton = Obj("OneJumpHint", -6, 4);
		game.twoJumpButton = Obj("TwoJumpHint", -4, 4);
		game.scoreInGame3DText = Text("CoinsText", -8, 5);
		game.bestScoreGUI3DText = Text("BestText", 0, 5);
		game.bestScore3DText = Text("BestScoreText", 4, 5);
		// The single-player spawner stands at x 6 with the +1 s pickup among its bases; the ready
		// popup holds it as spanner1.
		game.PreGamePopUp.AddComponent<ReadyPopupScript>().spanner1 = Spanner(6, true);
		PlayerScript fish = Player<PlayerScript>("Fish", -3, Ground(0));
		fish.xPositionToMoveTo = -2;
		fish.xMoveSpeed = 1;
		fish.fromWhereMove = -2;
		Obj("TapDetectionBox").AddComponent<Collider>().size = new Vector2(20, 12);
		PlayerLivesScript lives = Obj("Lives", -8, 4).AddComponent<PlayerLivesScript>();
		lives.gameObject.AddComponent<SpriteRenderer>();
		lives.life1 = new Sprite { name = "life1" };
		lives.life2 = new Sprite { name = "life2" };
		lives.life3 = new Sprite { name = "life3" };
		fish.playerLivesScript = lives;
	}

	/// <summary>
	/// Camera1 sees the left half of the screen (x below 0), camera2, 100 units on, the right.
	/// </summary>
	static void TwoPlayersScene(){
		MainGame_2Players game = Obj("MainGame_2Players").AddComponent<MainGame_2Players>();
		game.camera1 = Camera("Camera1", 0, "MainCamera");
		game.camera2 = Camera("Camera2", 100, "Untagged");
		Sounds();
		game.PreGamePopUp = Obj("PreGamePopUp", 0, 0, -1);
		game.PreGamePopUp.AddComponent<ReadyPopupScript_2Player>();
		Text("PreGamePopUpText1", -5, 0, game.PreGamePopUp).gameObject.AddComponent<PreGamePopUpText_Player1>();
		Text("PreGamePopUpText2", 105, 0, game.PreGamePopUp).gameObject.AddComponent<PreGamePopUpText_Player2>();
		game.PostGamePopUp = Obj("PostGamePopUp", 0, 0, -1);
		Button("PlayAgainButton", -5, 2, game.PostGamePopUp);
		Button("MoreGamesButton", -5, 0, game.PostGamePopUp);
		Button("MainMenuButton", -5, -2, game.PostGamePopUp);
		game.removeAdsButton = Button("RemoveAdsButton", 105, 0, game.PostGamePopUp);
		game.rateGameButton = Button("RateGameButton", 105, -2, game.PostGamePopUp);
		game.player1winPopUp = Obj("Player1WinPopUp", -5, 3);
		game.player1loosePopUp = Obj("Player1LoosePopUp", -5, 3);
		game.player2winPopUp = Obj("Player2WinPopUp", 105, 3);
		game.player2loosePopUp = Obj("Player2LoosePopUp", 105, 3);
		game.drawPopUp = Obj("DrawPopUp", 0, 3);
		game.p1OneJumpButton = Obj("P1OneJumpHint", -8, 4);
		game.p1TwoJumpButton = Obj("P1TwoJumpHint", -7, 4);
		game.p2OneJumpButton = Obj("P2OneJumpHint", 108, 4);
		game.p2TwoJumpButton = Obj("P2TwoJumpHint", 107, 4);
		game.timer13DText = Text("Timer1Text", -2, 5);
		game.timer23DText = Text("Timer2Text", 102, 5);
		game.player1Score3DText = Text("Score1Text", -8, 5);
		game.player2Score3DText = Text("Score2Text", 108, 5);
		game.player1Wins3DText = Text("Wins1Text", -5, 5);
		game.player2Wins3DText = Text("Wins2Text", 105, 5);
		// Player 1 works around x -5 and player 2 around 105: spawners at -1 and 109, players at
		// -7 and 103, grounds centred at -5 and 105.
		foreach (int number in new[] { 1, 2 }) {
			float x = number == 1 ? -5 : 105;
			Spanner(x + 4, false);
			PlayerScript_2Players player = Player<PlayerScript_2Players>("Player" + number, x - 2, Ground(x));
			player.playerNumber = number;
			Obj("TapDetectionBox", x, 0, 0, player.gameObject).AddComponent<Collider>().size = new Vector2(10, 12);
		}
	}
}
