/*
 * Marks the planet: its kind, the transform holding the buildings, and the point gravity pulls
 * toward.
 */
using UnityEngine;

public class PlanetScript : MonoBehaviour {
	public PlanetType planetType;
	public Transform buildingsContainer;
}
