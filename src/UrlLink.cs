/*
 * Opens the given URL through Application.OpenURL, typically wired to a UI event.
 */
using UnityEngine;

public class UrlLink : MonoBehaviour {

	public void OpenUrl (string url) {
		Application.OpenURL (url);
	}
}
