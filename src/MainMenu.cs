/*
 * Runs the title screen. Start clears saved preferences, starts the ad services and an
 * interstitial, loops the menu music on an AudioSource it adds, and on Android prepares the native
 * exit dialog. Each click is tested against the Play, More and Feedback objects through Mybutton:
 * Play loads scene 1, More opens a store page and Feedback sends a mail. On Android, Escape shows
 * an ad and the exit dialog.
 */
using UnityEngine;
using ChartboostSDK;

public class MainMenu : MonoBehaviour {
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
	public AudioClip sound_touch;
	public AudioSource mainmenuSource;
	public AudioClip Menubackground;
	public GameObject Buttons;
	public GameObject PlayButton;
	public GameObject FeedbackButton;
	public GameObject MoreButton;
	private Ray ray;
	private RaycastHit hit;
	// Use this for initialization
	void Start () {
		// Deletes every key, LevelOpen included, so each visit to this menu leaves only the first
		// level open once LevelSelection reads 0.
		PlayerPrefs.DeleteAll ();
		AdMob.Initialize();
		AdMob.StartAdMob();
		AdMob.showInterstitial();
		mainmenuSource 			   = transform.gameObject.AddComponent<AudioSource>();
		mainmenuSource.clip        = Menubackground;
		mainmenuSource.loop        = true;
		mainmenuSource.playOnAwake = false;
		mainmenuSource.rolloffMode = AudioRolloffMode.Linear;
		mainmenuSource.Play();

		AdNetworkID_Android.LoadAdNetworks();
		if (Application.platform==RuntimePlatform.Android){
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			// HitChecker calls through the static Mybutton.mybutton field, so a Mybutton whose
			// Start has already run must exist in the scene.
			if (Mybutton.HitChecker(PlayButton,Camera.main)) {
				audio.PlayOneShot(sound_touch);
				mainmenuSource.PlayDelayed(5);
				Application.LoadLevel(1);
				}
				if (Mybutton.HitChecker(MoreButton)) {
					audio.PlayOneShot (sound_touch);
					Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Game+Studio");
				}
				if (Mybutton.HitChecker(FeedbackButton)) {
					audio.PlayOneShot (sound_touch);
					AdNetwork.SendFeedbackMail();
				}
		}
		if (Input.GetKeyUp(KeyCode.Escape)){
			if(Application.platform==RuntimePlatform.Android){
				AdMob.showInterstitial();
				exitClassObject.Call("ShowExitDialog");
			}
		}
	}
}
