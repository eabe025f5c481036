/// <summary>
/// States a building part passes through; new parts start as Falling, and gameOver sets every part
/// to Destroyed.
/// </summary>
public enum BuildingPartState {
	Ghost,
	Falling,
	Attached,
	Destroyed
}
