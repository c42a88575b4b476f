/*
 * A tappable spider that comes into view, waits and leaves. initData sets its drop rates and
 * score, may move it to a random x and tweens it to y 1 with a spring ease. Two seconds after
 * arriving it tweens to y 4.5. Each tap while the game is not over plays hit effects and reports
 * the tap count for an achievement. It then adds the score, drops coins and, by chance, a diamond,
 * a key and an MP item.
 */
using UnityEngine;
using System.Collections;

public class SpiderMpBehaviour : AbstractEntity
{
	private float aniTimer;
	private int aniIndex;
	private float speechTimer;
	public float aniSpeed = 1f;
	private int touchCount = 0;
	
	/// <summary>
	/// One slot per decimal digit of the dropped money total, ten for the digits of any int.
	/// </summary>
	private int[] coin_count = new int[10];
	
	public override void initData (int itemID, bool boss = false)
	{
		diaRate		= 5f;
		keyRate		= 5f;
		hpRate		= 0f;
		mpRate		= 8f;
		score		= 2;
		touchCount	= 0;
		
		Vector3 originPos = this.transform.position;
		
		// Only when the MpSpider tutorial flag is 1 is x randomised within -1.5..1.5; y and z
		// stay.
		if(GameData.getTutorial(eTutorialID.MpSpider) == 1)
		{
			this.transform.position = new Vector3(Random.Range (-1.5f, 1.5f), originPos.y, originPos.z);			
		}
		this.gameObject.SetActive(true);
		LeanTween.moveY(this.gameObject, 1f, 2f)
			.setEase(LeanTweenType.easeSpring)
			.onComplete = ()=>{
				// The coroutine is started by name, so moveFinish must keep its name.
				this.StartCoroutine("moveFinish");
		};
	}
	
	protected override void onUpdate()
	{
		displayAnimation ();
	}
	
	protected override void onFixedUpdate()
	{
		
	}
	
	private IEnumerator moveFinish()
	{
		yield return new WaitForSeconds(2f);
		LeanTween.moveY(this.gameObject, 4.5f, 1.2f)
			.onComplete = ()=>{
			
		};
	}
	
	private void displayAnimation()
	{
		if(aniTimer <= 0f)
		{
			// Cycles the inherited sprites every aniSpeed seconds and wraps to the first frame
			// after the last.
			this._animation.sprite = sprites[aniIndex++];
			aniTimer = aniSpeed;
			if(aniIndex >= sprites.Length)
			{
				aniIndex = 0;
			}
		}
		else
		{
			aniTimer -= Time.deltaTime;
		}	
	}
	
	public void onTouchEvent(Collider2D other)
	{
		if(GameManager.instance.gameState == eGameState.GameOver) return;
		FxManager.instance.play_Fx(eFxType.Attack1,other.transform.position, 0.3f);	
		SoundManager.instance.play_sfx("sfx_hit");
		// achivement
		GPGSManager.instance.onAchievement(eAchievementType.SpiderTab, touchCount++);
		
		// Each tap sets the base money to 10 before getTotalMoney applies the gold bonus.
		money = 10;
		
		onScore();
		onDropMoney();
		onDropDia();
		onDropKey();
		onDropMp();
	}
	
	private void onScore()
	{
		// Adds the score of 2 set in initData and shows it with a pooled Score object.
		GameData.curGameScore += score;
		GameObject target = PoolManager.instance.scorePool.pop();
		target.SetActive(true);
		target.GetComponent<Score>().initData(this.transform, score);
	}
	
	private void onDropMoney()
	{
		PlayerController controller = GameManager.instance.controller;
		int total = controller.getTotalMoney(this);
		string money = total.ToString();
		// Coins are spawned per decimal digit. For total 15, i=0 reads 1 and spawns one coin with
		// (1, 0), and i=1 reads 5 and spawns five coins with (0, 1). The first argument is the
		// digit's power of ten.
		int digit = money.Length;
				
		for(int i=0; i<digit; ++i)
		{
			// If a character is not a digit, such as a minus sign, TryParse leaves 0 in the slot,
			// so no coins are spawned for it.
			if(!int.TryParse(money.Substring(i, 1) , out coin_count[i]))
			{
				
			}		
			for(int j=0; j<coin_count[i]; ++j)
			{
				GameObject target = PoolManager.instance.moneyPool.pop();
				target.GetComponent<ItemMoney>().initData(this.transform, digit-1-i, i);
			}	
		}
	}
	
	private void onDropDia()
	{
		PlayerController controller = GameManager.instance.controller;
		// The controller adds no bonus, so the rates used here are 5, 5 and 8 from initData.
		int rate = controller.getDiaRate(this);
		if(!GameManager.instance.checkRandom(rate)) return;
		GameObject target = PoolManager.instance.diaPool.pop();
		target.GetComponent<ItemDia>().initData(this.transform);
	}
	
	private void onDropKey()
	{
		PlayerController controller = GameManager.instance.controller;
		int rate = controller.getKeyRate(this);
		if(!GameManager.instance.checkRandom(rate)) return;
		GameObject target = PoolManager.instance.keyPool.pop();
		target.GetComponent<ItemKey>().initData(this.transform);
	}
	
	private void onDropMp()
	{
		PlayerController controller = GameManager.instance.controller;
		int rate = controller.getMpRate(this);
		if(!GameManager.instance.checkRandom(rate)) return;
		GameObject target = PoolManager.instance.mpPool.pop();
		target.GetComponent<ItemMp>().initData(this.transform);
	}
}
