/*
 * Runs a pooled breakable prop that scrolls left and breaks when the player touches it in Move
 * state. initData loads its stats, score and sprites from the object table, place positions and
 * activates it, and onFixedUpdate scrolls it each physics step. Breaking runs onDead, which adds
 * score, spawns coins and items, shows the second sprite and makes the body kinematic. Past x =
 * -4, a prop in Dead state goes to hide, and any other goes straight back to objectPool.
 */
using UnityEngine;

public class ObjectBehaviour : AbstractEntity
{
    public Transform _shadow;

	/// <summary>
	/// Per-digit coin counts reused by onDropMoney.
	/// </summary>
	private int[] coin_count = new int[10];

	/// <summary>
	/// Hits only make the rigidbody kinematic; they never lower hp.
	/// </summary>
	public override void damage(GameObject player, bool chance) 
	{
		_rigidbody.isKinematic = true;
	}
	
	protected virtual void move()
	{
		if(GameData.scroll == false) return;

        if(transform.position.x < -4.0f)
        {
            // A broken prop is reported, and pooled, by hide.
            if(state == eCharState.Dead) { hide(); return; }
            MonoSingleton<PoolManager>.instance.objectPool.push(gameobject());
            gameobject().SetActive(false);
            return;
        }

		float speed = MonoSingleton<Constants>.instance.gameSpeed * -this.speed;
		transform.Translate(Time.smoothDeltaTime * speed, 0, 0);
	}

	public override void initData (int itemID, bool boss = false) 
	{
		base.initData(itemID, boss);

		ObjectData bonusData = MonoSingleton<TableManager>.instance.getObjectData(itemID);

		this.id = bonusData.id;
		this.nameing = bonusData.name;
		this.hp = bonusData.hp;
		this.mp = bonusData.mp;
		this.money = bonusData.dropMoney;
		this.hpRate = bonusData.hpRate;
		this.mpRate = bonusData.mpRate;
		this.keyRate = bonusData.keyRate;
		this.diaRate = bonusData.diaRate;
		this.sprites[0] = bonusData.sprite[0];
		this.sprites[1] = bonusData.sprite[1];
		this._rigidbody.velocity = Vector3.zero;
        this._animation.sprite = this.sprites[0];
		this.speed = 1f;
		this.isHit = false;
		this.score = bonusData.score;

		this.name = bonusData.type.ToString();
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

        displayShadow();
    }

    protected override void onFixedUpdate()
    {
        base.onFixedUpdate();

        move();
    }

	private void hide()
	{		
		if(this.state != eCharState.Dead) return;
		// Uses the same -4 as move, so when move calls this for a Dead prop past the edge the
		// report always goes through. The call from onDead at the break point returns early unless
		// the prop is already that far left.
		if(this.transform.position.x > -4.0f) return;

		MonoSingleton<EnemyManager>.instance.objectDie(gameobject());
	}
	
	// 영웅 충돌.
	public void onTouchEvent(Collider2D other)
	{
		if(MonoSingleton<GameManager>.instance.gameState == eGameState.GameOver)
            return;
		
		// Only a prop in Move state breaks; there is no key cost, unlike the gold box.
		if(state != eCharState.Move) return;
		
		MonoSingleton<FxManager>.instance.play_Fx(eFxType.Attack1, other.transform.position, 0.3f);
		MonoSingleton<SoundManager>.instance.play_sfx( "sfx_goldbox");

		onDead();
	}

	protected override void onDead() 
	{
		base.onDead();
	
		// Props add their table score, shown through a pooled popup.
		onScore();

		onDropMoney();
        onDropDia();
		onDropKey();
		onDropHp();
		onDropMp();

		_rigidbody.isKinematic = true;
		_animation.sprite = this.sprites[1];
		LeanTween.cancel(this.gameObject);

		hide();
    }


	// 점수
	private void onScore()
	{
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

		int len = moneyText.Length;

		// Each digit spawns that many coins of tier (len - 1) - i, so 31 gives 3 coins of tier 1
		// and 1 of tier 0.
		for(int i = 0; i < len; i++)
		{
			if(int.TryParse(moneyText[i].ToString(), out coin_count[i]))
			{
				
			}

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
		
		int rate = player.getDiaRate(this);

		// Nothing spawns when checkRandom fails for the player's rate; the drops below work the
		// same way.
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

	public void place()
	{
        LeanTween.cancel(gameObject);

		GameObject enemyPoint = GameObject.FindGameObjectWithTag("Floor01_Point");
		if(enemyPoint == null)
		{
			// Without a Floor01_Point object the prop appears at a random x from placeRight to
			// placeRight + 2, at y 0.
			float placeRight = Random.Range(GameData.placeRight, GameData.placeRight + 2f);
			transform.position = new Vector3(placeRight,0,0);
		}
		else
		{
			transform.position = enemyPoint.transform.position;
		}

        gameObject.SetActive(true);
        // Turns physics back on after onDead or damage made the body kinematic.
        this._rigidbody.isKinematic = false; 
        this._rigidbody.velocity = Vector2.zero;

		this.state = eCharState.Move;
	}

    // 그림자 처리.
    private void displayShadow()
    {
        // The shadow sits 0.03 to the right of the prop, at z 0.
        this._shadow.position = new Vector3(this.transform.position.x + 0.03f, this.transform.position.y, 0f);
    }
}
