/*
 * Speeds up play by setting the shared Constants.gameSpeed to the skill value once mana is checked
 * and spent, then plays feedback and notifies the HUD. finish sets gameSpeed to 1 rather than to
 * whatever it held before the cast.
 */
using UnityEngine;

public class BoostSpeed : BaseSkill
{
	public BoostSpeed(SkillData data):base(data)
	{
	}

	public override void resolve(GameObject _player, int index)
	{
		base.resolve (_player, index);

		// Without enough mana it stops here, leaving the speed and the mana unchanged.
		if (GameData.curMp < skillData.manaCost) {
			return;
		}

		MonoSingleton<GameManager>.instance.showVibrate ();

		// gameSpeed lives on a singleton, so this change reaches every reader of Constants.
		MonoSingleton<Constants>.instance.gameSpeed = skillData.value;
		GameData.curMp -= skillData.manaCost;

		MonoSingleton<FxManager>.instance.play_Fx (eFxType.BoostSpeed, _player.transform.position,1.0f,null);
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_buff", skillData, index, finish));
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_update", null));
	}

	/// <summary>
	/// Resets to a fixed 1, so any earlier speed other than 1 is lost.
	/// </summary>
	public override void finish ()
	{
		MonoSingleton<Constants>.instance.gameSpeed = 1;
	}

	/// <summary>
	/// Always true; no target is needed.
	/// </summary>
	public override bool checkSkill()
	{
		return true;
	}
}
