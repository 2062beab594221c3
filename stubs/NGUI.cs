// Stand-in for NGUI: a plain replacement with only the widgets, slider and tweens that src/ uses.
using System;
using UnityEngine;

public class UIRect : MonoBehaviour { public float alpha = 1f; }
public class UIPanel : UIRect { }
public class UIWidget : UIRect { }
public class UISprite : UIWidget { }
public class UILabel : UIWidget { public string text = ""; }
public class UISlider : MonoBehaviour { public float value; }

// Runs from one end (factor 0) to the other (1) over its duration, in unscaled time as NGUI's
// tweens do by default, so a panel opened while the game is frozen still shows.
public class UITweener : MonoBehaviour
{
	public float duration = 0.25f;
	public float tweenFactor;
	int direction;

	public void PlayForward () { direction = 1; }
	public void PlayReverse () { direction = -1; }

	void Update ()
	{
		tweenFactor = Math.Clamp (tweenFactor + direction * Time.unscaledDeltaTime / duration, 0f, 1f);
		Sample ();
	}

	protected virtual void Sample () { }
}

// Fades the panel or widget on its object from hidden to shown.
public class TweenAlpha : UITweener
{
	protected override void Sample () { GetComponent<UIRect> ().alpha = tweenFactor; }
}

// Slides its object in from off screen; there is no transform here, the factor says how far.
public class TweenPosition : UITweener { }
