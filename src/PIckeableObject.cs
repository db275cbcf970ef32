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
        if(other.CompareTag("AreaInteraccion") && agarrable && other.GetComponentInParent<PlayerController>().estado != PlayerController.EstadosJugador.Cargado)
        {
            // The latest object entering the area becomes the candidate, replacing any earlier
            // one, unless one is being carried.
            other.GetComponentInParent<PickUpObject>().objetoAgarrado = gameObject;
        }
       
    }

    private void OnTriggerExit(Collider other)
    {
        // While carrying, leaving the area keeps the reference so the held object can still be
        // dropped; another object leaving keeps the candidate.
        if (other.CompareTag("AreaInteraccion") && other.GetComponentInParent<PlayerController>().estado != PlayerController.EstadosJugador.Cargado && other.GetComponentInParent<PickUpObject>().objetoAgarrado == gameObject)
        {
            other.GetComponentInParent<PickUpObject>().objetoAgarrado = null;
        }

    }
}
