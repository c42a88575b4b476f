/*
 * Plain public-field record for one attribute entry, with no logic.
 */
using UnityEngine;

public class AttributeData
{
		public int id;
		public eCharStat type;
		public string name;
		public string desc;
		public int upgradeDia;
		public int maxPoint;		
}
