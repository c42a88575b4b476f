/*
 * Freezes a group of enemies. checkSkill must run first: it fetches the targets from GameManager
 * and warns the HUD when there are none. resolve then charges mana and freezes each target. The
 * finish callback, passed with the buff message, unfreezes the same list.
 */
using UnityEngine;
using System.Collections.Generic;

public class IceFreeza : BaseSkill
{
	/// <summary>
	/// This list is shared by resolve and finish and is replaced on every checkSkill call. If
	/// checkSkill runs again before finish, the new list is the one that gets unfrozen.
	/// </summary>
	private List<GameObject> targets = new List<GameObject>();

	public IceFreeza(SkillData data):base(data)
	{
	}

	public override void resolve(GameObject _player, int index)
	{
		base.resolve (_player, index);

		// Without enough mana no freeze happens and no mana is spent.
		if (GameData.curMp < skillData.manaCost) {
			return;
		}

		MonoSingleton<CameraShake>.instance.shake (0.3f, null);
		MonoSingleton<GameManager>.instance.showVibrate ();

		GameData.curMp -= skillData.manaCost;

		// If checkSkill was never called, the list is still empty and no enemy is frozen.
		for (int i = 0; i < targets.Count; i++) {
			// This assumes each target has an EnemyBehaviour component.
			EnemyBehaviour enemy = targets [i].GetComponent<EnemyBehaviour> ();
			enemy.setIceFreeze ();
		}

		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_iceFreeze", false);
		// finish goes out with this message, so the freeze can be lifted later.
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_buff", skillData, index, finish));
		MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_update", null));
	}

	public override void finish ()
	{
		// Unfreezes the enemies stored at the last checkSkill, not a fresh query.
		for (int i = 0; i < targets.Count; i++) {
			EnemyBehaviour enemy = targets [i].GetComponent<EnemyBehaviour> ();
			enemy.relieveIceFreeze ();
		}
	}

	public override bool checkSkill()
	{
		targets = MonoSingleton<GameManager>.instance.getSkillTargets (eSkillType.IceFreeze);

		// A null or empty result shows a "no target" notice and blocks the cast.
		if (targets == null || targets.Count == 0) {
			MonoSingleton<ListenerSystem>.instance.sendToListener (new Message("hud_notify", eNotifyType.None_Target));
			return false;
		}

		return true;
	}
}
