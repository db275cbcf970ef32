/*
 * When Activar is called, plays the clip once, raises music tension and reports a noise here.
 */
using UnityEngine;

public class CajaSorpresa : MonoBehaviour
{
    [SerializeField] AudioClip clip;
    private AudioSource audio;
    private void Start()
    {
        // The AudioSource is cached only in Start, so Activar before Start would find it null.
        audio = GetComponent<AudioSource>();
    }
    public void Activar()
    {
        audio.PlayOneShot(clip);
        AudioManager.instance.ActivarTension();
        Eventos.instance.HacerRuido(transform, false);
    }
}
