/*
 * The child light starts off with the trigger enabled. EncenderLuz lights it, disables the
 * trigger, plays the clip and removes this component so it lights only once.
 */
using UnityEngine;

public class LamparaSimple : MonoBehaviour
{
   
    private Light luz;
    [SerializeField] private Collider trigger;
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

        Destroy(this);
    }
}
