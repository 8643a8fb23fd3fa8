/*
 * Provides static click tests. HitChecker forwards to the instance that Start stores in mybutton;
 * it raycasts from the pointer and reports whether the hit collider belongs to the given object.
 * The one-argument form uses Camera.main.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour {
	RaycastHit	hit;
	Ray ray;
	/// <summary>
	/// Holds only the most recently started Mybutton, and HitChecker depends on it being set.
	/// </summary>
	public static Mybutton mybutton;
	void Start () {
		mybutton=this;
	}
	public static bool HitChecker(GameObject button){
		return mybutton.Basichit (button);
				}
	public static bool HitChecker(GameObject button,Camera hcamera){
		return mybutton.Basichit (button,hcamera);
	}
	

	public bool Basichit(GameObject button){
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray,out hit)){			
			if (hit.collider.gameObject ==button){
				return true;
			}
				else{	
				return false;}
		}
		else {
						return false;
				}
	}
	public bool Basichit(GameObject button,Camera camera){
		ray = camera.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray,out hit)){			
			if (hit.collider.gameObject ==button){
				return true;
			}
			else{	
				return false;}
		}
		else {
			return false;
		}
	}
}
