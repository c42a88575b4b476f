/*
 * A collectible health item. It pops up from a spawn point, waits 0.6 s, then flies for 0.4 s to
 * the HUD object tagged "ItemHp". When it lands it counts toward totalItemHp, plays a pickup
 * effect and refreshes the HUD. After the effect it returns to the hp pool.
 */
using UnityEngine;
using System.Collections;

public class ItemHp : MonoBehaviour
{
	public Rigidbody2D _rigidbody;
	private Transform _targetObj;

	public ItemHp()
	{
	}

	public void initData(Transform target)
	{
		// An object with the "ItemHp" tag must exist, or this lookup fails. It is repeated on
		// every spawn.
		_targetObj = GameObject.FindGameObjectWithTag ("ItemHp").transform;

		// Activation comes first because Unity will not start a coroutine on an inactive object.
		gameObject.SetActive (true);
		transform.position = target.position;

		// Zeroing the velocity clears motion left over from pooled use. The push is then random
		// sideways (-50 to 50) and 100 upward.
		_rigidbody.velocity = Vector2.zero;
		_rigidbody.AddForce (
			new Vector2 (
				Random.Range (-50.0f, 50.0f),
				100.0f
			)
		);

		StartCoroutine ("onTakeHp");
	}

	private IEnumerator onTakeHp()
	{
		yield return new WaitForSeconds (0.6f);

		// The converted point only places the pickup effect, since the tween targets the tagged
		// object's position directly.
		Vector3 pos = Camera.main.ScreenToWorldPoint (_targetObj.position);

		LeanTween.move (gameObject, _targetObj.position, 0.4f).setOnComplete(
			()=>{
				
				gameObject.SetActive(false);

				_rigidbody.velocity = Vector2.zero;
				// Only the total is raised; no current health count changes here.
				GameData.totalItemHp++;

				MonoSingleton<SoundManager>.instance.play_sfx("sfx_itemPick",false);
				MonoSingleton<FxManager>.instance.play_Fx(eFxType.PickItem1,pos,0.3f,()=>{
					// The item goes back to the hp pool when the effect completes, and it is
					// deactivated again after the push.
					MonoSingleton<PoolManager>.instance.hpPool.push(gameObject);
					gameObject.SetActive(false);
				});

				MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update",null));
			}
		);
	}
}
