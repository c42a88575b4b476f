/*
 * Shakes the main camera. shake() stores a countdown value and an optional callback, and Update
 * jitters the camera around the position captured in OnEnable until that value runs out, then
 * restores the position and fires the callback once. A GameData.optionShake of 0 turns both parts
 * off.
 */
using UnityEngine;
using System;

public class CameraShake : MonoSingleton<CameraShake>
{
    public float shakeAmount  = 0.7f;
    public float decreaseFactor = 1.0f;
    public float shakeValue;

    Transform camTransform;
    Action onCallBack;
    Vector3 originalPos;

    void Awake()
    {
        Init();
    }

    public override void Init()
    {
        // 메인 카메라 객체 설정 //

        if ( camTransform == null )
            camTransform = Camera.main.transform;
    }


    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    public void shake( float value, Action callBack = null )
    {
        // With shaking off the call returns here, so the callback is never stored or run.
        if ( GameData.optionShake == 0 )
            return;

        shakeValue = value;
        onCallBack = callBack;
    }

    void Update()
    {
        if ( GameData.optionShake == 0 )
            return;

        // 카메라 설정이 꺼져 있을 경우 다시 대체하는 처리.

        if ( camTransform == null )
            camTransform = Camera.main.transform;

        // 카메라 흔들기 //

        if ( shakeValue > 0 )
        {
            // The offset is a random point inside a sphere of radius shakeAmount, which is up to
            // 0.7 units at the default.
            camTransform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
            // The value counts down in seconds scaled by decreaseFactor: shake(0.5) lasts about
            // 0.5 s at factor 1 and about 0.25 s at factor 2.
            shakeValue -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeValue = 0f;
            // This branch also runs on every idle frame, so the camera is held at originalPos
            // while shaking is enabled.
            camTransform.localPosition = originalPos;

            if ( onCallBack != null )
            {
                onCallBack();
                onCallBack = null;
            }
        }
    }
}
