/// <summary>
/// Floor range for one building type, looked up per type in AppScript.
/// </summary>
public class BuildingTypeDescription {
	public int minFloors, maxFloors;
}
