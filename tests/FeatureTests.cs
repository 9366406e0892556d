/*
 * Plays the game through Play's scene, one feature per test, each starting from the fresh 640 by
 * 960 load made in Play's constructor. Commands such as click, wait, tap, swipe and key go in
 * through Run. Results come back from the scene's text through Screen, from the game's public
 * statics, from PlayerPrefs and from the objects that All finds. Start takes the title into stage
 * 1 and claims the newcomer gift when it shows. Load restarts the game with a chosen screen size
 * and chosen stored prefs.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One short test for each of the game's features, played from the title.</summary>
public class FeatureTests : Play
{
	[Fact]
	public void TitleShowsWithItsMusic ()
	{
		// Screen calls scene.Show again on every read, so one read is kept here and both checks
		// look at the same text.
		var screen = Screen;
		// The bracketed names are the ones the tests click; the music line gives the clip and its
		// volume.
		Assert.StartsWith ("title: [title_help] [title_order] [title_start]", screen);
		Assert.Contains ("music: musicClip_1 0.4", screen);
	}

	[Fact]
	public void SoundButtonSwitchesTheEffects ()
	{
		// A fresh load starts with effects on, so the first click turns them off: the sprite, the
		// volume of 0 and the stored turnOff state. The second click brings the volume back to
		// 0.5.
		Run ("click soundButton");
		Assert.Contains ("soundSprite=anjianj_05", Screen);
		Assert.Equal (0, EffectMusicController.Instance.audio.volume);
		Assert.Equal ((int)AudioState.turnOff, PlayerPrefs.GetInt ("soundEffectState"));
		Run ("click soundButton");
		Assert.Contains ("soundSprite=anjian_05", Screen);
		Assert.Equal (0.5f, EffectMusicController.Instance.audio.volume);
	}

	[Fact]
	public void MusicButtonSwitchesTheMusic ()
	{
		Run ("click musicButton");
		Assert.Contains ("MusicSprite=anjian_03", Screen);
		// The newline pins the volume to exactly 0, since "musicClip_1 0" is also the start of
		// "musicClip_1 0.4".
		Assert.Contains ("music: musicClip_1 0\n", Screen);
		Run ("click musicButton");
		Assert.Contains ("MusicSprite=anjianj_03", Screen);
		Assert.Contains ("music: musicClip_1 0.4", Screen);
	}

	[Fact]
	public void HelpPagesAndReturnToWhereItOpened ()
	{
		// From help1, two right clicks reach help3, and one left click then goes back to help2.
		Run ("click title_help", "click right_button", "click right_button");
		Assert.StartsWith ("help: [left_button] [right_button] [helpReturnTitle] help3\n", Screen);
		Run ("click left_button");
		Assert.StartsWith ("help: [left_button] [right_button] [helpReturnTitle] help2\n", Screen);
		Run ("click helpReturnTitle");
		Assert.StartsWith ("title:", Screen);

		// Second half: help opened from the pause menu in stage 1 keeps time stopped, and its
		// return button should restart time and leave neither help nor pause on screen.
		Start ();
		Run ("click pauseButton", "click pause_help", "wait 1");
		Assert.Equal (0, Time.timeScale);
		Run ("click helpReturnTitle");
		Assert.Equal (1, Time.timeScale);
		Assert.DoesNotContain ("help:", Screen);
		Assert.DoesNotContain ("pause:", Screen);
	}

	[Fact]
	public void OrderShowsTheStoredTopScores ()
	{
		// The three stored scores are expected in the Top1 to Top3 text fields, highest first.
		Load (640, 960, ("Top1Score", 500), ("Top2Score", 300), ("Top3Score", 100));
		Run ("click title_order");
		Assert.StartsWith ("order: Top1ScoreText=500  Top2ScoreText=300  Top3ScoreText=100  [orderReturnTitle]", Screen);
		Run ("click orderReturnTitle");
		Assert.StartsWith ("title:", Screen);
	}

	[Fact]
	public void StartLoadsForTwoSecondsThenPlaysStageOne ()
	{
		// With newComer stored, no gift shows after loading, so the main screen follows at once;
		// 700 should show as the best score.
		Load (640, 960, ("Top1Score", 700), ("newComer", 1));
		Run ("click title_start", "wait 1");
		// One second into the two-second load the bar should read about 0.5. The range 0.45 to
		// 0.55 leaves room for frame steps, and the invariant culture keeps a comma locale from
		// breaking the parse.
		var bar = float.Parse (Regex.Match (Screen, "loading: loadingBar=([0-9.]+)").Groups [1].Value, CultureInfo.InvariantCulture);
		Assert.InRange (bar, 0.45f, 0.55f);
		// 1 + 1.1 = 2.1 s passes the end of loading.
		Run ("wait 1.1");
		var screen = Screen;
		Assert.DoesNotContain ("loading:", screen);
		Assert.Contains ("main: life1=按钮5 life2=按钮5 life3=按钮5 life4=按钮5 life5=按钮5 scoreText=0 bestScoreText=700 ", screen);
		Assert.Contains ("field: Boad(", screen);
		Assert.Equal (1, GameController.level);
	}

	[Fact]
	public void NewcomerGiftPausesUntilClaimed ()
	{
		// Without newComer stored, the gift appears after loading and holds time at 0 until
		// claimed. Claiming should store 2, 1, 1 and 1 items and restart time.
		Run ("click title_start", "wait 2.1");
		Assert.Contains ("newComer: [newComer_Get] [closeShopUI3]", Screen);
		Assert.Equal (0, Time.timeScale);
		Run ("click newComer_Get");
		var screen = Screen;
		Assert.DoesNotContain ("newComer:", screen);
		Assert.Contains ("Item_1Text=x2 Item_2Text=x1 Item_3Text=x1 Item_4Text=x1", screen);
		Assert.Equal (new[] { 2, 1, 1, 1 }, new[] { "Item_1_Num_1", "Item_2_Num_2", "Item_3_Num_3", "Item_4_Num_4" }.Select (PlayerPrefs.GetInt));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void PlaneDropsSkydiversThatTapAndSwipeSteer ()
	{
		Start ();
		// After 6.5 s the plane should have dropped one to three divers, all within 1 unit of the
		// centre.
		Run ("wait 6.5");
		var divers = All<PeopleController> ();
		Assert.InRange (divers.Length, 1, 3);
		Assert.All (divers, d => Assert.InRange (d.transform.position.x, -1f, 1f));
		// A tap should switch every diver to Jump2. A swipe from pixel x 300 to x 100 runs
		// leftwards, so every diver should get a negative x velocity, and a Feng line followed by
		// 37 should appear.
		Run ("tap 300 400");
		Assert.All (divers, d => Assert.Equal ("Jump2", d.GetComponent<tk2dSpriteAnimator> ().clipName));
		Run ("swipe 300 400 100 400");
		Assert.All (divers, d => Assert.True (d.rigidbody2D.velocity.x < 0));
		Assert.Matches ("Feng\\([^)]*\\) 37", Screen);
	}

	[Fact]
	public void ParachuteOnTheBoatScoresAndSaves ()
	{
		Start ();
		Run ("wait 6.5");
		int divers = All<PeopleController> ().Length;
		// The tap opens every chute, and 8.5 s lets them land. Each landing is worth 100 and one
		// save, so two divers give score 200 and saveNUm 2. The space after scoreText stops 200
		// from matching 2000.
		Run ("tap 300 400", "wait 8.5");
		Assert.Equal (100 * divers, GameController.score);
		Assert.Equal (divers, GameController.saveNUm);
		Assert.Contains ("scoreText=" + 100 * divers + " ", Screen);
	}

	[Fact]
	public void StagesChangeAtTheirScores ()
	{
		Start ();
		// Enough lives that the falls in between cannot end the run.
		GameController.lifes = 99;
		// Each tuple is a score, the stage it should bring within 14 s, and the expected counts of
		// Boad and Boad2; for example, 2100 gives stage 4 with two Boad2 and no Boad.
		foreach (var (score, level, boads, boad2s) in new[] { (200, 2, 1, 0), (900, 3, 2, 0), (2100, 4, 0, 2), (4200, 5, 0, 2) }) {
			GameController.score = score;
			Run ("wait 14");
			Assert.Equal (level, GameController.level);
			Assert.Equal (boads, All<Boad> ().Length);
			Assert.Equal (boad2s, All<Boad2> ().Length);
		}
	}

	[Fact]
	public void LivesShowAndGameOverStoresTheScore ()
	{
		Start ();
		GameController.score = 300;
		GameController.lifes = 3;
		// With 3 of 5 lives, 5 − 3 = 2 slots, life1 and life2, should switch to the other sprite.
		Run ("wait 0.1");
		Assert.Contains ("life1=按钮6 life2=按钮6 life3=按钮5 life4=按钮5 life5=按钮5", Screen);
		GameController.lifes = 0;
		// At 0 lives the end screen should replace main within 2.1 s. Nothing was stored before,
		// so 300 becomes both the best score and Top1Score.
		Run ("wait 2.1");
		var screen = Screen;
		Assert.DoesNotContain ("main:", screen);
		Assert.Contains ("end: saveNumText=0 人 dieNumText=0 人 nowScoreText=300 分 bestScoreText=300 分 [end_Resume] [end_ReturnTitle]", screen);
		Assert.Equal (300, PlayerPrefs.GetInt ("Top1Score"));
	}

	[Fact]
	public void EndScreenResumesOrReturns ()
	{
		Start ();
		GameController.lifes = 0;
		// Resume should restart play with full lives, score 0 and a Boad on the field. A second
		// game over then checks the title return.
		Run ("wait 2", "click end_Resume", "wait 0.1");
		var screen = Screen;
		Assert.DoesNotContain ("end:", screen);
		Assert.Contains ("main: life1=按钮5 life2=按钮5 life3=按钮5 life4=按钮5 life5=按钮5 scoreText=0 ", screen);
		Assert.Contains ("field: Boad(", screen);
		GameController.lifes = 0;
		Run ("wait 2", "click end_ReturnTitle");
		Assert.StartsWith ("title:", Screen);
	}

	[Fact]
	public void PauseStopsAndReturnClearsThePlayField ()
	{
		Start ();
		// Divers are in the air when pause is pressed. During a one-second wait a diver's y must
		// not change; after continue it must fall.
		Run ("wait 6.5", "click pauseButton");
		Assert.Contains ("pause: [paus_Continue] [pause_help] [pause_returnTitle]", Screen);
		var diver = All<PeopleController> ().First ();
		var at = diver.transform.position;
		Run ("wait 1");
		Assert.Equal (at.y, diver.transform.position.y);
		Run ("click paus_Continue", "wait 1");
		Assert.True (diver.transform.position.y < at.y);
		// Returning to the title from pause should empty the field line and set timeScale back to
		// 1, so no stopped time carries over.
		Run ("click pauseButton", "click pause_returnTitle");
		var screen = Screen;
		Assert.StartsWith ("title:", screen);
		Assert.Contains ("field:\n", screen);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void ShopOpensFromTheTitleAndItsPanelsSlideIn ()
	{
		// Without firstBuy the shop button shows the firstGet offer instead of the shop.
		Run ("click title_shopButton");
		Assert.Contains ("firstGet: [first_Get] [closeShopUI2]", Screen);
		Run ("click closeShopUI2");
		Assert.DoesNotContain ("firstGet:", Screen);

		Load (640, 960, ("firstBuy", 1));
		// With firstBuy stored the shop opens. The 1.6 s wait covers the panels sliding in. Time
		// stops while the shop is open and restarts when it closes.
		Run ("click title_shopButton", "wait 1.6");
		Assert.Contains ("shop: shop_1_UI [buy_AddLife_Prop] shop_2_UI [buy_RemoveAllEnemy_Prop] shop_3_UI [buy_ReduceSpeed_Prop] shop_4_UI [buy_DoubleScore_Prop] [closeShopUI]", Screen);
		Assert.Equal (0, Time.timeScale);
		Run ("click closeShopUI");
		Assert.DoesNotContain ("shop:", Screen);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void PowerUpsAddALifeAndClearTheScreen ()
	{
		Start ();
		// Four lives leave room for one more. Item 1 goes from the gift's x2 to x1, and clearing
		// the screen uses the single item 2, leaving x0.
		GameController.lifes = 4;
		Run ("click effectProp_AddLife");
		Assert.Equal (5, GameController.lifes);
		Assert.Contains ("Item_1Text=x1 ", Screen);
		Spawn (Game.ufoPrefab, 0, 0);
		Spawn (Game.cloudPrefab, 1, 0);
		Run ("click effectProp_RemoveAllEnemy");
		Assert.Empty (All<UFOCtrl2> ());
		Assert.Empty (All<CloudCtrl2> ());
		Assert.Contains ("Item_2Text=x0 ", Screen);
	}

	[Fact]
	public void CameraFitsTheScreenAspect ()
	{
		// Portrait 1080 by 1920 should fit the width, and landscape 1920 by 1080 the height. Each
		// Load rebuilds the scene, so Single finds one camera.
		Load (1080, 1920);
		Assert.Equal (tk2dCameraResolutionOverride.AutoScaleMode.FitWidth, All<tk2dCamera> ().Single ().resolutionOverride [0].autoScaleMode);
		Load (1920, 1080);
		Assert.Equal (tk2dCameraResolutionOverride.AutoScaleMode.FitHeight, All<tk2dCamera> ().Single ().resolutionOverride [0].autoScaleMode);
	}

	[Fact]
	public void FishRisesSinksAndGoesAndWindLastsHalfASecond ()
	{
		Start ();
		var fish = Spawn (Game.plane1Prefab.peoplePrefab.fishPrefab, 0, -4);
		// A fish spawned at y −4 should be at −3.8 after 0.3 s (checked to one decimal) and gone
		// by 0.7 s. The wind should still exist at 0.4 s but not at 0.6 s.
		Run ("wait 0.3");
		Assert.Equal (-3.8f, fish.transform.position.y, 1);
		Run ("wait 0.4");
		Assert.True (fish == null);
		var wind = Spawn (Game.plane1Prefab.peoplePrefab.fengAnimastor, 0, 0);
		Run ("wait 0.4");
		Assert.False (wind == null);
		Run ("wait 0.2");
		Assert.True (wind == null);
	}

	[Fact]
	public void KeysQuitAndStopAndRestartTime ()
	{
		// Input.SetKey holds a key for one frame. A stops time, D restarts it, and Escape reaches
		// Application.Quit, which sets Player.quit.
		Run ("key A");
		Assert.Equal (0, Time.timeScale);
		Run ("key D");
		Assert.Equal (1, Time.timeScale);
		Run ("key Escape");
		Assert.True (Player.quit);
	}
}
