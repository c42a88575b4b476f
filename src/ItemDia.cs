/*
 * A collectible diamond. initData makes it pop up from a spawn point, and after a pause it flies
 * to the HUD object tagged "ItemDia". When it arrives it raises both the current and total diamond
 * counts, plays a pickup effect and updates the HUD. It returns to the dia pool once the effect
 * finishes.
 */
using UnityEngine;
using System.Collections;

public class ItemDia : MonoBehaviour
{
	public Rigidbody2D _rigidbody;
	private Transform _targetObj;

	public ItemDia()
	{
	}

	public void initData(Transform target)
	{
		// The flight target is looked up by tag on every initData, so an object with the "ItemDia"
		// tag must exist.
		_targetObj = GameObject.FindGameObjectWithTag ("ItemDia").transform;

		// The object must be active before StartCoroutine below, because Unity cannot start a
		// coroutine on an inactive object.
		gameObject.SetActive (true);
		transform.position = target.position;

		// A reused pooled object starts with no leftover motion, so the pop comes only from this
		// force. The force is random sideways (-50 to 50) and a fixed 100 upward.
		_rigidbody.velocity = Vector2.zero;
		_rigidbody.AddForce (
			new Vector2 (
				Random.Range (-50.0f, 50.0f),
				100.0f
			)
		);

		StartCoroutine ("onTakeDia");
	}

	private IEnumerator onTakeDia()
	{
		// The item falls and bounces for 0.6 s, then flies to the HUD over 0.4 s.
		yield return new WaitForSeconds (0.6f);

		// This point is used only to place the pickup effect. The tween itself goes to the
		// target's raw position.
		Vector3 pos = Camera.main.ScreenToWorldPoint (_targetObj.position);

		LeanTween.move (gameObject, _targetObj.position, 0.4f).setOnComplete(
			()=>{
				
				gameObject.SetActive(false);

				_rigidbody.velocity = Vector2.zero;
				// Diamonds are the only item here that raise a current count (itemDia) as well as
				// a total.
				GameData.itemDia++;
				GameData.totalItemDia++;

				MonoSingleton<SoundManager>.instance.play_sfx("sfx_itemPick",false);
				MonoSingleton<FxManager>.instance.play_Fx(eFxType.PickItem2,pos,0.3f,()=>{
					// Pooling waits until the effect's completion callback.
					MonoSingleton<PoolManager>.instance.diaPool.push(gameObject);
				});
				
				MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update",null));
			}
		);

	}
}
