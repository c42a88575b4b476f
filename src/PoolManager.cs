/*
 * Builds object pools for monsters, bosses, pickups, damage and critical text, fireballs and score
 * popups when this object awakes. Each public prefab field feeds the pool of the same kind, and
 * each pool's factory instantiates that prefab, parents it to the transform held in the parent
 * field at the moment the factory runs, and deactivates it.
 */
using UnityEngine;

public class PoolManager : MonoSingleton<PoolManager>
{
	public GameObject 	bossObj;
	public GameObject 	enemyObj;
	public GameObject 	objectObj;
	public GameObject	goldBoxObj;
	public GameObject 	damageObj;
	public GameObject 	criticalObj;
	public GameObject 	moneyObj;
	public GameObject 	diaObj;
	public GameObject 	keyObj;
	public GameObject 	hpObj;
	public GameObject 	mpObj;
	public GameObject 	fireBallObj;
	public GameObject 	scoreObj;
	
	public ObjectPool<GameObject> 	bossPool;
	public ObjectPool<GameObject>	enemyPool;
	public ObjectPool<GameObject> 	objectPool;
	public ObjectPool<GameObject> 	goldBoxPool;
	public ObjectPool<GameObject> 	damagePool;
	public ObjectPool<GameObject> 	criticalPool;
	public ObjectPool<GameObject> 	moneyPool;
	public ObjectPool<GameObject> 	diaPool;
	public ObjectPool<GameObject> 	keyPool;
	public ObjectPool<GameObject> 	hpPool;
	public ObjectPool<GameObject> 	mpPool;
	public ObjectPool<GameObject> 	fireBallPool;
	public ObjectPool<GameObject> 	scorePool;
	
	/// <summary>
	/// Shared by every factory; Init reassigns it to a new scene root before it creates each pool.
	/// </summary>
	Transform parent;

	void Awake ()
	{
		Init();
	}
	
	/// <summary>
	/// Called from Awake, so other code can use these pools only after this object has awoken.
	/// </summary>
	public override void Init ()
	{
		// GameObject.Find matches active scene objects by name, so "@Monster" and each root below
		// must exist and be active when Awake runs.
		parent = GameObject.Find("@Monster").transform;
		// The boss pool starts with one object, the smallest initial size.
		bossPool = new ObjectPool<GameObject>(1, () => {
			GameObject obj = Instantiate(bossObj);
			obj.transform.parent = parent;
			// Deactivated before it is returned, so a newly made object stays hidden until some
			// caller enables it.
			obj.SetActive(false);
			return obj;
		});

		parent = GameObject.Find("@Monster").transform;
		// The first argument is how many objects are made up front; an empty pool makes more as
		// they are needed.
		enemyPool = new ObjectPool<GameObject>(10, () => {
			GameObject obj = Instantiate(enemyObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});
		
		parent = GameObject.Find("@Object").transform;
		objectPool = new ObjectPool<GameObject>(10, () => {
			GameObject obj = Instantiate(objectObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});

		parent = GameObject.Find("@GoldBox").transform;
		goldBoxPool = new ObjectPool<GameObject>(10, () => {
			GameObject obj = Instantiate(goldBoxObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});
		
		parent = GameObject.Find("@Damage").transform;
		// Damage text gets the largest initial size, 20.
		damagePool = new ObjectPool<GameObject>(20, () => {
			GameObject obj = Instantiate(damageObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});
		
		parent = GameObject.Find("@Critical").transform;
		// Critical text, keys, hp, mp, fireballs and score start with 5; enemies, objects, gold
		// boxes, money and dia start with 10.
		criticalPool = new ObjectPool<GameObject>(5, () => {
			GameObject obj = Instantiate(criticalObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});

		parent = GameObject.Find("@Money").transform;
		moneyPool = new ObjectPool<GameObject>(10, () => {
			GameObject obj = Instantiate(moneyObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});
		
		parent = GameObject.Find("@Dia").transform;
		diaPool = new ObjectPool<GameObject>(10, () => {
			GameObject obj = Instantiate(diaObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});
		
		parent = GameObject.Find("@Key").transform;
		keyPool = new ObjectPool<GameObject>(5, () => {
			GameObject obj = Instantiate(keyObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});
		
		parent = GameObject.Find("@Hp").transform;
		hpPool = new ObjectPool<GameObject>(5, () => {
			GameObject obj = Instantiate(hpObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});
		
		parent = GameObject.Find("@Mp").transform;
		mpPool = new ObjectPool<GameObject>(5, () => {
			GameObject obj = Instantiate(mpObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});

		parent = GameObject.Find("@FireBall").transform;
		fireBallPool = new ObjectPool<GameObject>(5, () => {
			GameObject obj = Instantiate(fireBallObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});

		parent = GameObject.Find("@Score").transform;
		scorePool = new ObjectPool<GameObject>(5, () => {
			GameObject obj = Instantiate(scoreObj);
			obj.transform.parent = parent;
			obj.SetActive(false);
			return obj;
		});
	}
}
