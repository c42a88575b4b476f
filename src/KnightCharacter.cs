/*
 * Drives the knight's on-screen body. initData loads its PlayerController with character row 1,
 * starts the intro animation, locks the menu and subscribes to the game-flow messages. Each frame
 * it flips through the controller's sprites, keeps the shadow under it and repeats the speech
 * bubble on a timer. introFinish frees the rigidbody, unlocks the menu and starts the game.
 * gameNext plays the next animation and locks the menu again, and nextFinish hides the body,
 * freezes the rigidbody and hands over to GameManager.
 */
using UnityEngine;

public class KnightCharacter : BaseCharacter
{
	public Speech speech;
	
	public SpriteRenderer _animation;
	public Animator _animator;
	public Transform _shadow;
	public GameObject tombstone;
	
	private float aniTimer;
	private int aniIndex;
	private float speechTimer;	
	public float aniSpeed = 1f;

	public override void initData ()
	{
		base.initData();
		// loadData must come first, because the stat getters read the item rows it fills.
		this.controller.loadData();
		this.controller.initData(1, false);

		this._animator.SetBool("isIntro" ,true);		

		MonoSingleton<GameManager>.instance.disableMenu = true;
				
		// Message and method names are given as strings matching the private methods below, so
		// keep them in step when renaming.
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameStart", "gameStart"));
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameNext", "gameNext"));
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameOver", "gameOver"));
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameEnding", "gameEnding"));
	}
	
	protected override void onUpdate()
	{		
		this.displayAnimation();
		this.displayShadow();	
		this.displaySpeech();
	}
	
	protected override void onFixedUpdate ()
	{

	}
	
	private void introFinish()
	{	
		controller._rigidbody.isKinematic = false;
		MonoSingleton<GameManager>.instance.disableMenu = false;
		MonoSingleton<GameManager>.instance.onGameStart();		
	}
	
	
	
	private void nextFinish()
	{
		this.gameObject.SetActive(false);
		controller._rigidbody.isKinematic = true;
		// New Game 
		MonoSingleton<GameManager>.instance.onGameNextFinish();
	}
	
	private void gameStart()
	{
		speech.init(this.transform);
		speechTimer = Constants.instance.showSpeechTime;
		
	}
	
	private void gameNext()
	{
		this._animator.SetBool("isNext", true);
		MonoSingleton<GameManager>.instance.disableMenu = true;
	}
	
	private void gameOver()
	{
		CameraShake.instance.shake(0.5f);
		LeanTween.moveLocalY(this.tombstone, -1f, 0.9f);
		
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
			// A frame is shown as soon as the timer runs out, then the index advances. With
			// aniSpeed 1 and four sprites, each frame lasts one second and index 4 wraps to 0.
			this._animation.sprite = controller.sprites[this.aniIndex++];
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
		// speechTimer starts at 0, so speech appears on the first update; gameStart restarts the
		// countdown.
		this.speechTimer -= Time.deltaTime;
		if(this.speechTimer <= 0f)
		{
			speechTimer = Constants.instance.showSpeechTime;
			speech.init(this.transform);
		}
	}
	
	private void displayShadow()
	{
		this._shadow.position = new Vector3(this.transform.position.x, this._shadow.position.y, 0f);
	}
}
