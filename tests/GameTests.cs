// The scripts' jobs, run through the example's scenes and commands on the engine stand-in.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so the constructor resets the static state all tests
/// share; the assembly attribute keeps tests from running in parallel over the same Engine and
/// Console.
/// </summary>
public class GameTests {
	/// <summary>
	/// Collects every line the game prints, such as loads and sounds, for Said to count.
	/// </summary>
	readonly StringWriter output = new();

	public GameTests() {
		Console.SetOut(output);
		// Calling Host.Scenes again drops any scene an earlier test added, such as Paused.
		Host.Scenes();
		ToNext.Reset();
		// Sound on, game running, not ready and normal time, whatever an earlier test left behind.
		ToNext.IS_MUSIC = ToNext.IS_EFFECT = true;
		Pause.IS_RUN = true;
		UpTrigger.IS_READY = false;
		Time.timeScale = 1;
		Engine.quit = false;
	}

	static void Open(string scene) {
		Engine.Load(scene);
		// Three frames after the load, so every Start and a first Update have run.
		Run("wait 0.1");
	}

	static void Run(params string[] lines) {
		foreach (var line in lines) Host.Run(line);
	}

	/// <summary>
	/// Find sees only active objects, so this throws for a hidden one.
	/// </summary>
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// Returns the newest clone and throws when there is none.
	/// </summary>
	static GameObject Ball() => Engine.objects.Last(g => g.name.StartsWith("Ball("));
	/// <summary>
	/// Counts whole lines of all output so far that match; the text is a regex, and \r? allows
	/// Windows line ends.
	/// </summary>
	int Said(string line) => Regex.Matches(output.ToString(), "^" + line + "\r?$", RegexOptions.Multiline).Count;

	[Fact]
	public void MenuOpensEachModeByNameAndEscapeQuits() {
		foreach (var mode in new[] { "GameModel", "ChallengeMode", "PracticeMode" }) {
			Open("Menu");
			// The load asked for by the click happens at the end of the frame Run then runs, so
			// the scene has changed by the assert.
			Run("click Menu load" + mode);
			Assert.Equal(mode, Engine.scene);
		}
		Open("Menu");
		Run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuSettingsShowGreyAndFlipTheSoundFlags() {
		ToNext.IS_MUSIC = false;
		Open("Menu");
		// The settings panel starts hidden; setSetting shows it, and a second call hides Music
		// again.
		Assert.Null(GameObject.Find("Settings"));
		Run("click Menu setSetting");
		Assert.Equal(Color.gray, Get<tk2dSprite>("Music").color);
		Assert.Equal(Color.white, Get<tk2dSprite>("Effect").color);
		Run("click Menu setMusic", "click Menu setEffect");
		Assert.True(ToNext.IS_MUSIC);
		Assert.False(ToNext.IS_EFFECT);
		Assert.Equal(Color.white, Get<tk2dSprite>("Music").color);
		Assert.Equal(Color.gray, Get<tk2dSprite>("Effect").color);
		Run("click Menu setSetting");
		Assert.Null(GameObject.Find("Music"));
	}

	[Fact]
	public void MenuPanelHidesTheCourtAndShowsThePlayButton() {
		Open("Menu");
		Assert.Null(GameObject.Find("Hoop"));
		Assert.Null(GameObject.Find("MainControl"));
		Run("click Menu SkipMenuPanelSequence");
		Assert.NotNull(GameObject.Find("PlayButton"));
	}

	[Fact]
	public void BallDraggedOffTheSquareFliesAndANewOneWaits() {
		Open("GameModel");
		var first = Ball();
		// The first ball sits at the launch point.
		Assert.Equal(new Vector3(0, 0, -70), first.transform.position);
		Run("drag 0 1.5 -70");
		Assert.Equal(new Vector3(0, 6, 8), first.GetComponent<Rigidbody>().velocity);
		Assert.True(first.GetComponent<Rigidbody>().useGravity);
		// After 63 frames the thrown ball is gone and a new draggable one is in place.
		Run("wait 2.1");
		Assert.False(first);
		Assert.NotNull(Ball().GetComponent<TBDrag>());
		Assert.False(UpTrigger.IS_READY);
	}

	[Fact]
	public void BallFiresWhenLetGoOrOnPlayer1ButNotWhileHeldOnTheSquare() {
		Open("GameModel");
		// A drag to 0.2 above the launch point holds the ball for half a second without firing;
		// release then fires it.
		Run("drag 0 0.2 -70", "wait 0.5");
		Assert.False(Ball().GetComponent<Rigidbody>().useGravity);
		Run("release");
		Assert.True(Ball().GetComponent<Rigidbody>().useGravity);
		// After the first ball clears, one Player1 press fires the next; a second press, then a
		// wait, leaves one ball.
		Run("wait 2.1", "button Player1");
		Assert.True(Ball().GetComponent<Rigidbody>().useGravity);
		Run("button Player1", "wait 2.1");
		Assert.Single(Engine.objects, g => g.name.StartsWith("Ball("));
	}

	[Fact]
	public void InChallengeModeTheBallIsAimedAtTheBasketAndTheCameraRises() {
		Open("ChallengeMode");
		Run("drag 0 1.5 -70");
		var velocity = Ball().GetComponent<Rigidbody>().velocity;
		// The ball is aimed here, not given the fixed (0, 6, 8) of GameModel.
		Assert.InRange(velocity.y, 7.3f, 7.4f);
		Assert.InRange(velocity.z, 6.7f, 6.8f);
		Run("wait 2.1");
		Assert.InRange(Camera.main.transform.position.y, 3.8f, 4f);
	}

	[Fact]
	public void ABallPastTheUpTriggerScoresThreeOnce() {
		Open("GameModel");
		// A second entry into the score trigger adds nothing, so the total is 3, not 6.
		Run("drag 0 1.5 -70", "enter UpTrigger", "enter ScroeTrigger", "enter ScroeTrigger");
		Assert.Equal(3, ToNext.LastScore);
		Assert.Equal("3/10", Get<tk2dTextMesh>("Score").shownText);
		Assert.Equal("Dead Ball", Engine.objects.Last().name);
	}

	[Fact]
	public void ARimShotScoresTwoAndNoneWithoutTheUpTrigger() {
		Open("GameModel");
		Run("drag 0 1.5 -70", "enter ScroeTrigger");
		Assert.Equal(0, ToNext.LastScore);
		// After a rim hit, a basket counts 2 instead of 3.
		Run("hit Rim", "enter UpTrigger", "enter ScroeTrigger");
		Assert.Equal(2, ToNext.LastScore);
		// The second throw hits the rim but never reaches the trigger and adds nothing; the third,
		// clean, adds 3, so 2 + 3 = 5.
		Run("wait 2.1", "drag 0 1.5 -70", "hit Rim", "wait 2.1", "drag 0 1.5 -70", "enter UpTrigger", "enter ScroeTrigger");
		Assert.Equal(5, ToNext.LastScore);
	}

	[Fact]
	public void TheClockOfALevelTurnsRedThenLoadsALostResult() {
		ToNext.LastLevel = 2;
		Open("GameModel");
		Assert.Equal("0/70", Get<tk2dTextMesh>("Score").shownText);
		Assert.Equal("2", Get<tk2dTextMesh>("Level").shownText);
		// With LastLevel 2 the clock turns red and plays the end sound once within 60 s, and the
		// Result follows within 5 more.
		Run("wait 60");
		Assert.Equal(Color.red, Get<tk2dTextMesh>("Timer").color);
		Assert.Equal(1, Said("sound end"));
		Run("wait 5");
		Assert.Equal("Result", Engine.scene);
		Assert.False(ToNext.isToNext);
	}

	[Fact]
	public void TheClockEndsAWonLevelWhenTheTargetIsMet() {
		ToNext.LastScore = 10;
		Open("GameModel");
		// With LastScore already 10, the clock's end counts as a win.
		Run("wait 75");
		Assert.Equal("Result", Engine.scene);
		Assert.True(ToNext.isToNext);
	}

	[Fact]
	public void AResultPlaysTheWinSoundOrGreysNextAndTheHonour() {
		ToNext.isToNext = true;
		Open("Result");
		Assert.Equal(1, Said("sound win"));
		Assert.Equal(Color.white, Get<tk2dSprite>("Next").color);
		ToNext.isToNext = false;
		Open("Result");
		Assert.Equal(Color.gray, Get<tk2dSprite>("Next").color);
		Assert.Equal(Color.gray, Get<tk2dSprite>("Honor").color);
		// Still one: the lost result plays no win sound.
		Assert.Equal(1, Said("sound win"));
	}

	[Fact]
	public void ResultButtonsResetOrGoOnALevelWithTheScore() {
		ToNext.LastScore = 40;
		Open("Result");
		Run("click Result toNext");
		// toNext with isToNext false stays on Result.
		Assert.Equal((0, "Result"), (ToNext.LastLevel, Engine.scene));
		ToNext.isToNext = true;
		Run("click Result toNext", "wait 0.1");
		Assert.Equal("GameModel", Engine.scene);
		// The carried score shows against its target as "40/40".
		Assert.Equal("40/40", Get<tk2dTextMesh>("Score").shownText);
		Open("Result");
		Run("click Result replay");
		Assert.Equal((0, 0, "GameModel"), (ToNext.LastLevel, ToNext.LastScore, Engine.scene));
		ToNext.LastLevel = 3;
		Open("Result");
		Run("click Result backStart");
		Assert.Equal((0, "Menu"), (ToNext.LastLevel, Engine.scene));
	}

	[Fact]
	public void ChallengeBasketsAddPointsAndTimeAndTheClockEndsAtTheMenu() {
		ToNext.LastScore = 50;
		Open("ChallengeMode");
		Assert.Equal(1, Said("sound music"));
		// A LastScore of 50 does not carry into the challenge score.
		Assert.Equal("0", Get<tk2dTextMesh>("Score").shownText);
		Run("drag 0 1.5 -70", "hit Rim", "wait 2.1", "drag 0 1.5 -70", "enter UpTrigger", "enter ScroeTrigger");
		Run("wait 2.1", "drag 0 1.5 -70", "hit Rim", "enter UpTrigger", "enter ScroeTrigger");
		Assert.Equal("5", Get<tk2dTextMesh>("Score").shownText);
		Assert.Equal(45, Get<ChallengeThro>("ScroeTrigger").timerCount);
		Run("wait 43");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void ChallengeHoopSpeedsUpOncePerTwentyPointsAndMusicFollowsTheFlag() {
		Open("ChallengeMode");
		var hoop = Get<MoveHoopAnim>("Hoop");
		ToNext.LastScore = 18;
		Run("drag 0 1.5 -70", "enter UpTrigger", "enter ScroeTrigger");
		Run("wait 2.1", "drag 0 1.5 -70", "enter UpTrigger", "enter ScroeTrigger");
		// Crossing 20 from 18 sets the hoop's speed to 1.1.
		Assert.Equal(1.1f, hoop.speed);
		ToNext.IS_MUSIC = false;
		// The music stops within frames of IS_MUSIC going off.
		Run("wait 0.1");
		Assert.False(Get<AudioSource>("ScroeTrigger").isPlaying);
	}

	[Fact]
	public void TheHoopTurnsAtItsEndsAndStandsWhilePaused() {
		Open("ChallengeMode");
		var hoop = Get<MoveHoopAnim>("Hoop");
		Run("wait 1");
		Assert.True(hoop.goOtherDirection);
		Run("wait 2.1");
		Assert.False(hoop.goOtherDirection);
		Run("key Escape");
		var z = hoop.transform.position.z;
		// Read before a paused second; after resuming, the timer has lost at most 0.1.
		var left = float.Parse(Get<tk2dTextMesh>("Timer").shownText);
		Run("wait 1");
		Assert.Equal(z, hoop.transform.position.z);
		Run("click Pause ResumeGame");
		Assert.InRange(float.Parse(Get<tk2dTextMesh>("Timer").shownText), left - 0.1f, left);
	}

	[Fact]
	public void TheBackboardTurnsAtItsEndsAndAHitPlaysTheRimSound() {
		Open("PracticeMode");
		var board = Get<BackBoardAnim>("Backboard");
		Run("wait 0.2");
		Assert.True(board.goOtherDirection);
		Run("wait 0.5");
		Assert.False(board.goOtherDirection);
		Run("drag 0 1.5 -70", "hit Backboard");
		Assert.Equal(1, Said("sound rim"));
	}

	[Fact]
	public void TheRimSoundsAtMostOnceASecond() {
		Open("PracticeMode");
		// Two rim hits within the same second sound once; a second later, another hit sounds.
		Run("wait 1", "drag 0 1.5 -70", "hit Rim", "hit Rim");
		Assert.Equal(1, Said("sound rim"));
		Run("wait 1", "hit Rim");
		Assert.Equal(2, Said("sound rim"));
	}

	[Fact]
	public void EscapePausesResumesAndLeavesFromTheOpenMenu() {
		Open("GameModel");
		Assert.Null(GameObject.Find("PauseMenu"));
		Run("key Escape", "wait 10");
		Assert.NotNull(GameObject.Find("PauseMenu"));
		Assert.False(Pause.IS_RUN);
		Run("click Pause setMusic", "click Pause setEffect");
		Assert.False(ToNext.IS_MUSIC || ToNext.IS_EFFECT);
		Assert.Equal(Color.gray, Get<tk2dSprite>("PauseMusic").color);
		Assert.Equal(Color.gray, Get<tk2dSprite>("PauseEffect").color);
		Run("click Pause ResumeGame");
		Assert.Null(GameObject.Find("PauseMenu"));
		Assert.True(Pause.IS_RUN);
		// Ten seconds were spent paused, yet the timer still reads between 74.6 and 75.
		Assert.InRange(float.Parse(Get<tk2dTextMesh>("Timer").shownText), 74.6f, 75);
		// The first Escape opens the pause menu and the second leaves for Menu, with IS_RUN set
		// back.
		Run("key Escape", "key Escape");
		Assert.Equal("Menu", Engine.scene);
		Assert.True(Pause.IS_RUN);
	}

	[Fact]
	public void TimeStandsOnlyWhenAPauseMenuIsActiveAtStart() {
		Open("GameModel");
		Assert.Equal(1, Time.timeScale);
		// An extra scene at index 5, which the next test's constructor removes.
		Engine.scenes.Add(("Paused", () => {
			new GameObject("PauseMenu");
			new GameObject("Pause").AddComponent<PauseGame>();
		}));
		Open("Paused");
		// Time stands at 0 in a scene whose PauseMenu is active when it starts, and at 1 in
		// GameModel, where it is not.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TheBallsColliderGetsItsBounciness() {
		Open("GameModel");
		// 0.6 is the HowBouncy value Court sets, read here from a clone's collider.
		Assert.Equal(0.6f, Ball().GetComponent<Collider>().material.bounciness);
	}

	[Fact]
	public void TheWebcamBackgroundPlaysAndStops() {
		Open("PracticeMode");
		var background = Get<Renderer>("Background").material;
		Assert.Equal(WebCamTexture.devices[0].name, Get<WebCam>("Background").deviceName);
		Assert.Equal("court", background.mainTexture.name);
		Run("click Background PlayTex");
		var camera = Assert.IsType<WebCamTexture>(background.mainTexture);
		Assert.True(camera.isPlaying);
		Run("click Background StopTex");
		Assert.False(camera.isPlaying);
		// Stopping puts the court texture back.
		Assert.Equal("court", background.mainTexture.name);
	}

	[Fact]
	public void TheNetFlagIsClearedAtStart() {
		Open("PracticeMode");
		Assert.False(Get<OpenClosed>("Net").opcld);
	}
}
