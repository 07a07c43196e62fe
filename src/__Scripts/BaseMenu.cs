using UnityEngine;

// A menu: MenuManager shows and hides it by its GameObject.
public class BaseMenu : MonoBehaviour
{
}
