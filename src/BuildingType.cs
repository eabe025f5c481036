/// <summary>
/// Building kinds; this order fixes the order of buildings made by buildScene.
/// </summary>
public enum BuildingType {
	House,
	Tower
}
