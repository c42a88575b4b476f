/*
 * Scrolls an object left at gameSpeed times _scrollSpeed while GameData.scroll is on, and wraps it
 * forward once it passes a threshold.
 */
using UnityEngine;

public class ObjectScroll : MonoBehaviour
{
    public float _scrollSpeed = 2.0f;
    public float _checkPosX = -5.0f;
    public float _createPosX = 17.0f;

    void FixedUpdate()
    {
        if (!GameData.scroll)
        {
            return;
        }

        float scrollSpeed = MonoSingleton<Constants>.instance.gameSpeed * _scrollSpeed;

        transform.Translate(Vector3.left * scrollSpeed * Time.deltaTime);

        // Once past _checkPosX it jumps _createPosX to the right; with the defaults, -5.1 becomes
        // 11.9.
        if (transform.position.x < _checkPosX)
        {
            transform.position = new Vector3(transform.position.x + _createPosX, transform.position.y, transform.position.z);
        }
    }
}
