/*
 * Plain record of a character's type, level, six stat ints and two int skill fields.
 */
using UnityEngine;

public class CharacterData
{
		public int id;

		public eCharType type;
		public string name;
		public int level;
		public int str;
		public int dex;
		public int inte;
		public int def;
		public int hp;
		public int mp;
		public int skill01;
		public int skill02;		
}
