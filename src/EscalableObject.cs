/*
 * Lets a player inside the interaction area climb to target. Space starts the climb unless the
 * player is dragging, and each frame then moves the player part of the remaining gap until it
 * snaps onto target. OnTriggerStay sets the player reference, and exit keeps it during a climb so
 * leaving the area does not abort it.
 */
using UnityEngine;

public class EscalableObject : MonoBehaviour
{
    public bool escalable = true;
    [SerializeField] private bool escalando;

    [SerializeField] private GameObject player;
    public Transform target;
    [SerializeField] private float velocidadEscalar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (player.GetComponent<PlayerController>().estado != PlayerController.EstadosJugador.Arrastrando)
                {
                    player.GetComponentInParent<PlayerController>().ComenzarEscalar();
                    escalando = true;
                }
            }
        }

        if (escalando)
        {
            Escalar();
        }
    }

    void Escalar()
    {
        // The step is the remaining gap times deltaTime times speed, which eases in. At speed 5
        // with 0.02 s frames, each step covers 10% of the gap.
        player.transform.position += (target.position - player.transform.position) * Time.deltaTime * velocidadEscalar;


        // Easing never lands exactly, so within 0.12 units it snaps and ends the climb.
        if (Vector3.Distance(player.transform.position, target.position) <= 0.120f)
        {
            player.transform.position = target.position;
            escalando = false;
            player.GetComponent<PlayerController>().TerminarEscalar();
            // Clearing player ignores Space until OnTriggerStay sets it again.
            player = null;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("AreaInteraccion"))
        {
            player = other.GetComponentInParent<PlayerController>().gameObject;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("AreaInteraccion") && !escalando)
        {
            player = null;
        }
    }
}
