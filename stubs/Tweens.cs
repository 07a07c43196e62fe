// Stand-in of the tween and sprite components that the scenes use (outside code), with only the members this project calls.
// A tween, while enabled, moves its transform from `from` to `to` over duration, then disables itself and calls onFinished.
using System;
using UnityEngine;

public abstract class Tweener : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1;
	public Action onFinished;
	float factor;

	public void PlayForward()
	{
		factor = 0;
		enabled = true;
	}

	public void ResetAndPlay()
	{
		PlayForward();
	}

	void Update()
	{
		factor = Math.Min(1, factor + Time.deltaTime / duration);
		Apply(Vector3.Lerp(from, to, factor));
		if (factor == 1)
		{
			factor = 0;
			enabled = false;
			if (onFinished != null)
			{
				onFinished();
			}
		}
	}

	protected abstract void Apply(Vector3 value);
}

public class TweenPosition : Tweener
{
	protected override void Apply(Vector3 value)
	{
		transform.localPosition = value;
	}
}

public class TweenScale : Tweener
{
	protected override void Apply(Vector3 value)
	{
		transform.localScale = value;
	}
}

public class TweenRotation : Tweener
{
	protected override void Apply(Vector3 value)
	{
		transform.localEulerAngles = value;
	}
}

public class SpriteButton : MonoBehaviour
{
}

public class SpriteAnimation : MonoBehaviour
{
}
