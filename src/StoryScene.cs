/*
 * Plays an intro cutscene as a chain of timed steps. Each step shows or hides speech bubbles and
 * tweens the camera or the character, then schedules the next step. The last step fades into the
 * IntroGame scene. _speechL needs three entries and _speechR needs two.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public class StoryScene : MonoBehaviour 
{
    public GameObject _scene;
    public GameObject _character;
    public List<GameObject> _speechL;
    public List<GameObject> _speechR;

    public void initData()
    {
        onStory01();
    }

    void onStory01()
    {
        _speechL[0].SetActive( true );

        LeanTween.delayedCall( 2.0f, onStory02 );
    }

    void onStory02()
    {
        _speechL[0].SetActive( false );

        Transform trans = Camera.main.gameObject.transform;

        Vector3 pos = trans.position;
        // pos keeps the camera's starting y and z with x set to 7.7. It is applied when the tween
        // ends, so the camera rests exactly there.
        pos.Set( 7.7f, trans.position.y, trans.position.z );

        LeanTween.moveX( trans.gameObject, 7.7f, 2.5f ).onComplete = () =>
        {
            _speechR[0].SetActive( true );
            trans.gameObject.transform.position = pos;
        };

        // This delay counts from the start of this step, so the right bubble stays up about 2
        // seconds after the 2.5-second pan.
        LeanTween.delayedCall( 4.5f, onStory03 );
    }

    void onStory03()
    {
        _speechR[0].SetActive( false );

        Transform  trans = Camera.main.gameObject.transform;

        LeanTween.moveX( _character, -7.0f, 2.0f );
        LeanTween.moveX( trans.gameObject, 0.0f, 2.0f ).onComplete = () =>
        {
            _speechL[1].SetActive( true );

            LeanTween.delayedCall( 4.0f, () =>
            {
                _speechL[1].SetActive( false );
                _speechL[2].SetActive( true );

                LeanTween.delayedCall( 2.0f, () =>
                {
                    onStory04();
                });
            });
        };
    }

    void onStory04()
    {
        _speechL[2].SetActive( false );
        _speechR[1].SetActive( true );

        LeanTween.delayedCall( 2.0f, onStoryEnd );
    }

    void onStoryEnd()
    {
        _speechR[1].SetActive( false );

        // This runs about 16.5 seconds after initData, which is the sum of every delay in the
        // chain.
        MonoSingleton<FadeManager>.instance.LoadLevel( "IntroGame", 1.0f );
    }
}
