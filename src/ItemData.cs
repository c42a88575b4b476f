/*
 * Plain item record; unlike TreasureData, its sprite field holds a Unity Sprite rather than a
 * string.
 */
using UnityEngine;

public class ItemData
{
		public int id;
		public eItemType type;
		public string name;
		public Sprite sprite; 
		public int cost;
		public int maxStr;
		public int minStr;
		public int maxInt;
		public int minInt;
		public int def;
		public int chance;	
}
