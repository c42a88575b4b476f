/*
 * Plays a boss intro: two lines and the boss object appear, the boss springs in to local x 0,
 * waits, then springs out and all three objects are hidden.
 */
using UnityEngine;
using System.Collections;


public class BossEffect : MonoBehaviour
{
    public GameObject _lineTop;
    public GameObject _lineBottom;
    public GameObject _bossObj;

    public void effectStart()
    {
        _lineTop.SetActive(true);
        _lineBottom.SetActive(true);
        _bossObj.SetActive(true);

        LeanTween.moveLocalX(_bossObj, 0f, 0.5f).setEase(LeanTweenType.easeSpring).setOnComplete(() =>
        {
            StartCoroutine("effectFinish");
        });
    }

    IEnumerator effectFinish()
    {
        yield return new WaitForSeconds(2f);

        // Runs 2 s after the entry tween ends. The objects are hidden only once the 0.5 s exit
        // tween to local x -1060 has finished.
        LeanTween.moveLocalX(_bossObj, -1060f, 0.5f).setEase(LeanTweenType.easeSpring).setOnComplete(() =>
        {
            _lineTop.SetActive(false);
            _lineBottom.SetActive(false);
            _bossObj.SetActive(false);
        });
    }
}
