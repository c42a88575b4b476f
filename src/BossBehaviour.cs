/*
 * Boss enemy that scrolls toward the player, takes physical and magic hits, and pays out score and
 * drops when killed. damage and magic compute a value from the player's totals less def and
 * subtract it through addLife, which calls onDead at zero hp. They then start a reaction through
 * attacked. The state field drives everything: move runs only in Move, and a Chance launch returns
 * to Move when the collider lands. onDead returns the object to the enemy pool and tells
 * EnemyManager, and place puts a pooled boss back into play.
 */
using UnityEngine;

public class BossBehaviour : AbstractEntity 
{
	public Transform _shadow;
	
	public float aniSpeed = 1.0f;

	static int enemyCount = 0;

	private float aniTimer = 0.0f;
	private int aniIndex = 0;
	private stMonsterData _monsterData;

	int[] coin_count = new int[10];

	public override void damage(GameObject player, bool chance)
	{
		base.damage(player, chance);
		
		// A boss already killed ignores further hits, so onDead and its drops run once per life.
		if(state == eCharState.Dead) return;

		int _value = getTotalDamage(player);

		// A critical hit is the damage times 1.5, shown in the critical popup and taken from hp.
		if(isCritical(player))
		{
			CameraShake.instance.shake(0.3f);
			GameManager.instance.showVibrate();
			_value = (int)(getTotalDamage(player) * 1.5f);
			GameObject go = PoolManager.instance.criticalPool.pop();
			go.SetActive(true);
			
			go.GetComponent<Critical>().initData(transform, _value);				
		}
		
		// The same value, critical or not, is taken from hp and shown.
		addLife(-_value);
		// attacked runs after addLife; if that hit killed the boss, it leaves Dead as it is.
		attacked (chance);
		
		GameObject go2 = PoolManager.instance.damagePool.pop();
		go2.SetActive(true);
		
		go2.GetComponent<Damage>().initData(transform, _value);		
	}

	public override void magic(GameObject player, bool chance)
	{
		base.magic(player, chance);
		
		if(state == eCharState.Dead) return;

		// Magic uses the player's int less def, at least 1.
		int _value = getTotalMagic(player);
		
		addLife(-_value);
		attacked(chance);
		
		GameObject go2 = PoolManager.instance.damagePool.pop();
		go2.SetActive(true);
        go2.GetComponent<Damage>().initData(transform, _value);
	}

	protected virtual void move()
	{
		if(!GameData.scroll) return;
		if(state != eCharState.Move) return;
		
		// Negative speed moves the boss left: with gameSpeed 1 and speed 2 it travels about 2
		// units per second, scaled by smoothDeltaTime.
		float temp_speed = Constants.instance.gameSpeed * -speed;
		
		transform.Translate(Time.smoothDeltaTime * temp_speed, 0.0f, 0.0f);
	}

	public override void initData (int itemID, bool boss = false)
	{
		base.initData (itemID, boss);

		_animation.gameObject.SetActive(true);

		setData (itemID, boss);

	}

	void setData(int itemID, bool boss)
	{
		_monsterData = TableManager.instance.getstMonsterData(itemID);
		isBoss = boss;
		id = _monsterData.id;
		str = _monsterData.str;
		def = _monsterData.def;
		hp = _monsterData.hp;
		mp = _monsterData.mp;
		money = _monsterData.money;
		chance = _monsterData.chance;
		sprites[0] = _monsterData.sprite[0];
		sprites[1] = _monsterData.sprite[1];
		_rigidbody.velocity = Vector3.zero;
		score = _monsterData.score;

		// This renames the GameObject too, since a component's name is its GameObject's name.
		name = "Monster";

	}

	protected override void onPause ()
	{
		base.onPause ();
		
	}
	
	protected override void onResume ()
	{
		base.onResume ();
		
	}
	
	protected override void onUpdate ()
	{
		base.onUpdate ();
		
		displayAnimation();
		displayShadow();
	}
	
	protected override void onFixedUpdate ()
	{
		base.onFixedUpdate ();
		move();
		
		if(state == eCharState.Chance)
		{
			// A Chance launch ends when the collider comes back down to ground level at y 0, and
			// the boss walks again.
			if(_collider.position.y <= 0.01f)
			{
				state = eCharState.Move;
			}
		}
	}

	protected override void onDead()
	{
		// base.onDead sets Dead first, so any hit arriving while the drops spawn is rejected.
		base.onDead();
        onScore();
		onDropMoney();
		onDropDia();
		onDropKey();
		onDropHp();
		onDropMp();

        // Tweens still running on the object, such as a hit slide, are stopped before it goes back
        // to the pool.
        LeanTween.cancel(gameObject);
		PoolManager.instance.enemyPool.push(gameobject());
		EnemyManager.instance.bossDie(gameobject(), _monsterData.treasure);
		gameObject.SetActive(false);
	}

    void onScore()
    {
        GameData.curGameScore += score;

        GameObject go2 = PoolManager.instance.scorePool.pop();
        go2.SetActive(true);

        go2.GetComponent<Score>().initData(transform, score);

    }

	void onDropMoney()
	{
		PlayerController player = GameManager.instance.controller;
		int rateTotal = player.getTotalMoney(this);
		string _score_str = rateTotal.ToString();
		int m_length = _score_str.Length;

		// Coins are paid per decimal digit of the player's money total for this boss: 120 gives
		// one coin at place 2 and two coins at place 1.
		for (int ii = 0; ii < m_length; ii++)
		{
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
		// The mp drop chance is the player's hp drop rate plus 30.
		int rateTotal = 30 + player.getHpRate(this);
		
		if(!GameManager.instance.checkRandom(rateTotal)) return;
		
		GameObject _item = PoolManager.instance.mpPool.pop();
		_item.GetComponent<ItemMp>().initData(transform);
	}

	void displayAnimation()
	{
		if(aniTimer <= 0)
		{
			_animation.sprite = sprites[aniIndex++];
			aniTimer = aniSpeed;
			if(aniIndex >= sprites.Length) aniIndex = 0;
		}
		else aniTimer -= Time.deltaTime;
	}
	
	void displayShadow()
	{
		// The shadow follows the boss in x but stays on the ground line at y 0.
		_shadow.position = new Vector3(transform.position.x, 0.0f, 0.0f);
	}

	void addLife(int power)
	{
		hp += power;
		
		// Zero counts as dead, so a hit that brings hp to exactly 0 kills.
		if (hp <= 0)
		{
			onDead();
		}
	}
	
	/// <summary>
	/// A hit taken during knockback or recoil does not restart it. With chance the boss is launched
	/// up and back; without it, it slides 0.5 to 0.7 units right, then goes back to Move after 0.3
	/// s. A boss that the hit killed stays Dead.
	/// </summary>
	void attacked(bool chance)
	{
		if (state == eCharState.Dead || state == eCharState.Damage || state == eCharState.Chance) return;
		
		if (chance)
		{
			state = eCharState.Chance;
			_rigidbody.velocity = Vector2.zero;
			_rigidbody.AddForce(new Vector2(40.0f, 180.0f));
		}
		else
		{
			state = eCharState.Damage;
			LeanTween.moveX(gameobject(), position().x + Random.Range(0.5f, 0.7f), 0.4f).onComplete = 
				()=>{LeanTween.delayedCall(0.3f, ()=>{state = eCharState.Move;});};
		}
	}
	
	
	public void place()
	{
		LeanTween.cancel(gameObject);
		// The boss is placed at the object tagged Floor02_Point, with its velocity cleared and its
		// state set to Move so it starts walking at once.
		GameObject point = GameObject.FindGameObjectWithTag("Floor02_Point");
		transform.position = point.transform.position;
		gameObject.SetActive(true);
		_rigidbody.velocity = Vector2.zero;
		state = eCharState.Move;
	}
	
	int getTotalDamage(GameObject player)
	{
		int _base = player.GetComponent<PlayerController>().getTotalStr();
		// Damage is str less def, never below 1: str 10 against def 4 gives 6, and against def 15
		// gives 1.
		int total = Mathf.Clamp(_base - def, 1, _base);
		
		return total;
	}
	int getTotalMagic(GameObject player)
	{
		int _base = player.GetComponent<PlayerController>().getTotalInt();
		int total = Mathf.Clamp(_base - def, 1, _base);
		
		return total;
	}
	
	bool isCritical(GameObject player)
	{
		// Random.Range(1,101) yields 1 to 100, so the critical chance is dex percent: dex 20 sets
		// rate 80, and rolls of 81 to 100, 20 percent of them, are critical.
		int rate = 100 - player.GetComponent<PlayerController>().getTotalDex();
		
		return Random.Range(1,101) > rate;
	}
}
