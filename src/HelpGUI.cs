/*
 * Draws a help screen with a back button that cross-fades a blurred and a focused texture and,
 * when clicked, switches to MainGUI. Each OnGUI pass draws the background at screen size, scales
 * the rest from the 1900x1200 design to the screen height, draws with the current alphas, then
 * runs hover, fade and click handling in that order.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class HelpGUI : MonoBehaviour
{
	public HelpGUI()
	{
		backBlurFadeIn = true;
		fadeScale = 1.5f;
		noInputRegistered = true;
		imageWidth = 1900;
		imageHeight = 1200;
	}

	public virtual void Awake()
	{
		screenHeight = Screen.height;
		screenWidth = Screen.width;
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(1f, 1f, 1f, 1f);
		GUI.DrawTexture(new Rect(0, 0, Camera.main.pixelWidth, Camera.main.pixelHeight), backGround, ScaleMode.StretchToFill);

		// The scale is screenHeight / imageHeight on both axes, so on a 600-pixel-high screen it
		// is 0.5 and the 1200-high design fits exactly; screenHeight is boxed, so the arithmetic
		// runs through runtime operator calls.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", 1f, screenHeight), imageHeight)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", 1f, screenHeight), imageHeight)), 1f));

		GUI.color = new Color(1f, 1f, 1f, 1f);
		GUI.DrawTexture(dirRect, dir, ScaleMode.StretchToFill);

		GUI.color = new Color(1f, 1f, 1f, backBlurAlpha);
		GUI.DrawTexture(backRect, backBlur, ScaleMode.StretchToFill);

		GUI.color = new Color(1f, 1f, 1f, backFocusAlpha);
		GUI.DrawTexture(backRect, backFocus, ScaleMode.StretchToFill);

		checkMouseOver();
		adjustFadeQuantity();
		checkInput();
	}

	public virtual void checkMouseOver()
	{
		// While hovered, blur is pushed to fade out and focus is left to pulse through
		// adjustFadeQuantity; otherwise blur fades in and focus fades out.
		if (backRect.Contains(Event.current.mousePosition))
		{
			backBlurFadeIn = false;
		}
		else
		{
			backBlurFadeIn = true;
			backFocusFadeIn = false;
		}
	}

	public virtual void adjustFadeQuantity()
	{
		if (backBlurFadeIn)
		{
			// Lerp with t = deltaTime * fadeScale closes a fixed share of the gap each frame
			// (about 2.5% at 60 fps), so it never lands exactly on 0 or 1; the 0.98 and 0.01
			// thresholds flip the direction instead.
			backBlurAlpha = Mathf.Lerp(backBlurAlpha, 1, Time.deltaTime * fadeScale);
			if (backBlurAlpha > 0.98f)
			{
				backBlurFadeIn = false;
			}
		}
		else
		{
			backBlurAlpha = Mathf.Lerp(backBlurAlpha, 0, Time.deltaTime * fadeScale);
			if (backBlurAlpha < 0.01f)
			{
				backBlurFadeIn = true;
			}
		}

		if (backFocusFadeIn)
		{
			backFocusAlpha = Mathf.Lerp(backFocusAlpha, 1, Time.deltaTime * fadeScale);
			if (backFocusAlpha > 0.98f)
			{
				backFocusFadeIn = false;
			}
		}
		else
		{
			backFocusAlpha = Mathf.Lerp(backFocusAlpha, 0, Time.deltaTime * fadeScale);
			if (backFocusAlpha < 0.01f)
			{
				backFocusFadeIn = true;
			}
		}
	}

	public virtual void checkInput()
	{
		// noInputRegistered drops to false once a press is handled, so later OnGUI calls in the
		// same frame, while GetMouseButtonDown stays true, do not repeat it.
		if (Input.GetMouseButtonDown(0) && noInputRegistered)
		{
			if (backRect.Contains(Event.current.mousePosition))
			{
				noInputRegistered = false;

				// MainGUI is looked up on this same GameObject; the screen switched off is this one.
				RuntimeServices.SetProperty(GetComponent("MainGUI"), "enabled", true);
				RuntimeServices.SetProperty(this, "enabled", false);
				print("Show Team screen");
			}
		}
		else
		{
			noInputRegistered = true;
		}
	}

	public virtual void Main()
	{
	}

	public Texture2D backGround;
	public Texture2D dir;
	public Rect dirRect;
	public Texture2D backBlur;
	public Texture2D backFocus;
	public Rect backRect;
	float backBlurAlpha;
	float backFocusAlpha;
	bool backBlurFadeIn;
	bool backFocusFadeIn;

	public float fadeScale;
	public bool noInputRegistered;
	int imageWidth;
	int imageHeight;
	object screenHeight;
	object screenWidth;
}
