/*
 * On each Eventos cinematic, swaps the free-look camera for the next cinematic virtual camera in
 * order, aims it, plays the clip and triggers the matching animator.
 */
using UnityEngine;
using Cinemachine;

public class ControladorCamara : MonoBehaviour
{
    [SerializeField] private CinemachineFreeLook cam3dPerson;
    [SerializeField] private CinemachineVirtualCamera[] vCamCinematica;
    [SerializeField] private Animator[] anim;

    /// <summary>
    /// Shared index into vCamCinematica and anim, advanced once per cinematic, so both arrays must
    /// list cinematics in play order.
    /// </summary>
    private byte cinematicaActual;

    // Start is called before the first frame update
    void Start()
    {
        Eventos.instance.cinematica += ActivarCinematica;

        // Cinematic cameras start disabled so the free-look camera drives the view.
        for (int i = 0; i < vCamCinematica.Length; i++)
        {
            vCamCinematica[i].enabled = false;
        }
    }

    void ActivarCinematica(Transform lookAt, AudioClip audio)
    {
        cam3dPerson.enabled = false;

        vCamCinematica[cinematicaActual].enabled = true;

        vCamCinematica[cinematicaActual].LookAt = lookAt;

        AudioManager.instance.AudioCinematica(audio);

        anim[cinematicaActual].SetTrigger("Cinematica");

        cinematicaActual++;
    }
}
