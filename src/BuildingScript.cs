/*
 * Treats the building's child transforms as its stacked floors and decides when the building is
 * finished and when the level is won. attachBuildingPart snaps a matching falling part on top of
 * the stack. It may then complete the building at a randomly drawn floor count, and it sends any
 * mismatch to destroyBuilding, which calls the app's game over. completeBuilding adds a roof.
 * checkLevelComplete then compares the completed buildings of each type against the current
 * level's quest and shows the remaining counts on the HUD.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingScript : MonoBehaviour {
	public BuildingPartScript topPart;
	public BuildingType buildingType;
	public bool completed;
	AppScript app;

	void Awake(){
		app = AppScript.getSharedInstance ();
	}

	public void attachBuildingPart(BuildingPartScript bp){
		// Ghost parts are ignored entirely, without updating the camera.
		if (bp.state == BuildingPartState.Ghost)
			return;
		if (bp.buildingType == this.buildingType && bp.state == BuildingPartState.Falling) {
			app.drop_sound.Play ();
			float bpHeight = bp.GetComponent<SpriteRenderer>().bounds.size.y;
			bp.building = this;
			bp.setState (BuildingPartState.Attached);
			bp.transform.SetParent (transform);
			// childCount already includes the newly parented part, so the nth floor of height h
			// sits at h*(n-1). The first floor sits at 0 and the third at 2h.
			bp.transform.localPosition = new Vector3 (0, bpHeight * (transform.childCount - 1), 0);
			bp.transform.localRotation = Quaternion.Euler(Vector3.zero);
			BuildingTypeDescription btd = AppScript.getSharedInstance ().buildingTypeDescriptions[this.buildingType];
			// Draws a new threshold on every attach. Random.Range with ints excludes its upper
			// bound, so minFloors 3 and maxFloors 5 give a threshold of 3, 4 or 5.
			if (!completed && floorCount () >= btd.minFloors + Random.Range (0, btd.maxFloors - btd.minFloors + 1)) {
				completeBuilding ();
			}
			// This is set after completeBuilding, so topPart points at this part rather than at
			// the roof added there.
			topPart = bp;
		} else {
			destroyBuilding ();
		}
		app.updateCamera ();
	}

	public bool checkLevelComplete(){
		Dictionary<BuildingType, int> completedCount = new Dictionary<BuildingType, int>();
		// Buildings of each present type get an entry even when none of them is completed.
		foreach(Transform _building in app.currentPlanet.buildingsContainer){
			BuildingScript _buildingScript = _building.GetComponent<BuildingScript>();
			if(!completedCount.ContainsKey(_buildingScript.buildingType))
				completedCount[_buildingScript.buildingType] = 0;
			if(_buildingScript.completed)
				completedCount[_buildingScript.buildingType]++;
		}
		Dictionary<BuildingType, int> questDict = new Dictionary<BuildingType, int>();
		foreach(KeyValuePair<BuildingType, int> qp in app.currentLevel.quest){
			if(!questDict.ContainsKey(qp.Key))
				questDict[qp.Key] = 0;
			questDict[qp.Key] += qp.Value;
		}
		// Subtracts completed counts from the quest totals; a quest of 2 with 3 completed leaves
		// -1. Only positive remainders block completion.
		foreach(KeyValuePair<BuildingType, int> _building in completedCount){
			if(!questDict.ContainsKey(_building.Key))
				questDict[_building.Key] = 0;
			questDict[_building.Key] -= _building.Value;
		}
		app.hudCanvas.setQuest(questDict);
		foreach(KeyValuePair<BuildingType, int> qp in questDict){
			if(qp.Value>0) return false;
		}
		return true;
	}

	public int floorCount(){
		return transform.childCount;
	}

	public void completeBuilding(){
		completed = true;
        GameObject part = Instantiate(Resources.Load("Prefabs/BuildingPart")) as GameObject;
		BuildingPartScript bp = part.GetComponent<BuildingPartScript>();
		bp.buildingType = buildingType;
		bp.setAsRoof ();		
		float bpHeight = bp.GetComponent<SpriteRenderer>().bounds.size.y;
		bp.building = this;
		bp.setState (BuildingPartState.Attached);
		bp.transform.SetParent (transform);
		// childCount includes the roof itself, so the roof lands directly above the last floor.
		bp.transform.localPosition = new Vector3 (0, bpHeight * (transform.childCount - 1), 0);
		bp.transform.localRotation = Quaternion.Euler(Vector3.zero);
		if (checkLevelComplete ()) {
			// The floor count here includes the roof part.
			if(floorCount() > 5){
				app.combo_sound.Play ();
			}else{
				app.so_ez_sound.Play();
			}
			app.goToNextLevel();
		}
	}

	public void destroyBuilding(){
		app.gameOver ();
	}
}
