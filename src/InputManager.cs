/*
 * Turns screen touches into messages on the 2D colliders they hit: each frame every touch is cast
 * from the main camera, and a touch that begins sends onTouchEvent and one that ends sends
 * onTouchEnd up the hit object's parents, with the collider as the argument.
 */
using UnityEngine;

public class InputManager : MonoSingleton<InputManager> 
{
	/// <summary>
	/// When true, all touch handling is skipped; GameManager sets it during tutorials.
	/// </summary>
	public bool banInput;

	void Awake ()
	{
		Init();
	}
	
	public override void Init ()
	{
	}
	
	void Update () {
		OnInputDevice();
	}
	
	private void OnInputEditor()
	{
		if(banInput)
			return;

		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			if (hit.collider != null) 
			{
				hit.collider.SendMessageUpwards("onTouchEvent", hit.collider, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private void OnInputDevice()
	{
		if(banInput)
			return;

		int touchCnt = Input.touchCount;
		
		if(touchCnt == 0)
			return;
		
		for(int i = 0; i < touchCnt; ++i)
		{
			Touch touch = Input.GetTouch(i);
			
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			if(hit.collider == null)
				continue;
			
			switch(touch.phase)
			{
			case TouchPhase.Began : {
					hit.collider.SendMessageUpwards( "onTouchEvent", hit.collider, SendMessageOptions.DontRequireReceiver);
					break;
				}
				
			case TouchPhase.Ended :{
					hit.collider.SendMessageUpwards("onTouchEnd", hit.collider, SendMessageOptions.DontRequireReceiver);
					break;
				}
			}
		}
	}
}
