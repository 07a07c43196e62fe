using UnityEngine;

public class GameManager : MonoBehaviour
{
	public enum GameState
	{
		CharacterSelectionScene,
		LevelSelectionScene,
		LevelSelectionSceneGirl
	}

	public GameState initialState = GameState.CharacterSelectionScene;
	public bool isSuperMan = true;
	public bool isSuperManMode;
	public bool stopBoster = true;
	public bool isPause;
	public bool isSound = true;
}
