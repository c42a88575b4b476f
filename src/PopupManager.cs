/*
 * Keeps open popups as a stack: ShowPopup creates a named popup from a cached prefab under the
 * PopupRoot object, hides the ones below it and pushes it, and ClosePopup destroys the top popup
 * and shows the next one down.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : MonoSingleton<PopupManager> 
{
	string prefabPath = "Prefabs/Popup";
	List<BasePopup> popupList = new List<BasePopup>();
	Dictionary<string, GameObject> popupPrefabs = new Dictionary<string, GameObject>();

	public override void Init ()
	{
		popupList.Clear ();
	}

	public bool CheckShow(string popupName)
	{
		if (popupList.Count == 0)
			return false;
		
		BasePopup popup = popupList.Find (o => o.name == popupName);
		
		return popup != null;
	}
	
	public void ShowPopup(string popupName, Intent it = null)
	{
		// A name that is already open anywhere in the stack is not opened again.
		if(CheckShow(popupName))
			return;

		BasePopup popup = CreatePopup(popupName);
		
		if(popup == null) 
			return;

		for(int i = 0; i < popupList.Count; i++)
		{
			popupList[i].gameObject.SetActive(false);
		}

		popup.onCreate(it);
		popupList.Add(popup);
	}

	public void ClosePopup()
	{	
		int popupIndex = popupList.Count - 1;

		if(popupIndex < 0 || popupIndex > popupList.Count - 1)
			return;
		
		BasePopup popup = popupList[popupIndex];

		ObjectUtils.SafeDestroy(popup.gameObject);
		popupList.RemoveAt(popupIndex);

		popupIndex = popupList.Count - 1;
		if(popupIndex >= 0)
		{
			// Only the new top is shown again; the ones below it stay hidden.
			popupList[popupIndex].gameObject.SetActive(true);
		}
	}

	private BasePopup CreatePopup(string popupName)
	{
		GameObject popup = null;
		// Each name is loaded at most once, and a null result is cached too.
		if(!popupPrefabs.TryGetValue(popupName, out popup))
		{
			popup = ResourceUtils.PopupLoad(popupName);
			popupPrefabs.Add(popupName, popup);
		}
		
		if(popup == null) 
			return null;
		
		GameObject root = GameObject.FindGameObjectWithTag("PopupRoot");
		if(root == null)
			return null;
		
		GameObject obj = ObjectUtils.AttachObject(root.transform, popup);
		if(obj != null)
		{
			obj.SetActive(true);
			// CheckShow finds open popups by this name.
			obj.name = popupName;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = Vector3.zero;
			
			return obj.GetComponentInChildren<BasePopup>();
		}

		return null;
	}
}
