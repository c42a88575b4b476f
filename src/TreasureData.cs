/*
 * Plain treasure record with type, text, rate and value fields, and no logic.
 */
using UnityEngine;

public class TreasureData
{
		public int id;
		public string sprite;
		public eTreasureType type;
		public string name;
		public string desc;
		public int rate;
		public int value;

		public string nameId;
		public string descId;
}
