using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Patrol creature with a state machine: it walks routes, waits, sees the player or goes to noises.
/// </summary>
public class EnemigoBase : MonoBehaviour
{

    public enum EstadosEnemigo
    {
        Caminando,
        Quieto,
        EnemigoVisto,
        EscucharSonido,
    }

    public EstadosEnemigo estados;
    [SerializeField] private float oido;

    [SerializeField] private float velocidadCaminar;
    [SerializeField] private float velocidadCorrer;

    /// <summary>
    /// Each route holds checkpoints with a wait time; rutaActual selects the route and is changed
    /// by events.
    /// </summary>
    [SerializeField] private RutasScript[] rutas;

    private float tiempoEsperaActual;
    private int checkPointActual;
    [HideInInspector] public int rutaActual;

    private NavMeshAgent agente;
    private Transform target;
    private float contadorEspera;

    private Animator anim;

    #region Metodes

    void Start()
    {
        anim = GetComponent<Animator>();

        Eventos.instance.sonidos += Escuchar;
        Eventos.instance.siguienteRuta += SiguienteRuta;
        Eventos.instance.rutaAnterior += RutaAnterior;

        // Requires the starting route and checkpoint to exist; an empty route array throws here.
        tiempoEsperaActual = rutas[rutaActual].ruta[checkPointActual].tiempoEspera;

        agente = GetComponent<NavMeshAgent>();
        estados = EstadosEnemigo.Caminando;

        agente.speed = velocidadCaminar;

        agente.SetDestination(rutas[rutaActual].ruta[checkPointActual].checkPoint.position);
    }

    // Update is called once per frame
    void Update()
    {
        // The order matters: arrival sets Quieto, the wait may start walking again, then the chase
        // logic runs.
        CalcularDistancia();
        Pararse();
        VerEnemigo();

        

        // The blend parameter is 1 when running, the walking fraction when walking and 0 when
        // stopped.
        anim.SetFloat("Caminar", agente.speed / velocidadCorrer);
    }

    // Calcular la distancia del enemigo respecto a su destino actual;
    private void CalcularDistancia()
    {
        if (estados == EstadosEnemigo.Caminando)
        {
            // A missing path also counts as arrival, so an unreachable destination starts the wait
            // instead of stalling.
            if (agente.remainingDistance <= agente.stoppingDistance || !agente.hasPath)
            {
                // Clearing target is what allows Escuchar to react to a close noise again.
                target = null;
                estados = EstadosEnemigo.Quieto;
                agente.isStopped = true;
                agente.speed = 0;
                contadorEspera = 0;
            }
        }

    }

    // Metodo para pararse cada vez que termine el recorrido
    private void Pararse()
    {
        if (estados == EstadosEnemigo.Quieto)
        {
            contadorEspera += Time.deltaTime;

            // Example: with tiempoEspera 2, the creature stays for about 2 seconds before moving
            // on.
            if (contadorEspera >= tiempoEsperaActual)
            {
                SiguienteCheckPoint();
                contadorEspera = 0;
            }
        }
    }

    // Metodo para saber cual es el proximo punto al que irá el enemigo cada vez que llegue a un punto de recorrido
    private void SiguienteCheckPoint()
    {
        agente.isStopped = false;

        // Advances through the checkpoints and wraps to 0 after the last one, so routes loop.
        if (checkPointActual < rutas[rutaActual].ruta.Length - 1)
        {
            checkPointActual += 1;
        }
        else if (checkPointActual == rutas[rutaActual].ruta.Length - 1)
        {
            checkPointActual = 0;
        }

        tiempoEsperaActual = rutas[rutaActual].ruta[checkPointActual].tiempoEspera;

        // Resets the 0.5 chase stopping distance so patrol arrival is exact.
        agente.stoppingDistance = 0;
        estados = EstadosEnemigo.Caminando;

        agente.speed = velocidadCaminar;

        agente.SetDestination(rutas[rutaActual].ruta[checkPointActual].checkPoint.position);
    }

    // Metodo para saber cuando el enemigo te ha visto
    public void EnemigoVisto(Transform _target)
    {
        // Only reacts once per sighting, and only if the target is no more than 0.1 higher; a
        // climbed player is ignored.
        if (estados != EstadosEnemigo.EnemigoVisto && _target.position.y - transform.position.y < 0.1f)
        {
            // Death is raised at the moment of sighting, and the chase that follows is only
            // visual.
            Eventos.instance.MatarJugador(transform);

            target = _target;

            estados = EstadosEnemigo.EnemigoVisto;
            agente.isStopped = true;
            agente.speed = 0;

            // The alert animation plays for this 0.7 seconds before the chase starts.
            tiempoEsperaActual = 0.7f;

            contadorEspera = 0;

            anim.SetBool("Alerta", true);
        }
    }

    // Este metodo se aactiva cuando el enemigo te ha visto, con el se mira en tu direccion 
    //y tras realizar la animacion corresponde sale corriendo en tu busqueda
    private void VerEnemigo()
    {
        if (estados == EstadosEnemigo.EnemigoVisto && target != null)
        {
            Quaternion rotacionEnemigo = Quaternion.LookRotation(target.position - transform.position);
            // The Lerp factor of deltaTime*18 turns the creature fast but smoothly, and only yaw
            // is kept.
            Vector3 rotarSobreY = Quaternion.Lerp(transform.rotation, rotacionEnemigo, Time.deltaTime * 18).eulerAngles;

            transform.rotation = Quaternion.Euler(0, rotarSobreY.y, 0);

            contadorEspera += Time.deltaTime;

            if (contadorEspera >= tiempoEsperaActual)
            {
                anim.SetBool("Alerta", false);

                agente.speed = velocidadCorrer;

                //El nuevo destino es el mismo target
                agente.stoppingDistance = 0.5f;

                // The destination is set once per alert cycle, and the counter then repeats it
                // every 0.7 seconds.
                agente.SetDestination(target.position);

                agente.isStopped = false;

                contadorEspera = 0;
            }
        }
    }

    //Metodo para que el oso vaya al sonido
    private void Escuchar(Transform _target, bool lejania)
    {
        if (!lejania)
        {
            // A close noise is ignored while there is already a target, so the first noise wins
            // until arrival.
            if (target == null)
            {
                target = _target;

                estados = EstadosEnemigo.EnemigoVisto;
                agente.isStopped = true;
                agente.speed = 0;

                anim.SetBool("Alerta", true);

                // The 0.7 delay matches the alert time used when the player is seen.
                Invoke("IrAlSonido", 0.7f);

                AudioManager.instance.OsoAlerta();
            }
        }
        else
        {
            // A far noise has no target check, so it can replace the current target even during a
            // chase.
            if (Vector3.Distance(transform.position, _target.position) <= oido)
            {
                target = _target;

                anim.SetBool("Alerta", true);

                Invoke("IrAlSonido", 0.7f);

                estados = EstadosEnemigo.EnemigoVisto;
                agente.isStopped = true;
                agente.speed = 0;

                AudioManager.instance.OsoAlerta();
            }
        }
    }

    private void IrAlSonido()
    {
        anim.SetBool("Alerta", false);

        agente.isStopped = false;

        agente.speed = velocidadCorrer;

        // Setting Caminando lets CalcularDistancia count reaching the noise as arrival and start
        // waiting.
        estados = EstadosEnemigo.Caminando;

        agente.stoppingDistance = 0.5f;

        agente.SetDestination(target.position);
    }

    // Metodo para resetear la partida
    public void Resetear(Transform _checkPoint)
    {
        transform.position = _checkPoint.position;
        checkPointActual = 0;

        tiempoEsperaActual = rutas[rutaActual].ruta[checkPointActual].tiempoEspera;


        // The alert animation is left as it was; the target is dropped and the agent may walk
        // again.
        target = null;
        agente.isStopped = false;
        estados = EstadosEnemigo.Caminando;
        agente.speed = velocidadCaminar;
        agente.SetDestination(rutas[rutaActual].ruta[checkPointActual].checkPoint.position);
    }

    /// <summary>
    /// No range check; the next Start or checkpoint step indexes rutas with the new value.
    /// The checkpoint is set to -1 so the next step goes to the new route's first one.
    /// </summary>
    private void SiguienteRuta()
    {
        rutaActual ++;
        checkPointActual = -1;
    }

    private void RutaAnterior()
    {
        rutaActual--;
        checkPointActual = -1;
    }

    #endregion

    #region Editor
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, oido);
    }
    #endregion
}
