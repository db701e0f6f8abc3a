/*
 * Turns one typed command into engine frames, HUD button calls, simulated taps, vehicle moves and
 * contacts, or steering-wheel touches, then reports what "look" found or a one-line status. Run
 * splits the line into words and hands them to Do. Do looks up the car script, the driven vehicle
 * (TempCar), the HUD and the wheel again on every call, so each command acts on whatever scene the
 * engine holds at that moment. An exception from a command becomes a "cannot" line instead of
 * reaching the caller. Any command that returns null is followed by Status, which reads the saves,
 * HUD labels, camera rig and music volumes.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Turns one typed command into what the engine and the player would do: frames, HUD buttons, taps,
/// the driven vehicle's moves and contacts, touches on the steering wheel. Returns the status line,
/// or what "look" saw.
/// </summary>
public static class Commands {
	/// <summary>
	/// A blank or all-space line leaves w empty, so Do is skipped and only the status comes back.
	/// Commands that only act return null from Do and are answered with the status; "look" and
	/// unknown words return their own text.
	/// </summary>
	public static string Run(string line){
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			if(w.Length > 0){
				string seen = Do(w);
				if(seen != null){
					return seen;
				}
			}
		} catch(Exception e){
			// Typical causes are a missing word (w[1] out of range), a number that fails to parse,
			// or a null object when the command's target is not in the scene, for example "start"
			// with no Car.
			return "cannot " + line + ": " + e.Message;
		}
		return Status();
	}

	static string Do(string[] w){
		// These lookups run before the switch, so each one is null when its object is absent, and
		// only a command that uses it then fails. Car goes through GameObject.Find directly, while
		// the others use Find below, which falls back to Engine.Scene.
		MainCarScript mcs = GameObject.Find("Car") == null ? null : GameObject.Find("Car").GetComponent<MainCarScript>();
		GameObject vehicle = mcs == null ? null : mcs.TempCar;
		HUD_CameraScript hud = Find("UI Root") == null ? null : Find("UI Root").GetComponent<HUD_CameraScript>();
		GameObject wheel = Find("SteeringWheel");
		switch(w[0]){
		case "frames":
			Engine.Frames(int.Parse(w[1]));
			break;
		case "start":
			mcs.StartCarFunction();
			break;
		case "pause":
			hud.PauseButton();
			break;
		case "flashback":
			hud.FlashBackButton();
			break;
		case "drive":
			hud.DriveButton();
			break;
		case "slide":
			Find("NGUISlider").GetComponent<UISlider>().value = F(w[1]);
			break;
		case "click":
			// The UI camera sits at (0, 1000, 0), and WorldToScreenPoint subtracts its position,
			// so a button built at (x, 1000+y, 10) maps to screen (x, y, 10). buttonDown = 0 lasts
			// one frame, because Engine.Frame sets it back to -1 at its end.
			Input.mousePosition = Find("UICamera").camera.WorldToScreenPoint(Find(w[1]).transform.position);
			Input.buttonDown = 0;
			Engine.Frame();
			break;
		case "move":
			// Only x and z change; the vehicle keeps its height.
			vehicle.transform.position = new Vector3(F(w[1]), vehicle.transform.position.y, F(w[2]));
			break;
		case "speed":
			// The velocity runs along the vehicle's facing, so a negative number drives it
			// backwards.
			vehicle.rigidbody.velocity = vehicle.transform.forward * F(w[1]);
			break;
		case "enter":
		case "leave":
			// Each side gets the message with the other side's collider, so both scripts see the
			// contact.
			string trigger = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
			GameObject entered = Find(w[1]);
			vehicle.SendMessage(trigger, entered.GetComponent<Collider>());
			entered.SendMessage(trigger, vehicle.GetComponent<Collider>());
			break;
		case "hit":
		case "part":
			string contact = w[0] == "hit" ? "OnCollisionEnter" : "OnCollisionExit";
			GameObject hit = Find(w[1]);
			// With a third word the contact is between two named objects; otherwise it is between
			// the named object and the vehicle. Each Collision carries the other object.
			GameObject other = w.Length > 2 ? Find(w[2]) : vehicle;
			other.SendMessage(contact, new Collision(hit));
			hit.SendMessage(contact, new Collision(other));
			break;
		case "press":
			// The frame between the move and OnPress lets HUD_CameraScript.Update copy the pointer
			// into TouchPosition first.
			Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
			Engine.Frame();
			wheel.SendMessage("OnPress", true);
			break;
		case "drag":
			Vector3 from = Input.mousePosition;
			Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
			Engine.Frame();
			// The delta is measured from the previous pointer position. For example, moving from
			// (100, 200) to (130, 180) sends (30, -20).
			wheel.SendMessage("OnDrag", new Vector2(Input.mousePosition.x - from.x, Input.mousePosition.y - from.y));
			break;
		case "release":
			wheel.SendMessage("OnPress", false);
			break;
		case "look":
			// Every scene object with that name is listed, active or not, one line each.
			string[] seen = Engine.Scene.Where(go => go.name == w[1]).Select(Look).ToArray();
			return seen.Length == 0 ? "no object " + w[1] : string.Join("\n", seen);
		default:
			return "unknown command: " + w[0];
		}
		return null;
	}

	/// <summary>
	/// An active object of that name, else an inactive one.
	/// </summary>
	public static GameObject Find(string name){
		// The fallback scans Engine.Scene, so it also reaches objects that were built inactive,
		// such as the pause menu and the tutorial steps.
		return GameObject.Find(name) ?? Engine.Scene.FirstOrDefault(go => go.name == name);
	}

	/// <summary>
	/// Renderer, widget, label and animation fields are added only when those components exist.
	/// Alphas use three decimals with a dot. Reading go.animation["idle"] creates that state, with
	/// speed 1, if it was missing.
	/// </summary>
	static string Look(GameObject go){
		string seen = go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position + " rotation=" + go.transform.eulerAngles
			+ " parent=" + (go.transform.parent == null ? "none" : go.transform.parent.name) + " rigidbody=" + (go.rigidbody != null);
		if(go.renderer != null){
			Material m = go.renderer.material;
			seen += " shown=" + go.renderer.enabled + " alpha=" + m.color.a.ToString("F3", CultureInfo.InvariantCulture) + " texture=" + (m.mainTexture == null ? "none" : m.mainTexture.name);
		}
		if(go.GetComponent<UIWidget>() != null){
			seen += " alpha=" + go.GetComponent<UIWidget>().color.a.ToString("F3", CultureInfo.InvariantCulture);
		}
		if(go.GetComponent<UILabel>() != null){
			seen += " text=\"" + go.GetComponent<UILabel>().text + "\"";
		}
		if(go.animation != null){
			seen += " idle=" + go.animation["idle"].speed;
		}
		return seen;
	}

	/// <summary>
	/// scene, Pause, level_comp, level_failed, TimesParked, CarMode, TimeLabel, CollectedStarsLabel,
	/// score, MoneyLabel, LevelLabel, health bar width, camera distance and pivot angles, arrow yaw,
	/// wheelAngleScaledToOne, music volumes, the GameMode pref.
	/// </summary>
	public static string Status(){
		// The car section is skipped when Car is not found. Inside it, HealthBar, the camera rig,
		// its pivots and SteeringWheel are all assumed to exist.
		string status = "scene=" + Application.loadedLevelName;
		GameObject car = GameObject.Find("Car");
		if(car != null){
			MainCarScript mcs = car.GetComponent<MainCarScript>();
			Save_score saves = mcs.saves;
			Transform rig = car.transform.Find("Car Camera Rig1");
			GameObject arrow = GameObject.Find("Arrow");
			status += " pause=" + saves.Pause + " comp=" + saves.level_comp + " failed=" + saves.level_failed + " parked=" + mcs.TimesParked + " mode=" + mcs.CarMode
				+ " time=" + Label("TimeLabel") + " stars=" + Label("CollectedStarsLabel") + " score=" + Label("ScoreCounterScript") + " money=" + Label("MoneyLabel") + " level=" + Label("LevelLabel")
				+ " health=" + Find("HealthBar").GetComponent<UITexture>().width + " dist=" + rig.GetComponent<ProtectCameraFromWallClip>().originalDist
				+ " pivot=" + rig.Find("Pivot").Find("Pivot").localEulerAngles.ToString().Replace(" ", "")
				+ " arrow=" + (arrow == null ? "-" : arrow.transform.eulerAngles.y.ToString("F0", CultureInfo.InvariantCulture))
				+ " wheel=" + Find("SteeringWheel").GetComponent<NGUI_Steering>().wheelAngleScaledToOne.ToString("F2", CultureInfo.InvariantCulture);
		}
		GameObject music = GameObject.Find("MenuSong");
		// Both volumes are printed only when the game song source is set.
		if(music != null && music.GetComponent<MenuSongScript>().GameSongSoundSource != null){
			status += " game_song=" + music.GetComponent<MenuSongScript>().GameSongSoundSource.volume + " menu_song=" + music.GetComponent<MenuSongScript>().MenuSongSoundSource.volume;
		}
		return status + " gamemode=" + PlayerPrefs.GetString("GameMode", "-");
	}

	static string Label(string name){
		string text = Find(name).GetComponent<UILabel>().text;
		// Empty text prints as "-", which keeps the field one word.
		return text == "" ? "-" : text;
	}

	static float F(string number){
		// Invariant culture makes "1.5" parse the same way in every locale.
		return float.Parse(number, CultureInfo.InvariantCulture);
	}
}
