/*
 * xUnit tests that build scene objects by hand, drive Engine.Frame and Input frame by frame, and
 * check the game's scripts by what they leave behind: a logo's alpha, the active scene, stored
 * profile values, the car's inputs, gizmo cubes. xUnit makes a new instance for each test, so the
 * constructor's Engine.Reset and SceneTransaction.Clear run before every one; objects, clock,
 * prefs, input and handed-on values would otherwise carry over. Race, Wheel and Arrow wire a car,
 * its input component, a steering wheel and two arrows the same way for several tests. UsePrefabs
 * points the working directory at a fresh folder of prefab files for the Resources class to find.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EVP;
using RALNEDEX;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	public GameTests () {
		Engine.Reset ();
		SceneTransaction.Instance.Clear ();
	}

	/// <summary>
	/// Each frame is 0.1 s, so Frames (10) is one second of game time.
	/// </summary>
	static void Frames (int count) {
		for (int i = 0; i < count; i++) Engine.Frame (0.1f);
	}

	/// <summary>
	/// Each call makes a new folder under the temp path and moves the process's working directory
	/// into it, so only the names of the latest call exist for Resources.
	/// </summary>
	static void UsePrefabs (params string[] names) {
		string root = Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ());
		foreach (string name in names) {
			Directory.CreateDirectory (Path.Combine (root, "Resources", Path.GetDirectoryName (name)));
			// Empty files are enough: Resources looks only at whether a .prefab file exists.
			File.WriteAllText (Path.Combine (root, "Resources", name + ".prefab"), "");
		}
		Directory.SetCurrentDirectory (root);
	}

	[Fact]
	public void LogoFadesInThenOutOverSeveralFramesThenLoadsTheNextLevel () {
		// Both Graphic kinds are run in turn, each on a freshly reset engine, so the first run's
		// objects and clock are gone for the second.
		foreach (Type graphic in new[] { typeof (Image), typeof (Text) }) {
			Engine.Reset ();
			GameObject logo = new GameObject ();
			Graphic shown = (Graphic)logo.AddComponent (graphic);
			ScreenFader fader = logo.AddComponent<ScreenFader> ();
			fader.showLogoDelay = 1;
			fader.nextLevelName = "Menu";
			Frames (3);
			// After three frames, 0.3 s, the logo is only partly shown; after twelve, 1.2 s, it is
			// at least half opaque.
			Assert.InRange (shown.color.a, 0.1f, 0.5f);
			Frames (9);
			Assert.InRange (shown.color.a, 0.5f, 1f);
			int fadingFrames = 0;
			// Counts frames until a load by name gives the scene a name, checking that alpha never
			// rises, and stops at 100 so a fader that never loads fails the range check below
			// instead of looping.
			for (float alpha = shown.color.a; SceneManager.GetActiveScene ().name == null && fadingFrames < 100; fadingFrames++) {
				Engine.Frame (0.1f);
				Assert.True (shown.color.a <= alpha);
				alpha = shown.color.a;
			}
			Assert.Equal ("Menu", SceneManager.GetActiveScene ().name);
			// At least ten frames, one second, of fading out before the load.
			Assert.InRange (fadingFrames, 10, 99);
			Assert.True (shown.color.a <= 0.01f);
		}
	}

	[Fact]
	public void SceneLoaderGoesStraightOrThroughThePreloaderOnce () {
		// With these two false arguments the load lands straight on index 5 after one frame.
		SceneLoader.LoadScene (5, false, false);
		Engine.Frame (0.1f);
		Assert.Equal (5, SceneManager.GetActiveScene ().buildIndex);

		SceneLoader.LoadScene (3);
		Engine.Frame (0.1f);
		Assert.Equal ((int)OGScene.PRELOADER, SceneManager.GetActiveScene ().buildIndex);
		// A SceneLoader woken in the preloader scene carries on to the target, index 3, within one
		// frame.
		new GameObject ().AddComponent<SceneLoader> ();
		Engine.Frame (0.1f);
		Assert.Equal (3, SceneManager.GetActiveScene ().buildIndex);
		// This loader stays alive for three frames; since a scene load destroys every object not
		// kept, no further load happened, so the preloader is passed only once.
		SceneLoader inTarget = new GameObject ().AddComponent<SceneLoader> ();
		Frames (3);
		Assert.True (inTarget);
	}

	[Fact]
	public void SceneTransactionHandsTypedValuesOn () {
		SceneTransaction data = SceneTransaction.Instance;
		data.Put (SceneTransaction.LOADING_LEVEL_TAG, 4);
		Assert.Equal (4, data.GetInt (SceneTransaction.LOADING_LEVEL_TAG));
		// A value read as another type gives the default, which is -1 for numbers and null for
		// strings when none is passed.
		Assert.Equal (-1, data.GetFloat (SceneTransaction.LOADING_LEVEL_TAG));
		Assert.Null (data.GetString (SceneTransaction.LOADING_LEVEL_TAG));
		data.Put (SceneTransaction.LOADING_LEVEL_TAG, "Desert");
		Assert.Equal ("Desert", data.GetString (SceneTransaction.LOADING_LEVEL_TAG));
		Assert.Equal (-1, data.GetInt (SceneTransaction.LOADING_LEVEL_TAG));
		Assert.True (data.Remove (SceneTransaction.LOADING_LEVEL_TAG));
		Assert.Equal ("none", data.GetString (SceneTransaction.LOADING_LEVEL_TAG, "none"));
		data.Put ("speed", 2.5f);
		// Clear drops every key, so the later read falls back to its given 0.
		data.Clear ();
		Assert.Equal (0f, data.GetFloat ("speed", 0f));
	}

	[Fact]
	public void PlayerProfileKeepsItsValuesAndAVersionChangeResetsOnlyTheSettings () {
		UsePrefabs ("Locations/City", "Locations/Desert");
		Assert.Empty (PlayerInfo.CarColors);
		Assert.Empty (PlayerInfo.UnlockedCars);
		Assert.False (PlayerInfo.IsAdmin);

		Color[] colors = { new Color (0.1f, 0.2f, 0.3f, 1), Color.clear };
		PlayerInfo.CarColors = colors;
		// The array is changed after being stored; SetCarColor then writes that one slot, and the
		// whole list must read back equal.
		colors[1] = new Color (1, 0.5f, 0.25f, 0.75f);
		PlayerInfo.SetCarColor (1, colors[1]);
		Assert.Equal (colors, PlayerInfo.CarColors);
		PlayerInfo.CurrentCarIndex = 1;
		Assert.Equal (colors[1], PlayerInfo.CurrentCarColor);
		PlayerInfo.UnlockedCars = new bool[3];
		PlayerInfo.SetCarUnlocked (2);
		Assert.Equal (new[] { false, false, true }, PlayerInfo.UnlockedCars);

		PlayerInfo.CurrentCarName = "Red";
		PlayerInfo.SelectedControlType = PlayerInfo.ControlType.ARROWS;
		PlayerInfo.Points = 7;
		PlayerInfo.QualityLevel = 3;
		Assert.Equal (3, QualitySettings.GetQualityLevel ());
		// LevelsCount stays 2 even after a third location file appears, and only reads 3 after
		// Update (2) below.
		Assert.Equal (2, PlayerInfo.LevelsCount);
		UsePrefabs ("Locations/City", "Locations/Desert", "Locations/Snow");
		Assert.Equal (2, PlayerInfo.LevelsCount);
		PlayerInfo.GarageTutorialViewed = PlayerInfo.MenuTutorialViewed = PlayerInfo.IsAdmin = true;

		// Update (1) keeps the control type; Update (2) resets car name, car index, control type,
		// quality level, level count and the garage tutorial flag, while points, colours, unlocked
		// cars, the menu tutorial flag and admin stay.
		PlayerInfo.Update (1);
		Assert.Equal (PlayerInfo.ControlType.ARROWS, PlayerInfo.SelectedControlType);
		PlayerInfo.Update (2);
		Assert.Null (PlayerInfo.CurrentCarName);
		Assert.Equal (0, PlayerInfo.CurrentCarIndex);
		Assert.Equal (PlayerInfo.ControlType.ACCELEROMETER, PlayerInfo.SelectedControlType);
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Assert.Equal (3, PlayerInfo.LevelsCount);
		Assert.False (PlayerInfo.GarageTutorialViewed);
		Assert.True (PlayerInfo.MenuTutorialViewed && PlayerInfo.IsAdmin);
		Assert.Equal (7, PlayerInfo.Points);
		Assert.Equal (colors, PlayerInfo.CarColors);
		Assert.Equal (new[] { false, false, true }, PlayerInfo.UnlockedCars);
	}

	[Fact]
	public void ResourcesLoadCarsAndLocationsByFolderAndName () {
		UsePrefabs ("Cars/Red", "Cars/Blue", "Locations/City");
		// Three prefabs across both folders; Resources.LoadAll sorts files by path, which puts
		// Blue before Red.
		Assert.Equal (3, OGResources.GetAll ().Length);
		Assert.Equal (new[] { "Blue", "Red" }, Array.ConvertAll (OGResources.Cars.GetAll (), car => car.name));
		Assert.Single (OGResources.Locations.GetAll ());
		Assert.Equal ("Red", OGResources.Cars.Load ("Red").name);
		Assert.Equal ("City", OGResources.Locations.Load ("City").name);
		// A name with no prefab file gives null.
		Assert.Null (OGResources.Cars.Load ("Green"));
	}

	[Fact]
	public void GesturesReportMoveZoomAndSwipeOnlyInsideTheOverlay () {
		GestureDetector gestures = new GameObject ().AddComponent<GestureDetector> ();
		gestures.gameObject.AddComponent<Canvas> ().scaleFactor = 2;
		gestures.touchOverlay = new GameObject ().AddComponent<Image> ();
		gestures.touchOverlay.transform.position = new Vector3 (0, 400, 0);
		gestures.touchOverlay.rectTransform.rect = new Rect (0, 0, 100, 100);
		var events = new List<string> ();
		gestures.onMove = v => events.Add ($"move {v.x},{v.y}");
		gestures.onSwipe = v => events.Add ($"swipe {v.x},{v.y}");
		gestures.onZoom = d => events.Add ($"zoom {d}");

		Input.mouseHeld = true;
		Input.mousePosition = new Vector3 (50, 300, 0);
		// The press at (50, 300) reports move 0,0; the drag to (180, 250) then reports move
		// 130,-50, the change since the last position.
		Engine.Frame (0.1f);
		Input.mousePosition = new Vector3 (180, 250, 0);
		Engine.Frame (0.1f);
		Input.touches = new[] { new Touch { position = new Vector2 (100, 300), deltaPosition = new Vector2 (10, 0) }, new Touch { position = new Vector2 (180, 300), deltaPosition = new Vector2 (-10, 0) } };
		// The two touches are 80 apart now and were 100 apart a frame ago (position minus
		// deltaPosition: 90 and 190), and the expected zoom is 20.
		Engine.Frame (0.1f);
		Input.touches = new Touch[0];
		Input.mouseHeld = false;
		Input.mousePosition = new Vector3 (190, 260, 0);
		// The release at (190, 260), 10 right and 10 up of the last position, reports swipe 10,10
		// and no further move.
		Engine.Frame (0.1f);
		Assert.Equal (new[] { "move 0,0", "move 130,-50", "zoom 20", "swipe 10,10" }, events);

		events.Clear ();
		Input.mouseHeld = true;
		Engine.Frame (0.1f);
		Input.mousePosition = new Vector3 (250, 260, 0);
		Engine.Frame (0.1f);
		Input.mousePosition = new Vector3 (150, 260, 0);
		Engine.Frame (0.1f);
		Input.mouseHeld = false;
		Engine.Frame (0.1f);
		// A second press at (190, 260) gives move 0,0, but the drags to x 250 and back to 150 and
		// the release add nothing, not even a swipe.
		Assert.Equal (new[] { "move 0,0" }, events);
	}

	/// <summary>
	/// The rect spans 100 each way around the wheel's position, which stays at the origin here.
	/// </summary>
	static SteeringWheel Wheel () {
		SteeringWheel wheel = new GameObject ().AddComponent<SteeringWheel> ();
		wheel.GetComponent<RectTransform> ().rect = new Rect (-100, -100, 200, 200);
		return wheel;
	}

	/// <summary>
	/// A 100-wide square centred on x, so touches at -300 and 300 each hit only their own arrow.
	/// </summary>
	static Graphic Arrow (float x) {
		Image arrow = new GameObject ().AddComponent<Image> ();
		arrow.transform.position = new Vector3 (x, 0, 0);
		arrow.rectTransform.rect = new Rect (-50, -50, 100, 100);
		return arrow;
	}

	static readonly Touch leftTouch = new Touch { position = new Vector2 (-300, 0) };
	static readonly Touch rightTouch = new Touch { position = new Vector2 (300, 0) };

	/// <summary>
	/// The control type is stored before the input component wakes on the next frame; speed 10
	/// keeps throttle and brake from the swap that the pedal test shows at speed 0.
	/// </summary>
	static VehicleMobileInput Race (PlayerInfo.ControlType controls, out VehicleController car) {
		PlayerInfo.SelectedControlType = controls;
		car = new GameObject ().AddComponent<VehicleController> ();
		car.speed = 10;
		VehicleMobileInput input = new GameObject ().AddComponent<VehicleMobileInput> ();
		input.mainCamera = new GameObject ().AddComponent<Camera> ();
		input.wheelInput.wheel = Wheel ();
		input.arrowsInput.arrowsInput = new GameObject ().AddComponent<ArrowsInput> ();
		input.arrowsInput.arrowsInput.leftArrow = Arrow (-300);
		input.arrowsInput.arrowsInput.rightArrow = Arrow (300);
		return input;
	}

	[Fact]
	public void EachControlTypeSteersTheCarThroughItsOwnModeAndTheKeyboardInTheEditor () {
		// Every input is set in each case, so each mode must pick its own: tilt x -0.5 gives steer
		// -0.5 and a 45 degree camera roll, the right touch gives 1, the quarter-turn wheel drag
		// gives 90 / 200 = 0.45, and in the editor the A and W keys give -1 steer and full
		// throttle.
		var cases = new (PlayerInfo.ControlType controls, bool editor, float steer, float cameraRoll, float throttle)[] {
			(PlayerInfo.ControlType.ACCELEROMETER, false, -0.5f, 45, 0),
			(PlayerInfo.ControlType.ARROWS, false, 1, 0, 0),
			(PlayerInfo.ControlType.VISUAL_WEEL, false, 0.45f, 0, 0),
			(PlayerInfo.ControlType.ARROWS, true, -1, 0, 1)
		};
		foreach (var c in cases) {
			Engine.Reset ();
			Application.isEditor = c.editor;
			VehicleMobileInput input = Race (c.controls, out VehicleController car);
			Input.acceleration = new Vector3 (-0.5f, 0, 0);
			Input.touches = new[] { rightTouch };
			Input.keys.UnionWith (new[] { KeyCode.A, KeyCode.W });
			Input.mouseHeld = true;
			Input.mousePosition = new Vector3 (0, 50, 0);
			Engine.Frame (0.1f);
			Input.mousePosition = new Vector3 (50, 0, 0);
			// With the 1/6 step the filter test shows, the gap left after sixty more frames is
			// (5/6)^60, under 0.0001.
			Frames (60);
			Assert.Equal (c.steer, car.steerInput, 2);
			Assert.Equal (c.cameraRoll, input.mainCamera.transform.rotation.eulerAngles.z, 2);
			Assert.Equal (c.throttle, car.throttleInput);
		}
	}

	[Fact]
	public void SteeringReachesTheCarThroughTheLowPassFilter () {
		Race (PlayerInfo.ControlType.ARROWS, out VehicleController car);
		Input.touches = new[] { rightTouch };
		Engine.Frame (0.1f);
		// The car moves a sixth of the way to the arrow's 1 each frame: 1/6, then 1/6 + (1 - 1/6)
		// / 6 = 11/36.
		Assert.Equal (1f / 6, car.steerInput, 4);
		Engine.Frame (0.1f);
		Assert.Equal (11f / 36, car.steerInput, 4);
	}

	[Fact]
	public void PedalsGearsAndTheLowSpeedSwapReachTheCar () {
		VehicleMobileInput input = Race (PlayerInfo.ControlType.ARROWS, out VehicleController car);
		input.ThrottleInput = 0.8f;
		input.BrakeInput = 0.3f;
		input.HandbrakeInput = 1;
		Engine.Frame (0.1f);
		Assert.Equal ((0.8f, 0.3f, 1f), (car.throttleInput, car.brakeInput, car.handbrakeInput));
		// At speed 0 throttle and brake swap, with throttle negated: 0.8 and 0.3 become -0.3 and
		// 0.8.
		car.speed = 0;
		Engine.Frame (0.1f);
		Assert.Equal ((-0.3f, 0.8f), (car.throttleInput, car.brakeInput));

		input.useTransmission = true;
		// With a transmission each gear applies at once, without a frame: P gives no throttle and
		// full brake, R negates throttle, N drops it, D passes both on, and no swap happens though
		// speed is still 0.
		input.setCurrentTransmissionMode (VehicleMobileInput.Transmission.P);
		Assert.Equal ((0f, 1f), (car.throttleInput, car.brakeInput));
		input.setCurrentTransmissionMode (VehicleMobileInput.Transmission.R);
		Assert.Equal ((-0.8f, 0.3f), (car.throttleInput, car.brakeInput));
		input.BrakeInput = 0.5f;
		input.setCurrentTransmissionMode (VehicleMobileInput.Transmission.N);
		Assert.Equal ((0f, 0.5f), (car.throttleInput, car.brakeInput));
		input.setCurrentTransmissionMode (VehicleMobileInput.Transmission.D);
		Assert.Equal ((0.8f, 0.5f), (car.throttleInput, car.brakeInput));

		// Reset zeroes the stored pedals, which reach the car on the next frame.
		input.Reset ();
		Engine.Frame (0.1f);
		Assert.Equal ((0f, 0f, 0f), (car.throttleInput, car.brakeInput, car.handbrakeInput));
	}

	[Fact]
	public void SteeringWheelTurnsWithTheFingerUpToItsLimitAndGoesBackWhenReleased () {
		SteeringWheel wheel = Wheel ();
		Input.mouseHeld = true;
		Input.mousePosition = new Vector3 (0, 50, 0);
		Engine.Frame (0.1f);
		Input.mousePosition = new Vector3 (50, 0, 0);
		Engine.Frame (0.1f);
		// From (0, 50) to (50, 0) is a quarter turn clockwise: 90 / 200 = 0.45, and the rotation
		// Euler z -90 reads back as 270.
		Assert.Equal (0.45f, wheel.GetInput (), 3);
		Assert.Equal (270f, wheel.transform.rotation.eulerAngles.z, 2);
		Input.mousePosition = new Vector3 (0, -50, 0);
		Engine.Frame (0.1f);
		Input.mousePosition = new Vector3 (-50, 0, 0);
		Engine.Frame (0.1f);
		// Through (0, -50) to (-50, 0) the wheel would reach 270 degrees, but the clamp holds it
		// at 200, giving 1.
		Assert.Equal (1f, wheel.GetInput (), 3);

		Input.mouseHeld = false;
		Engine.Frame (0.1f);
		// Released, it returns 400 x 0.1 = 40 degrees a frame: 200 to 160 is 0.8, and five more
		// frames reach 0.
		Assert.Equal (0.8f, wheel.GetInput (), 3);
		Frames (5);
		Assert.Equal (0f, wheel.GetInput ());

		Input.mousePosition = new Vector3 (300, 0, 0);
		Input.mouseHeld = true;
		// The press at (300, 0) falls outside the rect, so the drag after it leaves the wheel at
		// 0.
		Engine.Frame (0.1f);
		Input.mousePosition = new Vector3 (0, -300, 0);
		Engine.Frame (0.1f);
		Assert.Equal (0f, wheel.GetInput ());
	}

	[Fact]
	public void ArrowsGiveNothingForNeitherOrBoth () {
		ArrowsInput arrows = new GameObject ().AddComponent<ArrowsInput> ();
		arrows.leftArrow = Arrow (-300);
		arrows.rightArrow = Arrow (300);
		// GetInput reads the touches when called, so no frame is needed between changing them and
		// reading.
		Assert.Equal (0f, arrows.GetInput ());
		Input.touches = new[] { leftTouch };
		Assert.Equal (-1f, arrows.GetInput ());
		Input.touches = new[] { leftTouch, rightTouch };
		Assert.Equal (0f, arrows.GetInput ());
	}

	static StaticSoundManager Music (bool overrideLoop, bool destroyInstance, params string[] clips) {
		StaticSoundManager music = new GameObject ().AddComponent<StaticSoundManager> ();
		music.overrideLoop = overrideLoop;
		music.destroyInstance = destroyInstance;
		music.musicLoop = Array.ConvertAll (clips, clip => new AudioClip { name = clip, length = 1 });
		return music;
	}

	[Fact]
	public void MusicPlaysAcrossScenesAndLaterCopiesHandOverOrReplaceIt () {
		StaticSoundManager first = Music (false, false, "A", "B");
		Engine.Frame (0.1f);
		SceneManager.LoadScene (2);
		Engine.Frame (0.1f);
		Assert.True (first && first.Audio.isPlaying);
		Assert.Equal ("A", first.Audio.clip.name);
		first.PlayNext ();
		first.PlayNext ();
		// Two PlayNext calls in a row leave A playing.
		Assert.Equal ("A", first.Audio.clip.name);
		Frames (11);
		// Clips last 1 s, ten frames, so eleven frames on, B has taken over.
		Assert.Equal ("B", first.Audio.clip.name);

		StaticSoundManager copy = Music (true, false, "C");
		Engine.Frame (0.1f);
		// A second copy with overrideLoop set is gone after waking; the first, still the Instance,
		// is playing its clip C within ten frames.
		Assert.False (copy);
		Assert.Same (first, StaticSoundManager.Instance);
		Frames (10);
		Assert.Equal ("C", first.Audio.clip.name);
		first.Pause ();
		Frames (11);
		// Paused, the source stays silent across eleven frames, and Play starts it again without a
		// frame.
		Assert.False (first.Audio.isPlaying);
		first.Play ();
		Assert.True (first.Audio.isPlaying);

		StaticSoundManager replacement = Music (false, true, "D");
		Engine.Frame (0.1f);
		// With destroyInstance set, the new copy removes the old one and takes its place.
		Assert.False (first);
		Assert.Same (replacement, StaticSoundManager.Instance);
		Assert.Equal ("D", replacement.Audio.clip.name);
		SceneManager.LoadScene (3);
		Engine.Frame (0.1f);
		// This replacement does not survive loading scene 3.
		Assert.False (replacement);

		StaticSoundManager single = Music (false, false);
		single.GetComponent<AudioSource> ().clip = new AudioClip { name = "E", length = 1 };
		Frames (12);
		// With no loop list, the clip set on the AudioSource still reports playing after 1.2 s
		// though it lasts 1 s.
		Assert.True (single.Audio.isPlaying);
	}

	[Fact]
	public void RandomImagePicksOneOfItsSpritesOrKeepsItsOwn () {
		Sprite[] sprites = { new Sprite (), new Sprite (), new Sprite () };
		RandomImage picture = new GameObject ().AddComponent<RandomImage> ();
		picture.images = sprites;
		Image plain = new GameObject ().AddComponent<RandomImage> ().GetComponent<Image> ();
		Sprite own = plain.sprite = new Sprite ();
		Engine.Frame (0.1f);
		Assert.Contains (picture.GetComponent<Image> ().sprite, sprites);
		// With images never set, the sprite already on the Image stays.
		Assert.Same (own, plain.sprite);
	}

	[Fact]
	public void UrlLinkOpensTheGivenUrl () {
		new GameObject ().AddComponent<UrlLink> ().OpenUrl ("https://example.com/racing");
		// Application.OpenURL keeps the last URL for this check.
		Assert.Equal ("https://example.com/racing", Application.openedURL);
	}

	[Fact]
	public void BrakeZonesDrawATranslucentRedCubeEachInTheEditor () {
		Application.isEditor = true;
		// These zones have no SAICBrakeZone component, only a BoxCollider; each cube's matrix maps
		// its centre onto the zone's position, with the collider's size and red at alpha 0.25.
		SAICBrakeZonesContainer zones = new GameObject ().AddComponent<SAICBrakeZonesContainer> ();
		for (int i = 1; i <= 2; i++) {
			GameObject zone = new GameObject ();
			zone.AddComponent<BoxCollider> ().size = new Vector3 (i, 2, 3);
			zone.transform.position = new Vector3 (0, 0, 100 * i);
			zones.brakeZones.Add (zone.transform);
		}
		Engine.Frame (0.1f);
		Assert.Equal (2, Gizmos.cubes.Count);
		for (int i = 1; i <= 2; i++) {
			var cube = Gizmos.cubes[i - 1];
			Assert.Equal (new Color (1, 0, 0, 0.25f), cube.color);
			Assert.Equal (new Vector3 (0, 0, 100 * i), cube.matrix.MultiplyPoint (cube.center));
			Assert.Equal (new Vector3 (i, 2, 3), cube.size);
		}
	}
}
