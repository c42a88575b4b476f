/*
 * A string-keyed message bus: objects register a Listener naming a key and a method, and
 * sendToListener delivers a Message to every Listener with the same key by broadcasting that
 * method to the target and its children.
 */
using UnityEngine;
using System.Collections.Generic;

public class Message
{
	public Message( string _listener, System.Action _callBack = null )
	{
		listener = _listener;
		callBack = _callBack;
	}

	public Message( string _listener, eNotifyType _notify)
	{
		listener = _listener;
		notifyType = _notify;
	}
	
	public Message( string _listener, SkillData _skillData, int _skillIndex, System.Action _callBack = null )
	{
		listener = _listener;
		skillData = _skillData;
		skillIndex = _skillIndex;
		callBack = _callBack;
	}
	
	public string listener;
	public System.Action callBack;
	public eNotifyType notifyType;
	public SkillData skillData;
	public int skillIndex;
}

public class Listener
{
	public Listener(GameObject _obj, string _listen, string _method)
	{
		target = _obj;
		listener = _listen;
		method = _method;
	}

	public GameObject target;
	public string listener;
	public string method;
}

public class ListenerSystem : MonoSingleton<ListenerSystem>
{
	List<Listener> listenerList = new List<Listener>();
	
	void Awake ()
	{
		Init();
	}

	public override void Init ()
	{
	
	}
	
	/// <summary>
	/// Duplicates are not checked, so a Listener added twice receives each message twice.
	/// </summary>
	public void addListener( Listener li )
	{
		listenerList.Add (li);
	}
	
	public void sendToListener ( Message message )
	{
		var findList = listenerList.FindAll ( o => o.listener == message.listener );
		foreach (Listener oItem in findList)
		{
			// Targets and children without the method are skipped without error.
			oItem.target.BroadcastMessage( oItem.method, message, SendMessageOptions.DontRequireReceiver );
		}
	}
	
}
