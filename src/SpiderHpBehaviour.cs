/*
 * Runs a spider that rises into view, pauses, then moves upward out of view, paying out on every
 * touch. initData sets fixed drop rates and score, activates the spider and tweens it up to y 1;
 * moveFinish then waits 2 seconds and tweens it to y 4.5. onUpdate only cycles sprites and
 * onFixedUpdate does nothing, so the spider skips the base updates and does not scroll. Each touch
 * plays feedback, reports the tap achievement, then sets money to 10 and grants score, coins and
 * the diamond, key and hp drops.
 */
using UnityEngine;
using System.Collections;

public class SpiderHpBehaviour : AbstractEntity
{
	/// <summary>
	/// Per-digit coin counts reused by onDropMoney.
	/// </summary>
	private int[] coin_count = new int[10];

	public float aniSpeed = 1.0f;
	
	private float aniTimer;
	private int aniIndex;

	private float speechTimer;

	/// <summary>
	/// Touches since the last initData; the achievement gets the count before it is incremented, so
	/// the first touch reports 0.
	/// </summary>
	private int touchCount;


	public override void initData (int itemID, bool boss = false) 
	{
		diaRate = 5f;
		keyRate = 5f;
		hpRate = 9f;
		mpRate = 0f;

		score = 2;

		touchCount = 0;

		Vector3 pos = transform.position;

		// Once the HpSpider tutorial flag is 1, the spider appears at a random x from -1.5 to 1.5;
		// otherwise it keeps its current x.
		if(GameData.getTutorial(eTutorialID.HpSpider) == 1) 
		{
			transform.position = new Vector3(Random.Range(-1.5f, 1.5f), pos.y, pos.z);
		}

		gameObject.SetActive(true);

		// The rise to y 1 takes 2 seconds with a spring ease, and moveFinish is started by name
		// when it completes.
		LeanTween.moveY(this.gameObject, 1f, 2.0f).setEase(LeanTweenType.easeSpring).onComplete = () => {
			StartCoroutine("moveFinish");
		};
	}

	/// <summary>
	/// Doesn't call base, so only the sprite cycle runs each frame.
	/// </summary>
	protected override void onUpdate()
	{
		displayAnimation();
	}
	
    protected override void onFixedUpdate() { }

	private IEnumerator moveFinish()
	{
		yield return new WaitForSeconds(2f);

		// After the pause the spider moves up to y 4.5 over 1.2 seconds; nothing here deactivates
		// it.
		LeanTween.moveY(this.gameObject, 4.5f, 1.2f).onComplete = () => {
		};
	}
	
	// 애니메이션 처리.
	private void displayAnimation()
	{
		// One sprite every aniSpeed seconds, wrapping back to the first.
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

	// 영웅 충돌.
	public void onTouchEvent(Collider2D other)
	{
		// There is no state check, so every touch before game over pays out again.
		if(MonoSingleton<GameManager>.instance.gameState == eGameState.GameOver)
            return;
		
		MonoSingleton<FxManager>.instance.play_Fx(eFxType.Attack1, other.transform.position, 0.3f);
		MonoSingleton<SoundManager>.instance.play_sfx( "sfx_hit");

		MonoSingleton<GPGSManager>.instance.onAchievement(eAchievementType.SpiderTab, touchCount++);
		
		// money is set before the drops, so getTotalMoney sees 10 on each touch.
		money = 10;

		onScore();

		onDropMoney();
        onDropDia();
		onDropKey();
		onDropHp();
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

		// Each digit spawns that many coins of tier (len - 1) - i; 10 gives 1 coin of tier 1 and
		// none of tier 0.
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

		// Nothing spawns when checkRandom fails for the player's rate; the key and hp drops below
		// work the same way.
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

		int rate = player.getHpRate(this);

		if(!MonoSingleton<GameManager>.instance.checkRandom(rate)) return;

        GameObject mpObj = MonoSingleton<PoolManager>.instance.mpPool.pop();
        mpObj.GetComponent<ItemMp>().initData(transform);
	}
}
