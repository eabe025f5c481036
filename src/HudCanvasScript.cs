/*
 * Renders a quest as one "Type: count" line for each type still asked for.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class HudCanvasScript : MonoBehaviour {
	public Text questText;

	public void setQuest(Dictionary<BuildingType, int> quest){
		// Counts of zero or less are left out. Every line ends in a newline, so {House: 1, Tower:
		// 1} gives "House: 1\nTower: 1\n".
		questText.text = string.Concat (quest.Where (qp => qp.Value > 0).Select (qp => qp.Key + ": " + qp.Value + "\n"));
	}
}
