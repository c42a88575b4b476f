/*
 * Loops a SpriteRenderer through _images, changing sprite when the timer runs out. For example, an
 * _aniSpeed of 0.25 gives roughly four sprite changes per second.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteAni : MonoBehaviour {

    public SpriteRenderer _renderer;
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
