/*
 * Drives the vehicle along world z and handles its on-screen controls. Each click raycasts from
 * the main camera, and the hit object picks pause, gear (start), brake, horn, camera swap or light
 * toggle. A second raycast in the same frame handles the pause dialog's Resume, Restart and Main
 * buttons. isStart accelerates the vehicle and spins the eight wheels, isBreak slows it, and
 * wasStart remembers the running state across a pause.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour {
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
	public float speed;
	public GameObject Buttons;
	public GameObject paused;
	public GameObject gar;
	public GameObject Break;
	public GameObject horn;
	public GameObject camra;
	public GameObject diper;
	public GameObject light;
	public GameObject wheel1;
	public GameObject wheel2;
	public GameObject wheel3;
	public GameObject wheel4;
	public GameObject wheel5;
	public GameObject wheel6;
	public GameObject wheel7;
	public GameObject wheel8;
	public GameObject camra_rotate;
	public GameObject Dialog_paused;
	public AudioClip hornSound;
	public AudioSource soundSource;
	private bool isStart;
	private bool isBreak;
	private bool wasStart;
	/// <summary>
	/// True while light is inactive; the diper button flips this flag and the light together.
	/// </summary>
	private bool isLightOff = true;
	private bool checkSprite = true;
	private Sprite gar1;
	private Sprite gar2;
	private Sprite horn1;
	private Sprite horn2;
	private Sprite camera1;
	private Sprite camera2;
	private RaycastHit hit;
	private Ray ray;
	private bool isCameraView = true;
	private bool isCameraView2;
	private int sp;
	// Use this for initialization
	void Start () {
		soundSource= transform.gameObject.AddComponent<AudioSource>();
		
		gar1 = Resources.Load<Sprite> ("Controls/btns1");
		gar2 = Resources.Load<Sprite> ("Controls/btns");
		horn1 = Resources.Load<Sprite>("btns/horn");
		horn2 = Resources.Load<Sprite> ("btns/press/hornp");
		camera1 = Resources.Load<Sprite>("btns/camra");
		camera2 = Resources.Load<Sprite> ("btns/press/camra");
		if (Application.platform==RuntimePlatform.Android){
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray,out hit)){			
				if (hit.collider.gameObject ==paused){
					audio.volume = 0f;
					// Saves whether the vehicle was driving so Resume can restore it, then clears
					// both flags to freeze movement.
					wasStart=isStart;
					isStart=false;
					isBreak=false;
					LeadBoltWrapper.LoadAlert();
					Dialog_paused.SetActive (true);
					Buttons.SetActive (false);
				}
				if (hit.collider.gameObject == gar){
					isBreak=false;
					isStart=true;
					gar.GetComponent<SpriteRenderer>().sprite = gar2;	
				}
				if (hit.collider.gameObject ==camra){
					camra.GetComponent<SpriteRenderer>().sprite=camera2;
					// The camera cycles through three views: +314, then -274, then -40 degrees
					// about y. These sum to 0, so the third tap returns to the first view.
					if (isCameraView){
						camra_rotate.transform.Rotate (0,314,0);
						isCameraView=false;
						isCameraView2=true;
					}
					else if(isCameraView2){
						camra_rotate.transform.Rotate (0,-274,0);
						isCameraView2 = false;
					}
					else{
						camra_rotate.transform.Rotate (0,-40,0);
						isCameraView=true;
					}
					// Restores the normal camera sprite two seconds later, as hornSpriteChange
					// does for the horn.
					Invoke("cameraSpriteChange",2);	
				}
				// Braking can only begin while speed is above 0.
				if (hit.collider.gameObject == Break && speed >0){
					isBreak=true;
				}

				if (hit.collider.gameObject ==horn){
					horn.GetComponent<SpriteRenderer>().sprite=horn2;
					audio.PlayOneShot(hornSound);
					Invoke("hornSpriteChange",2);
				}
				if (hit.collider.gameObject ==diper){
					if (isLightOff){
						light.SetActive (true);
						isLightOff = false;
					}
					else{
						light.SetActive (false);
						isLightOff = true;
					}
				}

				}
		}
		
		if (isStart) {
						// Moves along world z by speed units per second, whatever way the vehicle
						// faces.
						transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z+ Time.deltaTime*speed);
						wheel1.transform.Rotate (0, 0, speed*Time.deltaTime);
						wheel2.transform.Rotate (0, 0, speed*Time.deltaTime);
						wheel3.transform.Rotate (0, 0, speed*Time.deltaTime);
						wheel4.transform.Rotate (0, 0, speed*Time.deltaTime);
						wheel5.transform.Rotate (0, 0, speed*Time.deltaTime);
						wheel6.transform.Rotate (0, 0, speed*Time.deltaTime);
						wheel7.transform.Rotate (0, 0, speed*Time.deltaTime);
						wheel8.transform.Rotate (0, 0, speed*Time.deltaTime);
						// Speed rises 0.1 per frame while under 30, so reaching 30 from 0 takes
						// about 300 frames however long they last.
						if (speed <30){
							speed+=0.1f;
						}
				}

				// Each frame moves at the current speed, resets the gear sprite, then lowers speed
				// by 0.2. isBreak clears once speed drops below 0, and gear must be tapped to
				// drive again.
				if (isBreak) {
						isStart=false;
						transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z+ Time.deltaTime*speed);
						gar.GetComponent<SpriteRenderer>().sprite=gar1;
						if (speed >0){
							speed-=.2f;
						}
						if (speed <0){
							isBreak=false;
						}
				}
	 

		// Raycasts again in the same frame, so one click is checked against both the controls
		// above and the pause dialog buttons.
		if (Input.GetMouseButtonDown(0)) {		
			ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray,out hit)){
				if (hit.collider.name=="Pause_Resume"){
					audio.volume=1f;
					isStart=wasStart;
					Dialog_paused.SetActive (false);
					Buttons.SetActive (true);
				}
				if (hit.collider.name=="Pause_Restart"){
					audio.volume=0f;
					Application.LoadLevel(Application.loadedLevel);                             
					Dialog_paused.SetActive (false);
					Buttons.SetActive (true);
				}
				if (hit.collider.name=="Pause_Main"){
					Application.LoadLevel(2);
					AdMob.showInterstitial();
					Dialog_paused.SetActive (false);
				}

			}
		}
		
		if (Input.GetKeyUp (KeyCode.Escape)&& Application.platform==RuntimePlatform.Android) {
			AdMob.showInterstitial();
			// wasStart is saved only when the dialog is not already open, so a second Escape
			// cannot overwrite it with false.
			if (!Dialog_paused.activeInHierarchy) wasStart=isStart;
			Dialog_paused.SetActive(true);
			isStart=false;
			isBreak=false;
			Buttons.SetActive (false);
		}
	}
	/// <summary>
	/// Any collision stops driving but keeps speed, so tapping gear resumes at the earlier speed.
	/// </summary>
	void OnCollisionEnter(){
		isStart=false;
		isBreak=false;
	}

void hornSpriteChange(){
		horn.GetComponent<SpriteRenderer>().sprite=horn1;
	}
	void cameraSpriteChange(){
		camra.GetComponent<SpriteRenderer>().sprite=camera1;
	}
}
