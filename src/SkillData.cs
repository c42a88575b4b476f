/*
 * Plain skill record holding skill and effect types, mana cost, timing ints and a value, with no
 * logic.
 */
using UnityEngine;

public class SkillData
{
		public int id;
		public eSkillType skillType;
		public string name;
		public string desc;
		public eFxType fxType;
		public int manaCost;
		public int coolTime;
		public int applyTime;
		public int value;	
		public string nameId;
		public string descId;
}
