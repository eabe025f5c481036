/*
 * Drives one stackable building piece through four states (ghost, falling, attached, destroyed),
 * choosing its sprite from its building type and the current planet type. Each state sets gravity,
 * transparency, velocity and collider behaviour. Awake fetches the shared app and the gravity
 * component, then starts the piece as a half-transparent ghost. When a falling or destroyed piece
 * enters the trigger of a piece that belongs to a building, this script either asks that building
 * to attach it or ends the game.
 */
using UnityEngine;

public class BuildingPartScript : MonoBehaviour {
	public BuildingPartState state;
	GravityScript gravity;
	public BuildingScript building;
	public BuildingType buildingType;
	AppScript app;

	void Awake() {
		app = AppScript.getSharedInstance ();
		gravity = GetComponent<GravityScript> ();
		// The gravity component must already be assigned here, because the Ghost branch of
		// setState disables it.
		setState (BuildingPartState.Ghost);
	}

	public void setBuildingType(BuildingType bt){
		// Fetches the shared app again so the planet lookup does not rely on Awake having run
		// first.
		app = AppScript.getSharedInstance ();
		this.buildingType = bt;
		// Builds a lower-case resource path; for example, building type A on planet type B loads
		// Sprites/main_a_b.
		Sprite sprite = Resources.Load<Sprite>("Sprites/" + "main_"+bt.ToString().ToLower()+"_"+app.currentPlanet.planetType.ToString().ToLower());
		GetComponent<SpriteRenderer>().sprite = sprite;
	}

	public void setAsRoof(){
		Sprite sprite = Resources.Load<Sprite>("Sprites/" + "roof_"
		                        +buildingType.ToString().ToLower()+"_"
		                        +app.currentPlanet.planetType.ToString().ToLower());
		GetComponent<SpriteRenderer>().sprite = sprite;
	}

	public void setState(BuildingPartState _state){
		state = _state;
		switch (state) {
		case BuildingPartState.Ghost:
			gravity.enabled = false;
			setAlpha(.5f);
			break;
		case BuildingPartState.Falling:
			// Gives the piece an initial downward speed of 14 units per second before gravity is
			// switched on.
			GetComponent<Rigidbody2D>().velocity = new Vector2(0, -14);
			gravity.enabled = true;
			setAlpha(1);
			break;
		case BuildingPartState.Attached:
			app.cameraShake();
			gravity.enabled=false;
			setAlpha(1);
			GetComponent<Rigidbody2D>().velocity =Vector2.zero;
			break;
		case BuildingPartState.Destroyed:
			gravity.enabled = true;
			setAlpha(1);
			// Turns the trigger into a solid collider so the wrecked piece collides physically.
			GetComponent<BoxCollider2D>().isTrigger = false;
			break;

		}
	}

	void setAlpha(float alpha){
		Color color = GetComponent<SpriteRenderer>().color;
		color.a = alpha;
		GetComponent<SpriteRenderer>().color = color;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.CompareTag("BuildingPart")) {
			if(building != null){
				BuildingPartScript bp = other.gameObject.GetComponent<BuildingPartScript>();
				if(bp.state == BuildingPartState.Falling){
					float bpHeight = bp.GetComponent<SpriteRenderer>().bounds.size.y;
					if(this == building.topPart){
						// Builds a 0.1 by 0.1 probe box centred half the falling part's height
						// above this part's pivot. With a height of 2, for example, the centre
						// sits 1 unit along transform.up. The part attaches only if its collider
						// overlaps the probe.
						if(other.bounds.Intersects(new Bounds(transform.position + transform.up*bpHeight/2, new Vector3(.1f,.1f)))){
							building.attachBuildingPart(bp);
						}else{
							building.destroyBuilding();
						}
					}else{
						// A falling part that touches any piece other than the top one ends the
						// game.
						building.destroyBuilding();
					}
				}else if(bp.state == BuildingPartState.Destroyed){
					building.destroyBuilding();
				}
			}
		}
	}
}
