/*
 * On touching a Boton trigger, it unparents itself, reveals the button, flags its ActivarBoton and
 * hides itself.
 */
using UnityEngine;

public class BotonController : MonoBehaviour
{
    public GameObject boton;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Boton"))
        {
            transform.parent = null;

            boton.SetActive(true);
            boton.GetComponentInParent<ActivarBoton>().boton = true;
            this.gameObject.SetActive(false);
        }
    }
}
