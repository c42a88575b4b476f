/*
 * A collectible mana item. It pops up from a spawn point, waits 0.6 s, then flies for 0.4 s to the
 * HUD object tagged "ItemMp". On arrival it raises totalItemMp, plays a pickup effect and
 * refreshes the HUD. It returns to the mp pool when the effect completes.
 */
using UnityEngine;
using System.Collections;

public class ItemMp : MonoBehaviour
{
	public Rigidbody2D _rigidbody;
	private Transform _targetObj;

	public ItemMp()
	{
	}

	public void initData(Transform target)
	{
		// The target is looked up on every spawn, so an object tagged "ItemMp" must exist.
		_targetObj = GameObject.FindGameObjectWithTag ("ItemMp").transform;

		// Activation comes before the coroutine starts, since Unity cannot run coroutines on an
		// inactive object.
		gameObject.SetActive (true);
		transform.position = target.position;

		// The velocity is cleared so a pooled object starts fresh before the random sideways (-50
		// to 50), 100-upward push.
		_rigidbody.velocity = Vector2.zero;
		_rigidbody.AddForce (
			new Vector2 (
				Random.Range (-50.0f, 50.0f),
				100.0f
			)
		);

		StartCoroutine ("onTakeMp");
	}

	private IEnumerator onTakeMp()
	{
		yield return new WaitForSeconds (0.6f);

		// This point is used only for the effect's position. The tween goes to the tag's raw
		// position.
		Vector3 pos = Camera.main.ScreenToWorldPoint (_targetObj.position);

		LeanTween.move (gameObject, _targetObj.position, 0.4f).setOnComplete(
			()=>{
				
				gameObject.SetActive(false);

				_rigidbody.velocity = Vector2.zero;
				// Only the lifetime mana-item total changes here.
				GameData.totalItemMp++;

				MonoSingleton<SoundManager>.instance.play_sfx("sfx_itemPick",false);
				MonoSingleton<FxManager>.instance.play_Fx(eFxType.PickItem1,pos,0.3f,()=>{
					// The item is pushed back to the mp pool after the effect, then deactivated
					// again.
					MonoSingleton<PoolManager>.instance.mpPool.push(gameObject);
					gameObject.SetActive(false);
				});

				MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update",null));
			}
		);
	}
}
