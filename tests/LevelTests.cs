/*
 * Each test rebuilds a scene from nothing through Engine.Reset and Program.Open, then drives it
 * with direct calls, taps at button centres and Program.Meet. Results are read back from the GUI
 * texts, PlayerPrefs, the console and the Analytics record. The tests share static state (the
 * engine's object list, PlayerPrefs, Time, Market.paid, the store events), so parallel runs are
 * turned off and every test begins with a reset.
 */
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the levels as the example builds them, then checks the rules that play rests on.
// Buttons: play 300 325, next 150 225, reset 300 225, menu 450 225.
public class LevelTests
{
	static void Open(int level = 1)
	{
		Engine.Reset();
		// Engine.Reset leaves StoreEvents alone, so without this a handler hooked during an
		// earlier test would still run on a purchase here.
		StoreEvents.OnMarketPurchase = delegate { };
		Program.Open(level);
	}

	/// <summary>
	/// Find skips inactive objects and gives null for an unknown name, so this throws
	/// NullReferenceException in either case.
	/// </summary>
	static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// The touch stays in Input until the next Frame call replaces it.
	/// </summary>
	static void Tap(float x, float y, TouchPhase phase = TouchPhase.Began)
	{
		Engine.Frame(null, new Touch { phase = phase, position = new Vector2(x, y) });
	}

	static string Output(Action run)
	{
		var was = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// The finally puts the old writer back even when run throws, so later tests still print to
		// the console.
		try { run(); } finally { Console.SetOut(was); }
		return output.ToString();
	}

	[Fact]
	public void StartScreenShowsTheGoalsAndPlayStartsTheLevel()
	{
		Open();
		var start = Get<startScreen>("startscreen");
		Assert.Equal(new[] { "0", "1" }, new[] { start.starGoal.text, start.deathGoal.text });
		Assert.False(start.gui.activeSelf || start.controls.activeSelf);
		// With time stopped, a tap at 0,0 lies outside the play rect of x 250 to 350 and y 300 to
		// 350 and must leave the menu up; play's centre must hide it and set timeScale back to 1.
		Time.timeScale = 0;
		Tap(0, 0);
		Assert.True(start.startMenu.activeSelf);
		Tap(300, 325);
		Assert.False(start.startMenu.activeSelf);
		Assert.True(start.gui.activeSelf && start.controls.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HudShowsScoreAndDeathsAndResetScoreGoesBackToTheSavedScore()
	{
		Open();
		var game = Get<GameManager>("hud");
		// Score 5 is dropped by resetScore to the saved 0; then 5 is saved, 3 more shows 8, and
		// resetScore returns to the saved 5.
		game.AddScore(5);
		game.resetScore();
		Assert.Equal("0", game.scoreText.text);
		game.AddScore(5);
		game.saveScore();
		game.AddScore(3);
		Assert.Equal("8", game.scoreText.text);
		game.resetScore();
		Assert.Equal("5", game.scoreText.text);
		game.AddDeath();
		Assert.Equal("1", game.deathText.text);
		game.resetDeaths();
		Assert.Equal("0", game.deathText.text);
	}

	[Fact]
	public void HazardKillsOnlyThePlayer()
	{
		Open();
		var game = Get<GameManager>("hud");
		game.AddScore(4);
		// Moving the player onto the hazard first makes the respawn at the start checkpoint's x 2
		// visible.
		GameObject.Find("player").transform.position = new Vector3(5, 0);
		Engine.Frame(() => Program.Meet("hazard"));
		Assert.Equal(new[] { "1", "0" }, new[] { game.deathText.text, game.scoreText.text });
		Assert.Equal(new Vector3(2, 0), GameObject.Find("player").transform.position);
		// The jumppad's collider has no Player, so it must not add a second death.
		Get<InstaKill>("hazard").OnTriggerStay2D(Get<Collider2D>("jumppad"));
		Assert.Equal("1", game.deathText.text);
	}

	[Fact]
	public void CheckpointBecomesTheRespawnPointAndTheEndShowsTheResults()
	{
		Open();
		var game = Get<GameManager>("hud");
		game.AddScore(3);
		// Meet runs outside a frame here; the checkpoint saves score 3, so the hazard later drops
		// only the 2 added since and respawns at x 12.
		Program.Meet("checkpoint");
		Assert.Equal(checkpointState.stateHit, Get<Checkpoint>("checkpoint").state);
		game.AddScore(2);
		Program.Meet("hazard");
		Assert.Equal("3", game.scoreText.text);
		Assert.Equal(new Vector3(12, 0), GameObject.Find("player").transform.position);
		Program.Meet("end");
		var end = Get<EndMenu>("endmenu");
		Assert.True(end.menyend.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "3", "1" }, new[] { end.starText.text, end.deathText.text });
	}

	[Fact]
	public void LevelResultIsSavedShownAndReported()
	{
		Open();
		Analytics.sent.Clear();
		var end = Get<EndMenu>("endmenu");
		// Level 1's goals, 0 stars and 1 death, are both met by 7 and 1, so all three stars show,
		// 1hats becomes 3 and one event is reported.
		end.finalResult(7, 1);
		Assert.Equal(new[] { 1, 7, 3 }, new[] { "1complete", "1score", "1hats" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(new[] { "7", "1" }, new[] { end.starText.text, end.deathText.text });
		Assert.True(end.levelstar.enabled && end.scorestar.enabled && end.deathstar.enabled);
		Assert.Equal("MapComplete Map=1 Deaths=1", Analytics.sent.Single());
	}

	[Fact]
	public void BestScoreAndFewestDeathsAreKept()
	{
		Open();
		var end = Get<EndMenu>("endmenu");
		// Each row is score and deaths, then the expected best score and fewest deaths: 4 and 3
		// after 7 and 2 change nothing, while 9 and 1 replace both.
		foreach (var finish in new[] { new[] { 7, 2, 7, 2 }, new[] { 4, 3, 7, 2 }, new[] { 9, 1, 9, 1 } }) {
			end.finalResult(finish[0], finish[1]);
			Assert.Equal(new[] { finish[2], finish[3] }, new[] { PlayerPrefs.GetInt("1score"), PlayerPrefs.GetInt("1deaths") });
		}
	}

	// Level 2's goals: 5 stars, no deaths.
	[Theory]
	[InlineData(5, 0, 0, 3, true, true)]
	[InlineData(0, 0, 0, 2, false, true)]
	[InlineData(5, 1, 0, 2, true, false)]
	[InlineData(0, 1, 0, 1, false, false)]
	[InlineData(0, 1, 2, 2, false, false)]
	public void HatsAreJudgedAgainstTheGoalsAndNeverLowered(int score, int deaths, int earlierHats, int hats, bool scorestar, bool deathstar)
	{
		// Program.Open is called directly, not through this class's Open, so the earlier hats
		// written after the reset survive into the level.
		Engine.Reset();
		PlayerPrefs.SetInt("2hats", earlierHats);
		Program.Open(2);
		var end = Get<EndMenu>("endmenu");
		// Hats count one for finishing plus one for each goal met, so 0 and 1 earns 1, yet a
		// stored 2 stays.
		end.finalResult(score, deaths);
		Assert.Equal(hats, PlayerPrefs.GetInt("2hats"));
		Assert.Equal(new[] { scorestar, deathstar }, new[] { end.scorestar.enabled, end.deathstar.enabled });
	}

	[Theory]
	[InlineData(150, 2)]
	[InlineData(300, 1)]
	[InlineData(450, 0)]
	public void EndMenuButtonsLoadTheirLevelWithTimeAtOne(float x, int level)
	{
		Open();
		var manager = LevelManager.Instance;
		Program.Meet("end");
		// Next, reset and menu sit at x 150, 300 and 450 and load levels 2, 1 and 0; the load
		// destroys the old manager, so it tests false, and time must run again after the end
		// stopped it.
		Tap(x, 225);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(manager);
	}

	[Fact]
	public void EndMenuButtonsAnswerOnlyTheFirstTouchAsItBeginsWhileShown()
	{
		Open();
		Tap(150, 225);
		Program.Meet("end");
		Tap(150, 225, TouchPhase.Moved);
		// The default first touch begins at 0,0, off every button, so the second touch on next
		// must be ignored; so must the Moved touch and the tap made before the end menu showed.
		Engine.Frame(null, new Touch(), new Touch { position = new Vector2(150, 225) });
		Assert.True(LevelManager.Instance);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void JumppadLaunchesTheController()
	{
		Open();
		// Meet gives the player's controller the jumppad's collider, the controller sends itself
		// on to the jumppad, and the pad is expected to play its sound and set vertical velocity
		// 20.
		Engine.Frame(() => Program.Meet("jumppad"));
		Assert.True(Get<Jumppad>("jumppad").jumppad.isPlaying);
		Assert.Equal(20, Get<CharacterController2D>("player").Velocity.y);
	}

	[Fact]
	public void CoinsShowTheStoreBalanceAtStartAndOnceEachTimeCcIsRaised()
	{
		Engine.Reset();
		// The balance 7 is given before the level builds, so the coin text must show it from the
		// start.
		StoreInventory.GiveItem(TelberaAssets.COINS_CURRENCY_ITEM_ID, 7);
		Program.Open(1);
		var game = Get<GameManager>("hud");
		Assert.Equal("7", game.cointext.text);
		game.addCoin(5);
		Assert.Equal(12, game.getCoin());
		// The text follows the balance only in a frame where cc is 1, and cc is expected back at 0
		// afterwards, so removeCoin then leaves the text at 12 while the balance is 10.
		PlayerPrefs.SetInt("cc", 1);
		Engine.Frame();
		Assert.Equal("12", game.cointext.text);
		Assert.Equal(0, PlayerPrefs.GetInt("cc"));
		game.removeCoin(2);
		Engine.Frame();
		Assert.Equal(10, game.getCoin());
		Assert.Equal("12", game.cointext.text);
	}

	[Fact]
	public void UnpaidPurchaseGivesNoCoinsAndIsNotReported()
	{
		Open();
		Analytics.sent.Clear();
		var store = Get<storemain>("store");
		// With Market.paid false, BuyItem throws, yet BuyTen must not throw out; it must print a
		// line with SOOMLA/UNITY, give no coins and report nothing.
		Assert.Contains("SOOMLA/UNITY", Output(store.BuyTen));
		Assert.Equal(0, store.updateCoins());
		Assert.Empty(Analytics.sent);
		Assert.ThrowsAny<Exception>(() => StoreInventory.BuyItem("1000_coins"));
	}

	[Fact]
	public void PaidPurchaseGivesThePacksCoinsAndIsReported()
	{
		Open();
		Analytics.sent.Clear();
		var store = Get<storemain>("store");
		Market.paid = true;
		// Market.paid is static and untouched by Engine.Reset, so the finally sets it back for
		// later tests.
		try { store.BuyHundred(); } finally { Market.paid = false; }
		Assert.Equal(100, store.updateCoins());
		Assert.Equal("Transaction 100_coins 4.99 USD", Analytics.sent.Single());
	}

	[Fact]
	public void LastMapDialogOpensOnceWhenTheLastMapIsComplete()
	{
		Open(2);
		// The dialog must print once, though 2complete stays 1 across two frames and a fresh load
		// of level 2, the last map.
		var output = Output(() => {
			Engine.Frame();
			PlayerPrefs.SetInt("2complete", 1);
			Engine.Frame();
			Engine.Frame();
			Application.LoadLevel(2);
			Engine.Frame();
		});
		Assert.Single(output.Split('\n'), l => l.StartsWith("dialog: Well done!"));
	}

	[Fact]
	public void SingletonsKeepTheFirstInstanceAcrossLoads()
	{
		Open();
		var first = new GameObject("singleton").AddComponent<MyUnitySingleton>();
		var store = Get<storemain>("store");
		// Objects marked DontDestroyOnLoad survive the load; a second MyUnitySingleton must lose
		// its object at once, and the new level's store component must be destroyed while its
		// object stays.
		Application.LoadLevel(1);
		Assert.True(first && store);
		var copy = new GameObject("copy").AddComponent<MyUnitySingleton>();
		Assert.False(copy.gameObject);
		Assert.Same(first, MyUnitySingleton.Instance);
		var storeCopy = Get<GameManager>("hud").Store;
		Assert.False(storeCopy);
		Assert.True(storeCopy.gameObject);
	}

	[Fact]
	public void ParticlesAreRemovedOnceNoLongerAlive()
	{
		Engine.Reset();
		var effect = new GameObject("effect");
		// Frames are 0.02 seconds, so a 0.1 second system is alive after one frame and gone within
		// eleven; Time.time is never reset, which is why Add records the start time.
		effect.AddComponent<ParticleSystem>().duration = 0.1f;
		effect.AddComponent<ParticleSystemAutoDestroy>();
		var plain = new GameObject("plain");
		// An object with no ParticleSystem must be left in place.
		plain.AddComponent<ParticleSystemAutoDestroy>();
		Engine.Frame();
		Assert.True(effect);
		for (var i = 0; i < 10; i++)
			Engine.Frame();
		Assert.False(effect);
		Assert.True(plain);
	}

	static Transform Point(float x)
	{
		var point = new GameObject("point").transform;
		point.position = new Vector3(x, 0);
		return point;
	}

	static Transform[] Walk(params Transform[] points)
	{
		var path = new GameObject("path").AddComponent<Path>();
		path.Points = points;
		var walk = path.GetPathsEnumerator();
		// At most six steps are taken, fewer if MoveNext returns false.
		return Enumerable.Range(0, 6).TakeWhile(i => walk.MoveNext()).Select(i => walk.Current).ToArray();
	}

	[Fact]
	public void PathGoesBackAndForth()
	{
		Engine.Reset();
		Transform a = Point(0), b = Point(1), c = Point(2);
		// Three points go a, b, c and back; a single point repeats; an empty or null array yields
		// nothing.
		Assert.Equal(new[] { a, b, c, b, a, b }, Walk(a, b, c));
		Assert.Equal(new[] { a, a, a, a, a, a }, Walk(a));
		Assert.Empty(Walk());
		Assert.Empty(Walk(null));
	}

	[Fact]
	public void PathGizmosJoinTheNonNullPoints()
	{
		Engine.Reset();
		var path = new GameObject("path").AddComponent<Path>();
		// The null is skipped, so one line joins x 0 to x 2.
		path.Points = new[] { Point(0), null, Point(2) };
		Gizmos.lines.Clear();
		path.OnDrawGizmos();
		Assert.Equal((new Vector3(0, 0), new Vector3(2, 0)), Gizmos.lines.Single());
	}

	static PathedProjectile Shoot(GameObject effect)
	{
		var shot = new GameObject("shot").AddComponent<PathedProjectile>();
		shot.DestroyEffect = effect;
		// The shot starts at the origin, aimed at x 1 with speed 5.
		shot.Initialize(Point(1), 5);
		return shot;
	}

	[Fact]
	public void ProjectileMovesToItsDestinationAndLeavesItsEffect()
	{
		Engine.Reset();
		var effect = new GameObject("spark");
		var shot = Shoot(effect);
		Engine.Frame();
		// Speed 5 times 0.02 seconds moves 0.1 a frame, so ten frames reach x 1, where the shot is
		// removed and a clone of the effect is left.
		Assert.Equal(0.1f, shot.transform.position.x, 4);
		for (var i = 0; i < 9; i++)
			Engine.Frame();
		Assert.False(shot);
		Assert.Equal(new Vector3(1, 0), GameObject.Find("spark(Clone)").transform.position);
	}

	[Fact]
	public void ProjectileHitIsRemovedWhereItIs()
	{
		Engine.Reset();
		var shot = Shoot(new GameObject("spark"));
		shot.TakeDamage(1);
		Assert.False(shot);
		// A hit leaves the effect at the shot's current place, still the origin.
		Assert.Equal(new Vector3(0, 0), GameObject.Find("spark(Clone)").transform.position);
	}

	[Fact]
	public void ExamplePlaysALevelFromTypedInput()
	{
		Engine.Reset();
		// The lines press play, die on the hazard, use the jumppad, reach the end, then press
		// next, which loads level 2.
		Console.SetIn(new StringReader("tap 300 325\ntouch hazard\ntouch jumppad\ntouch end\ntap 150 225\n"));
		var output = Output(Program.Main);
		Assert.Contains("deaths 1, coins 0, player (2, 0) vy 0 | start menu off, game ui on", output);
		Assert.Contains("vy 20", output);
		Assert.Contains("results: score 0, deaths 1, stars on on on", output);
		Assert.Contains("level 2: ", output);
	}
}
