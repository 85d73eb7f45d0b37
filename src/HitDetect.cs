/*
 * Tracks contact: ishit becomes true when a collider not on layer 11 enters the trigger, and false
 * when one leaves.
 */
using UnityEngine;

public class HitDetect : MonoBehaviour
{
    public bool ishit;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != 11)
        {
            this.ishit = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer != 11)
        {
            this.ishit = false;
        }
    }
}
