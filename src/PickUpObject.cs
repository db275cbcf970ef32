/*
 * Each frame, toggles carrying the current candidate object with the E key: the first press
 * parents it to the hands and makes its body kinematic, and the next press releases it.
 * PIckeableObject triggers set and clear the candidate reference, and PlayerController's estado
 * decides which branch runs.
 */
using UnityEngine;

public class PickUpObject : MonoBehaviour
{
    [Header("Manos")]
    public Transform manos;

    [Header("Objeto")]
    public GameObject objetoAgarrado;

   

    public PlayerController player;
    private void Start()
    {
        player = GetComponent<PlayerController>();
    }

    private void Update()
    {
        cogerObjeto();
    }

    public void cogerObjeto()
    {
       
        if(objetoAgarrado != null)
        {

            
            if (Input.GetKeyDown(KeyCode.E) && player.estado != PlayerController.EstadosJugador.Cargado)
            {
                // Kinematic stops physics from pulling the object away while it follows the hands
                // as a child.
                objetoAgarrado.GetComponent<PIckeableObject>().rb.isKinematic = true;
                objetoAgarrado.transform.parent = manos.transform;
                objetoAgarrado.transform.rotation = player.transform.rotation;
                objetoAgarrado.transform.position = manos.transform.position;
                player.ComenzarCargado();
            }
            else if(Input.GetKeyDown(KeyCode.E) && player.estado == PlayerController.EstadosJugador.Cargado)
            {      
                objetoAgarrado.GetComponent<PIckeableObject>().rb.isKinematic = false;
                objetoAgarrado.transform.parent = null;
                player.PararCargado();
               
            }

            
            
        }
            

    }
   
}
