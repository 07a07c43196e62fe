// The engine's part, since Unity does not run here: builds in code what the scenes hold,
// then takes one command a line (clicks, contacts, time) and prints the state after each.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
	public MenuManager menuManager;
	public CharacterSelectionScene selection;
	public GameObject run;
	public isGround ground;

	public Game()
	{
		PlayerLoop.NewScene();
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("AdManager").AddComponent<AdManager>();
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		foreach (FieldInfo f in typeof(SoundManager).GetFields())
		{
			if (f.FieldType == typeof(AudioClip))
			{
				f.SetValue(sound, new AudioClip { name = f.Name });
			}
			else if (f.FieldType == typeof(AudioSource))
			{
				f.SetValue(sound, Child(sound.gameObject, f.Name).AddComponent<AudioSource>());
			}
		}
		sound.backGrounds = new AudioClip[] { new AudioClip { name = "music0" }, new AudioClip { name = "music1" } };

		menuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
		selection = Child(menuManager.gameObject, "CharacterSelectionScene").AddComponent<CharacterSelectionScene>();
		GameObject canvas = Child(selection.gameObject, "Canvas");
		canvas.AddComponent<Canvas>();
		selection.girlScore = Child(canvas, "girlScore").AddComponent<Text>();
		selection.guyScore = Child(canvas, "guyScore").AddComponent<Text>();
		menuManager.menus = new BaseMenu[] { selection, Child(menuManager.gameObject, "LevelSelectionScene").AddComponent<BaseMenu>(), Child(menuManager.gameObject, "LevelSelectionSceneGirl").AddComponent<BaseMenu>() };
		foreach (BaseMenu menu in menuManager.menus)
		{
			menu.gameObject.SetActive(false);
		}

		run = new GameObject("Run");
		run.SetActive(false);
		GameObject player = Child(run, "player");
		ground = player.AddComponent<isGround>();
		ground.player = player;
		ground.playerRigid = player.AddComponent<Rigidbody2D>();
		Child(player, "vortex").SetActive(false);
		ground.boy_runner = Child(player, "boy_runner");
		ground.boy_runner.transform.localPosition = new Vector3(0, 0.63f, 0);
		ground.characterAnimator = ground.boy_runner.AddComponent<Animator>();
		ground.boy_runner.AddComponent<TweenScale>().enabled = false;
		Child(ground.boy_runner, "Flying").SetActive(false);
		ground.playerDead = new Vector3(0, 0.2f, 0);
		ground.playerSlide = new Vector3(0, 0.3f, 0);
		ground.plantEat = new Vector3(0, 0.5f, 0);
		ground.headCollider = Child(player, "head").AddComponent<BoxCollider2D>();
		ground.bodyCollider = Child(player, "body").AddComponent<BoxCollider2D>();
		ground.collision = Child(player, "collision").AddComponent<BoxCollider2D>();
		ground.groundCollision = Child(player, "groundCollision").AddComponent<BoxCollider2D>();
		ground.headCollider.isTrigger = true;

		CircularWorld world = Child(run, "world").AddComponent<CircularWorld>();
		world.enableButtonBoster = new Sprite { name = "boosterOn" };
		world.disableButtonBoster = ground.disableButtonBoster = new Sprite { name = "boosterOff" };
		world.buttonJump = Child(run, "buttonJump");
		world.buttonSlide = Child(run, "buttonSlide");
		ground.circularWorldScript = world;
		ground.tweens = new TweenRotation[] { Tween<TweenRotation>(world.gameObject, true), Tween<TweenRotation>(Child(run, "background"), true) };
		ground.buttonBoster = Child(run, "buttonBoster");
		ground.buttonBoster.AddComponent<Image>();
		ground.buttonBoster.AddComponent<SpriteButton>().enabled = false;
		ground.headProgress = Child(run, "headProgress");
		for (int i = 0; i < 3; i++)
		{
			Tween<TweenPosition>(ground.headProgress, true);
		}
		ground.levelFailedPopUp = Child(run, "levelFailedPopUp");
		ground.levelFailedPopUp.SetActive(false);
		ground.levelSucessfulPopUp = Child(run, "levelSucessfulPopUp");
		ground.levelSucessfulPopUp.SetActive(false);
		ground.buttonPause = Child(run, "buttonPause");
		ground.keyHit = Child(run, "keyHit").AddComponent<Text>();
		ground.moveCount = Child(run, "moveCount");
		Tween<TweenPosition>(ground.moveCount, false);
		Tween<TweenScale>(ground.moveCount, false);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static T Tween<T>(GameObject target, bool playing) where T : Tweener, new()
	{
		T tween = target.AddComponent<T>();
		tween.enabled = playing;
		return tween;
	}

	// What a scene holds that the player touches, built the way isGround.cs reads it.
	GameObject Touched(string tag)
	{
		GameObject parent = Child(new GameObject("obstacle"), tag + "Holder");
		Tween<TweenPosition>(parent.transform.parent.gameObject, false);
		Tween<TweenPosition>(parent.transform.parent.gameObject, true);
		parent.AddComponent<SpriteAnimation>();
		GameObject touched = Child(parent, tag);
		touched.tag = tag;
		touched.AddComponent<SpriteRenderer>();
		touched.AddComponent<BoxCollider2D>().isTrigger = true;
		Tween<TweenPosition>(touched, true);
		Tween<TweenPosition>(touched, false);
		Tween<TweenScale>(touched, true);
		Tween<TweenScale>(touched, false);
		TweenScale flame = Tween<TweenScale>(Child(touched, "flame"), false);
		flame.duration = 0.5f;
		flame.onFinished = ground.UpdateKeyCount;
		return touched;
	}

	public void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0])
		{
			case "boy":
				Click(selection.OnMaleButtonClick);
				break;
			case "girl":
				Click(selection.OnFemaleButtonClick);
				break;
			case "back":
				Click(selection.OnBackPress);
				break;
			case "play":
				menuManager.gameObject.SetActive(false);
				run.SetActive(true);
				PlayerLoop.Run(0);
				break;
			case "jump":
				ground.jump();
				break;
			case "slide":
				ground.Slide();
				break;
			case "pause":
				ground.PauseAllTweens();
				break;
			case "resume":
				ground.UnpauseAllTweens();
				break;
			case "collisions":
				ground.AllCollisionTriggerOn();
				break;
			case "booster":
				if (ground.buttonBoster.GetComponent<SpriteButton>().enabled)
				{
					ground.SuperManTrue();
				}
				else
				{
					Console.WriteLine("the booster button is off");
				}
				break;
			case "enter":
			case "stay":
			case "exit":
				if (words.Length < 2)
				{
					Console.WriteLine("which tag?");
					return;
				}
				ground.gameObject.SendMessage("OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1) + "2D", Touched(words[1]).GetComponent<BoxCollider2D>());
				break;
			case "wait":
				float seconds;
				if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					Console.WriteLine("wait how many seconds?");
					return;
				}
				PlayerLoop.Run(seconds);
				break;
			case "interstitial":
				AdManager.Instance.ShowInterstitial();
				break;
			case "rewarded":
				AdManager.Instance.ShowRewardedVideoAd(() => Console.WriteLine("reward granted"));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		Console.WriteLine(State());
	}

	void Click(Action button)
	{
		if (selection.gameObject.activeInHierarchy)
		{
			button();
		}
		else
		{
			Console.WriteLine("the character selection is not shown");
		}
	}

	string State()
	{
		string menu = "none";
		foreach (BaseMenu m in menuManager.menus)
		{
			if (m.gameObject.activeInHierarchy)
			{
				menu = m.gameObject.name;
			}
		}
		string state = "menu: " + menu + " | girl " + selection.girlScore.text + ", guy " + selection.guyScore.text;
		if (run.activeSelf)
		{
			state += " | keys " + ground.keyHit.text + ", booster " + (ground.buttonBoster.GetComponent<SpriteButton>().enabled ? "on" : "off")
				+ ", flag " + ground.flag + ", timeScale " + Time.timeScale + ", failed " + ground.levelFailedPopUp.activeSelf
				+ ", success " + ground.levelSucessfulPopUp.activeSelf + ", superman " + Singleton<GameManager>.Instance.isSuperManMode;
			foreach (string key in new string[] { "Gender", "KeyCountBoy", "KeyCountGirl", "boyLevel", "girlLevel" })
			{
				state += ", " + key + " " + PlayerPrefs.GetInt(key);
			}
		}
		return state;
	}

	static void Main()
	{
		Game game = new Game();
		PlayerLoop.Run(0);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			game.Do(line);
		}
	}
}
