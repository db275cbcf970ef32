using UnityEngine;

public class PIckeableObject : MonoBehaviour
{
    [SerializeField] bool agarrable = true;
    public Rigidbody rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

   
 
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("AreaInteraccion") && agarrable)
        {
            // The latest object entering the area becomes the candidate, replacing any earlier
            // one.
            other.GetComponentInParent<PickUpObject>().objetoAgarrado = gameObject;
        }
       
    }

    private void OnTriggerExit(Collider other)
    {
        // While carrying, leaving the area keeps the reference so the held object can still be
        // dropped.
        if (other.CompareTag("AreaInteraccion") && other.GetComponentInParent<PlayerController>().estado != PlayerController.EstadosJugador.Cargado)
        {
            other.GetComponentInParent<PickUpObject>().objetoAgarrado = null;
        }

    }
}
