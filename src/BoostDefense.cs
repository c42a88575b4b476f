/*
 * Casts a timed defense boost: after the base step and a mana check, it sets GameData.boostDef to
 * the skill value, spends mana, plays feedback and posts HUD messages. finish puts boostDef back
 * to 0.
 */
using UnityEngine;

public class BoostDefense : BaseSkill
{
	public BoostDefense(SkillData data):base(data)
	{
	}

	public override void resolve(GameObject _player, int index)
	{
		base.resolve (_player,index);

		// Nothing happens and no mana is spent unless curMp is at least manaCost. A player with 9
		// MP and a cost of 10 stops here.
		if (GameData.curMp < skillData.manaCost) {
			return;
		}

		MonoSingleton<GameManager>.instance.showVibrate ();

		GameData.boostDef = skillData.value;
		GameData.curMp -= skillData.manaCost;

		MonoSingleton<FxManager>.instance.play_Fx (eFxType.BoostDefense, _player.transform.position, 1.0f, null);
		// finish is passed with the buff message so the receiver can clear the boost.
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_buff", skillData, index, finish));
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_update", null));
	}

	public override void finish ()
	{
		GameData.boostDef = 0;
	}

	/// <summary>
	/// Always true; no target is needed.
	/// </summary>
	public override bool checkSkill()
	{
		return true;
	}
}
