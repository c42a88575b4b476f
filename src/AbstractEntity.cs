/*
 * Base component for moving game entities. It holds the shared stat fields and the physics and
 * render references. It turns Unity's Update and FixedUpdate into the virtual onUpdate and
 * onFixedUpdate hooks, which are skipped while GameData.pause is set. On Awake it registers with
 * the ListenerSystem for the pause and resume events, whose handlers freeze and unfreeze the
 * rigidbody. Subclasses override initData, damage, magic and onDead to fill in stats and react to
 * hits.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class AbstractEntity : MonoBehaviour
{
	public Rigidbody2D _rigidbody;
	public SpriteRenderer _animation;
	public Transform _collider;
	public Animator _animator;
	[HideInInspector]
	public float speed =2.0f;
	public Sprite[] sprites = new Sprite[2];
	
	public eCharState state;
	public bool isHit = true;

	[HideInInspector]
	public int id;
	[HideInInspector]
	public string nameing;
	[HideInInspector]
	public int level;
	[HideInInspector]
	public int str;
	[HideInInspector]
	public int dex;
	[HideInInspector]
	public int inte;
	[HideInInspector]
	public int def;
	[HideInInspector]
	public int hp;
	[HideInInspector]
	public int mp;
	[HideInInspector]
	public int money;
	[HideInInspector]
	public int score;
	[HideInInspector]
	public float hpRate;
	[HideInInspector]
	public float mpRate;
	[HideInInspector]
	public float keyRate;
	[HideInInspector]
	public float diaRate;
	[HideInInspector]
	public bool chance;
	[HideInInspector]
	public bool isBoss;

	/// <summary>
	/// Entities in any state other than Move, such as Damage, Chance or Dead, report false.
	/// </summary>
	public bool possibleHit
	{
		get {
			return state == eCharState.Move;
		}
	}

	protected GameObject gameobject()
	{
		return this.gameObject;
	}

	protected Vector3 position()
	{
		return transform.position;
	}

	void Awake()
	{
		// The third argument names the handler as a string, and onPause and onResume below carry
		// those names.
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gamePause", "onPause"));
		MonoSingleton<ListenerSystem>.instance.addListener(new Listener(this.gameObject, "gameResume", "onResume"));
	}

	void Update()
	{
		if (GameData.pause) return;
		onUpdate();
	}

	void FixedUpdate()
	{
		if (GameData.pause) return;
		onFixedUpdate();
	}

	public virtual void loadData()
	{
	}

	public virtual void initData(int itemID, bool boss = false)
	{
		state = eCharState.Idle;

	}

    public virtual void damage(GameObject player, bool chance)
	{
	}

    public virtual void magic(GameObject player, bool chance)
    {
    }

	protected virtual void onPause()
	{
		// A kinematic body is no longer moved by forces or gravity, which holds the entity in
		// place during the pause; onResume undoes this.
		if(_rigidbody)
		{
			_rigidbody.isKinematic = true;
		}

	}

	protected virtual void onResume()
	{
		if(_rigidbody)
		{
			_rigidbody.isKinematic = false;
		}
	}

	protected virtual void onUpdate()
	{
	}

	protected virtual void onFixedUpdate()
	{
	}

	protected virtual void onDead()
	{
		state = eCharState.Dead;
	}

	protected void flip()
	{
		Vector3 _scale = transform.localScale;
		// Negating the x scale mirrors the object and its children, and a second call restores the
		// original facing.
		_scale.x *= -1;
		transform.localScale = _scale;
	}

	protected void setX(float x)
	{
		Vector3 _temp = transform.position;
		_temp.x = x;
		transform.position = _temp;
	}

	protected void setY(float y)
	{
		Vector3 _temp = transform.position;
		_temp.y = y;
		transform.position = _temp;
	}
	
}
