using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Shows the pass or fail dialog for the vehicle and handles taps on the dialog colliders by their
/// object names.
/// </summary>
public class CollisionDetection : MonoBehaviour {
	public GameObject Dialog_TaskFialed;
	public GameObject Dialog_TaskComplete;
	public GameObject Buttons;
	Ray	ray;
	RaycastHit	hit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
		
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray,out hit)) {
				if (hit.collider.name=="TaskFailed_Restart"){
					// Once the scene reloads the next lines run on objects that are about to be
					// destroyed.
					Application.LoadLevel(Application.loadedLevel);
					Buttons.SetActive(true);
					Dialog_TaskFialed.SetActive(false);
				}
				if (hit.collider.name=="TaskFailed_Main"){
					Application.LoadLevel(2);
					Dialog_TaskFialed.SetActive(false);
				}
				if (hit.collider.name=="TaskComplete_Restart"){
					Application.LoadLevel(Application.loadedLevel);
					Buttons.SetActive(true);
					Dialog_TaskComplete.SetActive(false);
				}
				if (hit.collider.name=="TaskComplete_Main"){
					Application.LoadLevel(2);
					Dialog_TaskComplete.SetActive(false);
				}
				if (hit.collider.name=="TaskComplete_Next"){
					// Relies on the level scenes sitting at consecutive build indices.
					Application.LoadLevel(Application.loadedLevel+1);
					Dialog_TaskComplete.SetActive(false);
				}
			}
		}
	}
	void OnTriggerEnter(Collider stop){
		if (stop.collider.name == "stop") {
			if(Application.platform==RuntimePlatform.Android){
				CBExternal.showInterstitial(CBLocation.Default);
                Debug.Log("*** Chartboost Interstitial() Called  ");
			}
			Dialog_TaskComplete.SetActive(true);
			// Scene 9 is the free drive scene loaded by ModeSelection, so it unlocks no level. Level1 is
			// scene 4, so a level unlocks the next one only while that one is still locked.
			if (Application.loadedLevel!=9 && PlayerPrefs.GetInt ("LevelOpen") < Application.loadedLevel-2){
				// GetInt returns 0 when the key is unset; LevelSelection later clamps anything above 5 down to 5.
				PlayerPrefs.SetInt ("LevelOpen", PlayerPrefs.GetInt ("LevelOpen") + 1);
			}
			Buttons.SetActive(false);
			Debug.Log ("Task Complete");
		}
	}

	/// <summary>
	/// Only the object named polySurface1 counts as a failed run.
	/// </summary>
	void OnCollisionEnter(Collision barrier){
		if (barrier.collider.name=="polySurface1") {
			if(Application.platform==RuntimePlatform.Android){
                CBExternal.showInterstitial(CBLocation.Default);
                Debug.Log("*** Chartboost Interstitial() Called  ");
			}
			
			Dialog_TaskFialed.SetActive (true);
			Buttons.SetActive (false);
			Debug.Log("Task Failed");
		}
	}
}
