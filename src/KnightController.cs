/*
 * Knight player: it passes most hooks to PlayerController and fires a skill slot only when current
 * MP covers its cost.
 */
using UnityEngine;

public class KnightController : PlayerController
{
	public override void initData (int itemID, bool boss)
	{
		base.initData(itemID, boss);
	}
	
	protected override void onUpdate()
	{
		base.onUpdate();
	}
	
	public override void onAttack()
	{
		base.onAttack();
	}
	
	public override void damage(GameObject enemy)
	{
		base.damage(enemy);
	}

	public override bool checkSkill(int index)
	{
		return _skillTree[index].checkSkill();
	}
	
	public override void skillFire(int index)
	{
		base.skillFire(index);
		BaseSkill skill = _skillTree[index];
		
		if(!this.checkSkillCost(skill.skillData.manaCost))
		{			
			return;
		}
		
		// resolve then pays the mana itself, as BoostAttack shows.
		skill.resolve(this.gameObject, index);
	}
	
	private bool checkSkillCost(int manaCost)
	{
		if(GameData.curMp < manaCost)
		{
			return false;
		}
		return true;
	}	
}
