using UnityEngine;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
	// One menu for each GameManager.GameState, in its order.
	public BaseMenu[] menus;
	private Stack<BaseMenu> shown = new Stack<BaseMenu>();

	void Start()
	{
		PushMenu(Singleton<GameManager>.Instance.initialState);
	}

	public void PushMenu(GameManager.GameState state)
	{
		if (shown.Count > 0)
		{
			shown.Peek().gameObject.SetActive(false);
		}
		shown.Push(menus[(int)state]);
		shown.Peek().gameObject.SetActive(true);
	}

	public void PopMenu()
	{
		if (shown.Count > 1)
		{
			shown.Pop().gameObject.SetActive(false);
			shown.Peek().gameObject.SetActive(true);
		}
	}
}
