/*
 * Holds one clip per player action and plays it on this object's AudioSource. Each public method
 * stops the current sound before it swaps the clip, so only one action sound plays at a time.
 */
using UnityEngine;

public class AudiosJugador : MonoBehaviour
{
    [SerializeField] private AudioClip agacharse;
    [SerializeField] private AudioClip caminar;
    [SerializeField] private AudioClip correr;
    [SerializeField] private AudioClip arrastrar;

    private AudioSource fuente;
    // Start is called before the first frame update
    void Start()
    {
        // Start must run before any public method is called, because fuente stays null until this
        // line.
        fuente = GetComponent<AudioSource>();
    }
    public void DesactivarAudio()
    {
        fuente.Stop();
        fuente.clip = null;
    }

    public void Agacharse()
    {
        fuente.Stop();
        fuente.clip = agacharse;
        
        fuente.Play();
    }
    public void Caminar()
    {
        fuente.Stop();
        fuente.clip = caminar;
        fuente.Play();
    }
    public void Correr()
    {
        fuente.Stop();
        fuente.clip = correr;
        fuente.Play();
    }

    public void Arrastrar()
    {
        
        fuente.Stop();
        fuente.clip = arrastrar;
        fuente.Play();
    }
}
