using System;
using UnityEngine;

public class Target : MonoBehaviour
{
    //Enum de los estados
    public EstadosTarget estados;
    public enum EstadosTarget { Tranquilo, Visto};

  
    Transform target;

    private bool encenderLuz;
    private bool cajaSorpresa;
    Lampara lampara;
    Animator animCaja;
    CajaSorpresa caja;
    PlayerController player;
    void Start()
    {
        //Se guardan las variables
        player = GetComponent<PlayerController>();
        estados = EstadosTarget.Tranquilo;
        // Subscribed in Start and never removed, so the handler stays registered after this object
        // is destroyed.
        Eventos.instance.muerte += CentrarEnOso;
    }
    void Update()
    {
        // Runs every frame; it only acts once CentrarEnOso has set the Visto state.
        Morir();
        if (encenderLuz && Input.GetKeyDown(KeyCode.E) && lampara!=null)
        {
            lampara.EncenderLuz();
        }

        if (cajaSorpresa && Input.GetKeyDown(KeyCode.E) && animCaja!=null)
        {
            animCaja.SetTrigger("Sorpresa");
            caja.Activar();
        }
    }
    /// <summary>
    /// Mira a la focal que mata al personaje
    /// </summary>
    /// <param name="_target">Posición de la focal</param>
    void CentrarEnOso(Transform _target)
    {
        target = _target;
        estados = EstadosTarget.Visto;
        // Freezing the controller stops input so only the turn toward the focal plays.
        player.estado = PlayerController.EstadosJugador.Quieto;
    }

    /// <summary>
    /// Lógica para que se vaya girando hasta que el target esté mirando a la focal
    /// </summary>
    void Morir()
    {
        if (estados == EstadosTarget.Visto)
        {
            //Targetea a la focal
            Quaternion _lookRotation = Quaternion.LookRotation(target.position - transform.position);
            //Va cambiando la rotación hasta que coinciden
            Vector3 _rotation = Quaternion.Lerp(transform.rotation, _lookRotation, Time.deltaTime * 5).eulerAngles;
            // Only yaw is kept so the body stays upright when the focal is higher or lower.
            transform.rotation = Quaternion.Euler(0, _rotation.y, 0);
        }
    }

    /// <summary>
    /// Resetear la posición y el estado del personaje
    /// </summary>
    /// <param name="checkPoint">Checkpoint actual</param>
    public void Resetear(Transform checkPoint)
    {
        //Se resetea el estado del jugador
        transform.position = checkPoint.position;
        estados = EstadosTarget.Tranquilo;
        // Forces walking even if the player died while carrying or dragging.
        player.estado = PlayerController.EstadosJugador.Andando;
    }

   
    private void OnTriggerExit(Collider other)
    {
        //Lampara
        if (other.tag == "Lampara" )
        {
            lampara = null;
            encenderLuz = false;
        }else if(other.tag == "Trampa")
        {
            animCaja = null;
            cajaSorpresa = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag== "Lampara" )
        {
            // Taken from the parent, since the tagged trigger can be a child collider of the lamp.
            lampara = other.GetComponentInParent<Lampara>();
            encenderLuz = true;
        }
        else if (other.tag == "Trampa")
        {
            // The animator comes from a child and CajaSorpresa from the trigger object itself.
            animCaja = other.GetComponentInChildren<Animator>();
            caja= other.GetComponent<CajaSorpresa>();
            cajaSorpresa = true;
        }
    }
}
