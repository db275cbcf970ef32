using UnityEngine;

/// <summary>
/// Plays a cutscene the first time an object tagged Player enters the trigger.
/// </summary>
public class ActivarCinematicaPulpo : MonoBehaviour
{
    private BoxCollider colider;
    [SerializeField] private Transform target;
    [SerializeField] private AudioClip clip;


    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The collider field is never assigned here, so the Destroy call gets a null
            // reference.
            Destroy(colider);
            Eventos.instance.ReproducirCinematica(target, clip);
        }
    }
}
