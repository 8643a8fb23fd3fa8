/*
 * Runs the level picker. Awake reads LevelOpen from PlayerPrefs and keeps it between 1 and 5. Each
 * frame, Update enables the colliders and hides the cover sprites of the first levelOpen buttons,
 * so only those can be hit. A click loads the scene named after the hit collider, or the previous
 * scene for the back button. On Android, Escape shows an ad and the exit dialog that Start
 * created.
 */
using UnityEngine;
using ChartboostSDK;

public class LevelSelection : MonoBehaviour {
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
	public AudioClip click_sound;
	public AudioSource mainmenuSource;
	public bool check = false;
	public GameObject backBtn;
	private RaycastHit hit;
	[Range(0,5)]
	public int levelOpen;
	public GameObject[] levels;
	void Awake(){
		Debug.Log (PlayerPrefs.GetInt("LevelOpen"));
		// GetInt returns 0 when the key is unset, so a fresh start opens level 1.
		if (PlayerPrefs.GetInt ("LevelOpen") == 0){
			PlayerPrefs.SetInt("LevelOpen",1);
		}
		// Finishing the last level sets 6, but only five level buttons exist, so any value above 5
		// is capped to stay inside levels.
		if (PlayerPrefs.GetInt ("LevelOpen") > 5){
			PlayerPrefs.SetInt("LevelOpen",5);
		}
		levelOpen = PlayerPrefs.GetInt("LevelOpen");
	}
	void Start(){
		mainmenuSource 			   = transform.gameObject.AddComponent<AudioSource>();
		
		if (Application.platform==RuntimePlatform.Android){
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");
		}
	}
	void Update(){
		for (int a= 0; a< levelOpen;a++) {
			levels[a].GetComponent<BoxCollider> ().enabled =true;
			levels[a].GetComponent<SpriteRenderer> ().enabled =false;
		}
		check = Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition),out hit);
		if (check == true) {
			if (Input.GetMouseButtonDown(0))
			{	
				audio.PlayOneShot(click_sound);
				if (hit.collider != null && hit.collider.gameObject!= backBtn)
				{
					// Each level button must be named exactly like its scene, because the collider
					// name is passed to LoadLevel.
					Application.LoadLevel(hit.collider.name);
					
				}
				else{
					// Reached when the hit object is backBtn.
					Application.LoadLevel(Application.loadedLevel-1);
				}
			}
		}
		
		if (Input.GetKeyUp (KeyCode.Escape)&& Application.platform==RuntimePlatform.Android) {
			AdMob.showInterstitial();
			exitClassObject.Call("ShowExitDialog");
		}
	}
}
