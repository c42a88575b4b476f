/*
 * Casts a timed magic boost: after the base step and a mana check, it writes the skill value into
 * GameData.boostInt, spends mana, plays feedback and posts HUD messages. finish clears boostInt to
 * 0.
 */
using UnityEngine;

public class BoostMagic : BaseSkill
{
	public BoostMagic(SkillData data):base(data)
	{
	}

	public override void resolve(GameObject _player, int index)
	{
		base.resolve (_player, index);

		// Without enough mana it returns before any effect or charge. Mana equal to the cost is
		// enough.
		if (GameData.curMp < skillData.manaCost) {
			return;
		}

		MonoSingleton<GameManager>.instance.showVibrate ();

		GameData.boostInt = skillData.value;
		GameData.curMp -= skillData.manaCost;

		MonoSingleton<FxManager>.instance.play_Fx (eFxType.BoostMagic, _player.transform.position, 1.0f, null);
		// finish travels with the buff message as the callback that ends the boost.
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_buff", skillData, index, finish));
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_update", null));
	}

	public override void finish ()
	{
		GameData.boostInt = 0;
	}

	/// <summary>
	/// Always true; no target is needed.
	/// </summary>
	public override bool checkSkill()
	{
		return true;
	}
}
