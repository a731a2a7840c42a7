/*
 * Keeps the player's settings and progress in Unity PlayerPrefs, one static property per key, so
 * values last between sessions and every read goes back to storage. Array values go through
 * ExtendedPrefs and are changed by reading the whole array, changing one slot and writing it back.
 * Update compares a stored version number with the one passed in and calls Clear when they differ.
 * Quality level and level count are worked out and saved the first time they are read.
 */
using UnityEngine;

public class PlayerInfo {
	private const string INFO_VERSION_TAG = "info_version";
	private const string CONTROL_TYPE_TAG = "control_type";
	private const string QUALITY_LEVEL_TAG = "quality_level";
	private const string LEVEL_COUNT_TAG = "level_count";
	private const string LEVEL_REACHED_TAG = "level_reached";
	private const string CURRENT_CAR_NAME_TAG = "current_car";
	private const string CURRENT_CAR_INDEX_TAG = "current_car_index";
	private const string CAR_COLORS_TAG = "car_colors";
	private const string ALL_INCLUSIVE_TAG = "all_inclusive";
	private const string POINTS_TAG = "points";
	private const string RATING_TAG = "rating";
	private const string WIN_COUNT_TAG = "win_count";
	private const string LOOSE_COUNT_TAG = "loose_count";
	private const string PLAYER_XP_COUNT_TAG = "player_xp";
	private const string PLAYER_LEVEL_TAG = "player_level";
	private const string PLAYER_NICKNAME_TAG = "player_nickname";
	private const string UNLOCKED_CARS_TAG = "unlocked_cars";
	private const string GARAGE_TUTORIAL_TAG = "tutorial_garage";
	private const string MENU_TUTORIAL_TAG = "tutorial_menu";

	public const int LEVEL_REACHED_NONE = 0;

	public PlayerInfo () {}

	public enum ControlType {
		ARROWS,
		VISUAL_WEEL,
		ACCELEROMETER
	}

	/// <summary>
	/// Resets only the car choice, controls, quality, level count, level reached and garage
	/// tutorial. Points, colors, unlocked cars, the menu tutorial and IsAdmin are kept. Setting
	/// QualityLevel to 2 also applies it to QualitySettings.
	/// </summary>
	public static void Clear () {
		CurrentCarName = null;
		CurrentCarIndex = 0;
		SelectedControlType = ControlType.ACCELEROMETER;
		QualityLevel = 2;
		// -1 makes the next LevelsCount read count the location prefabs again.
		LevelsCount = -1;
		LevelReached = LEVEL_REACHED_NONE;
		GarageTutorialViewed = false;
	}

	/// <summary>
	/// With nothing stored, Version reads as 1, so Update(1) keeps the data and Update(2) clears
	/// it. The new version is written after Clear, so a later call with the same number changes
	/// nothing.
	/// </summary>
	public static void Update (int version) {
		if (Version != version) {
			Clear();
		}

		Version = version;
	}

	public static int Version {
		get { return PlayerPrefs.GetInt(INFO_VERSION_TAG, 1); }
		internal set { PlayerPrefs.SetInt(INFO_VERSION_TAG, value); }
	}

	public static string CurrentCarName {
		get {
			return PlayerPrefs.GetString(CURRENT_CAR_NAME_TAG, null);
		}

		set {
			PlayerPrefs.SetString(CURRENT_CAR_NAME_TAG, value);
		}
	}

	public static int CurrentCarIndex {
		get {
			return PlayerPrefs.GetInt(CURRENT_CAR_INDEX_TAG, 0);
		}

		set {
			PlayerPrefs.SetInt(CURRENT_CAR_INDEX_TAG, value);
		}
	}

	public static Color[] CarColors {
		get {
			return ExtendedPrefs.GetColorArray(CAR_COLORS_TAG, Color.clear);
		}

		set {
			ExtendedPrefs.SetColorArray(CAR_COLORS_TAG, value);
		}
	}

	/// <summary>
	/// Reads the whole array, changes one slot and saves it back, so index must fall inside the
	/// stored array.
	/// </summary>
	public static void SetCarColor (int index, Color color) {
		Color[] colors = CarColors;
		colors[index] = color;
		CarColors = colors;
	}

	/// <summary>
	/// An index outside the stored colors, such as 3 with only 2 colors saved, gives Color.clear.
	/// </summary>
	public static Color CurrentCarColor {
		get {
			int current = CurrentCarIndex;
			int count = CarColors.Length;
			if (current >= 0 && current < count) {
				return CarColors[current];
			}
			return Color.clear;
		}
	}

	public static bool[] UnlockedCars {
		get {
			return ExtendedPrefs.GetBoolArray(UNLOCKED_CARS_TAG, false);
		}

		set {
			ExtendedPrefs.SetBoolArray(UNLOCKED_CARS_TAG, value);
		}
	}

	/// <summary>
	/// Works like SetCarColor: reads the whole array, sets one slot and writes it all back.
	/// </summary>
	public static void SetCarUnlocked (int index, bool value = true) {
		var unlocked = UnlockedCars;
		unlocked[index] = value;
		UnlockedCars = unlocked;
	}

	public static ControlType SelectedControlType {
		// Stored as the enum's int value, and ACCELEROMETER is used when nothing is saved.
		get { return (ControlType)PlayerPrefs.GetInt(CONTROL_TYPE_TAG, (int)ControlType.ACCELEROMETER); }
		set { PlayerPrefs.SetInt(CONTROL_TYPE_TAG, (int)value); }
	}

	public static int Points {
		get { return PlayerPrefs.GetInt(POINTS_TAG, 0); }
		set { PlayerPrefs.SetInt(POINTS_TAG, value); }
	}

	public static int QualityLevel {
		get { 
			// -1 means never saved. The first read takes the engine's current quality level and
			// keeps it.
			var result = PlayerPrefs.GetInt(QUALITY_LEVEL_TAG, -1);
			if (result == -1) {
				result = QualitySettings.GetQualityLevel();
				PlayerPrefs.SetInt(QUALITY_LEVEL_TAG, result);
			}

			return result;
		}

		set {
			PlayerPrefs.SetInt(QUALITY_LEVEL_TAG, value);
			QualitySettings.SetQualityLevel(value);
		}
	}

	public static int LevelsCount {
		get {
			var value = PlayerPrefs.GetInt(LEVEL_COUNT_TAG, -1);
			// On a first read, counts the prefabs in the Locations resource folder and saves that
			// number, so later location changes are not seen until the value is reset.
			if (value == -1) {
				value = RALNEDEX.OGResources.Locations.GetAll().Length;
				
				PlayerPrefs.SetInt(LEVEL_COUNT_TAG, value);
			}
			return value;
		}
		set { PlayerPrefs.SetInt(LEVEL_COUNT_TAG, value); }
	}

	public static int LevelReached {
		get { return PlayerPrefs.GetInt(LEVEL_REACHED_TAG, LEVEL_REACHED_NONE); }
		set { PlayerPrefs.SetInt(LEVEL_REACHED_TAG, value); }
	}

	public static bool GarageTutorialViewed {
		get { return ExtendedPrefs.GetBool(GARAGE_TUTORIAL_TAG); }
		set { ExtendedPrefs.SetBool(GARAGE_TUTORIAL_TAG, value); }
	}

	public static bool MenuTutorialViewed {
		get { return ExtendedPrefs.GetBool(MENU_TUTORIAL_TAG); }
		set { ExtendedPrefs.SetBool(MENU_TUTORIAL_TAG, value); }
	}

	/// <summary>
	/// Stored under the all_inclusive key.
	/// </summary>
	public static bool IsAdmin {
		get { return ExtendedPrefs.GetBool(ALL_INCLUSIVE_TAG); }
		set { ExtendedPrefs.SetBool(ALL_INCLUSIVE_TAG, value); }
	}
}
