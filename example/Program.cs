// The start: it plays the engine's part, building the scene and sending the physics' triggers.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Building the camera object first matters, because AddComponent runs Awake at once, so
	/// AppScript's shared instance exists before any part or building reaches for it. One building
	/// is then made per BuildingType, in enum order, each parented under the planet and given a
	/// first falling part.
	/// </summary>
	public static BuildingScript[] buildScene() {
		GameObject camera = new ();
		camera.AddComponent<Camera> ();
		AppScript app = camera.AddComponent<AppScript> ();
		app.currentPlanet = new GameObject ().AddComponent<PlanetScript> ();
		// The planet's own transform holds the buildings, so updateCamera and gameOver walk the
		// planet's children.
		app.currentPlanet.buildingsContainer = app.currentPlanet.transform;
		app.hudCanvas = camera.AddComponent<HudCanvasScript> ();
		app.hudCanvas.questText = camera.AddComponent<Text> ();
		app.drop_sound = camera.AddComponent<AudioSource> ();
		app.combo_sound = camera.AddComponent<AudioSource> ();
		app.so_ez_sound = camera.AddComponent<AudioSource> ();
		// Enum order puts House at index 0 and Tower at index 1, which Main and the tests index
		// by.
		return Enum.GetValues<BuildingType> ().Select (type => {
			BuildingScript building = new GameObject ().AddComponent<BuildingScript> ();
			building.buildingType = type;
			building.transform.SetParent (app.currentPlanet.buildingsContainer);
			building.attachBuildingPart (newPart (type));
			return building;
		}).ToArray ();
	}

	public static BuildingPartScript newPart(BuildingType type) {
		BuildingPartScript part = ((GameObject)GameObject.Instantiate (Resources.Load ("Prefabs/BuildingPart"))).GetComponent<BuildingPartScript> ();
		part.setBuildingType (type);
		part.setState (BuildingPartState.Falling);
		return part;
	}

	/// <summary>
	/// The part is placed x to the side of and one unit above the top part's world position. For a
	/// top part at (0, 0) and x = .2, that is (0.2, 1). The part has no parent, so localPosition is
	/// its world position.
	/// </summary>
	public static void drop(BuildingScript building, BuildingType type, float x) {
		BuildingPartScript part = newPart (type);
		part.transform.localPosition = building.topPart.transform.position + new Vector3 (x, 1);
		// The trigger is delivered by hand to every enabled component of the top part, with the
		// new part's collider as argument.
		building.topPart.gameObject.SendMessage ("OnTriggerEnter2D", part.GetComponent<Collider2D> ());
	}

	/// <summary>
	/// The output is the state of each part of the building in child order, joined by spaces.
	/// </summary>
	public static string states(BuildingScript building) =>
		string.Join (" ", building.transform.Cast<Transform> ().Select (part => part.GetComponent<BuildingPartScript> ().state));

	public static void Main() {
		BuildingScript[] buildings = buildScene ();
		// The tests show a House drop at offset .2 stacking, while one at .8 ends the game.
		while (!buildings[0].completed) {
			drop (buildings[0], BuildingType.House, .2f);
			Console.WriteLine ("House: " + states (buildings[0]));
		}
		Console.WriteLine ("Next quest: " + string.Join (" ", AppScript.getSharedInstance ().currentLevel.quest));
		drop (buildings[1], BuildingType.Tower, .8f);
		Console.WriteLine ("Tower part missed: " + states (buildings[0]) + ", " + states (buildings[1]));
	}
}
