/*
 * Sends Eventos back to the previous route each time a Pelota-tagged collider enters.
 */
using UnityEngine;

public class TriggerPelotaDos : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Pelota"))
        {
            Eventos.instance.RutaAnterior();
            
        }
    }
}
