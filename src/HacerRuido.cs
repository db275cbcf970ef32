/*
 * On any collision, plays the drum clip and reports a noise at this transform to Eventos with the
 * flag false.
 */
using UnityEngine;

public class HacerRuido : MonoBehaviour
{
    [SerializeField] private AudioClip tambores;

    private AudioSource audio;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        audio.Stop();
    }
    private void OnCollisionEnter(Collision collision)
    {
        audio.clip = tambores;
        audio.Play();

        Eventos.instance.HacerRuido(transform, false);
    }
}
