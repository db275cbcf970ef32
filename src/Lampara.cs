/*
 * The child light starts off with the trigger on. EncenderLuz lights it once, disables the
 * trigger, plays the clip and optionally advances the enemy route.
 */
using UnityEngine;

public class Lampara : MonoBehaviour
{
    private Light luz;
    [SerializeField] private Collider trigger;
    [SerializeField] private bool siguienteRuta = true;
    [SerializeField] private AudioClip clip;

    private AudioSource fuente;

    // Start is called before the first frame update
    void Start()
    {
        fuente = GetComponent<AudioSource>();
        // GetComponentInChildren also checks this object itself.
        luz = GetComponentInChildren<Light>();
        trigger.enabled = true;
        luz.enabled = false;
    }

    public void EncenderLuz()
    {
        trigger.enabled = false;
        luz.enabled = true;

        fuente.PlayOneShot(clip);

        // Destroy takes effect at frame end, so the route advance below still runs.
        Destroy(this);

        if (siguienteRuta)
        {
            Eventos.instance.SiguienteRuta();
        }
    }
}
