/*
 * Floating damage number placed 100 screen units above a world target, with plain or critical
 * text. After onEffectFinish it tweens to local y 0.3 over 0.6 s, then returns to the damage pool
 * and is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;


public class Damage : MonoBehaviour
{
    public Animator _animator;
    public Text _damage;

    Color _color;

    public void initData(Transform target, int dmg, bool critical = false, bool player = false)
    {
        // Activated here because finished instances are deactivated when they are pushed back into
        // the pool.
        gameObject.SetActive(true);

        Vector3 screenPos = Camera.main.WorldToScreenPoint(target.position);
        screenPos.Set(screenPos.x, screenPos.y + 100f, screenPos.z);
        transform.position = screenPos;
        transform.localScale = new Vector3(1f, 1f, 1f);

        _damage.text = getText(critical, dmg);
        _color = getColor(critical);
    }

    public void onEffectFinish()
    {
        if(gameObject == null)
        {
            return;
        }
        _animator.Stop();
        LeanTween.moveLocalY(gameObject, 0.3f, 0.6f).setOnComplete(() =>
        {
            MonoSingleton<PoolManager>.instance.damagePool.push(gameObject);
            gameObject.SetActive(false);
        });
    }

    string getText(bool critical, int dmg)
    {
        if (critical)
        {
            // A critical hit of 250 reads CRITICAL with " 250" on the next line.
            return string.Format("CRITICAL\n {0}", dmg.ToString());
        }
        return dmg.ToString();
    }

    Color getColor(bool critical)
    {
        if (critical)
        {
            return new Color32(255, 174,  0, 255);
        }
        return Color.white;
    }
}
