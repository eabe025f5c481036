/*
 * Shared game state lives here: the planet, current level, HUD, sounds, per-type floor ranges and
 * the level list. Other scripts reach it through getSharedInstance, which stays null until Awake
 * has run. The class also zooms the camera to the tallest building, shakes it over a few frames,
 * and destroys every part on game over.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AppScript : MonoBehaviour {
	/// <summary>
	/// Set by the most recent Awake.
	/// </summary>
	static AppScript sharedInstance;
	public PlanetScript currentPlanet;
	public Level currentLevel;
	public HudCanvasScript hudCanvas;
	public AudioSource drop_sound, combo_sound, so_ez_sound;
	public Dictionary<BuildingType, BuildingTypeDescription> buildingTypeDescriptions = new () {
		[BuildingType.House] = new () { minFloors = 3, maxFloors = 5 },
		[BuildingType.Tower] = new () { minFloors = 4, maxFloors = 6 }
	};
	/// <summary>
	/// Each quest maps a building type to how many buildings of it the level asks for.
	/// </summary>
	Level[] levels = {
		new () { quest = new () { [BuildingType.House] = 1 } },
		new () { quest = new () { [BuildingType.House] = 2, [BuildingType.Tower] = 1 } }
	};
	int shakeFrames;
	Vector3 cameraPosition;

	public static AppScript getSharedInstance(){
		return sharedInstance;
	}

	void Awake(){
		sharedInstance = this;
		currentLevel = levels [0];
		cameraPosition = transform.localPosition;
	}

	/// <summary>
	/// cameraShake sets 10 frames. Each Update offsets the camera by ±0.1 on each axis, since
	/// Range(0, 2) gives 0 or 1, minus .5, times .2. On the tenth call the counter reaches 0 and
	/// the camera returns to cameraPosition.
	/// </summary>
	void Update(){
		if (shakeFrames > 0)
			transform.localPosition = cameraPosition + (--shakeFrames > 0 ? new Vector3 (Random.Range (0, 2) - .5f, Random.Range (0, 2) - .5f) * .2f : Vector3.zero);
	}

	public void goToNextLevel(){
		// The index is clamped to the last level, so the final level repeats. A level not found in
		// the array gives IndexOf -1, which leads to the first level.
		currentLevel = levels [System.Math.Min (System.Array.IndexOf (levels, currentLevel) + 1, levels.Length - 1)];
	}

	public void cameraShake(){
		shakeFrames = 10;
	}

	public void updateCamera(){
		// The size becomes the largest number of parts in any building. For example, a house with
		// two parts gives 2. LINQ's Max throws if the container has no buildings.
		GetComponent<Camera> ().orthographicSize = currentPlanet.buildingsContainer.Cast<Transform> ().Max (building => building.childCount);
	}

	public void gameOver(){
		foreach (Transform building in currentPlanet.buildingsContainer) {
			foreach (Transform part in building)
				part.GetComponent<BuildingPartScript> ().setState (BuildingPartState.Destroyed);
		}
	}
}
