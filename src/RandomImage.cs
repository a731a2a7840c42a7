/*
 * Sets the Image to one sprite chosen at random from the list when it starts, and leaves it as it
 * is if the list is empty.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Image))]
public class RandomImage : MonoBehaviour {
	public Sprite[] images = new Sprite[0];
	
	private Image image;

	void Start () {
		image = this.GetComponent<Image>();
		
		if (images.Length > 0) {
			// The int max of Random.Range is exclusive, so the index stays within 0 to Length-1.
			image.sprite = images[Random.Range(0, images.Length)];
		}
	}
}
