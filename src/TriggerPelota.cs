/*
 * When a "Pelota"-tagged collider enters this trigger, plays the clip, then calls SiguienteRuta
 * and HacerRuido on Eventos.instance.
 */
using UnityEngine;

public class TriggerPelota : MonoBehaviour
{
    AudioSource audio;
    [SerializeField] AudioClip clip;

    private void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Colliders with any other tag are ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Pelota"))
        {
            audio.PlayOneShot(clip);
            Eventos.instance.SiguienteRuta();
            Eventos.instance.HacerRuido(transform, false);
        }
    }

   
}
