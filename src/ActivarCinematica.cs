/*
 * Plays the configured cinematic once, on the first collision of any kind; the activado flag makes
 * every later collision do nothing.
 */
using UnityEngine;

public class ActivarCinematica : MonoBehaviour
{
    [SerializeField] private Transform lookAt;
    [SerializeField] private AudioClip audio;
    private bool activado;

    private void OnCollisionEnter(Collision collision)
    {
        if (!activado)
        {
            Eventos.instance.ReproducirCinematica(lookAt,audio);
            activado = true;
        }
    }
}
