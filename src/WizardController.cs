/*
 * Wizard player that fires pooled fireballs. While alive and in GameStart, an automatic shot goes
 * off each time its countdown runs out. A touch through onAttack fires an extra shot for 2 MP once
 * its own cooldown has elapsed. Skills fire from their slot after a mana check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WizardController : PlayerController
{
	/// <summary>
	/// Both countdowns start at 1 s and tick only in onUpdate, while alive and in GameStart.
	/// </summary>
	private float _autoFireTime = 1;
	private float _touchFireTime = 1f;
	
	private Stack<GameObject> _fireBalls = new Stack<GameObject>();
	
	public override void initData (int itemID, bool boss)
	{
		base.initData(itemID, boss);
	}

	protected override void onUpdate()
	{		
		base.onUpdate();
						
		// 공격 가능한 상황이 아닌 경우
		if(this.state == eCharState.Dead) return;
		if(MonoSingleton<GameManager>.instance.gameState != eGameState.GameStart) return;
	
		this._autoFireTime 		-= Time.deltaTime;
		this._touchFireTime 	-= Time.deltaTime;
		
		if(this._autoFireTime <= 0f)
		{
			this._autoFireTime = this.getAutoFireSpeed();
			GameObject target = PoolManager.instance.fireBallPool.pop();
			target.SetActive(true);
			target.GetComponent<FireBall>().fire(this.gameObject, this.transform);
		}
	}
	
	public override void onAttack()
	{
		base.onAttack();	
		if(MonoSingleton<GameManager>.instance.gameState != eGameState.GameStart) return;
		
		// Below 2 MP a Lack_Mp notice is sent and the touch cooldown is left as it is.
		if(GameData.curMp < 2)
		{
			MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_notify", eNotifyType.Lack_Mp));
			return;
		}
	
		
		if(this._touchFireTime <= 0f)
		{
			this._touchFireTime		= this.getTouchFireSpeed();
			// A touch shot also restarts the auto countdown, so no automatic shot follows right
			// after it.
			this._autoFireTime		= this.getAutoFireSpeed();
					
			GameObject target = PoolManager.instance.fireBallPool.pop();
			target.SetActive(true);
			target.GetComponent<FireBall>().fire(this.gameObject, this.transform);
			
			GameData.curMp -= 2;	
			MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update", null));	
		}
	}
	

	
	public override bool checkSkill(int index)
	{
		return _skillTree[index].checkSkill();
	}
	
	/// <summary>
	/// Mana is checked here but not spent; the skill's own resolve takes the mana.
	/// </summary>
	public override void skillFire(int index)
	{
		base.skillFire(index);
		BaseSkill skill = _skillTree[index];
		
		if(!this.checkSkillCost(skill.skillData.manaCost))
		{			
			return;
		}
		
		skill.resolve(this.gameObject, index);
		MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update", null));	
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
