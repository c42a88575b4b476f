/*
 * Steps a SpriteRenderer through its sprite list every _aniSpeed seconds, beginning on the first
 * Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectAni : MonoBehaviour {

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

        // The index wraps right after the last sprite is shown, so the next tick reads index 0;
        // with 4 sprites the order is 0, 1, 2, 3, 0.
        if(_aniIndex >= _images.Count)
        {
            _aniIndex = 0;
        }
    }
}
