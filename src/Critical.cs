/*
 * Places a pooled critical-hit effect 50 screen units above a world target. When onEffectFinish is
 * called, it stops the animator, waits 0.5 s, pushes the object back into the critical pool and
 * deactivates it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Critical : MonoBehaviour
{
    public Animator _animator;
    public Rigidbody2D _rigidbody;

    public void initData(Transform target, int dmg, bool critical = false)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(target.position);
        screenPos.Set(screenPos.x, screenPos.y + 50f, screenPos.z);
        transform.position = screenPos;
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void onEffectFinish()
    {
        _animator.Stop();
        StartCoroutine("criticalDestory");
    }

    IEnumerator criticalDestory()
    {
        yield return new WaitForSeconds(0.5f);
        MonoSingleton<PoolManager>.instance.criticalPool.push(gameObject);
        gameObject.SetActive(false);
    }
}
