// The example program: the host's part that the engine stand-in leaves out. It builds the scenes
// of the build list in code, as a scene file would, loads scene 0 and runs typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Scenes go in before Load(0), which indexes Engine.scenes; scene 0 is Menu. The loop stops
	/// once Engine.quit is set or input ends, and an exception from a command, or from a script it
	/// sets off, prints only its message.
	/// </summary>
	public static void Main() {
		Scenes();
		Engine.Load(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	public static void Scenes() {
		// Clearing first lets each test call this again: five entries, Menu at 0, the three modes
		// at 1 to 3, Result at 4.
		Engine.scenes.Clear();
		Engine.scenes.Add(("Menu", Menu));
		// Court tells the modes apart by Engine.scene, which Load sets before it calls the
		// builder.
		foreach (var mode in new[] { "GameModel", "ChallengeMode", "PracticeMode" }) Engine.scenes.Add((mode, Court));
		Engine.scenes.Add(("Result", Result));
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void Menu() {
		var menu = Make("Menu");
		menu.AddComponent<LoadeLevel>();
		var settings = menu.AddComponent<Start>();
		settings.settings = Make("Settings").AddComponent<tk2dSprite>();
		settings.music = Make("Music").AddComponent<tk2dSprite>();
		settings.effect = Make("Effect").AddComponent<tk2dSprite>();
		var play = Make("PlayButton");
		play.SetActive(false);
		menu.AddComponent<MenuSet>().playButton = play;
		Make("Hoop");
		Make("MainControl");
	}

	// GameModel, ChallengeMode and PracticeMode share the court around the hoop's range of z.
	static void Court() {
		// The rim stands 8 ahead of and 3 above the launch point, and the camera stands 2 behind
		// it.
		var camera = Make("MainCamera", 0, 1, -72);
		camera.AddComponent<Camera>();
		var launch = Make("LaunchPoint", 0, 0, -70);
		var ball = Make("Ball");
		// The scene's ball stays inactive with gravity off; tests look for balls whose names start
		// "Ball(", as Instantiate's copies do, and Run takes only a body with gravity on as the
		// ball.
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<Collider>();
		ball.AddComponent<HowBouncy>().bounce = 0.6f;
		ball.SetActive(false);
		var rim = Make("Rim", 0, 3, -62);
		var control = Make("MainControl").AddComponent<NewBall>();
		control.basektBall = ball.GetComponent<Rigidbody>();
		control.ballLunchpos = new[] { launch.transform };
		control.basket = rim;
		// A GameModel shot gets exactly (0, 6, 8), as the tests check; ChallengeMode gives an
		// aimed velocity instead.
		control.yVel = 6;
		control.zVel = 8;
		control.shotAudio = Clip("shot");
		control.startAudio = Clip("start");
		control.audio = camera.AddComponent<AudioSource>();
		var up = Make("UpTrigger");
		up.AddComponent<Collider>();
		up.AddComponent<UpTrigger>();
		rim.AddComponent<Collider>();
		var rimHit = rim.AddComponent<OnBasketCollider>();
		rimHit.collidAudio = Clip("rim");
		rimHit.isGameMode = Engine.scene == "GameModel";
		var pause = Make("Pause").AddComponent<Pause>();
		pause.pauseInterface = Make("PauseMenu");
		pause.music = Make("PauseMusic").AddComponent<tk2dSprite>();
		pause.effect = Make("PauseEffect").AddComponent<tk2dSprite>();
		pause.pause = Make("PauseButton");
		pause.gameObject.AddComponent<PauseGame>();
		var texts = new[] { "Timer", "Score", "Level" }.Select(n => Make(n).AddComponent<tk2dTextMesh>()).ToArray();
		// PracticeMode stops here, with no score trigger and no scorer.
		if (Engine.scene == "PracticeMode") {
			var board = Make("Backboard", 0, 3, -61);
			board.AddComponent<BackBoardAnim>().rim = Clip("rim");
			board.AddComponent<AudioSource>();
			board.AddComponent<Collider>();
			var background = Make("Background");
			background.AddComponent<Renderer>();
			background.AddComponent<WebCam>().bgtexture = new Texture { name = "court" };
			Make("Net").AddComponent<OpenClosed>();
			return;
		}
		var trigger = Make("ScroeTrigger");
		trigger.AddComponent<Collider>();
		var sound = trigger.AddComponent<AudioSource>();
		// Thro and ChallengeThro name their shared fields alike.
		dynamic scorer = Engine.scene == "GameModel" ? trigger.AddComponent<Thro>() : trigger.AddComponent<ChallengeThro>();
		// scorer is dynamic, so each assignment binds at run time and throws if the chosen type
		// lacks the field; fields that only one type has are set inside its own branch.
		scorer.timerText = texts[0];
		scorer.scoreText = texts[1];
		scorer.levelText = texts[2];
		scorer.audio = sound;
		scorer.throAudio = Clip("thro");
		if (Engine.scene == "GameModel") {
			scorer.endAudio = Clip("end");
			scorer.threeCrowd = Clip("crowd");
			var crowd = Make("Crowd");
			crowd.AddComponent<Animation>();
			scorer.animationObject = crowd;
			return;
		}
		scorer.musicClip = Clip("music");
		scorer.hoopAnim = Make("Hoop", 0, 3, -62).AddComponent<MoveHoopAnim>();
		rimHit.challengeThro = scorer;
		// Two camera points behind the launch point, at heights 1 and 4; a test sees the camera
		// near 4 two seconds after a throw.
		control.isMultipleCamerPostion = true;
		control.cameraPos = new[] { Make("CameraPoint", 0, 1, -72).transform };
		control.cmaeraUpPos = new[] { Make("CameraUpPoint", 0, 4, -72).transform };
		control.smooth = 3;
	}

	static void Result() {
		var result = Make("Result");
		var next = result.AddComponent<ToNext>();
		next.replaySprite = Button("Replay");
		next.nextSprite = Button("Next");
		next.honerSprite = Make("Honor").AddComponent<tk2dSprite>();
		next.animationSprite = Make("Medal").AddComponent<tk2dAnimatedSprite>();
		next.winSound = Clip("win");
		next.audio = result.AddComponent<AudioSource>();
	}

	static tk2dButton Button(string name) {
		var g = Make(name);
		g.AddComponent<tk2dSprite>();
		return g.AddComponent<tk2dButton>();
	}

	// Runs one command, then one frame; a command that can't be done says so and runs none.
	public static void Run(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// For wait and key the second word is seconds or a key, not an object name.
		string verb = words.FirstOrDefault(), name = words.ElementAtOrDefault(1);
		var target = name == null ? null : GameObject.Find(name);
		// The last body with gravity on, so the inactive template and a ball still held are
		// skipped.
		var ball = Engine.objects.LastOrDefault(g => g.GetComponent<Rigidbody>()?.useGravity == true);
		// The implicit bool skips missing and destroyed drag components.
		var finger = Engine.objects.Select(g => g.GetComponent<TBDrag>()).LastOrDefault(d => d);
		switch (verb) {
			case "wait":
				// Waiting uses 30 frames a second, rounded, so "wait 2.1" runs 63. It returns
				// before the frame below, and a missing or bad number throws.
				for (int i = (int)Math.Round(Number(name) * 30); i > 0; i--) Engine.Frame(1 / 30f);
				return;
			case "key" when Enum.TryParse(name, out KeyCode key):
				Engine.keys.Add(key);
				break;
			case "button" when name != null:
				Engine.buttons.Add(name);
				break;
			case "click" when target && words.Length == 3:
				target.SendMessage(words[2]);
				break;
			// The scripts see the new position and Dragging in the next frame.
			case "drag" when finger && words.Length == 4:
				finger.transform.position = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				finger.Dragging = true;
				break;
			case "release" when finger:
				finger.Dragging = false;
				break;
			// No physics runs, so contacts are typed in; hit sends an empty Collision.
			case "enter" when target && ball:
				target.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
				break;
			case "hit" when target && ball:
				target.SendMessage("OnCollisionEnter", new Collision());
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("no such command, object or ball: " + line);
				return;
		}
		// Keys and buttons are cleared after this one frame, so GetKeyDown and GetButtonDown hold
		// only for it.
		Engine.Frame(1 / 30f);
		Engine.keys.Clear();
		Engine.buttons.Clear();
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static void Show() {
		Console.WriteLine(Engine.scene);
		// Each object gets a line: its name, " off " if inactive, its position, and from each
		// component the first matching case; a silent AudioSource adds nothing.
		foreach (var g in Engine.objects)
			Console.WriteLine(g.name + (g.active ? " " : " off ") + g.transform.position + string.Concat(g.components.Select(part => part switch {
				tk2dTextMesh t => " text \"" + t.shownText + "\" " + t.color,
				tk2dSprite s => " " + s.color,
				Rigidbody r => " velocity " + r.velocity,
				AudioSource a when a.isPlaying => " playing " + a.clip?.name,
				Renderer r => " texture " + r.material.mainTexture?.name,
				Collider c => " bounciness " + c.material.bounciness.ToString(CultureInfo.InvariantCulture),
				_ => ""
			})));
		Console.WriteLine($"LastLevel {ToNext.LastLevel} LastScore {ToNext.LastScore} isToNext {ToNext.isToNext} IS_MUSIC {ToNext.IS_MUSIC}"
			+ $" IS_EFFECT {ToNext.IS_EFFECT} IS_RUN {Pause.IS_RUN} IS_READY {UpTrigger.IS_READY} timeScale {Time.timeScale}");
	}
}
