/*
 * Calls ActivarBits once for the player; Destroy(this) removes only this component.
 */
using UnityEngine;

public class TiggerFinal : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag=="Player")
        {
            AudioManager.instance.ActivarBits();
            Destroy(this);
        }
    }
}
