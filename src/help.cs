using UnityEngine;

/// <summary>
/// Splash or help scene that moves on to scene 2 on its own after five seconds.
/// </summary>
public class help : MonoBehaviour {
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject;
	// Use this for initialization
	void Start () {
		Invoke("redricet",5);//help scence after 5 sec app will remove
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void redricet(){
		Application.LoadLevel (2);
	}
}
