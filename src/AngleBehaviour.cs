/*
 * Touchable entity that walks one of several paths and drops items when touched. initData picks a
 * random FollowPath, hands it to the TargetWalker with moveFinish as the finish callback, and
 * starts it. moveFinish puts the object back at its start point and deactivates it. Each touch
 * plays a hit effect and sound, then rolls each item drop against the player's rates.
 */
using UnityEngine;

public class AngleBehaviour : AbstractEntity 
{
	public float aniSpeed = 1.0f;
	public FollowPath[] followPaths;
	public TargetWalker targetWalker;

	private float aniTimer = 0.0f;
	private int aniIndex = 0;
	private float speechTimer = 0.0f;
	private Vector3 initPos = Vector3.zero;

	int[] coin_count = new int[10];

	public override void initData (int itemID, bool boss = false)
	{
		initPos = transform.position;
		gameObject.SetActive(true);
		// Integer Random.Range excludes the upper bound, so every path index from 0 to
		// followPaths.Length - 1 can be picked.
		int index = Random.Range(0, followPaths.Length);
		targetWalker.m_pathController = followPaths[index];
		targetWalker.walker(moveFinish);

		targetWalker.Run();
	}
	
	protected override void onUpdate ()
	{
		displayAnimation();
	}

	protected override void onFixedUpdate ()
	{
	}

	void moveFinish()
	{
		transform.position = initPos;
		gameObject.SetActive(false);
		targetWalker.Stop();
	}

	void displayAnimation()
	{
		if(aniTimer <= 0)
		{
			// Each frame the timer runs down by deltaTime; when it reaches zero the next sprite is
			// shown and the timer restarts. With two sprites and aniSpeed 1, the frames alternate
			// about every second.
			_animation.sprite = sprites[aniIndex++];
			aniTimer = aniSpeed;
			if(aniIndex >= sprites.Length) aniIndex = 0;
		}
		else aniTimer -= Time.deltaTime;
	}

	public void onTouchEvent(Collider2D other)
	{
		if(GameManager.instance.gameState == eGameState.GameOver) return;

		FxManager.instance.play_Fx(eFxType.Attack1, other.transform.position, 0.3f, null);
		SoundManager.instance.play_sfx("sfx_hit");

		onDropDia();
		onDropKey();
		onDropHp();
		onDropMp();			
	}

	void onDropMoney()
	{
		PlayerController player = GameManager.instance.controller;
		int rateTotal = player.getTotalMoney(this);
		string _score_str = rateTotal.ToString();
		int m_length = _score_str.Length;

		// coin_count holds ten slots, as many digits as an int has.
		for (int ii = 0; ii < m_length; ii++)
		{
			// Each character of the number is one digit: 305 gives 3 coins for the hundreds place
			// (second argument 2), none for the tens, and 5 for the ones (argument 0). A failed
			// parse sets the slot to 0, so that character drops no coins.
			if (!int.TryParse(_score_str.Substring(ii, 1), out coin_count[ii]))
			{
				;
			}

			for(int jj = 0; jj < coin_count[ii]; jj++)
			{
				GameObject _coin = PoolManager.instance.moneyPool.pop();
				_coin.GetComponent<ItemMoney>().initData(transform, m_length - 1 -ii, ii);
			}
		}

	}

	void onDropDia()
	{
		PlayerController player = GameManager.instance.controller;
		int rateTotal = player.getDiaRate(this);
		if(!GameManager.instance.checkRandom(rateTotal)) return;

		GameObject _dia = PoolManager.instance.diaPool.pop();
		_dia.GetComponent<ItemDia>().initData(transform);

	}

	void onDropKey()
	{
		PlayerController player = GameManager.instance.controller;
		int rateTotal = player.getKeyRate(this);
		if(!GameManager.instance.checkRandom(rateTotal)) return;

		GameObject _key = PoolManager.instance.keyPool.pop();
		_key.GetComponent<ItemKey>().initData(transform);

	}

	void onDropHp()
	{
		PlayerController player = GameManager.instance.controller;
		int rateTotal = player.getHpRate(this);
		if(!GameManager.instance.checkRandom(rateTotal)) return;

		GameObject _item = PoolManager.instance.hpPool.pop();
		_item.GetComponent<ItemHp>().initData(transform);

	}

	void onDropMp()
	{
		PlayerController player = GameManager.instance.controller;
		int rateTotal = player.getMpRate(this);
		if(!GameManager.instance.checkRandom(rateTotal)) return;
		
		GameObject _item = PoolManager.instance.mpPool.pop();
		_item.GetComponent<ItemMp>().initData(transform);
	}
}
