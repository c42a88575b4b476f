/*
 * Owns one instance of each data table, loads them all when this object awakes, and passes id
 * lookups on to the matching table, so stage, monster, skill and other data are read through this
 * one object.
 */
using UnityEngine;

public class TableManager : MonoSingleton<TableManager>
{
	public MonsterTable 		monsterTable 	= new MonsterTable();
	public CharacterTable 		characterTable 	= new CharacterTable();
	public ObjectTable 			objectTable 	= new ObjectTable();
	public ItemTable 	 		itemTable 		= new ItemTable();
	public StageTable			stageTable		= new StageTable();
	public SpeechTable			speechTable		= new SpeechTable();
	public AttributeTable 		attributeTable 	= new AttributeTable();
	public SkillTable			skillTable		= new SkillTable();
	public TreasureTable		treasureTable	= new TreasureTable();

	void Awake ()
	{
		Init();
	}
	
	/// <summary>
	/// Runs from Awake, so lookups are ready only after this object has awoken.
	/// </summary>
	public override void Init ()
	{
		monsterTable.load ();
		characterTable.load ();
		objectTable.load ();
		itemTable.load ();
		stageTable.load ();
		speechTable.load ();
		attributeTable.load ();
		skillTable.load ();
		treasureTable.load ();
	}
	
	/// <summary>
	/// Monster and object data come through the tables' getItemData; the other getters use getData.
	/// </summary>
	public stMonsterData getstMonsterData(int itemID)
	{
		return monsterTable.getItemData(itemID);
	}
	
	public ObjectData getObjectData(int itemID)
	{
		return objectTable.getItemData(itemID);
	}
	
	public CharacterData getCharacterData(int itemID)
	{
		return characterTable.getData(itemID);
	}
	
	/// <summary>
	/// Items are looked up by both type and id, unlike the other getters.
	/// </summary>
	public ItemData getItemData(eItemType type, int itemID)
	{
		return itemTable.getData(type, itemID);
	}

	public StageData getStageData(int itemID)
	{
		return stageTable.getData (itemID);
	}

	public SpeechData getSpeechData(int itemID)
	{
		return speechTable.getData (itemID);
	}

	public AttributeData getAttributeData(int itemID)
	{
		return attributeTable.getData (itemID);
	}

	public SkillData getSkillData(int itemID)
	{
		return skillTable.getData (itemID);
	}

	public TreasureData getTreasureData(int itemID)
	{
		return treasureTable.getData (itemID);
	}
}
