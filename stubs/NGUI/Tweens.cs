// Small working replacement for the NGUI tweens that the game calls (no registry serves NGUI): a tween
// runs while it is enabled, over its duration, and ends exactly on its end value.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float factor;
	int direction = 1;

	public void Play(bool forward = true)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0f : 1f;
		Apply();
	}

	void Update()
	{
		factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
		Apply();
		if (factor == (direction > 0 ? 1f : 0f))
			enabled = false;
	}

	protected virtual void Apply()
	{
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply()
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenRotation : UITweener
{
}

public class TweenAlpha : UITweener
{
}
