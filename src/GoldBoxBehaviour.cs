/*
 * Runs a pooled gold box that scrolls left and opens when the player touches it while holding
 * enough keys. initData fills its drops and sprites from the object table, place positions and
 * activates it in Move, and onFixedUpdate scrolls it until x passes -4, when it returns to
 * goldBoxPool. Opening spends goldBoxOpenKey keys and counts the open. It then runs onDead, which
 * spawns coins and items, switches to the second sprite and makes the body kinematic.
 */
using UnityEngine;

public class GoldBoxBehaviour : AbstractEntity
{
    public Transform _shadow;
	
	/// <summary>
	/// Per-digit coin counts reused by onDropMoney.
	/// </summary>
	private int[] coin_count = new int[10];

	/// <summary>
	/// Hits do no harm; they only make the rigidbody kinematic so physics stops moving the box.
	/// </summary>
	public override void damage(GameObject player, bool chance) 
	{
		_rigidbody.isKinematic = true;
	}
	
	protected virtual void move()
	{
		if(GameData.scroll == false) return;

        // Past x = -4 the box goes back to goldBoxPool, whether or not it was opened.
        if(transform.position.x < -4.0f)
        {
            MonoSingleton<PoolManager>.instance.goldBoxPool.push(gameobject());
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
		
		// The GameObject is named after the object type from the table.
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
		// onDead calls this at the moment of opening, so the report to EnemyManager happens only
		// if the box is already left of x = -10 then.
		if(this.state != eCharState.Dead) return;
		if(this.transform.position.x > -10.0f) return;

		MonoSingleton<EnemyManager>.instance.objectDie(gameobject());
	}
	
	// 영웅 충돌.
	public void onTouchEvent(Collider2D other)
	{
		if(MonoSingleton<GameManager>.instance.gameState == eGameState.GameOver)
            return;
		
		// Only a box in Move state can be opened.
		if(state != eCharState.Move) return;
		
		// Without enough keys the HUD is notified and no keys are spent.
		if(GameData.totalItemKey < MonoSingleton<Constants>.instance.goldBoxOpenKey) 
		{
			MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("hud_notify", eNotifyType.Lack_ItemKey));
			return;
		}

		// Keys are spent and the open count is raised before the rewards drop.
		GameData.totalItemKey -= MonoSingleton<Constants>.instance.goldBoxOpenKey;
		GameData.goldBoxOpen += 1;

		MonoSingleton<FxManager>.instance.play_Fx(eFxType.Attack1, other.transform.position, 0.3f);
		MonoSingleton<SoundManager>.instance.play_sfx( "sfx_goldbox");

		onDead();
	}

	protected override void onDead() 
	{
		base.onDead();

		onDropMoney();
        onDropDia();
		onDropKey();
		onDropHp();
		onDropMp();

		// The opened box is made kinematic, shows its second sprite and loses its tweens.
		_rigidbody.isKinematic = true;
		_animation.sprite = this.sprites[1];
		LeanTween.cancel(this.gameObject);

		hide();
    }
	
	// 무빙 코인 드랍.
    private void onDropMoney()
	{
		PlayerController player = MonoSingleton<GameManager>.instance.controller;
		
		int totalMoney = player.getTotalMoney(this);

		string moneyText = totalMoney.ToString();

		int len = moneyText.Length;

		for(int i = 0; i < len; i++)
		{
			// Each digit of the money total spawns that many coins of tier (len - 1) - i: 240
			// gives 2 coins of tier 2, 4 of tier 1 and none of tier 0.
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

		// The drop happens only when checkRandom passes for the player's rate, as in each drop
		// below.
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

		int rate = 30 + player.getHpRate(this);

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
			// Without a Floor01_Point object the box appears at a random x between placeRight and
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
        // The shadow tracks x and y at z 0.
        this._shadow.position = new Vector3(this.transform.position.x, this.transform.position.y, 0f);
    }
}
