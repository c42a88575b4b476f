/*
 * Plays the ending animation and keeps a shadow under it. On endingComplete it stops the dash
 * effect, shows the heart effect and broadcasts gameEndingStory.
 */
using UnityEngine;

public class EndingCharacter : BaseCharacter
{
	public Animator _animator;
	public Transform _shadow;
	public ParticleSystem _fxDash;
	public ParticleSystem _fxHeart;
	
	public override void initData ()
	{
		this._animator.SetBool("isEnding", true);
	}
	
	protected override void onUpdate ()
	{
		this.displayShadow();
	}

	public void endingComplete()
	{
		hideFxDash();
		showFxHeart();
		MonoSingleton<ListenerSystem>.instance.sendToListener(new Message("gameEndingStory"));
	}
	
	private void hideFxDash()
	{
		_fxDash.Stop();
	}
	
	private void showFxHeart()
	{
		_fxHeart.gameObject.SetActive(true);
		_fxHeart.Play();	
	}
	
	private void displayShadow()
	{
		// The shadow follows only x; its y is pinned at -2.1 and z at 0.
		_shadow.position = new Vector3(this.transform.position.x, -2.1f, 0f);
	}
}
