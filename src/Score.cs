/*
 * Floating score popup placed 30 screen units above a target. After onEffectFinish it waits 0.4 s,
 * then returns to the score pool and is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public Animator _animator;
    public Text _score;
    
    public void initData(Transform target, int score)
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(target.position);
        screenPos.Set(screenPos.x, screenPos.y + 30f, screenPos.z);
        transform.position = screenPos;
        transform.localScale = new Vector3(1f, 1f, 1f);

        _score.text = string.Format("{0}", score);
    }

    public void onEffectFinish()
    {
        _animator.Stop();
        // Tweening to its own current local y moves nothing, so it acts as a 0.4 s delay.
        LeanTween.moveLocalY(gameObject, transform.localPosition.y, 0.4f).setOnComplete(() =>
        {
            MonoSingleton<PoolManager>.instance.scorePool.push(gameObject);
            gameObject.SetActive(false);
        });
    }
}
