/*
 * Runs the mode menu. Start loops the menu music on an added AudioSource and, on Android, creates
 * the native exit dialog. Career mode shows an interstitial and loads scene 3, free drive loads
 * scene 9, and back loads scene 0. On Android, Escape shows an ad and the exit dialog.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour {
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
	public GameObject freeDriveMode;
	public GameObject careerMode;
	public GameObject back;
	public AudioSource mainmenuSource;
	public AudioClip Menubackground;
	// Use this for initialization
	void Start () {
		mainmenuSource 			   = transform.gameObject.AddComponent<AudioSource>();
		mainmenuSource.clip        = Menubackground;
		mainmenuSource.loop        = true;
		mainmenuSource.playOnAwake = false;
		mainmenuSource.rolloffMode = AudioRolloffMode.Linear;
		mainmenuSource.Play();
		if (Application.platform==RuntimePlatform.Android){
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			if (Mybutton.HitChecker (careerMode,Camera.main)){
				AdMob.showInterstitial();
				Application.LoadLevel(3);
			}
			if (Mybutton.HitChecker(freeDriveMode)){
				// CollisionDetection skips unlocking a level when scene 9 is loaded.
				Application.LoadLevel(9);
			}
			if (Mybutton.HitChecker(back)){
				Application.LoadLevel(0);
			}
		}
		if (Input.GetKeyUp(KeyCode.Escape)&& Application.platform==RuntimePlatform.Android){
			AdMob.showInterstitial();
			exitClassObject.Call("ShowExitDialog");
		}
	}
}
