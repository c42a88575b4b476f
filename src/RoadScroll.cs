/*
 * Scrolls the renderer's material texture horizontally while GameData.scroll is on. The offset
 * advances by gameSpeed times _scrollSpeed each second.
 */
using UnityEngine;

public class RoadScroll : MonoBehaviour
{
    public float _scrollSpeed;
    private float _offset;

    Material _material;

    void Awake()
    {
        _material = GetComponent<Renderer>().material;
    }

    void Update()
    {
        if (!GameData.scroll)
        {
            return;
        }

        float scrollSpeed = MonoSingleton<Constants>.instance.gameSpeed * _scrollSpeed;

        _offset += Time.deltaTime * scrollSpeed;
        _material.mainTextureOffset = new Vector3(_offset, 0, 0);
    }
}
