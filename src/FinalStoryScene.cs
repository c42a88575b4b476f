/*
 * Runs the final story cutscene as a chain of timed steps. Left and right speech bubbles toggle in
 * turn while the camera pans to x 7.7 and back and the character moves to x -7. Each step
 * schedules the next with LeanTween delays, and the last step loads the InGame level.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinalStoryScene : MonoBehaviour
{
    public GameObject _scene;
    public GameObject _character;
    public List<GameObject> _speechL;
    public List<GameObject> _speechR;

    public void initData()
    {     
        // The flag is set before the sequence starts, so it is already set while the cutscene
        // plays.
        GameData.finalStory = 1;
        onStory01();
    }

    private void onStory01()
    {
        _speechL[0].SetActive(true);
        LeanTween.delayedCall(2f, onStory02);
    }

    private void onStory02()
    {        
        _speechL[0].SetActive(false);
        Transform cameraTrans = Camera.main.gameObject.transform;

        Vector3 pos = cameraTrans.position;
        pos.Set(7.7f, cameraTrans.position.y, cameraTrans.position.z);

        // The pan takes 2.5 s and step three is scheduled 4.5 s out, leaving the right bubble up
        // for about 2 s. The camera is then set to pos, which lands exactly on x 7.7.
        LeanTween.moveX(cameraTrans.gameObject, 7.7f, 2.5f).setOnComplete(() =>
          {
              _speechR[0].SetActive(true);
              cameraTrans.gameObject.transform.position = pos;
          });

        LeanTween.delayedCall(4.5f, onStory03);
    }

    private void onStory03()
    {
        _speechR[0].SetActive(false);

        Transform cameraTrans = Camera.main.gameObject.transform;
        LeanTween.moveX(_character, -7f, 2f);

        LeanTween.moveX(cameraTrans.gameObject, 0, 2f).setOnComplete(() =>
        {
            _speechL[1].SetActive(true);
            LeanTween.delayedCall(4f, () =>
            {
                _speechL[1].SetActive(false);
                _speechL[2].SetActive(true);

                LeanTween.delayedCall(2f, () =>
                {
                    onStory04();
                });
            });
        });

    }

    private void onStory04()
    {
        _speechL[2].SetActive(false);
        _speechR[1].SetActive(true);

        LeanTween.delayedCall(2f, onStoryEnd);
    }

    private void onStoryEnd()
    {
        _speechR[1].SetActive(false);

        MonoSingleton<FadeManager>.instance.LoadLevel("InGame", 1);
    }
}
