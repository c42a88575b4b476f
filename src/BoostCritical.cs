/*
 * Casts a timed critical boost: after the base step and a mana check, it sets GameData.boostDex to
 * the skill value, spends mana, plays feedback and posts HUD messages. finish puts boostDex back
 * to 0.
 */
using UnityEngine;

public class BoostCritical : BaseSkill
{
	public BoostCritical(SkillData data):base(data)
	{
	}

	public override void resolve(GameObject _player, int index)
	{
		base.resolve (_player, index);

		// A player who lacks the mana gets no effect and no charge. For example, with 5 MP and a
		// cost of 10 it returns here, while exactly 10 MP is enough.
		if (GameData.curMp < skillData.manaCost) {
			return;
		}

		MonoSingleton<GameManager>.instance.showVibrate ();

		GameData.boostDex = skillData.value;
		GameData.curMp -= skillData.manaCost;

		MonoSingleton<FxManager>.instance.play_Fx (eFxType.BoostCritical, _player.transform.position, 1.0f, null);
		// finish goes into the buff message as a callback, so a receiver can end the boost later.
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_buff", skillData, index, finish));
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_update", null));
	}

	public override void finish ()
	{
		GameData.boostDex = 0;
	}

	/// <summary>
	/// Always true; this skill needs no target.
	/// </summary>
	public override bool checkSkill()
	{
		return true;
	}
}
