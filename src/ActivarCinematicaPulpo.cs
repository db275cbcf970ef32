/*
 * Plays a cinematic aimed at target with clip through Eventos the first time the Player enters
 * this trigger.
 */
using UnityEngine;

public class ActivarCinematicaPulpo : MonoBehaviour
{
    private BoxCollider colider;
    [SerializeField] private Transform target;
    [SerializeField] private AudioClip clip;

    private void Start()
    {
        colider = GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Destroying the box collider stops later entries from replaying it.
            Destroy(colider);
            Eventos.instance.ReproducirCinematica(target, clip);
        }
    }
}
