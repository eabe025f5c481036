/*
 * Each physics step pushes the body toward the current planet with a force of fixed size.
 */
using UnityEngine;

public class GravityScript : MonoBehaviour {
	public float gravity = 30;

	void FixedUpdate(){
		// Normalizing makes the pull independent of distance; only gravity sets its size.
		GetComponent<Rigidbody2D> ().AddForce ((AppScript.getSharedInstance ().currentPlanet.transform.position - transform.position).normalized * gravity);
	}
}
