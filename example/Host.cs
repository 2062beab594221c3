// The example host: plays the engine's part. It builds each scene from plain objects wired as the
// inspector would, and carries out the typed commands of the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Seconds of unscaled time that each frame passes on. The wait command turns seconds into
	/// frames with it, so "wait 0.3" runs 10 frames and "wait 2" runs 67 (66.67 rounded).
	/// </summary>
	public const float FrameTime = 0.03f;
	// The triggers the bus is inside.
	static readonly List<GameObject> inside = new List<GameObject> ();

	/// <summary>
	/// LoadLevel only records the request; the Frame call below then clears every object, calls
	/// Build and sends Awake, Start and a first Update. Calling Start again therefore rebuilds the
	/// menu from nothing.
	/// </summary>
	public static void Start ()
	{
		Engine.BuildScene = Build;
		Application.LoadLevel (0);
		Frame ();
	}

	// Scenes: 0 the menu, 1..20 the levels, 21 the loading scene.
	static string Build (int index)
	{
		// This script's Start asks for another level while Engine.Frame is still in its load loop,
		// so the level it names is built within the same frame.
		if (index == 21) {
			Make<LoadingScript> ("Loading");
			return "Loading";
		}
		if (index == 0) {
			Wire (Make<MainMenuScript> ("MainMenu"), "MainMenuPanel LevelsPanel1 LevelsPanel2", "QuitPanel SettingsPanel");
			return "MainMenu";
		}
		// Every index other than 0 and 21 builds the same level scene; only the name returned
		// differs.
		var general = Make<General> ("General");
		general.GamePlayTimer = 120;
		// Set before Wire, which fills only empty fields, so this canvas is kept.
		general.Canvas = Make<Canvas> ("Canvas").gameObject;
		Make<MeshRenderer> ("BlueParking", "Blue");
		Make<MeshRenderer> ("OrangeParking", "Orange");
		Wire (general, "MainPanel PausePanel CompletePanel OverPanel QuitPanel",
			"PausePanelLeftContents PausePanelRightContents CompletePanelLeftContents CompletePanelRightContents GameOverPanelLeftContents GameOverPanelRightContents QuitGamePanelLeftContents QuitGamePanelRightContents ControlSelectionPanel");
		// The bus needs a Collider because the trigger messages sent by Frame and Do pass the
		// bus's Collider as their argument.
		var bus = Make<RCC_CarControllerV3> ("Bus", "Player").gameObject;
		bus.AddComponent (typeof (BusHealth));
		bus.AddComponent (typeof (Collider));
		Make<ParkingScript> ("Bay").PlayerBus = bus;
		var marker = Make<Marker> ("MarkerTrigger");
		marker.MapMarker = Make<MeshRenderer> ("MapMarker", "Marker").gameObject;
		marker.Arrow = Make<MeshRenderer> ("Arrow", "Arrow").gameObject;
		Make<MeshRenderer> ("Obstacle", "Objects");
		var ads = Make<GambitADS> ("Ads");
		// These IDs are the exact strings the tests expect in each network's start line.
		ads.unityID = "YOUR_UNITY_ADS_GAME_ID";
		ads.admobBannerID = "YOUR_ADMOB_BANNER_ID";
		ads.admobInterID = "YOUR_ADMOB_INTERSTITIAL_ID";
		ads.heyzapId = "YOUR_HEYZAP_PUBLISHER_ID";
		ads.vungleAppID = "YOUR_VUNGLE_APP_ID";
		ads.vunglePlacementID = "YOUR_VUNGLE_PLACEMENT_ID";
		return index.ToString ();
	}

	/// <summary>
	/// Each call makes a new object in the loaded scene with one component of type T. AddComponent
	/// creates it with Activator, so T needs a constructor without arguments.
	/// </summary>
	static T Make<T> (string name, string tag = "Untagged") where T : Component
	{
		return (T)new GameObject (name) { tag = tag }.AddComponent (typeof (T));
	}

	// Gives each empty component field of the script an object of its own, named after the field;
	// the ones named in fading get a TweenAlpha, those in sliding a TweenPosition.
	static void Wire (MonoBehaviour script, string fading, string sliding)
	{
		// GetFields with no flags returns public fields only, so private fields are never wired.
		// The field's own type is what gets added, so it must be a concrete component type.
		foreach (var field in script.GetType ().GetFields ())
			if (!field.IsStatic && typeof (Component).IsAssignableFrom (field.FieldType) && field.GetValue (script) == null) {
				var o = new GameObject (field.Name);
				field.SetValue (script, o.AddComponent (field.FieldType));
				// Split and Contains match whole names, so "QuitPanel" does not match
				// "QuitGamePanelLeftContents".
				if (fading.Split (' ').Contains (field.Name))
					o.AddComponent (typeof (TweenAlpha));
				if (sliding.Split (' ').Contains (field.Name))
					o.AddComponent (typeof (TweenPosition));
			}
	}

	/// <summary>
	/// Scans the objects in creation order and returns the first component of type T, or null when
	/// the scene has none.
	/// </summary>
	public static T Find<T> () where T : class
	{
		return Engine.Objects.Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
	}

	// One frame: the bus stays in the triggers it is in while the physics run, then every Update.
	static void Frame ()
	{
		inside.RemoveAll (o => !Engine.Objects.Contains (o));
		if (Time.timeScale > 0)
			foreach (var trigger in inside)
				trigger.SendMessage ("OnTriggerStay", Find<RCC_CarControllerV3> ().GetComponent<Collider> ());
		Engine.Frame (FrameTime);
	}

	public static void Do (string line)
	{
		// Split(' ', 2) keeps everything after the first space as one argument. An empty line
		// gives one empty word, which falls to the default message.
		var words = line.Trim ().Split (' ', 2);
		string arg = words.Length > 1 ? words[1].Trim () : "";
		var bus = Find<RCC_CarControllerV3> ();
		// Only "marker" and "bay" name a trigger. Any other argument leaves trigger null, so
		// "enter" falls to the default message.
		var trigger = arg == "marker" ? Find<Marker> () : arg == "bay" ? (Component)Find<ParkingScript> () : null;
		// A case whose when clause fails falls through to default. For example, "speed 3" on the
		// menu, where there is no bus, prints the default message.
		switch (words[0]) {
		case "click":
			// Presses the button wired to a public method of a script in this scene.
			var script = Engine.Objects.SelectMany (o => o.components.OfType<MonoBehaviour> ())
				.FirstOrDefault (s => s.GetType ().GetMethod (arg, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
			if (script == null) {
				Console.WriteLine ("No button " + arg + " in this scene");
				return;
			}
			script.gameObject.SendMessage (arg);
			break;
		case "back":
			// Escape stays in KeysDown only for the frame at the end of Do, since Engine.Frame
			// clears the set after Update.
			Engine.KeysDown.Add (KeyCode.Escape);
			break;
		case "slider" when Find<UISlider> () != null:
			Find<UISlider> ().value = float.Parse (arg, CultureInfo.InvariantCulture);
			break;
		case "speed" when bus != null:
			bus.speed = float.Parse (arg, CultureInfo.InvariantCulture);
			break;
		case "enter" when bus != null && trigger != null:
			// Entering a trigger the bus is already in does nothing, so OnTriggerEnter goes out
			// once per stay.
			if (!inside.Contains (trigger.gameObject)) {
				inside.Add (trigger.gameObject);
				trigger.gameObject.SendMessage ("OnTriggerEnter", bus.GetComponent<Collider> ());
			}
			break;
		case "leave" when bus != null && arg == "bay":
			if (inside.Remove (trigger.gameObject))
				trigger.gameObject.SendMessage ("OnTriggerExit", bus.GetComponent<Collider> ());
			break;
		case "hit" when bus != null:
			bus.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = GameObject.FindGameObjectWithTag ("Objects") });
			break;
		case "wait":
			// Seconds become whole frames by rounding; for example, 2.85 / 0.03 gives 95 frames. A
			// value under half a frame runs none, and a quit stops the loop early.
			for (int i = (int)Math.Round (float.Parse (arg, CultureInfo.InvariantCulture) / FrameTime); i > 0 && !Engine.Quitting; i--)
				Frame ();
			return;
		case "look":
			Look ();
			return;
		default:
			Console.WriteLine ("Can't do \"" + line.Trim () + "\" here; see the README for the commands");
			return;
		}
		// Each other command that was carried out is followed by one frame, so a click's scene
		// load or a key press takes effect before the next command.
		Frame ();
	}

	// Prints what the screen shows.
	static void Look ()
	{
		// An object with a TweenAlpha counts as shown while its UIRect's alpha is above 0. One
		// with only a TweenPosition counts while its factor is above 0. Any other object gives
		// null, which is not above 0.
		var shown = Engine.Objects.Where (o => o.GetComponent<TweenAlpha> () != null ? o.GetComponent<UIRect> ().alpha > 0 : o.GetComponent<TweenPosition> ()?.tweenFactor > 0);
		// Scripts are left out, so this lists active objects whose non-script behaviours, such as
		// cameras, canvases, renderers or audio sources, are enabled.
		var on = Engine.Objects.Where (o => o.activeSelf && o.components.OfType<Behaviour> ().Any (b => !(b is MonoBehaviour) && b.enabled));
		Console.WriteLine ("Scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\", time scale " + Time.timeScale);
		Console.WriteLine ("Shown: " + Names (shown));
		Console.WriteLine ("On: " + Names (on));
		// The first label in the scene is read as the timer; when the scene has no label, the line
		// is left out.
		var timer = Find<UILabel> ();
		if (timer != null)
			Console.WriteLine ("Timer: " + timer.text);
		if (Find<MainMenuScript> () != null)
			Console.WriteLine ("Hidden locks: " + Names (Engine.Objects.Where (o => o.name.StartsWith ("lock") && o.GetComponent<UISprite> ().alpha == 0)));
		Console.WriteLine ("Volume " + AudioListener.volume + ", quality " + QualitySettings.names[QualitySettings.GetQualityLevel ()]
			+ ", steering wheel " + RCC_Settings.Instance.useSteeringWheelForSteering + ", tilt " + RCC_Settings.Instance.useAccelerometerForSteering);
		// Each banner prints as its name and what it shows, e.g. "defaultBanner banner 320x50
		// TOP_RIGHT".
		Console.WriteLine ("Banners: " + string.Join (", ", admob.Admob.Instance ().banners.Select (b => b.Key + " " + b.Value)));
	}

	static string Names (IEnumerable<GameObject> objects)
	{
		return string.Join (", ", objects.Select (o => o.name));
	}
}
