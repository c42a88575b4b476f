/*
 * A collectible key. It pops up from a spawn point, waits 0.6 s, then flies for 0.4 s to the HUD
 * object tagged "ItemKey". On arrival it raises totalItemKey, plays a pickup effect and refreshes
 * the HUD. It goes back to the key pool once the effect ends.
 */
using UnityEngine;
using System.Collections;

public class ItemKey : MonoBehaviour
{
	public Rigidbody2D _rigidbody;
	private Transform _targetObj;

	public ItemKey()
	{
	}

	public void initData(Transform target)
	{
		// The target is found by tag on each spawn, so an object tagged "ItemKey" must exist in
		// the scene.
		_targetObj = GameObject.FindGameObjectWithTag ("ItemKey").transform;

		// The object is activated before the coroutine starts, as Unity requires.
		gameObject.SetActive (true);
		transform.position = target.position;

		// Zeroing the velocity stops a reused object from carrying its old motion into the random
		// sideways, fixed upward pop.
		_rigidbody.velocity = Vector2.zero;
		_rigidbody.AddForce (
			new Vector2 (
				Random.Range (-50.0f, 50.0f),
				100.0f
			)
		);

		StartCoroutine ("onTakeKey");
	}

	private IEnumerator onTakeKey()
	{
		yield return new WaitForSeconds (0.6f);

		// This world-space point is where the pickup effect plays. The tween goes to the tag's raw
		// position.
		Vector3 pos = Camera.main.ScreenToWorldPoint (_targetObj.position);

		LeanTween.move (gameObject, _targetObj.position, 0.4f).setOnComplete(
			()=>{

				gameObject.SetActive(false);

				_rigidbody.velocity = Vector2.zero;
				// Only the lifetime key total grows here.
				GameData.totalItemKey++;

				MonoSingleton<SoundManager>.instance.play_sfx("sfx_itemPick",false);
				MonoSingleton<FxManager>.instance.play_Fx(eFxType.PickItem2,pos,0.3f,()=>{
					// Pooling happens in the effect's completion callback, and the object is then
					// deactivated again.
					MonoSingleton<PoolManager>.instance.keyPool.push(gameObject);
					gameObject.SetActive(false);
				});


				MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update",null));
			}
		);
	}
}
