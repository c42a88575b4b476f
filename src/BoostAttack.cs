/*
 * Attack boost skill: when MP covers the cost, it vibrates and sets GameData.boostStr to the skill
 * value, which getTotalStr adds as a percentage. It then pays the mana, plays FX and sends the HUD
 * a buff entry carrying finish, which clears the boost.
 */
using UnityEngine;

public class BoostAttack : BaseSkill
{
    public BoostAttack(SkillData data) : base(data) { }

    public override void resolve(GameObject _player, int index)
    {
		base.resolve(_player, index);
		
		if(GameData.curMp < skillData.manaCost)
		{
			return;
		}

		// vibrate
		GameManager.instance.showVibrate();

        //실제 스킬사용부분
        GameData.boostStr = skillData.value;
		GameData.curMp -= skillData.manaCost;

		// FX
		FxManager.instance.play_Fx(eFxType.BoostAttack, _player.transform.position, 1f);
		
		// HUD Aciton
		MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_buff", skillData, index, finish));	
		MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update", null));	
    }
    
    public override void finish()
    {
        GameData.boostStr = 0;
    }
    
    public override bool checkSkill()
    {
        return true;
    }
}
