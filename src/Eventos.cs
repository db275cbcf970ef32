/*
 * Shared singleton hub that relays gameplay events; each method raises its event only when at
 * least one handler is subscribed.
 */
using UnityEngine;

public class Eventos : MonoBehaviour
{
    public static Eventos instance;
    private void Awake()
    {
        // Only the first instance to wake becomes the shared one; later copies do not replace it.
        if(instance == null)
        {
            instance = this;
        }
       
    }

    public event System.Action<Transform> muerte;
    public event System.Action<Transform,bool> sonidos;
    public event System.Action<Transform, AudioClip> cinematica;
    public event System.Action siguienteRuta;
    public event System.Action rutaAnterior;

    public void MatarJugador(Transform target)
    {
        if(muerte != null)
        {
            // GameManager learns of the death only when someone listens for muerte; with no
            // subscribers the call does nothing at all.
            GameManager.instance.MatarJugador();
            muerte(target);
        }
    }

    public void HacerRuido(Transform target, bool lejania)
    {
        if(sonidos != null)
        {
            // The bool is passed through unchanged to listeners; CajaSorpresa passes false.
            sonidos(target, lejania);
        }
    }

    public void ReproducirCinematica(Transform target, AudioClip audio)
    {
        if (cinematica != null)
        {
            cinematica(target,audio);
        }
    }

    public void SiguienteRuta()
    {
        if(siguienteRuta != null)
        {
            siguienteRuta();
        }
    }

    public void RutaAnterior()
    {
        if(rutaAnterior != null)
        {
            rutaAnterior();
        }
    }
}
