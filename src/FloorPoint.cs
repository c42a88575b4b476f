/*
 * Trigger that moves any entering collider tagged Enemy or Object to the object tagged
 * Floor02_Point and sets its AbstractEntity speed to 2. Colliders with other tags are ignored.
 */
using UnityEngine;

public class FloorPoint : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null)
        {
            return;
        }

        GameObject point = GameObject.FindGameObjectWithTag("Floor02_Point");
        if (point == null)
        {
            return;
        }

        if (other.tag.Equals("Enemy") || other.tag.Equals("Object"))
        {
            other.transform.position = point.transform.position;            
            other.GetComponent<AbstractEntity>().speed = 2f;
        }
    }

}
