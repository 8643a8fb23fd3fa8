/*
 * Once at start, scales this object's x scale and x local position by the screen aspect ratio
 * against a 480:800 base. For example, on 1280x800 the factor is 0.6 times 1.6, which is 0.96.
 */
using UnityEngine;

public class MultiResGameObject : MonoBehaviour {
public bool MultiresPosition = true;
public	bool MultiresScale = true;
	// Use this for initialization
	void Start () {
		
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		float x;
		float y;
		float scaleX;
		float scaleY;
		float positionX;
		scaleX = transform.localScale.x;
		scaleY = transform.localScale.y;
		x =  scaleX * 480.0f/800* (screenWidth /screenHeight);
		y =  scaleY * 800.0f/480*(screenWidth/screenHeight); //for landscape
		if (MultiresScale){
			transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
		}
		if (MultiresPosition){
			positionX = transform.localPosition.x *480.0f / 800 *(screenWidth / screenHeight);
			transform.localPosition = new Vector3(positionX,transform.localPosition.y, transform.localPosition.z);
		}
		
	}
}
