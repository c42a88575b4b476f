/*
 * Casts lightning on all current skill targets. checkSkill must run first to fill the target list,
 * or to refuse the cast when there are none. resolve then charges mana, plays the lightning effect
 * on the first target, and deals magic damage to every target with its own chance roll.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThunderMagic : BaseSkill
{
	/// <summary>
	/// Filled by checkSkill and read by resolve.
	/// </summary>
	private List<GameObject> targets = new List<GameObject>();

	public ThunderMagic(SkillData data):base(data)
	{
	}

	public override void resolve(GameObject _player, int index)
	{
		base.resolve (_player, index);

		// Without enough mana nothing happens and no mana is spent.
		if (GameData.curMp < skillData.manaCost) {
			return;
		}

		MonoSingleton<CameraShake>.instance.shake (0.3f, null);
		MonoSingleton<GameManager>.instance.showVibrate ();

		GameData.curMp -= skillData.manaCost;

		// This indexes the first target, so resolve relies on checkSkill having found at least
		// one. The effect plays only at that target's position.
		if (targets [0] != null) {
			MonoSingleton<FxManager>.instance.play_Fx (eFxType.ThunderMagic, targets [0].transform.position, 1.5f, null);
		}

		for (int i = 0; i < targets.Count; i++) {
			AbstractEntity entity = targets [i].GetComponent<AbstractEntity> ();
			// A new chance value is drawn for each target, so some targets can get the chance
			// effect while others do not.
			int midChance = MonoSingleton<GameManager>.instance.controller.getChance ();
			bool isChance = MonoSingleton<GameManager> .instance.isChance(entity,midChance);
			entity.magic (_player, isChance);
		}

		// No buff message is sent, because the damage is applied at once and has no finish step.
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_update", null));
	}
	
	public override bool checkSkill()
	{
		targets = MonoSingleton<GameManager>.instance.getSkillTargets (eSkillType.ThunderMagic);

		// With no targets the HUD gets a "no target" notice and the cast is refused.
		if (targets == null || targets.Count == 0) {
			MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_notify", eNotifyType.None_Target));
			return false;
		}

		return true;
	}
}
