/*
 * Thief player; each override only calls the PlayerController behaviour unchanged.
 */
using UnityEngine;

public class TheifController : PlayerController
{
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
}
