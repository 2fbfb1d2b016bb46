// The start: does the engine's part for the game. It builds each level's scene from the real
// scripts, wired as the Unity scene wires them, and runs a frame for each line typed in:
// "tap X Y" (a touch begins at screen point X,Y), "touch NAME" (the player meets the trigger of
// NAME), an empty line (a frame with no input).
using System;
using UnityEngine;
using Soomla.Store.Example;

public static class Program
{
	public static void Main()
	{
		Open(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var word = line.Split(' ');
			var manager = LevelManager.Instance;
			if (word[0] == "tap")
				Engine.Frame(null, new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(word[1]), float.Parse(word[2])) });
			else if (word[0] == "touch")
				Engine.Frame(() => Meet(word[1]));
			else
				Engine.Frame();
			// A level loaded in this frame starts in the next, which runs at once.
			if (LevelManager.Instance != manager)
				Engine.Frame();
			Status();
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Sets the build's scene list (menuscene and two levels, the second the last map), loads the
	/// level and runs its first frame.
	/// </summary>
	public static void Open(int level)
	{
		Engine.scenes = new[] { "menuscene", "level1", "level2" };
		Engine.build = Build;
		Application.LoadLevel(level);
		Engine.Frame();
		Status();
	}

	// The physics reports the meeting to both triggers.
	public static void Meet(string name)
	{
		var other = GameObject.Find(name);
		if (!other) {
			Debug.Log("no trigger named " + name);
			return;
		}
		var player = GameObject.Find("player");
		foreach (var message in new[] { "OnTriggerEnter2D", "OnTriggerStay2D" }) {
			other.SendMessage(message, player.GetComponent<Collider2D>());
			player.SendMessage(message, other.GetComponent<Collider2D>());
		}
	}

	static void Build(int level)
	{
		if (level == 0)
			return;

		var game = Add<GameManager>("hud");
		game.scoreText = Add<GUIText>("score");
		game.deathText = Add<GUIText>("deaths");
		game.cointext = Add<GUIText>("coins");
		game.Store = Add<storemain>("store");
		game.Store.controller = game;

		var player = Trigger<Player>("player", 0);
		player.gameObject.AddComponent<CharacterController2D>();
		Trigger<InstaKill>("hazard", 5);
		var jumppad = Trigger<Jumppad>("jumppad", 8);
		jumppad.jumppad = jumppad.gameObject.AddComponent<AudioSource>();

		var endMenu = Add<EndMenu>("endmenu");
		endMenu.menyend = new GameObject("menyend");
		endMenu.menyend.SetActive(false);
		endMenu.next = Button("next", 100, 200);
		endMenu.reset = Button("reset", 250, 200);
		endMenu.meny = Button("menu", 400, 200);
		endMenu.levelstar = Star("levelstar");
		endMenu.scorestar = Star("scorestar");
		endMenu.deathstar = Star("deathstar");
		endMenu.deathText = Add<GUIText>("enddeaths");
		endMenu.starText = Add<GUIText>("endscore");
		endMenu.ljud = endMenu.gameObject.AddComponent<AudioSource>();

		var manager = Add<LevelManager>("levelmanager");
		manager.starGoal = level == 1 ? 0 : 5;
		manager.deathGoal = level == 1 ? 1 : 0;
		manager.player = player;
		manager.checkpoints = new[] { Point("start", 2, checkpointState.stateStart), Point("checkpoint", 12, checkpointState.stateDefault), Point("end", 20, checkpointState.stateEnd) };
		manager.game = game;
		manager.endMenu = endMenu;

		var start = Add<startScreen>("startscreen");
		start.starGoal = Add<GUIText>("stargoal");
		start.deathGoal = Add<GUIText>("deathgoal");
		start.play = Button("play", 250, 300);
		start.startMenu = new GameObject("startmenu");
		start.gui = new GameObject("gui");
		start.controls = new GameObject("controls");
		start.ljud = start.gameObject.AddComponent<AudioSource>();
		start.manager = manager;

		if (level == Engine.scenes.Length - 1)
			Add<LastMapEnd>("lastmap");
	}

	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static T Trigger<T>(string name, float x) where T : Component, new()
	{
		var trigger = Add<T>(name);
		trigger.transform.position = new Vector3(x, 0);
		trigger.gameObject.AddComponent<Collider2D>();
		return trigger;
	}

	static Checkpoint Point(string name, float x, checkpointState state)
	{
		var checkpoint = Trigger<Checkpoint>(name, x);
		checkpoint.state = state;
		return checkpoint;
	}

	static GUITexture Button(string name, float x, float y)
	{
		var button = Add<GUITexture>(name);
		button.pixelInset = new Rect(x, y, 100, 50);
		Console.WriteLine("button " + name + ": tap " + (x + 50) + " " + (y + 25));
		return button;
	}

	static GUITexture Star(string name)
	{
		var star = Add<GUITexture>(name);
		star.enabled = false;
		return star;
	}

	static void Status()
	{
		if (Application.loadedLevel == 0) {
			Console.WriteLine("menuscene");
			return;
		}
		var manager = LevelManager.Instance;
		var game = manager.game;
		var start = GameObject.Find("startscreen").GetComponent<startScreen>();
		var end = manager.endMenu;
		var at = manager.player.transform.position;
		Console.WriteLine("level " + Application.loadedLevel + ": score " + game.scoreText.text + ", deaths " + game.deathText.text + ", coins " + game.cointext.text
			+ ", player (" + at.x + ", " + at.y + ") vy " + manager.player.GetComponent<CharacterController2D>().Velocity.y
			+ " | start menu " + Shown(start.startMenu) + ", game ui " + Shown(start.gui) + ", end menu " + Shown(end.menyend) + " | time " + Time.timeScale);
		if (end.menyend.activeSelf)
			Console.WriteLine("results: score " + end.starText.text + ", deaths " + end.deathText.text + ", stars "
				+ Shown(end.levelstar.enabled) + " " + Shown(end.scorestar.enabled) + " " + Shown(end.deathstar.enabled));
	}

	static string Shown(GameObject o) { return Shown(o.activeSelf); }
	static string Shown(bool shown) { return shown ? "on" : "off"; }
}
