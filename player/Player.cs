// The host's part that Unity plays on the phone: the ten scenes in build order, each built in code as
// its scene file would hold it, run as the Android player on a 1280x720 screen, with taps typed in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Player {
	List<MonoBehaviour> scripts = new List<MonoBehaviour> ();

	public static void Main () {
		Player player = new Player ();
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			player.Run (line);
		}
	}

	public Player () {
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1280;
		Screen.height = 720;
		Engine.scenes.Clear ();
		Add ("MainMenu", MainMenuScene);
		Add ("help", () => Menu<help> ());
		Add ("ModeSelection", ModeSelectionScene);
		Add ("LevelSelection", LevelSelectionScene);
		for (int i = 1; i <= 5; i++) {
			Add ("Level" + i, LevelScene);
		}
		Add ("FreeDrive", LevelScene);
		Application.LoadLevel (0);
		Frame ();
	}

	// tap NAME, back, wait SECONDS, show NAME
	public void Run (string line) {
		string[] words = line.Trim ().Split (' ', 2);
		string name = words.Length > 1 ? words[1] : "";
		GameObject target;
		switch (words[0]) {
		case "tap":
			if ((target = Find (name)) == null) return;
			Input.mousePosition = Camera.main.WorldToScreenPoint (target.transform.position);
			Engine.mouseDown = true;
			Frame ();
			break;
		case "back":
			Engine.keyUp = KeyCode.Escape;
			Frame ();
			break;
		case "wait":
			for (int frames = (int)Math.Round (float.Parse (name) / Time.deltaTime); frames > 0; frames--) {
				Frame ();
			}
			break;
		case "show":
			if ((target = Find (name)) == null) return;
			SpriteRenderer renderer = target.GetComponent<SpriteRenderer> ();
			BoxCollider box = target.GetComponent<BoxCollider> ();
			Console.WriteLine (name + ": active " + target.activeInHierarchy + ", position " + target.transform.position
				+ ", rotation " + target.transform.rotation + ", scale " + target.transform.localScale
				+ (renderer == null ? "" : ", sprite " + (renderer.sprite == null ? "none" : renderer.sprite.name) + (renderer.enabled ? "" : " (off)"))
				+ (box == null ? "" : ", collider " + (box.enabled ? "on" : "off")));
			break;
		default:
			Console.WriteLine ("commands: tap NAME, back, wait SECONDS, show NAME, quit");
			break;
		}
	}

	public GameObject Find (string name) {
		GameObject found = Engine.objects.Find (o => o.name == name);
		if (found == null) Console.WriteLine (name + " isn't in this scene");
		return found;
	}

	// One frame, and one more where it loaded a scene, so that the new scene has started.
	void Frame () {
		if (Engine.Step ()) Engine.Step ();
	}

	// Builds a scene, then fills each script's empty GameObject fields with the objects of the
	// field's name, and its AudioClip fields with clips of the field's name.
	void Add (string name, Action build) {
		Engine.scenes.Add ((name, () => {
			scripts.Clear ();
			build ();
			foreach (MonoBehaviour script in scripts) {
				foreach (FieldInfo field in script.GetType ().GetFields ()) {
					if (field.FieldType == typeof (GameObject) && field.GetValue (script) == null) {
						field.SetValue (script, Engine.objects.Find (o => o.name == field.Name));
					}
					if (field.FieldType == typeof (AudioClip)) {
						field.SetValue (script, new AudioClip { name = field.Name });
					}
				}
			}
		}));
	}

	T Script<T> (GameObject o) where T : MonoBehaviour, new () {
		T script = o.AddComponent<T> ();
		scripts.Add (script);
		return script;
	}

	static GameObject Make (string name, GameObject parent, float x, float y, float z) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.localPosition = new Vector3 (x, y, z);
		return o;
	}

	static GameObject Button (string name, GameObject parent, float x, float y, string sprite = null) {
		GameObject button = Make (name, parent, x, y, 0);
		button.AddComponent<BoxCollider> ();
		if (sprite != null) button.AddComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> (sprite);
		return button;
	}

	// A camera, and the menu script on an object with the click sound's AudioSource.
	GameObject Menu<T> () where T : MonoBehaviour, new () {
		Make ("Main Camera", null, 0, 0, -10).AddComponent<Camera> ();
		GameObject menu = Make (typeof (T).Name, null, 0, 0, 0);
		menu.AddComponent<AudioSource> ();
		Script<T> (menu);
		return menu;
	}

	void MainMenuScene () {
		Script<Mybutton> (Menu<MainMenu> ());
		GameObject buttons = Make ("Buttons", null, 1, 0, 0);
		Script<MultiResGameObject> (buttons);
		Button ("PlayButton", buttons, 0, 2);
		Button ("MoreButton", buttons, 0, 0);
		Button ("FeedbackButton", buttons, 0, -2);
	}

	void ModeSelectionScene () {
		Script<Mybutton> (Menu<ModeSelection> ());
		Button ("careerMode", null, -3, 0);
		Button ("freeDriveMode", null, 3, 0);
		Button ("back", null, -7, 4);
	}

	void LevelSelectionScene () {
		LevelSelection selection = Menu<LevelSelection> ().GetComponent<LevelSelection> ();
		selection.levels = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			selection.levels[i] = Button ("Level" + (i + 1), null, i * 3 - 6, 1);
			selection.levels[i].GetComponent<BoxCollider> ().enabled = false;
			selection.levels[i].AddComponent<SpriteRenderer> ();
		}
		Button ("backBtn", null, -7, 4);
	}

	// The truck on its wheels, with its light and camera; the driving buttons and the dialogs sit in
	// front of the camera. The stop lies ahead and the barrier further on.
	void LevelScene () {
		GameObject truck = Make ("truck", null, 0, 1, 0);
		truck.AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 4);
		truck.AddComponent<AudioSource> ();
		Script<MoveForward> (truck);
		Script<CollisionDetection> (truck);
		for (int i = 1; i <= 8; i++) {
			Make ("wheel" + i, truck, i % 2 * 2 - 1, -1, i / 2 - 2);
		}
		Make ("light", truck, 0, 0, 2).SetActive (false);
		GameObject view = Make ("Main Camera", Make ("camra_rotate", truck, 0, 0, 0), 0, 2, -10);
		view.AddComponent<Camera> ();
		GameObject buttons = Make ("Buttons", view, 0, 0, 1);
		Button ("paused", buttons, -7, 4);
		Button ("gar", buttons, 7, -4, "Controls/btns1");
		Button ("Break", buttons, 5, -4);
		Button ("horn", buttons, -7, -4, "btns/horn");
		Button ("camra", buttons, -5, -4, "btns/camra");
		Button ("diper", buttons, -3, -4);
		Dialog (view, "Dialog_paused", 2, "Pause_Resume", "Pause_Restart", "Pause_Main");
		Dialog (view, "Dialog_TaskFialed", 0, "TaskFailed_Restart", "TaskFailed_Main");
		Dialog (view, "Dialog_TaskComplete", -2, "TaskComplete_Restart", "TaskComplete_Main", "TaskComplete_Next");
		BoxCollider stop = Make ("stop", null, 0, 0, 30).AddComponent<BoxCollider> ();
		stop.isTrigger = true;
		stop.size = new Vector3 (6, 4, 1);
		GameObject barrier = Make ("polySurface1", null, 0, 0, 150);
		barrier.AddComponent<BoxCollider> ().size = new Vector3 (8, 0.5f, 0.5f);
		Script<BarrierMove> (barrier);
		Script<TyreRotate> (Make ("tyre", null, 0, 0, 170));
	}

	static void Dialog (GameObject view, string name, float y, params string[] buttons) {
		GameObject dialog = Make (name, view, 0, 0, 1);
		for (int i = 0; i < buttons.Length; i++) {
			Button (buttons[i], dialog, i * 2 - 2, y);
		}
		dialog.SetActive (false);
	}
}
