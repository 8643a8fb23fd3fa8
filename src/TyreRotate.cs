using UnityEngine;

public class TyreRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame rotates by the object's own x and y position as degrees on those axes, plus
		// 20 degrees per second around z.
		transform.Rotate (transform.position.x, transform.position.y, 20f*Time.deltaTime);
	}
}
