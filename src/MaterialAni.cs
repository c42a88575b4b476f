/*
 * Flip-book animation on a mesh. It swaps the material's main texture to the next list entry every
 * _aniSpeed seconds and wraps to index 0 after the last, starting on the first Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialAni : MonoBehaviour {

    public MeshRenderer _renderer;
    private float _delayTimer;
    private int _aniIndex;

    public float _aniSpeed = 1f;

    public List<Texture> _images = new List<Texture>();


    void Awake()
    {
        
    }

    void Update()
    {
        if(_delayTimer <= 0f)
        {
            _renderer.material.mainTexture = _images[_aniIndex++];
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
