/*
 * A pooled projectile. fire places it next to the caster at a fixed height, and each frame after
 * that it moves right. If it touches an enemy it applies magic damage on behalf of the stored
 * player. It goes back to the fire ball pool on a hit or when the timer runs out.
 */
using UnityEngine;
using System.Collections;

public class FireBall : MonoBehaviour
{
	/// <summary>
	/// Update does nothing until fire sets this, so a pooled object stays still until it is
	/// launched.
	/// </summary>
	private bool isFire = false;
	/// <summary>
	/// The caster, handed to the hit entity's magic call.
	/// </summary>
	private GameObject player;

	public FireBall()
	{
	}

	public void fire(GameObject _player,Transform _transform)
	{
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_fireball",false);

		player = _player;

		Vector3 startPos = _transform.position;
		// The projectile starts 0.3 units to the right of the caster, and its y is fixed at -0.9
		// whatever the caster's height. A caster at x 2.0 gives a start at (2.3, -0.9).
		startPos.Set (startPos.x + 0.3f, -0.9f, startPos.z);
		transform.position = startPos;

		isFire = true;
	}

	private void Update()
	{
		if (!isFire) {
			return;
		}

		// The speed is 1.5 units per second, scaled by frame time so it does not depend on frame
		// rate.
		transform.Translate (Vector2.right * 1.5f * Time.deltaTime);

		StartCoroutine ("onDestoryObj");
	}

	private IEnumerator onDestoryObj()
	{
		// After 3 seconds the projectile is returned to the pool.
		yield return new WaitForSeconds (3);
		
		destoryObj ();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// Anything not tagged "Enemy" is ignored, and the projectile keeps flying.
		if (!other.tag.Equals ("Enemy")) {
			return;
		}

		MonoSingleton<FxManager>.instance.play_Fx (eFxType.Attack1, other.transform.position,0.3f,null);
		MonoSingleton<SoundManager>.instance.play_sfx ("sfx_hit", false);

		AbstractEntity entity = other.GetComponent<AbstractEntity> ();

		if (entity != null) {
			// The false flag is passed through as it stands, so the projectile applies no chance
			// roll of its own.
			entity.magic (player, false);
		}

		// The projectile is pooled on any enemy hit, even one without an AbstractEntity.
		destoryObj ();
	}
	
	
	private void destoryObj()
	{
		// The object is pushed to the pool first and then deactivated.
		MonoSingleton<PoolManager>.instance.fireBallPool.push (gameObject);
		gameObject.SetActive (false);
	}
}
