/*
 * Logs the GameObject of each 2D collider that enters this object's trigger.
 */
using UnityEngine;

public class DetectionScript : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Triggered with: " + collision.gameObject);
    }
}
