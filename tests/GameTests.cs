/*
 * Each test gets a fresh class instance, so buildScene builds a new scene every time. Field
 * initializers run in order, so app is read only after buildScene has set the shared instance. The
 * tests check sprite naming, part states, stacking, game over, completion, quest progress, gravity
 * and camera shake.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static BuildingType;
using static Program;

public class GameTests {
	BuildingScript[] buildings = buildScene ();
	BuildingScript house => buildings[0];
	AppScript app = AppScript.getSharedInstance ();

	[Fact]
	public void partLook() {
		house.completeBuilding ();
		Assert.Equal ("roof_house_earth", house.transform.Cast<Transform> ().Last ().GetComponent<SpriteRenderer> ().sprite.name);
	}

	[Fact]
	public void partStates() {
		BuildingPartScript part = newPart (House);
		part.setState (BuildingPartState.Ghost);
		part.setState (BuildingPartState.Destroyed);
		// After Ghost then Destroyed, the part is expected to be opaque, under gravity and no
		// longer a trigger.
		Assert.Equal ((1f, true, false), (part.GetComponent<SpriteRenderer> ().color.a, part.GetComponent<GravityScript> ().enabled, part.GetComponent<Collider2D> ().isTrigger));
	}

	[Fact]
	public void stacking() {
		drop (house, House, .2f);
		// One stacked drop should put the new top part at y 1, on the first at 0, and make the
		// camera size 2 for two parts.
		Assert.Equal ((1f, 2f), (house.topPart.transform.position.y, app.GetComponent<Camera> ().orthographicSize));
	}

	[Theory]
	[InlineData (House, .8f)]
	[InlineData (Tower, .2f)]
	public void gameOver(BuildingType type, float x) {
		drop (house, type, x);
		// One part per building means the missed part never joined the house.
		Assert.Equal ("Destroyed Destroyed", states (house) + " " + states (buildings[1]));
	}

	[Fact]
	public void completion() {
		for (int i = 0; i < 9 && !house.completed; i++)
			drop (house, House, .2f);
		// Nine drops bound the loop; the finished house should land within House's range of 3 to
		// 5.
		Assert.InRange (house.floorCount () - 1, 3, 5);
	}

	[Fact]
	public void levelQuest() {
		house.completeBuilding ();
		Assert.False (house.checkLevelComplete ());
		// The HUD is expected to show the second level's quest.
		Assert.Equal ((true, "House: 1\nTower: 1\n"), (app.so_ez_sound.isPlaying, app.hudCanvas.questText.text));
	}

	[Fact]
	public void gravity() {
		BuildingPartScript part = newPart (House);
		// With the planet at the origin, the pull is (-0.6, -0.8) times 30. The stub turns that
		// into a velocity of (-0.36, -0.48).
		part.transform.localPosition = new Vector3 (3, 4);
		part.gameObject.SendMessage ("FixedUpdate");
		Assert.True (part.GetComponent<Rigidbody2D> ().velocity.x < 0);
	}

	[Fact]
	public void camera() {
		// The test expects the scene setup to leave a shake running: one Update moves the camera,
		// and nine more bring it back.
		app.gameObject.SendMessage ("Update");
		Assert.NotEqual (Vector3.zero, app.transform.position);
		for (int i = 0; i < 9; i++)
			app.gameObject.SendMessage ("Update");
		Assert.Equal (Vector3.zero, app.transform.position);
	}
}
