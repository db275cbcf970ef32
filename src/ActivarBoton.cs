/*
 * Lets the player press E to start the train animation, hide the barrier, advance the routes and
 * play a cinematic through Eventos. This works only while the player stands inside this trigger
 * and after the boton flag has been set.
 */
using UnityEngine;

public class ActivarBoton : MonoBehaviour
{
    public bool boton;
    private bool activable;

    public Animator animTren;
    public GameObject barrera;
    [SerializeField] private Transform target;
    [SerializeField] private AudioClip clip;


    private void Update()
    {
        if (boton && activable && Input.GetKeyDown(KeyCode.E))
        {
            animTren.SetBool("Activo", true);
            barrera.SetActive(false);

            Eventos.instance.SiguienteRuta();
            Eventos.instance.ReproducirCinematica(target, clip);

            // Removes only this component, so the action fires at most once.
            Destroy(this);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            activable = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            activable = false;
        }
    }

}
