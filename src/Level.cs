/*
 * A level is only its quest, a count of buildings wanted per type.
 */
using System.Collections.Generic;

public class Level {
	public Dictionary<BuildingType, int> quest;
}
