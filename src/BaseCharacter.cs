/*
 * Passes Unity's Update and FixedUpdate on to overridable hooks; subclasses fill in initData and
 * the hooks.
 */
using UnityEngine;

public class BaseCharacter : MonoBehaviour
{
	public PlayerController controller;
		
	public virtual void initData()
	{
		
	}
	
	protected virtual void onUpdate()
	{
		
	}
	
	protected virtual void onFixedUpdate()
	{
		
	}
	
	private void Update()
	{
		this.onUpdate();
	}
	
	private void FixedUpdate()
	{
		this.onFixedUpdate();
	}	
}
