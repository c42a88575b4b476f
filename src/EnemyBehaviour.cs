/*
 * Drives a pooled monster that scrolls left toward the player. setData loads its stats from the
 * monster table, onFixedUpdate moves it while its state is Move, and onUpdate handles the health
 * bar timeout, the sprite cycle, the shadow and the fading rim glow. Hits arrive through damage,
 * magic or onTouchEvent. Each one subtracts hp through addLife, which either calls onDead or
 * refreshes the health bar. Then attacked or magicAttacked sets Damage or Chance state, and tweens
 * or the onChanceStop coroutine return the enemy to Move. On death it adds score, spawns coin and
 * item drops, reports to EnemyManager and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class EnemyBehaviour : AbstractEntity
{
	public HealthBar _healthbar;
    public Transform _shadow;

	public GameObject _iceFreeze;

	// 적 총 갯수.
	private static int enemyCount;
	
	public float aniSpeed = 1.0f;
	
	/// <summary>
	/// Time.time of the last hp change that showed the health bar; displayHealthBar hides the bar 2
	/// seconds after it.
	/// </summary>
	private float displayTime;

	/// <summary>
	/// Seconds left before displayAnimation shows the next sprite; aniIndex is the sprite it will
	/// show then.
	/// </summary>
	private float aniTimer;
	private int aniIndex;

	private GameObject _player;

	/// <summary>
	/// Scratch buffer for onDropMoney, one slot per decimal digit of the money total, overwritten
	/// on every drop.
	/// </summary>
	private int[] coin_count = new int[10];

	/// <summary>
	/// Rim glow strength: setRimColor sets it to 1 and displayHitEffect fades it toward 0 while
	/// activeHitPower is true.
	/// </summary>
	private float hitPower;
	
	private bool activeHitPower;

	/// <summary>
	/// Stops the coroutines started by name in attacked, magicAttacked and onTouchEvent when the
	/// object is disabled, as on death or when pooled.
	/// </summary>
	private void OnDisable() {
		StopCoroutine("onChanceStop");
		StopCoroutine("onDelayHit");
	}
	
	public override void damage(GameObject player, bool chance) 
	{
		// Dead and frozen enemies ignore hits, and the base call runs only after these checks.
		if(state == eCharState.Dead) return;
		if(state == eCharState.IceFreeze) return;
		
		base.damage(player, chance);

		// Damage is the player's total strength minus def, at least 1, and a fifth of that in
		// Chance state: str 30 and def 12 give 18, or 3 in Chance (integer division).
		var hitDamage = getTotalDamage(player);

		// A critical hit takes the whole path through criticalDamage instead of the lines below.
		if(isCritical(player))
		{
			criticalDamage(player, hitDamage, chance);
			return;
		}

		// addLife may call onDead and deactivate the object; attacked still runs afterward and
		// checks for Dead itself.
		addLife(-(hitDamage));
		attacked(chance);

		setRimColor(Color.red);

		// The damage popup is taken from a pool, activated, and placed at this transform with the
		// hit value.
		GameObject damageObj = MonoSingleton<PoolManager>.instance.damagePool.pop();
		damageObj.SetActive(true);
		damageObj.GetComponent<Damage>().initData(transform, hitDamage, false, false);
	}

	private void criticalDamage(GameObject player, int hitDamage, bool chance) 
	{
		if(state == eCharState.Dead) return;
		if(state == eCharState.IceFreeze) return;

		// The result is truncated to an int: 18 becomes 27.
		var critical = (int)(hitDamage * 1.5f);
		addLife(-critical);
		attacked(chance);

		setRimColor(Color.red);
		
		GameObject criticalObj = MonoSingleton<PoolManager>.instance.criticalPool.pop();
		criticalObj.SetActive(true);
		criticalObj.GetComponent<Critical>().initData(transform, hitDamage, false);

		// Criticals also shake the camera for 0.2 and vibrate the device.
		MonoSingleton<CameraShake>.instance.shake(0.2f);
		MonoSingleton<GameManager>.instance.showVibrate();
	}
	
	public override void magic(GameObject player, bool chance) 
	{
		// Unlike damage, the base magic call runs before the Dead and IceFreeze checks.
		base.magic(player, chance);

		if(state == eCharState.Dead) return;
		if(state == eCharState.IceFreeze) return;

		// Magic damage is the player's total intelligence minus inte, at least 1, with no critical
		// roll and no Chance reduction.
		var hitDamage = getTotalMagic(player);
		addLife(-(hitDamage));
		magicAttacked(chance);

		setRimColor(Color.red);
		
		GameObject damageObj = MonoSingleton<PoolManager>.instance.damagePool.pop();
		damageObj.SetActive(true);
		damageObj.GetComponent<Damage>().initData(transform, hitDamage, false, false);
	}
    
	/// <summary>
	/// Called every physics step from onFixedUpdate. Once past x = -4 the enemy goes back to
	/// enemyPool and is deactivated without dying, so it gives no score and no drops.
	/// </summary>
	protected virtual void move()
	{
		if(GameData.scroll == false) return;
		if(state != eCharState.Move) return;

        if(transform.position.x < -4.0f)
        {
            MonoSingleton<PoolManager>.instance.enemyPool.push(gameobject());
            gameobject().SetActive(false);
            return;
        }

		// With gameSpeed 2 and speed 1 the enemy moves about 2 units per second to the left.
		float speed = MonoSingleton<Constants>.instance.gameSpeed * -this.speed;
		transform.Translate(Time.smoothDeltaTime * speed, 0, 0);
	}

	public override void initData (int itemID, bool boss = false) 
	{
		base.initData(itemID, boss);

		// Caches the player object that onDelayHit passes to damage when the enemy is touched.
		_player = MonoSingleton<GameManager>.instance.character.gameObject;

		setData(itemID, boss);
	}
			
	// 몬스터 데이터 설정.
	private void setData(int itemID, bool boss)
	{
		// Copies table stats and both animation frames, and resets velocity and speed so a reused
		// pooled enemy starts fresh; the health bar is reset to the new hp.
		stMonsterData monsterData = MonoSingleton<TableManager>.instance.getstMonsterData(itemID);

		isBoss = boss;
		this.id = monsterData.id;
		this.str = monsterData.str;
		this.def = monsterData.def;
		this.hp = monsterData.hp;
		this.mp = monsterData.mp;
		this.money = monsterData.money;
		this.hpRate = monsterData.hpRate;
		this.mpRate = monsterData.mpRate;
		this.keyRate = monsterData.keyRate;
		this.diaRate = monsterData.diaRate;
		this.chance = monsterData.chance;
		this.sprites[0] = monsterData.sprite[0];
		this.sprites[1] = monsterData.sprite[1];
		this._rigidbody.velocity = Vector3.zero; 
		this.speed = 1f;
		this.score = monsterData.score;
		this.name = "Monster";

		if(_healthbar != null)
			_healthbar.init(this.hp);
	}

	protected override void onPause()
	{
		base.onPause();
	}

	protected override void onResume()
	{
		base.onResume();
	}

    protected override void onUpdate()
    {
        base.onUpdate();

		displayHealthBar();
		displayAnimation();
        displayShadow();

		displayHitEffect();
    }

    protected override void onFixedUpdate()
    {
        base.onFixedUpdate();

        move();
    }

	// 이동하고, 플레이어 터치하면 데미지.
	public void onTouchEvent(Collider2D other)
	{
		// No touch hits once the game is over.
		if(MonoSingleton<GameManager>.instance.gameState == eGameState.GameOver)
            return;
		
		// Touches count only while the rigidbody has nonzero velocity; Translate in move does not
		// change velocity.
		if(this._rigidbody.velocity.sqrMagnitude <= 0) return;

		MonoSingleton<FxManager>.instance.play_Fx(eFxType.Attack1, other.transform.position, 0.3f);
		MonoSingleton<SoundManager>.instance.play_sfx( "sfx_hit");

		// The effect and sound play even on a dead enemy, but the hit itself waits for onDelayHit.
		if(state != eCharState.Dead) StartCoroutine ("onDelayHit");
	}
	
	private IEnumerator onDelayHit()
	{
        // Slows time to 0.9 for 0.01 scaled seconds as a short hit pause, then applies a normal,
        // non-chance hit from the cached player.
        Time.timeScale = 0.9f;
        yield return new WaitForSeconds(0.01f);
        Time.timeScale = 1.0f;

        damage(_player, false);
	}
	
	protected override void onDead() 
	{
		// Rewards are spawned before deactivation, while transform still holds the death position
		// that the drops are placed at.
		base.onDead();

		onScore();

		onDropMoney();
        onDropDia();
		onDropKey();
		onDropHp();
		onDropMp();

		// Cancels knock-back tweens on this object so their completion callbacks don't run after
		// death.
		LeanTween.cancel(this.gameObject);
		MonoSingleton<SoundManager>.instance.play_sfx("sfx_death_monster");
		MonoSingleton<EnemyManager>.instance.enemyDie(this.gameobject());

		this.gameObject.SetActive(false);
		if(_healthbar != null) this._healthbar.gameObject.SetActive(false);
		this._animation.gameObject.SetActive(false);
    }

	// 점수
	private void onScore()
	{
		// Adds to the running game score and shows the value through a pooled popup.
		GameData.curGameScore += score;
	
        GameObject poolScore = MonoSingleton<PoolManager>.instance.scorePool.pop();
        poolScore.SetActive(true);
        poolScore.GetComponent<Score>().initData(transform, score);
	}

	// 무빙 코인 드랍.
    private void onDropMoney()
	{
		PlayerController player = MonoSingleton<GameManager>.instance.controller;
		
		int totalMoney = player.getTotalMoney(this);

		string moneyText = totalMoney.ToString();

		// Each decimal digit becomes a coin group: 352 gives 3 coins of tier 2, 5 of tier 1 and 2
		// of tier 0. coin_count holds ten digits, as many as an int has.
		int len = moneyText.Length;

		for(int i = 0; i < len; i++)
		{
			if(int.TryParse(moneyText[i].ToString(), out coin_count[i]))
			{
				
			}

			// Besides the tier, each coin gets i, its digit's position from the left. A zero digit
			// spawns nothing, so 105 gives 1 coin of tier 2 and 5 of tier 0.
			for(int j = 0; j < coin_count[i]; j++)
			{
				GameObject moneyObj = MonoSingleton<PoolManager>.instance.moneyPool.pop();
				moneyObj.GetComponent<ItemMoney>().initData(transform, (len - 1) - i, i);
			}
		}


	}

	// 다이아몬드 아이템.
	private void onDropDia() 
	{
		PlayerController player = MonoSingleton<GameManager>.instance.controller;
		
		// The player controller gives the rate for this enemy; when checkRandom fails nothing
		// spawns. The three drops below follow the same pattern with their own rates.
		int rate = player.getDiaRate(this);

		if(!MonoSingleton<GameManager>.instance.checkRandom(rate)) return;

        GameObject diaObj = MonoSingleton<PoolManager>.instance.diaPool.pop();
        diaObj.GetComponent<ItemDia>().initData(transform);
	}
	
	// 키 아이템.
	private void onDropKey() 
	{
		PlayerController player = MonoSingleton<GameManager>.instance.controller;

		int rate = player.getKeyRate(this);

		if(!MonoSingleton<GameManager>.instance.checkRandom(rate)) return;

        GameObject keyObj = MonoSingleton<PoolManager>.instance.keyPool.pop();
        keyObj.GetComponent<ItemKey>().initData(transform);
	}
	
	// HP 아이템.
	private void onDropHp() 
	{
		PlayerController player = MonoSingleton<GameManager>.instance.controller;

		int rate = player.getHpRate(this);

		if(!MonoSingleton<GameManager>.instance.checkRandom(rate)) return;

        GameObject hpObj = MonoSingleton<PoolManager>.instance.hpPool.pop();
        hpObj.GetComponent<ItemHp>().initData(transform);
	}
	
	// MP 아이템.
	private void onDropMp() 
	{
		PlayerController player = MonoSingleton<GameManager>.instance.controller;

		int rate = player.getMpRate(this);

		if(!MonoSingleton<GameManager>.instance.checkRandom(rate)) return;

        GameObject mpObj = MonoSingleton<PoolManager>.instance.mpPool.pop();
        mpObj.GetComponent<ItemMp>().initData(transform);
	}

	// 헬스바 보여짐 처리.
	private void displayHealthBar()
	{
		if(this._healthbar == null) 
			return;

		// The bar hides 2 seconds after the last call to healthBar, and this check repeats every
		// frame.
		if((Time.time - displayTime) > 2)
		{
			this._healthbar.gameObject.SetActive(false);		
		}
	}

	// 애니메이션 처리.
	private void displayAnimation()
	{
		// Counts down aniSpeed seconds, then shows the next sprite and wraps aniIndex, so with two
		// sprites and aniSpeed 1 the frames alternate about once a second.
		if(aniTimer <= 0f)
		{
			this._animation.sprite = sprites[aniIndex++];
			aniTimer = aniSpeed;
			if(aniIndex >= sprites.Length) aniIndex = 0;
		}
		else
		{
			aniTimer -= Time.deltaTime;
		}
	}

    // 그림자 처리.
    private void displayShadow()
    {
        // The shadow follows the enemy's x and y but stays at z 0.
        this._shadow.position = new Vector3(this.transform.position.x, this.transform.position.y, 0f);
    }

	

	private void healthBar()
	{
		// Restarts the 2-second display window that displayHealthBar checks.
		displayTime = Time.time;

		if(_healthbar != null) 
		{
			this._healthbar.gameObject.SetActive(true);
			this._healthbar.setHealth(hp);
		}
	}

	// HP 차감.
	private void addLife(int power)
	{
		// power is negative for damage. At 0 or below the enemy dies and the health bar is not
		// refreshed.
		hp += power;
		
		// 죽음 처리.
		if(hp <= 0)
		{
			onDead();
			return;
		}
			
		// 피 닳는거 보여줌.
		healthBar();
	}
	
	// 공격 처리.	
	private void magicAttacked(bool chance)
	{
		if(state == eCharState.Dead) return;

		// A chance hit zeroes velocity and kicks the enemy up and right with force (40, 230). It
		// then enters Chance and starts onChanceStop, which returns it to Move.
		if(chance) 
		{
			_rigidbody.velocity = Vector2.zero;
			_rigidbody.AddForce(new Vector2(40, 230));
			this.state = eCharState.Chance;
			StartCoroutine("onChanceStop");
			return;
		}

		// A normal magic hit pushes the enemy right by 0.1 to 0.2 units over 0.3 seconds. If it
		// was not frozen meanwhile, it returns to Move 0.1 seconds later.
		this.state = eCharState.Damage;
		LeanTween.moveX(gameobject(), position().x + Random.Range(0.1f, 0.2f), 0.3f).onComplete = () => {
			if(state == eCharState.IceFreeze) return;

			LeanTween.delayedCall(0.1f, ()=> {
				this.state = eCharState.Move;
			});
		};
	}

	// 공격 처리.	
	private void attacked(bool chance)
	{
		if(state == eCharState.Dead) return;

		if(chance) 
		{
			_rigidbody.velocity = Vector2.zero;
			_rigidbody.AddForce(new Vector2(40, 230));
			this.state = eCharState.Chance;
			StartCoroutine("onChanceStop");
			return;
		}

		// Physical hits push farther and for longer than magic: 0.7 to 0.9 units over 0.4 seconds,
		// then a 0.3-second delay before Move.
		this.state = eCharState.Damage;
		LeanTween.moveX(gameobject(), position().x + Random.Range(0.7f, 0.9f), 0.4f).onComplete = () => {
			if(state == eCharState.IceFreeze) return;

			LeanTween.delayedCall(0.3f, ()=> {
				this.state = eCharState.Move;
			});
		};
	}

	// 치명적인 현상 지속시간.
	private IEnumerator onChanceStop()
	{
		if(state != eCharState.Chance) yield return null;
		
		// Shows the touch tutorial while its tutorial flag is still 0.
		if(GameData.getTutorial(eTutorialID.Touch) == 0)
		{
			MonoSingleton<TutorialManager>.instance.showTutorial(eTutorialID.Touch, ()=>{
				
			});
		}

        // The 0.2-second wait lets the upward force take effect before the loop waits for the
        // rigidbody to come to rest.
        yield return new WaitForSeconds(0.2f);

        while(_rigidbody.velocity.sqrMagnitude > 0)
        {
			yield return null;
        }

        // A freeze that came during the knock-back keeps the enemy frozen.
        if(state == eCharState.Chance) this.state = eCharState.Move;
    }

    /// <summary>
    /// Puts the enemy at the object tagged Floor01_Point, activates it and restarts it in Move; an
    /// object with that tag must exist.
    /// </summary>
    public void place()
    {
        // Clears tweens left from a previous life before the enemy is reused.
        LeanTween.cancel(gameObject);

        GameObject enemyPoint = GameObject.FindGameObjectWithTag("Floor01_Point");
        transform.position = enemyPoint.transform.position;
        gameObject.SetActive(true);
        this._rigidbody.velocity = Vector2.zero;
		this.state = eCharState.Move;
    }

	private int getTotalDamage(GameObject player)
	{
		int playerStr = player.GetComponent<PlayerController>().getTotalStr();
        int hitDamage = playerStr - this.def;
        int dam = (hitDamage < 1) ? 1 : hitDamage;

		if(state == eCharState.Chance) return dam / 5;
		return dam;
	}

	private int getTotalMagic(GameObject player)
	{
		int playerInt = player.GetComponent<PlayerController>().getTotalInt();
		int hitDamage = playerInt - this.inte;
        int dam = (hitDamage < 1) ? 1 : hitDamage;
		return dam;
	}

	// 플레이어 치명타 확률.
	private bool isCritical(GameObject player)
	{		
		if(player == null) return false;
		
 		int dex = player.GetComponent<PlayerController>().getTotalDex();
 		// Crit chance is dex percent. Range(1, 101) gives 1 to 100, so dex 20 makes per 80 and
 		// rolls of 81 to 100 crit. Dex 0 never crits and 100 or more always does.
 		int per = 100 - dex;
 
 		return Random.Range(1, 101) > per;
	}
	
	// 아이스 슬로우 판정.
	public void setIceFreeze()
	{
		// Stops the enemy and shows the ice overlay; damage and magic ignore a frozen enemy until
		// relieveIceFreeze.
		if(state == eCharState.Dead) return;
		state = eCharState.IceFreeze;	
		_rigidbody.velocity = Vector2.zero;
		this._iceFreeze.SetActive(true);
	}

	public void relieveIceFreeze()
	{
		// Unfreezing always resumes Move, whatever state the enemy was in before.
		state = eCharState.Move;
		_rigidbody.velocity = Vector2.zero;
		this._iceFreeze.SetActive(false);
	}

	// Rim Power
	public void setRimColor(Color color)
	{
		// Starts the rim flash at full strength. displayHitEffect fades it by 1.3 per second, so
		// it lasts about 0.77 seconds.
		hitPower = 1f;
		rimColor(color);
		this.activeHitPower = true;
	}

	private void displayHitEffect()
	{
		if(activeHitPower == false) return;

		hitPower -= Time.deltaTime * 1.3f;

		if(hitPower <= 0) 
		{
			hitPower = 0.0f;
			activeHitPower = false;
		}

		rimPower();
	}

	/// <summary>
	/// These set the _RimPower and _RimColor properties on the sprite's material.
	/// </summary>
	private void rimPower() { this._animation.material.SetFloat("_RimPower", hitPower); } 

	private void rimColor(Color color) { this._animation.material.SetColor("_RimColor", color); }
}
