/*
 * Drives the thief's on-screen body like the other characters but with character row 3: intro
 * animation, game-flow listeners, sprite cycling, shadow and timed speech. It neither locks the
 * menu nor touches the rigidbody. introFinish only starts the game, and nextFinish hides the body
 * and loads the InGame scene through FadeManager with a 2 second fade.
 */
using UnityEngine;

public class TheifCharacter : BaseCharacter
{
	public 	Speech speech;
	
	public	SpriteRenderer	_renderer;
	public	Animator 		_animator;
	public 	Transform _shadow;
	public 	GameObject tombstone;
	
	private float aniTimer;
	private int aniIndex;
	private float speechTimer;
	public float aniSpeed = 1f;

	
	public override void initData ()
	{
		base.initData();
		// loadData precedes initData so the item rows exist before any stat getter runs.
		this.controller.loadData();
		this.controller.initData(3, false);
		
		this._animator.SetBool("isIntro" ,true);		
				
		// Message and method names are strings matching the private methods below.
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameStart", "gameStart"));
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameNext", "gameNext"));
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameOver", "gameOver"));
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameEnding", "gameEnding"));
	}
	
	protected override void onUpdate()
	{		
		this.displayAnimation();
		this.displaySpeech();
		this.displayShadow();
	}
	
	protected override void onFixedUpdate ()
	{

	}
	
	private void introFinish()
	{	
		MonoSingleton<GameManager>.instance.onGameStart();	
	}

	private void nextFinish()
	{
		this.gameObject.SetActive(false);
		MonoSingleton<FadeManager>.instance.LoadLevel("InGame", 2f);
	}
	
	private void gameStart()
	{
		speech.init(this.transform);
		speechTimer = Constants.instance.showSpeechTime;
		
	}
	
	private void gameNext()
	{
		this._animator.SetBool("isNext", true);
	}
	
	private void gameOver()
	{
		CameraShake.instance.shake(0.5f);
		// The tombstone slides to local y -0.9 over 0.9 s.
		LeanTween.moveLocalY(this.tombstone, -0.9f, 0.9f);
		
		this.StopAllCoroutines();
	}

	private void gameEnding()
	{
		this._animator.SetBool("isNext", true);
	}

	
	private void displayAnimation()
	{
		if(this.aniTimer <= 0f)
		{
			// Example: with aniSpeed 1 and three sprites, frames 0, 1, 2, 0 show one second apart,
			// the first on the very first update.
			this._renderer.sprite = controller.sprites[this.aniIndex++];
			this.aniTimer = this.aniSpeed;
			if(this.aniIndex >= controller.sprites.Length)
			{
				this.aniIndex = 0;
			}
		}
		else
		{
			this.aniTimer -= Time.deltaTime;
		}	
	}
	
	private void displaySpeech()
	{
		// speechTimer starts at 0, so the bubble shows on the first update; gameStart restarts the
		// countdown.
		this.speechTimer -= Time.deltaTime;
		if(this.speechTimer <= 0f)
		{
			speechTimer = Constants.instance.showSpeechTime;
			speech.init(this.transform);
		}
	}
	
	private void displayShadow ()
	{
		// The shadow follows x at a fixed y of 0.
		this._shadow.position = new Vector3(this.transform.position.x , 0, 0);
	}
}
