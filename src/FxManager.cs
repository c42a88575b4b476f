/*
 * Pools effect objects by effect type and hands them out for playback. On Awake, Init finds the
 * scene object named "@Fx" to use as parent, and loadFx builds one pool for each entry of the
 * inspector-filled _objList, sized by getCreateCount. Each play method pops an object, activates
 * it and mutes its audio from the SFX option. The timed overloads then start the push coroutine,
 * which after the delay deactivates the object, returns it to its pool and then runs the callback.
 * Init must have run before any play call.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FxManager : MonoSingleton<FxManager>
{
    [Serializable]
    public struct fxData
    {
        public eFxType      type;
        public GameObject   fxObj;
    }

    /// <summary>
    /// Filled in the inspector. Each eFxType may appear only once, since loadFx adds it to a
    /// Dictionary and Dictionary.Add throws on a duplicate key.
    /// </summary>
    public List<fxData> _objList = new List<fxData>();

    /// <summary>
    /// Holds only the pool most recently built by loadFx; lookups go through _fxList.
    /// </summary>
    private ObjectPool<GameObject>  _objectPool;

    private Transform               _parent = null;

    /// <summary>
    /// Every play and push indexes this by type, so a type missing from _objList throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<eFxType, ObjectPool<GameObject>> _fxList = new Dictionary<eFxType, ObjectPool<GameObject>>();

    void Awake()
    {
        Init();
    }

    public override void Init()
    {
        // GameObject.Find returns null when no active object named "@Fx" exists, so this line
        // throws then and no pools are built.
        _parent = GameObject.Find("@Fx").transform;

        loadFx();
    }

    private void loadFx()
    {
        for (int i=0; i<_objList.Count; i++)
        {
            short count = getCreateCount(_objList[i].type);
            _objectPool = CreatePool(_objList[i].fxObj, count);
            _fxList.Add(_objList[i].type, _objectPool);
        }
    }

    /// <summary>
    /// Nothing here returns the object, so the caller must hand it back with push(type, obj).
    /// </summary>
    public GameObject play_Fx(eFxType type)
    {
        GameObject obj = _fxList[type].pop();
        obj.SetActive(true);

        AudioSource audio = obj.GetComponent<AudioSource>();
        // Mute is set on every pop, so a change to optionSfx takes effect the next time an effect
        // plays; with the stored default of 1 sound stays on.
        if (audio != null)
            audio.mute = GameData.optionSfx == 0;
        
        return obj;
    }

    public GameObject play_Fx(eFxType type, float delay, System.Action callback = null)
    {
        GameObject obj = _fxList[type].pop();
        obj.SetActive(true);

        AudioSource audio = obj.GetComponent<AudioSource>();
        if (audio != null)
            audio.mute = GameData.optionSfx == 0;    

        StartCoroutine(MonoSingleton<FxManager>.instance.push(type, obj, delay, callback));

        return obj;
    }

    public GameObject play_Fx(eFxType type, Vector3 pos, float delay,  System.Action callback = null)
    {
        // Vector3 is a struct, so this sets z to 0 only on the local copy; the caller's vector is
        // unchanged.
        pos.Set(pos.x, pos.y, 0f);
        GameObject obj = _fxList[type].pop();
        obj.transform.position = pos;
        obj.SetActive(true);

        AudioSource audio = obj.GetComponent<AudioSource>();
        if (audio != null)
            audio.mute = GameData.optionSfx == 0;

        StartCoroutine(MonoSingleton<FxManager>.instance.push(type, obj, delay, callback));

        return obj;
    }

    public GameObject play_FxBuff(eFxType type, Vector3 pos, float delay,  System.Action callback = null)
    {
        pos.Set(pos.x, pos.y, 0f);
        GameObject obj = _fxList[type].pop();
        obj.transform.position = pos;
        obj.SetActive(true);

        ParticleSystem particle = obj.GetComponent<ParticleSystem>();
        // Particle lifetime gets the same delay that keeps the object out of the pool, e.g. delay
        // 3 gives 3-second particles and a return after 3 seconds.
        if (particle != null)
            particle.startLifetime = delay;

        AudioSource audio = obj.GetComponent<AudioSource>();
        if (audio != null)
            audio.mute = GameData.optionSfx == 0;

        StartCoroutine(MonoSingleton<FxManager>.instance.push(type, obj, delay, callback));

        return obj;
    }

    public void push(eFxType type, GameObject obj)
    {
        obj.SetActive(false);
        _fxList[type].push(obj);
    }

    private ObjectPool<GameObject> CreatePool(UnityEngine.Object obj, short count)
    {       
        return new ObjectPool<GameObject>(count, () =>
        {
            GameObject fxObj = Instantiate(obj) as GameObject;
            fxObj.transform.parent = _parent;
            // Activating then deactivating lets the new instance run its activation callbacks once
            // before it waits hidden in the pool.
            fxObj.SetActive(true);
            fxObj.SetActive(false);
            return fxObj;
        });
    }
    
    public IEnumerator push(eFxType type, GameObject obj, float delay, Action callBack)
    {
        // WaitForSeconds follows scaled time, so a timeScale of 0 keeps the effect out of the pool
        // until time resumes.
        yield return new WaitForSeconds(delay);

        push(type, obj);

        // The callback runs after the object is already inactive and back in its pool.
        if (callBack != null)
            callBack();
    }

    private short getCreateCount(eFxType type)
    {
        // Attack1, Attack2 and PickItem1 get five instances; every other type, including any not
        // listed, gets one.
        short cnt = 1;
        switch (type)
        {
            case eFxType.Dash:       
            case eFxType.Hp:
            case eFxType.Mp:
                cnt = 1; break;

            case eFxType.Attack1:    
            case eFxType.Attack2: 
            case eFxType.PickItem1:  
                cnt = 5; break;

            case eFxType.Rain:
            case eFxType.Snow:
            case eFxType.Fog:
            case eFxType.BoostAttack:
            case eFxType.BoostDefense:
            case eFxType.BoostSpeed:
            case eFxType.BoostCritical:
            case eFxType.ThunderMagic:
            case eFxType.BossClear:
            case eFxType.AttackBoss:
                cnt = 1; break;
            
            default:
                cnt = 1; break;
        }

        return cnt;
    }
}
