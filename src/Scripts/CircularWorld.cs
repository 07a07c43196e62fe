using UnityEngine;

public class CircularWorld : MonoBehaviour {

    public Sprite enableButtonBoster;
    public Sprite disableButtonBoster;
    public GameObject buttonJump;
    public GameObject buttonSlide;
}
