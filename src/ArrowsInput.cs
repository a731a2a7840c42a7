
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Two on-screen arrows for steering; a finger on an arrow holds it.
/// </summary>
public class ArrowsInput : MonoBehaviour {
	public Graphic leftArrow;
	public Graphic rightArrow;

	/// <summary>
	/// -1 while the left arrow is held, 1 for the right one, 0 for neither or both.
	/// </summary>
	public float GetInput () {
		float input = 0;
		if (IsHeld(rightArrow)) {
			input++;
		}
		if (IsHeld(leftArrow)) {
			input--;
		}
		return input;
	}

	private bool IsHeld (Graphic arrow) {
		for (int i = 0; i < Input.touchCount; i++) {
			if (arrow.rectTransform.rect.Contains(Input.GetTouch(i).position - (Vector2)arrow.transform.position)) {
				return true;
			}
		}
		return false;
	}
}
