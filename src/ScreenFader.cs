using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour {
	public float fadeSpeed = 1.5f;          // Speed that the logo fades in and out.
	public float showLogoDelay = 5;
	public string nextLevelName;

	/// <summary>
	/// Only alpha differs, 0 hidden and 240 shown; white for an Image, the text's own colour for a
	/// Text.
	/// </summary>
	private Color32 colorHidden = new Color32(255, 255, 255, 0);
	private Color32 colorShown = new Color32(255, 255, 255, 240);
	private bool up = true;				// Whether or not the scene is still fading in.
	
	private Image image;
	private Text text;

	void Awake ()
	{
		image = this.GetComponent<Image> ();
		text = this.GetComponent<Text> ();
		if (image) {
			image.color = colorHidden;
		}
		if (text) {
			colorHidden = new Color(text.color.r, text.color.g, text.color.b, 0);
			// Color takes 0..1 floats, so alpha 240 here is far above 1 and lerps toward an
			// over-range target.
			colorShown = new Color(text.color.r, text.color.g, text.color.b, 240);
			text.color = colorHidden;
		}
		
		// Fades in until showLogoDelay seconds pass, then fades out.
		Invoke ("ShowLogo", showLogoDelay);
	}

	void ShowLogo () {
		up = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(image) {
			if (up) {
				image.color = Color32.Lerp (image.color, colorShown, fadeSpeed * Time.deltaTime);
			} 
			else {
				image.color = Color32.Lerp (image.color, colorHidden, fadeSpeed * Time.deltaTime);
				
				// Once faded out, the next scene loads by name; the call repeats each frame until
				// the switch happens.
				if (image.color.a <= 0.01f) {
					if (nextLevelName != null && !nextLevelName.Equals (string.Empty)) {
						Application.LoadLevel(nextLevelName);
					}
				}
			}
		} 
		else if (text) {
			if (up) {
				text.color = Color32.Lerp (text.color, colorShown, fadeSpeed * Time.deltaTime);
			} 
			else {
				text.color = Color32.Lerp (text.color, colorHidden, fadeSpeed * Time.deltaTime);
				
				if (text.color.a <= 0.01f) {
					if (nextLevelName != null && !nextLevelName.Equals (string.Empty)) {
						Application.LoadLevel(nextLevelName);
					}
				}
			}	
		}
	}
}
