
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On-screen steering wheel. The player presses on it and drags around its centre; the wheel turns
/// with the finger up to maximumSteeringAngle and goes back to the centre once released.
/// </summary>
[RequireComponent (typeof(Image))]
public class SteeringWheel : MonoBehaviour {
	public float maximumSteeringAngle = 200f;
	public float wheelReleasedSpeed = 400f;		// Degrees a second back to the centre.

	private float wheelAngle;
	private float wheelPrevAngle;
	private bool wheelBeingHeld;

	void Update () {
		Vector2 direction = Input.mousePosition - transform.position;
		// Clockwise angle of the pointer around the centre, 0 straight up.
		float pointerAngle = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;

		if (Input.GetMouseButtonDown(0) && GetComponent<RectTransform>().rect.Contains(direction)) {
			wheelBeingHeld = true;
			wheelPrevAngle = pointerAngle;
		}
		if (Input.GetMouseButtonUp(0)) {
			wheelBeingHeld = false;
		}

		if (wheelBeingHeld) {
			wheelAngle = Mathf.Clamp(wheelAngle + Mathf.DeltaAngle(wheelPrevAngle, pointerAngle), -maximumSteeringAngle, maximumSteeringAngle);
			wheelPrevAngle = pointerAngle;
		}
		else {
			wheelAngle = Mathf.MoveTowards(wheelAngle, 0, wheelReleasedSpeed * Time.deltaTime);
		}

		// Turning right is clockwise, a negative angle around z.
		transform.rotation = Quaternion.Euler(0, 0, -wheelAngle);
	}

	/// <summary>
	/// -1 for full left to 1 for full right.
	/// </summary>
	public float GetInput () {
		return wheelAngle / maximumSteeringAngle;
	}
}
