/*
 * Shows the current stage number as a banner that slides in, holds for a second and slides out,
 * then snaps back to _initPos for the next use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StageEffect : MonoBehaviour 
{
    public Text _txtStage;
    public Vector3 _initPos;
	
    public void effectStart()
    {
        // A stage row must exist for GameData.stageLevel, since the banner shows that row's id.
        int stage = GameData.stageLevel;
        StageData stageData = MonoSingleton<TableManager>.instance.getStageData( stage );

        _txtStage.text = string.Format( "<color=red>DUNGEON {0}</color>", stageData.id );

        LeanTween.moveLocalX( gameObject, 0.0f, 1.0f ).setEase( LeanTweenType.easeInOutExpo ).onComplete = () =>
        {
            StartCoroutine( "onEffectFinish" );
        };
    }

    IEnumerator onEffectFinish()
    {
        yield return new WaitForSeconds( 1.0f );

        // The banner slides to x -1000 and then jumps back to _initPos. The whole effect takes
        // about three seconds from effectStart.
        LeanTween.moveLocalX( gameObject, -1000.0f, 1.0f ).setEase( LeanTweenType.easeInOutExpo ).onComplete = () =>
        {
            transform.localPosition = _initPos;
        };
    }
}
