/*
 * Cycles a UI Image through a sprite list, showing the next sprite every _aniSpeed seconds and
 * looping back to the first. The first sprite appears on the first Update because the timer starts
 * at 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ImageAni : MonoBehaviour {

    public Image _renderer;
    private float _delayTimer;
    private int _aniIndex;

    public float _aniSpeed = 1f;

    public List<Sprite> _images = new List<Sprite>();


    void Awake()
    {
        
    }

    void Update()
    {
        if(_delayTimer <= 0f)
        {
            _renderer.sprite = _images[_aniIndex++];
            _delayTimer = _aniSpeed;
        }
        else
        {
            _delayTimer -= Time.deltaTime;
        }

        if(_aniIndex >= _images.Count)
        {
            _aniIndex = 0;
        }
    }
}
