/*
 * A collectible coin stack. Its value is a power of ten, and several coins can fly in a staggered
 * order. It pops from a spawn point, waits, then flies to the HUD object tagged "ItemMoney". It
 * adds its value to the current and total money, plays an effect, and returns to the money pool
 * after the effect.
 */
using UnityEngine;
using System.Collections;

public class ItemMoney : MonoBehaviour
{
	public Rigidbody2D _rigidbody;
	private Transform _targetObj;

	public ItemMoney()
	{
	}

	/// <summary>
	/// Money is an exponent, and index delays this coin's flight relative to the others.
	/// </summary>
	public void initData(Transform target,int money,int index)
	{
		_targetObj = GameObject.FindGameObjectWithTag ("ItemMoney").transform;

		// The object must be active before StartCoroutine.
		gameObject.SetActive (true);
		transform.position = target.position;
		
		_rigidbody.velocity = Vector2.zero;
		_rigidbody.AddForce (
			new Vector2 (
				Random.Range (-50.0f, 50.0f),
				100.0f
			)
		);
		
		// The value is 10 to the power of money: money 0 gives 1, money 2 gives 100, money 3 gives
		// 1000.
		StartCoroutine (onTakeMoney(((int)Mathf.Pow(10,money)),index));
	}

	private IEnumerator onTakeMoney(int money,int index)
	{
		yield return new WaitForSeconds (0.6f);

		// This point is both the tween destination and the effect position, unlike the other
		// items, which fly to the raw tag position.
		Vector3 pos = Camera.main.ScreenToWorldPoint (_targetObj.position);

		// Each step of index adds 0.1 s to the flight: index 0 takes 0.4 s and index 3 takes 0.7
		// s, so the coins arrive one after another.
		LeanTween.move (gameObject, pos, 0.4f+index*0.1f).setOnComplete(
			()=>{
				
				gameObject.SetActive(false);
				
				_rigidbody.velocity = Vector2.zero;

				// The current money and the lifetime total both grow by the same amount.
				GameData.money += money;
				GameData.totalMoney += money;


				MonoSingleton<SoundManager>.instance.play_sfx("sfx_itemPick",false);
				MonoSingleton<FxManager>.instance.play_Fx(eFxType.PickItem2,pos,0.3f,()=>{
					// The coin is pooled once the pickup effect completes.
					MonoSingleton<PoolManager>.instance.moneyPool.push(gameObject);
				});

				MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_update",null));
			}
		);
	}
}
