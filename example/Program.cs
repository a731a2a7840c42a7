// The host's part that Unity and the scene files would do: it builds each scene's objects with the
// game's scripts, sets their fields, feeds input and runs frames, and prints what the scripts did.
using System;
using EVP;
using RALNEDEX;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Each Engine.Frame below advances Time.time by this, so the logo line printed every fourth frame
// comes each 0.4 s.
const float step = 0.1f;

// The logo scene, build index 0.
Image logo = new GameObject ("Logo").AddComponent<Image> ();
ScreenFader fader = logo.gameObject.AddComponent<ScreenFader> ();
fader.showLogoDelay = 1;
fader.nextLevelName = "Menu";
StaticSoundManager music = new GameObject ("Music").AddComponent<StaticSoundManager> ();
music.musicLoop = new[] { new AudioClip { name = "Theme", length = 120 }, new AudioClip { name = "Drive", length = 120 } };
// Only a load by name gives the active scene a name, so frames run until the fader's load of the
// next level takes effect at a frame's end.
for (int frame = 1; SceneManager.GetActiveScene ().name == null; frame++) {
	Engine.Frame (step);
	if (frame % 4 == 0) Console.WriteLine ($"{Time.time:0.0}s logo alpha {logo.color.a:0.00}");
}
// A scene load destroys every object not kept, and (bool) reads false once destroyed, so this
// shows whether the music outlived the logo scene.
Console.WriteLine ($"Scene loaded: {SceneManager.GetActiveScene ().name}; music {(bool)music}, {music.Audio.clip.name} playing {music.Audio.isPlaying}");

// The menu scene.
RandomImage picture = new GameObject ("Picture").AddComponent<RandomImage> ();
picture.images = new[] { new Sprite { name = "Desert" }, new Sprite { name = "Forest" }, new Sprite { name = "Snow" } };
GestureDetector gestures = new GameObject ("Canvas").AddComponent<GestureDetector> ();
gestures.onSwipe = v => Console.WriteLine ($"Swipe {v.x}, {v.y}");
gestures.onMove = v => Console.WriteLine ($"Move {v.x}, {v.y}");
gestures.onZoom = d => Console.WriteLine ($"Zoom {d}");
Engine.Frame (step);
Console.WriteLine ("Picture: " + picture.GetComponent<Image> ().sprite.name);
new GameObject ("Site").AddComponent<UrlLink> ().OpenUrl ("https://example.com/racing");
Input.mouseHeld = true;
Input.mousePosition = new Vector3 (100, 100, 0);
// mouseHeld turned true since the last frame, so this frame reads a press at (100, 100).
Engine.Frame (step);
Input.mousePosition = new Vector3 (150, 120, 0);
Engine.Frame (step);
Input.touches = new[] { new Touch { position = new Vector2 (100, 100), deltaPosition = new Vector2 (-10, 0) }, new Touch { position = new Vector2 (200, 100), deltaPosition = new Vector2 (10, 0) } };
Engine.Frame (step);
Input.touches = new Touch[0];
Input.mouseHeld = false;
Input.mousePosition = new Vector3 (250, 120, 0);
Engine.Frame (step);
PlayerInfo.SelectedControlType = PlayerInfo.ControlType.VISUAL_WEEL;
Console.WriteLine ("Controls saved: " + PlayerInfo.SelectedControlType);
SceneTransaction.Instance.Put (SceneTransaction.LOADING_LEVEL_TAG, "Desert");
const int race = 3;
// This goes through the preloader: the next frame leaves build index 1 active, and a SceneLoader
// woken there loads index 3.
SceneLoader.LoadScene (race);
Engine.Frame (step);

// The preloader scene.
Console.WriteLine ("Scene loaded: build index " + SceneManager.GetActiveScene ().buildIndex);
new GameObject ("Preloader").AddComponent<SceneLoader> ();
Engine.Frame (step);
Console.WriteLine ("Scene loaded: build index " + SceneManager.GetActiveScene ().buildIndex);

// The race scene.
VehicleController car = new GameObject ("Car").AddComponent<VehicleController> ();
car.speed = 10;
SteeringWheel wheel = new GameObject ("Wheel").AddComponent<SteeringWheel> ();
// Centred on (200, 200), the wheel spans 100 each way, so the press at (200, 280) below lands 80
// straight above its centre.
wheel.GetComponent<RectTransform> ().rect = new Rect (-100, -100, 200, 200);
wheel.transform.position = new Vector3 (200, 200, 0);
VehicleMobileInput input = new GameObject ("Input").AddComponent<VehicleMobileInput> ();
input.target = car;
input.mainCamera = new GameObject ("Camera").AddComponent<Camera> ();
input.wheelInput.wheel = wheel;
input.arrowsInput.arrowsInput = new GameObject ("Arrows").AddComponent<ArrowsInput> ();
input.useTransmission = true;
SAICBrakeZonesContainer zones = new GameObject ("Zones").AddComponent<SAICBrakeZonesContainer> ();
for (int i = 0; i < 2; i++) {
	GameObject zone = new GameObject ("Zone" + i);
	zone.AddComponent<SAICBrakeZone> ();
	zone.AddComponent<BoxCollider> ().size = new Vector3 (10, 2, 4 + i);
	zone.transform.position = new Vector3 (0, 0, 100 * (i + 1));
	zones.brakeZones.Add (zone.transform);
}
input.ThrottleInput = 1;
Input.mousePosition = new Vector3 (200, 280, 0);
Input.mouseHeld = true;
for (int frame = 0; frame < 6; frame++) {
	if (frame == 1) Input.mousePosition = new Vector3 (280, 200, 0);
	if (frame == 4) Input.mouseHeld = false;
	Engine.Frame (step);
	// The drag to (280, 200) turns the wheel 90 degrees, 90 / 200 = 0.45; after the release at
	// frame 4 it falls by 400 x 0.1 = 40 a frame, to 0.25 then 0.05, while steerInput follows
	// through the low-pass filter the tests check.
	Console.WriteLine ($"Car throttle {car.throttleInput}, brake {car.brakeInput}, steer {car.steerInput:0.000}, wheel {wheel.GetInput ():0.00}");
}
input.BrakeInput = 1;
input.setCurrentTransmissionMode (VehicleMobileInput.Transmission.R);
// In R the tests read throttle as negated with brake passed on, and setCurrentTransmissionMode
// applies it without a frame.
Console.WriteLine ($"Gear {input.TransInput}: throttle {car.throttleInput}, brake {car.brakeInput}");
Application.isEditor = true;
Engine.Frame (step);
foreach (var cube in Gizmos.cubes) {
	// The gizmo matrix times the cube centre gives its world centre, which the test finds at each
	// zone's position, here z 100 and 200.
	Vector3 place = cube.matrix.MultiplyPoint (cube.center);
	Console.WriteLine ($"Brake zone gizmo at {place.x}, {place.y}, {place.z}, size {cube.size.x} x {cube.size.y} x {cube.size.z}, alpha {cube.color.a}");
}
Console.WriteLine ("Level handed on: " + SceneTransaction.Instance.GetString (SceneTransaction.LOADING_LEVEL_TAG));
