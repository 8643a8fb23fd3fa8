using UnityEngine;

public class MultiResGameObject : MonoBehaviour {
public bool MultiresPosition = true;
public	bool MultiresScale = true;
	// Use this for initialization
	void Start () {
		
		// The names are swapped on purpose, since the screen is in landscape.
		float height = Screen.width; //landscape
		float width = Screen.height; //landscape
		float x;
		float y;
		float x2;
		float y2;
		float z;
		x2 = transform.localScale.x;
		y2 = transform.localScale.y;
		// Scales against an 800x480 design; on 1280x720 the factor is 0.6 × (1280/720) ≈ 1.067.
		x =  x2 * 480.0f/800* (height /width);
		// y is computed but never applied.
		y =  y2 * 800.0f/480*(height/width); //for landscape
		if (MultiresScale){
			transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
		}
		if (MultiresPosition){
			// x position is scaled by the same factor as the x scale.
			z = transform.localPosition.x *480.0f / 800 *(height / width);
			transform.localPosition = new Vector3(z,transform.localPosition.y, transform.localPosition.z);
		}
		
	}
}
