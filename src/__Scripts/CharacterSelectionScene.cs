/*
 * Lets the player choose a character by writing "Gender" (0 for male, 1 for female), which
 * gameplay reads to pick its key and level preferences. It then pushes the matching level
 * selection menu, and the key totals for both characters are shown on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionScene : BaseMenu
{	
	public Text girlScore;
	public Text guyScore;

	void Start()
	{
		Singleton<SoundManager>.Instance.StopBgs();
		Singleton<SoundManager>.Instance.StopOneShot();
		Singleton<SoundManager>.Instance.StopOneShotLooper();
		Singleton<SoundManager>.Instance.PlayBackGround(1);
		girlScore.text = "" + PlayerPrefs.GetInt("KeyCountGirl");
		guyScore.text = "" + PlayerPrefs.GetInt("KeyCountBoy");
	}

	void Update () {
	}

	public void OnMaleButtonClick()
	{
		PlayerPrefs.SetInt("Gender", 0);
		PlayerPrefs.Save();
		Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Button);
		// Only the male path records initialState.
		Singleton<GameManager>.Instance.initialState = GameManager.GameState.LevelSelectionScene;
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelectionScene);
	}

	public void OnFemaleButtonClick()
	{
		PlayerPrefs.SetInt("Gender", 1);
		PlayerPrefs.Save();
		Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Button);
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.LevelSelectionSceneGirl);
	}

	public void OnBackPress()
	{
		Singleton<SoundManager>.Instance.PlayOneShots(Singleton<SoundManager>.Instance.Button);		
		Singleton<MenuManager>.Instance.PopMenu();
	}
	void OnEnable()
	{
		// Canvases in children are bound to the main camera each time the menu is enabled.
		Canvas[] canvasComp = GetComponentsInChildren<Canvas>();

		foreach (Canvas c in canvasComp)
		{
			c.worldCamera = Camera.main;
		}
	}
}
