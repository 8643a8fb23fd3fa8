/*
 * Swings this object about its z axis: it turns one way until the z component of the rotation
 * quaternion reaches -0.22. It then turns back 0.1 degrees per frame for about 45 degrees and
 * repeats.
 */
using UnityEngine;

public class BarrierMove : MonoBehaviour {
	public float rotateSpeed;
	public float r;
	public float back;
	private bool isWait=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isWait) {
			if (r > -0.22f) {
				rotateSpeed=0.02f + Time.deltaTime;
				transform.Rotate (0, 0, rotateSpeed);
			} else {
				isWait=false;
				back=0f;
			}
		} else {
			back -=0.1f;
			transform.Rotate (0,0,-0.1f);
			if (back <-45f) {
				isWait =true;
			}		
		}
		r = transform.rotation.z;
	}

}
