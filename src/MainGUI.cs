using UnityEngine;
using System;

[System.Serializable]
public class MainGUI : MonoBehaviour {

	public Texture2D backGround;
	public Texture2D title;
	public Rect titleRect;
	public Texture2D startGameBlur;
	public Texture2D startGameFocus;
	public Rect startGameRect;
	private float startGameBlurAlpha = 0f;
	private float startGameFocusAlpha = 0f;	//alpha setting for different text images
	private bool startGameBlurFadeIn = true;
	private bool startGameFocusFadeIn = false;
	
	public Texture2D teamBlur;
	public Texture2D teamFocus;
	public Rect teamRect;
	private float teamBlurAlpha = 0;
	private float teamFocusAlpha = 0;	//alpha setting for different text images
	private bool teamBlurFadeIn = true;
	private bool teamFocusFadeIn = false;
	
	public Texture2D howBlur;
	public Texture2D howFocus;
	public Rect howRect;
	private float howBlurAlpha = 0;
	private float howFocusAlpha = 0;	//alpha setting for different text images
	private bool howBlurFadeIn = true;
	private bool howFocusFadeIn = false;
	
	public Texture2D quitBlur;
	public Texture2D quitFocus;
	public Texture2D quitQuestion;
	public Rect quitRect;
	private float quitBlurAlpha = 0;
	private float quitFocusAlpha = 0;	//alpha setting for different text images
	private float quitQuestionAlpha = 0;
	private bool quitBlurFadeIn = true;
	private bool quitFocusFadeIn = false;
	private bool quitQuestionFadeIn = false;
	private bool noInputRegistered = true;
	private bool quitSelected = false;

	private float titleAlpha = 0;

	/// <summary>
	/// This is the size the menu rects are authored in. Only the height feeds the GUI scale.
	/// </summary>
	private int imageWidth = 1900;
	private int imageHeight = 1200;
	private int screenHeight;
	private int screenWidth;
	
	/// <summary>
	/// Higher values speed up every fade. The rate is multiplied by Time.deltaTime.
	/// </summary>
	public float fadeScale = 1.5f;

	public GameObject mothRef;
	public GameObject cameraRef;
	private MothController mothControllerScript;
	private MothCamera mothCameraScript;
	
	public bool showMenu = false;
	
	public object fisheye;

	public void Awake()
	{
		// The moth's controller and camera stay off while the menu is up. Nothing in this class
		// turns them back on.
		mothControllerScript = (MothController) mothRef.GetComponent(typeof(MothController));
		mothControllerScript.enabled = false;
		mothCameraScript = (MothCamera) mothRef.GetComponent(typeof(MothCamera));
		mothCameraScript.enabled = false;

		// The screen size is read only here, so the GUI scale does not follow a later change of
		// window size.
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		Screen.showCursor = true;
	}

	public void OnGUI () {
	
		//Draw the background image
		GUI.color = new Color(1.0f,1.0f,1.0f,1.0f);
		// The background is drawn whether or not showMenu is set.
		GUI.DrawTexture(new Rect(0,0,Camera.main.pixelWidth,Camera.main.pixelHeight), backGround, ScaleMode.StretchToFill);
		
		// Inside, rects are in 1900x1200 image space scaled by 0.5*screenHeight/imageHeight; 0.5f
		// comes first so the division stays in floats. A 1080-pixel screen gives 0.5*1080/1200 =
		// 0.45.
		if(showMenu){
			// Shift the origin of the GUI to coordinates (0, 0)
			GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (0.5f*screenHeight/imageHeight, 0.5f*screenHeight/imageHeight, 0.5f));

			GUI.color = new Color(1.0f, 1.0f, 1.0f, titleAlpha);
			GUI.DrawTexture(titleRect, title, ScaleMode.ScaleToFit);
		
			GUI.color = new Color(1.0f, 1.0f, 1.0f, startGameBlurAlpha);
			GUI.DrawTexture(startGameRect, startGameBlur, ScaleMode.ScaleToFit);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, startGameFocusAlpha);
			GUI.DrawTexture(startGameRect, startGameFocus, ScaleMode.ScaleToFit);
			
			GUI.color = new Color(1.0f, 1.0f, 1.0f, teamBlurAlpha);
			GUI.DrawTexture(teamRect, teamBlur, ScaleMode.ScaleToFit);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, teamFocusAlpha);
			GUI.DrawTexture(teamRect, teamFocus, ScaleMode.ScaleToFit);
			
			GUI.color = new Color(1.0f, 1.0f, 1.0f, howBlurAlpha);
			GUI.DrawTexture(howRect, howBlur, ScaleMode.ScaleToFit);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, howFocusAlpha);
			GUI.DrawTexture(howRect, howFocus, ScaleMode.ScaleToFit);
			
			GUI.color = new Color(1.0f, 1.0f, 1.0f, quitBlurAlpha);
			GUI.DrawTexture(quitRect, quitBlur, ScaleMode.ScaleToFit);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, quitFocusAlpha);
			GUI.DrawTexture(quitRect, quitFocus, ScaleMode.ScaleToFit);
			GUI.color = new Color(1.0f, 1.0f, 1.0f, quitQuestionAlpha);
			GUI.DrawTexture(quitRect, quitQuestion, ScaleMode.ScaleToFit);
			
			// checkMouseOver must run before adjustFadeQuantity so that the hover state sets every
			// fade direction before the alphas move.
			checkMouseOver();
			adjustFadeQuantity();
			checkInput();
		}
	}
	
	//Function to handle when the mouse is moved over any of the menu options
	public void checkMouseOver () {
		
		//If the mouse is over the start game text, then fade that in
		if (startGameRect.Contains (Event.current.mousePosition)) {
			startGameBlurFadeIn = false;
			startGameFocusFadeIn = true;
		}
		//Otherwise, we should fade the original start game text back out
		else {
			startGameBlurFadeIn = true;
			startGameFocusFadeIn = false;
		}
		
		//If the mouse is over the team picture text, then fade that in
		if (teamRect.Contains (Event.current.mousePosition)) {
			teamBlurFadeIn = false;
			teamFocusFadeIn = true;
		}
		//Otherwise, we should fade the team text back out
		else {
			teamBlurFadeIn = true;
			teamFocusFadeIn = false;
		}
		
		//If the mouse is over the how to play text, then fade that in
		if (howRect.Contains (Event.current.mousePosition)) {
			howBlurFadeIn = false;
			howFocusFadeIn = true;
		}
		//Otherwise, we should fade the how to play text back out
		else {
			howBlurFadeIn = true;
			howFocusFadeIn = false;
		}
		
		//If the mouse is over the quit image, then fade that in
		if (quitRect.Contains (Event.current.mousePosition)) {
			// While quit is armed, hovering leaves the quit fades alone, so the question image
			// stays on top.
			if (!quitSelected) {
				quitBlurFadeIn = false;
				quitFocusFadeIn = true;
			}
		}
		//Otherwise, we should fade the quit text back out
		else {
			if (!quitSelected) {
				quitBlurFadeIn = true;
				quitFocusFadeIn = false;
			}
			else {
				// Leaving the quit rect disarms quit and hides the question at once rather than
				// fading it.
				quitQuestionAlpha = 0;
				quitBlurFadeIn = true;
				quitFocusFadeIn = false;
				quitSelected = false;
			}
		}
	}
	
	/// <summary>
	/// Each call moves every alpha a share of the remaining gap, which gives an eased fade. At
	/// fadeScale 1.5 and 60 fps, the share is 1.5/60 = 0.025. Mathf.Lerp clamps t, so a long frame
	/// snaps straight to the target.
	/// </summary>
	public void adjustFadeQuantity () {
		
		if (startGameBlurFadeIn) {
			startGameBlurAlpha = Mathf.Lerp (startGameBlurAlpha, 1.0f, Time.deltaTime * fadeScale);	//Regular text
			// These flips at 0.98 and 0.01 only last until the next checkMouseOver call sets the
			// direction again.
			if (startGameBlurAlpha > 0.98f) {
				startGameBlurFadeIn = false;
			}
		}
		else {
			startGameBlurAlpha = Mathf.Lerp (startGameBlurAlpha, 0, Time.deltaTime * fadeScale);	//Regular text
			if (startGameBlurAlpha < 0.01f) {
				startGameBlurFadeIn = true;
			}
		}

		if (startGameFocusFadeIn) {
			startGameFocusAlpha = Mathf.Lerp (startGameFocusAlpha, 1.0f, Time.deltaTime * fadeScale);	//Regular text
			if (startGameFocusAlpha > 0.98f) {
				startGameFocusFadeIn = false;
			}
		}
		else {
			startGameFocusAlpha = Mathf.Lerp (startGameFocusAlpha, 0, Time.deltaTime * fadeScale);	//Regular text
			if (startGameFocusAlpha < 0.01f) {
				startGameFocusFadeIn = true;
			}
		}
		
		if (teamBlurFadeIn) {
			teamBlurAlpha = Mathf.Lerp (teamBlurAlpha, 1.0f, Time.deltaTime * fadeScale);
			if (teamBlurAlpha > 0.98f) {
				teamBlurFadeIn = false;
			}
		}
		else {
			teamBlurAlpha = Mathf.Lerp (teamBlurAlpha, 0, Time.deltaTime * fadeScale);
			if (teamBlurAlpha < 0.01f) {
				teamBlurFadeIn = true;
			}
		}
		
		if (teamFocusFadeIn) {
			teamFocusAlpha = Mathf.Lerp (teamFocusAlpha, 1.0f, Time.deltaTime * fadeScale);
			if (teamFocusAlpha > 0.98f) {
				teamFocusFadeIn = false;
			}
		}
		else {
			teamFocusAlpha = Mathf.Lerp (teamFocusAlpha, 0, Time.deltaTime * fadeScale);
			if (teamFocusAlpha < 0.01f) {
				teamFocusFadeIn = true;
			}
		}
		
		if (howBlurFadeIn) {
			howBlurAlpha = Mathf.Lerp (howBlurAlpha, 1.0f, Time.deltaTime * fadeScale);
			if (howBlurAlpha > 0.98f) {
				howBlurFadeIn = false;
			}
		}
		else {
			howBlurAlpha = Mathf.Lerp (howBlurAlpha, 0, Time.deltaTime * fadeScale);
			if (howBlurAlpha < 0.01f) {
				howBlurFadeIn = true;
			}
		}
		
		if (howFocusFadeIn) {
			howFocusAlpha = Mathf.Lerp (howFocusAlpha, 1.0f, Time.deltaTime * fadeScale);
			if (howFocusAlpha > 0.98f) {
				howFocusFadeIn = false;
			}
		}
		else {
			howFocusAlpha = Mathf.Lerp (howFocusAlpha, 0, Time.deltaTime * fadeScale);
			if (howFocusAlpha < 0.01f) {
				howFocusFadeIn = true;
			}
		}
		
		if (quitBlurFadeIn) {
			quitBlurAlpha = Mathf.Lerp (quitBlurAlpha, 1.0f, Time.deltaTime * fadeScale);
			if (quitBlurAlpha > 0.98f) {
				quitBlurFadeIn = false;
			}
		}
		else {
			quitBlurAlpha = Mathf.Lerp (quitBlurAlpha, 0, Time.deltaTime * fadeScale);
			if (quitBlurAlpha < 0.01f) {
				quitBlurFadeIn = true;
			}
		}
		
		if (quitFocusFadeIn) {
			quitFocusAlpha = Mathf.Lerp (quitFocusAlpha, 1.0f, Time.deltaTime * fadeScale);
			if (quitFocusAlpha > 0.98f) {
				quitFocusFadeIn = false;
			}
		}
		else {
			quitFocusAlpha = Mathf.Lerp (quitFocusAlpha, 0, Time.deltaTime * fadeScale);
			if (quitFocusAlpha < 0.01f) {
				quitFocusFadeIn = true;
			}
		}
		
		// The title has no threshold and keeps easing towards 1 for as long as the menu is shown.
		titleAlpha = Mathf.Lerp(titleAlpha, 1, Time.deltaTime * fadeScale);
	}
	
	//Checks to see if any of the options have been selected
	public void checkInput () {
		// Input.GetMouseButtonDown stays true for the whole frame while OnGUI runs once per GUI
		// event. A handled click clears the flag and only a call without the press sets it again,
		// so one click cannot both arm and confirm quit.
		if (Input.GetMouseButtonDown (0) && noInputRegistered) {
			
			//If the mouse clicks at the start text, then we should branch to the start game script
			if (startGameRect.Contains (Event.current.mousePosition)) {
				noInputRegistered = false;
				((Behaviour) this.GetComponent("MainGUI")).enabled = false;
				Screen.showCursor = false;
				StartCoroutine(((IntroCinematic) this.GetComponent(typeof(IntroCinematic))).overTheDesk());
				Screen.showCursor = false;
			}
			//If the mouse clicks on the how to play text, then we should go to the how to play screen
			else if (howRect.Contains (Event.current.mousePosition)) {
				noInputRegistered = false;
				((Behaviour) this.GetComponent("MainGUI")).enabled = false;
				((Behaviour) this.GetComponent("HelpGUI")).enabled = true;
				print ("Show How screen");
			}
			else if (teamRect.Contains (Event.current.mousePosition)) {
				noInputRegistered = false;
				((Behaviour) this.GetComponent("MainGUI")).enabled = false;
				((Behaviour) this.GetComponent("NameGUI")).enabled = true;
				print ("Show Team screen");
			}
			//If the mouse clicks on the quit text, then we should quit the app
			else if (quitRect.Contains (Event.current.mousePosition)) {
				noInputRegistered = false;
				if (!quitSelected) {
					// The first click only arms quit by showing the question at full alpha. A
					// later click on the same rect quits.
					quitSelected = true;
					quitQuestionAlpha = 1;
				}
				else { 
					((Behaviour) this.GetComponent("MainGUI")).enabled = false;
					Application.Quit();
					print ("Quit the game");
					Application.Quit();
				}
			}
		}
		else if (!Input.GetMouseButtonDown (0)) {
			noInputRegistered = true;
		}
	}
}
