/*
 * Checks the rules behind the features, each from Play's fresh load. Most tests call Start to
 * reach stage 1. They then place divers and hazards with Skydiver and Spawn at world positions,
 * advance time with wait, and read lives, deaths and score from GameController's statics. Others
 * cover help paging, newcomer bookkeeping and the shop flow. Prefs passed to Load set the starting
 * top scores and decide whether the newcomer gift or firstGet offer shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the features rest on, related cases together.</summary>
public class RuleTests : Play
{
	/// <summary>
	/// The stored top three is 500, 300, 100. A score of 600 goes first and drops 100. A score of
	/// 400 goes second and also drops 100. A score of 50 is below all three and changes nothing.
	/// </summary>
	[Theory]
	[InlineData (600, 600, 500, 300)]
	[InlineData (400, 500, 400, 300)]
	[InlineData (50, 500, 300, 100)]
	public void GameOverMergesTheScoreIntoTheTopThree (int score, int top1, int top2, int top3)
	{
		// newComer is stored so that Start leads straight into play without the gift.
		Load (640, 960, ("Top1Score", 500), ("Top2Score", 300), ("Top3Score", 100), ("newComer", 1));
		Start ();
		GameController.score = score;
		GameController.lifes = 0;
		// The merge is expected within 0.1 s of lives reaching 0, before the end screen, which
		// other tests wait about 2 s for.
		Run ("wait 0.1");
		Assert.Equal (new[] { top1, top2, top3 }, new[] { "Top1Score", "Top2Score", "Top3Score" }.Select (PlayerPrefs.GetInt));
	}

	[Fact]
	public void HelpStaysWithinItsFivePages ()
	{
		// A left click on help1 stays there, and five right clicks stop at help5: paging is held
		// within pages 1 to 5.
		Run ("click title_help", "click left_button");
		Assert.StartsWith ("help: [left_button] [right_button] [helpReturnTitle] help1\n", Screen);
		Run ("click right_button", "click right_button", "click right_button", "click right_button", "click right_button");
		Assert.StartsWith ("help: [left_button] [right_button] [helpReturnTitle] help5\n", Screen);
	}

	[Fact]
	public void SwipeShorterThan150PixelsDoesNothing ()
	{
		Start ();
		var diver = Skydiver (-1.5f, 2);
		// After the tap the diver falls at −0.8. The swipe covers 400 − 300 = 100 pixels, under
		// the 150 minimum, so x velocity stays 0 and no Feng appears.
		Run ("wait 0.1", "tap 300 400", "swipe 300 400 400 400", "wait 0.1");
		Assert.Equal (0, diver.rigidbody2D.velocity.x);
		Assert.Equal (-0.8f, diver.rigidbody2D.velocity.y);
		Assert.Empty (All<Feng> ());
	}

	[Fact]
	public void ScreenWrapsAtTheBorders ()
	{
		Start ();
		// Divers just past ±3.2 should come back at ∓2.8 within 0.1 s, one border leading to just
		// inside the other.
		var right = Skydiver (3.2f, 1);
		var left = Skydiver (-3.2f, 1);
		Run ("wait 0.1");
		Assert.Equal (-2.8f, right.transform.position.x);
		Assert.Equal (2.8f, left.transform.position.x);
	}

	[Fact]
	public void LandingWithoutParachuteCostsALife ()
	{
		Start ();
		Run ("wait 2.6");
		// A diver placed at y −2.5 with no chute should land and play Die1 within 0.8 s.
		var diver = Skydiver (0, -2.5f);
		Run ("wait 0.8");
		Assert.Equal ("Die1", diver.GetComponent<tk2dSpriteAnimator> ().clipName);
		// A fish that reaches the body on the boat takes no second life.
		Spawn (Game.plane1Prefab.peoplePrefab.fishPrefab, 0, diver.transform.position.y);
		Run ("wait 0.6");
		// 5 lives down to 4, one death and no score, so the landing and the fish together cost one
		// life.
		Assert.Equal ((4, 1, 0), (GameController.lifes, GameController.deathNum, GameController.score));
	}

	[Fact]
	public void FishComesUpBelowTheBoatsAndKills ()
	{
		Start ();
		// A diver at y −3.3 should bring up exactly one fish within 0.4 s; by 1 s it has killed,
		// taking lives from 5 to 4.
		Skydiver (-1.5f, -3.3f);
		Run ("wait 0.4");
		Assert.Single (All<FishCtrl> ());
		Run ("wait 0.6");
		Assert.Equal ((4, 1), (GameController.lifes, GameController.deathNum));

		// Killed by the fish beside the scrolling boat of stage 3, the body that the boat then reaches dies once.
		Run ("wait 1.6");
		// Stage 3 is forced here, and a diver is set beside its boat; the counts should go up by
		// one each, to 3 lives and 2 deaths.
		GameController.level = 3;
		Skydiver (-1.36f, -3.55f);
		Run ("wait 0.6");
		Assert.Equal ((3, 2), (GameController.lifes, GameController.deathNum));
	}

	[Fact]
	public void UFOAndLightningKillAndLightningFlashes ()
	{
		Start ();
		// The diver sits 0.5 above the UFO and is already hit after 0.05 s, so it plays Die3,
		// costs one life, and no openClip sound is heard.
		Spawn (Game.ufoPrefab, -1.5f, 0);
		var diver = Skydiver (-1.5f, 0.5f);
		// A tap while it dies opens no parachute.
		Run ("wait 0.05", "tap 300 400", "wait 0.2");
		Assert.Equal ("Die3", diver.GetComponent<tk2dSpriteAnimator> ().clipName);
		Assert.Equal (4, GameController.lifes);
		Assert.DoesNotContain ("openClip", Screen);

		// At (−2.4, −0.7) the diver meets lightning. The flash line shows at once, Die2 follows
		// within 0.25 s, and one second later the flash line is empty again.
		diver = Skydiver (-2.4f, -0.7f);
		Run ("wait 0.05");
		Assert.Contains ("flash: ShanDian quan3\n", Screen);
		Run ("wait 0.2");
		Assert.Equal ("Die2", diver.GetComponent<tk2dSpriteAnimator> ().clipName);
		Assert.Equal ((3, 2), (GameController.lifes, GameController.deathNum));
		Run ("wait 1");
		Assert.Contains ("flash: \n", Screen);
	}

	[Fact]
	public void BirdGivesALifeUpToFive ()
	{
		Start ();
		GameController.lifes = 4;
		// Lives start at 4. The first bird raises them to 5. On the second pass the bird still
		// vanishes, but lives stay at 5.
		for (int lives = 5; lives <= 6; lives++) {
			var bird = Spawn (Game.birdPrefab, -1.5f, 0);
			Skydiver (-1.5f, 0.3f);
			Run ("wait 0.1");
			Assert.True (bird == null);
			Assert.Equal (5, GameController.lifes);
		}
	}

	[Fact]
	public void BirdsCloudsAndUFOsFlyTheirLegsAndGo ()
	{
		Start ();
		// With 99 lives no collision can end the run. Positions are rounded because the paths are
		// checked only to whole units or one decimal.
		GameController.lifes = 99;
		var bird = Spawn (Game.birdPrefab, 2, -2);
		var ufo = Spawn (Game.ufoPrefab, 6, 0);
		var cloud = Spawn (Game.cloudPrefab, 6, 0);
		Run ("wait 8");
		Assert.Equal (-2, bird.transform.position.x, 1);
		Assert.Equal ((-1, 1), ((int)System.Math.Round (cloud.transform.position.x), (int)System.Math.Round (cloud.transform.position.y)));
		Run ("wait 2");
		Assert.Equal ((-2, 1), ((int)System.Math.Round (ufo.transform.position.x), (int)System.Math.Round (ufo.transform.position.y)));
		Run ("wait 23");
		// By 33 s in all, the bird, UFO and cloud have all gone.
		Assert.True (bird == null && ufo == null && cloud == null);
	}

	[Fact]
	public void SlowFallLastsFiveSeconds ()
	{
		Start ();
		var diver = Skydiver (-1.5f, 2);
		// The slow fall should set the diver's fall to −0.1 and use the newcomer's single item 3
		// (x1 to x0). After five more seconds it ends.
		Run ("click effectProp_ReduceSpeed", "wait 0.1");
		Assert.Equal (-0.1f, diver.rigidbody2D.velocity.y);
		Assert.Contains ("Item_3Text=x0 ", Screen);
		Run ("wait 5");
		Assert.False (ShopButtonManager.isReduceSpeed);
	}

	[Fact]
	public void DoubleScoreGivesTwoHundredForTwentySeconds ()
	{
		Start ();
		Run ("wait 2.6", "click effectProp_DoubleScore");
		Skydiver (0, -2.5f);
		// A diver at y −2.5, tapped open, should land within about a second for 200 instead of
		// 100. 19 more seconds, about 20 in all, end the doubling.
		Run ("wait 0.1", "tap 300 400", "wait 1");
		Assert.Equal (200, GameController.score);
		Run ("wait 19");
		Assert.False (ShopButtonManager.isDoubleScore);
	}

	[Fact]
	public void PowerUpWithNoneLeftOpensTheShopAndSpendsNothing ()
	{
		// With newComer stored no items are held. The power-up opens the firstGet offer, stops
		// time, starts no slow fall, and leaves the count at 0.
		Load (640, 960, ("newComer", 1));
		Start ();
		Run ("click effectProp_ReduceSpeed");
		Assert.Contains ("firstGet: [first_Get] [closeShopUI2]", Screen);
		Assert.Equal (0, Time.timeScale);
		Assert.False (ShopButtonManager.isReduceSpeed);
		Assert.Equal (0, ShopButtonManager.Item_3Num);
	}

	[Fact]
	public void AddLifeAtFiveLivesSpendsNothing ()
	{
		Start ();
		// Start leaves 5 lives, so adding one should change nothing and keep item 1 at x2.
		Run ("click effectProp_AddLife");
		Assert.Equal (5, GameController.lifes);
		Assert.Contains ("Item_1Text=x2 ", Screen);
	}

	[Fact]
	public void NewcomerBundleIsGivenOnlyOnce ()
	{
		// Closing the gift unclaimed restarts time. It shows again after a resume, where it is
		// claimed. After the next resume it is gone, and the items stay at the 2, 1, 1, 1 of that
		// one claim.
		Run ("click title_start", "wait 2.1", "click closeShopUI3");
		Assert.DoesNotContain ("newComer:", Screen);
		Assert.Equal (1, Time.timeScale);
		GameController.lifes = 0;
		Run ("wait 2", "click end_Resume", "wait 0.1", "click newComer_Get");
		GameController.lifes = 0;
		Run ("wait 2", "click end_Resume", "wait 0.1");
		var screen = Screen;
		Assert.DoesNotContain ("newComer:", screen);
		Assert.Contains ("Item_1Text=x2 Item_2Text=x1 Item_3Text=x1 Item_4Text=x1", screen);
	}

	[Fact]
	public void BuyingAsksTheBillingServiceWhichAnswersUnpaid ()
	{
		// With firstBuy and newComer stored, the shop button opens the shop, and time is stopped
		// once the panels have slid in.
		Load (640, 960, ("firstBuy", 1), ("newComer", 1));
		Start ();
		Run ("click shopHomeButton", "wait 1.6");
		Assert.Equal (0, Time.timeScale);
		Run ("click buy_AddLife_Prop", "click buy_RemoveAllEnemy_Prop", "click buy_ReduceSpeed_Prop", "click buy_DoubleScore_Prop");
		// Four bt_Clip sounds at 0.5, one per buy click. Every item count stays x0, and closing
		// the shop should restart time.
		Assert.Contains ("bt_Clip 0.5, bt_Clip 0.5, bt_Clip 0.5, bt_Clip 0.5", Screen);
		Run ("click shopHomeButton");
		var screen = Screen;
		Assert.DoesNotContain ("shop:", screen);
		Assert.Contains ("Item_1Text=x0 Item_2Text=x0 Item_3Text=x0 Item_4Text=x0", screen);
		Assert.Equal (1, Time.timeScale);
	}
}
