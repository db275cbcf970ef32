/*
 * Moves a physics-driven third-person character from keyboard input. Update runs Movimiento and
 * VariarEstado unless the player is Quieto or Escalando. The estado enum is the shared state, and
 * each transition sets it together with the speed cap, the Animator's integer Estado and an
 * AudiosJugador sound. Trigger callbacks remember a nearby grab area, which the E key then grabs
 * or releases.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    //velocidad
    [Header("Ajustes")]
    [SerializeField] private float velocidadMaxima = 6f;
    /// <summary>
    /// Every state change scales from this copy, so the multipliers never compound.
    /// </summary>
    private float velocidadMaximaBase;
    [Tooltip("Multiplicador de la velocidad máxima para cuando vas corriendo")] [SerializeField] private float multiplicadorCorrer;
    /// <summary>
    /// It is multiplied into the base speed despite its name, so values below 1 slow the player: a
    /// base of 6 and a value of 0.5 give a cap of 3.
    /// </summary>
    [Tooltip("Divisor de velocidad para cuando cargas un objeto o vas en modo silencio")] [SerializeField] private float divisorVelocidad;
    //Aceleración
    [SerializeField] private int aceleracion=500;
    //Rotación y suavizado
    private float velocidadRotacion;
    [SerializeField] private float suavizadoRotacion; 

    //cámara
    private new Camera camera;
    private Animator animator;

    //Estados
    public EstadosJugador estado;
    public enum EstadosJugador { Andando, Corriendo,Sigilo, Cargado, Escalando, Arrastrando, Quieto, Saltando }
    private Rigidbody rb;
    /// <summary>
    /// Vector3.one means unrestricted; any other value masks the x and z of movement while
    /// dragging.
    /// </summary>
    Vector3 direccionBloqueada = Vector3.one;

    private bool puedesAgarrar;
    private GameObject objetoArrastable;
    private AudiosJugador audio;

    // Start is called before the first frame update
    void Start()
    {
        
        audio = GetComponent<AudiosJugador>();
        //Se guarda el componente rigidbody
        camera = Camera.main;
        rb = GetComponent<Rigidbody>();

        //Reseteo de la velocidad máxima por si cambia
        velocidadMaximaBase = velocidadMaxima;
        animator = GetComponent<Animator>();

        //Se esconde el ratón
        Cursor.lockState = CursorLockMode.Locked;

      
    }

    // Update is called once per frame
    void Update()
    {
        // Quieto zeroes only horizontal velocity and keeps gravity; Escalando skips input
        // entirely.
        if (estado != EstadosJugador.Quieto && estado != EstadosJugador.Escalando)
        {
            Movimiento();
            VariarEstado();
        }
        else if (estado==EstadosJugador.Quieto)
        {
            rb.velocity = new Vector3(0,rb.velocity.y,0);
            animator.SetInteger("Estado", 0);
        }
        
    }

    private void VariarEstado()
    {
        // Sneak wins over running: ComenzarSigilo runs after the run checks and accepts Corriendo,
        // so holding both keys ends in Sigilo.
        ComenzarCorrer();
        PararCorrer();
        ComenzarSigilo();
        PararSigilo();

        if (estado==EstadosJugador.Corriendo)
        {
            Eventos.instance.HacerRuido(transform, true);
        }

        // The else-if keeps one E press from both grabbing and releasing in the same frame, since
        // grabbing switches estado to Arrastrando.
        if (Input.GetKeyDown(KeyCode.E) && puedesAgarrar && estado != EstadosJugador.Arrastrando )
            {
                ComenzarAgarre();
            }
            else if (Input.GetKeyDown(KeyCode.E) && estado == EstadosJugador.Arrastrando)
            {
                TerminarAgarre();
            }
        
    }

    private void Movimiento()
    {
        
        //Movimiento WASD

        //Se coge el input tanto horizontal como vertical 
        Vector3 movimiento;
        // The input is scaled only for the 0.1 test below: an axis of 0.5 times 500 times 0.016
        // gives 4, so almost any input passes, and the force step normalizes it anyway.
        movimiento.x = Input.GetAxis("Horizontal") * aceleracion * Time.deltaTime;
        movimiento.z = Input.GetAxis("Vertical") * aceleracion * Time.deltaTime;
        movimiento.y = 0;

        //Si hay movimiento, se gira el personaje hacia donde se esté moviendo
        if (movimiento.magnitude >= 0.1f)
        {
            animator.SetInteger("Estado", 1);
            //Se rota El personaje si no se esta arrastrando un objeto
            if (estado != EstadosJugador.Arrastrando)
            {
                movimiento = Rotacion(movimiento);
            }
            else if (estado == EstadosJugador.Arrastrando)
            {
                // With a restricted axis the character does not turn. The camera-relative
                // direction is added to the raw input and then masked, so a mask of (1,0,0) keeps
                // only x.
                if (direccionBloqueada != Vector3.one)
                {
                    float targetAngle = Mathf.Atan2(movimiento.x, movimiento.z) * Mathf.Rad2Deg + camera.transform.eulerAngles.y;
                    float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref velocidadRotacion, suavizadoRotacion);
                    Vector3 direccionSinBloqueo = Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;
                    movimiento += direccionSinBloqueo;
                    
                    movimiento = new Vector3(movimiento.x * direccionBloqueada.x, 0, movimiento.z * direccionBloqueada.z);
                }
                else
                {
                    movimiento = Rotacion(movimiento);
                }
                
            }


        }
        else
        {
            animator.SetInteger("Estado", 0);
        }

        //SE mueve el personaje siempre en horizontal
        rb.AddForce(movimiento.normalized * aceleracion * Time.deltaTime);

        //Se fija la velocidad máxima
        if (rb.velocity.magnitude >= velocidadMaxima)
        {
            // The test and the scaling use the full 3D velocity, yet only x and z are replaced.
            // With a cap of 6 and a velocity of (6,-8,0), the magnitude of 10 gives rapidez
            // (3.6,-4.8,0), so the new velocity is (3.6,-8,0) and falling trims horizontal speed.
            Vector3 rapidez = rb.velocity.normalized * velocidadMaxima;
            rb.velocity = new Vector3(rapidez.x, rb.velocity.y, rapidez.z);
        }

        //Se  iguala la velocidad a 0 para que pare de resbalarse
        if (Input.GetAxis("Horizontal") == 0 && Input.GetAxis("Vertical") == 0)
        {
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
        }

        
    }

    /// <summary>
    /// Adds the camera's yaw to the input angle and eases the body's yaw toward that target. It
    /// returns the forward vector of the target angle, not of the smoothed one: input (1,0,0) with
    /// a camera yaw of 90 gives a target of 180, so the result points along -z.
    /// </summary>
    Vector3 Rotacion(Vector3 direccion)
    {
        float targetAngle = Mathf.Atan2(direccion.x, direccion.z) * Mathf.Rad2Deg + camera.transform.eulerAngles.y;
        float angle = Mathf.SmoothDampAngle(transform.eulerAngles.y, targetAngle, ref velocidadRotacion, suavizadoRotacion);
        transform.rotation = Quaternion.Euler(0f, angle, 0f);
        return Quaternion.Euler(0f, targetAngle, 0f) * Vector3.forward;
    }

    #region Movimientos

    void ComenzarCorrer()
    {
        // Running starts only from Andando; a base of 6 with a multiplicadorCorrer of 1.5 gives a
        // cap of 9.
        if (Input.GetAxis("Run")!=0 && estado==EstadosJugador.Andando)
        {
            estado = EstadosJugador.Corriendo;
            velocidadMaxima = velocidadMaximaBase * multiplicadorCorrer;
            animator.SetInteger("Estado", 2);
            audio.Correr();
        }
        
    }

    void ComenzarSigilo()
    {
        // Sneaking can start from walking or running and replaces it; carrying and dragging keep
        // their state.
        if (Input.GetAxis("Sigilo") != 0 && estado != EstadosJugador.Sigilo && estado != EstadosJugador.Cargado && estado != EstadosJugador.Arrastrando)
        {
            estado = EstadosJugador.Sigilo;
            velocidadMaxima= velocidadMaximaBase*divisorVelocidad;
            audio.Agacharse();
        }

    }

    /// <summary>
    /// While Cargado, run input, sneak input and grab areas are ignored, because those checks
    /// exclude this state.
    /// </summary>
    public void ComenzarCargado()
    {
        estado = EstadosJugador.Cargado;
        velocidadMaxima = velocidadMaximaBase * divisorVelocidad;
        animator.SetInteger("Estado", 3);
    }
    /// <summary>
    /// Forces Andando from any state, since it does not check the current one.
    /// </summary>
    public void PararCargado()
    {
        estado = EstadosJugador.Andando;
        velocidadMaxima = velocidadMaximaBase;
        animator.SetInteger("Estado", 0);
        audio.DesactivarAudio();
        
    }

    void PararSigilo()
    {

        // Returns to walking, not to the run it may have replaced, and leaves the Animator
        // parameter unchanged.
        if(Input.GetAxis("Sigilo") == 0 && estado==EstadosJugador.Sigilo)
        {
            estado = EstadosJugador.Andando;
            velocidadMaxima = velocidadMaximaBase;
            audio.DesactivarAudio();
        }
    }

    void PararCorrer()
    {
        if (Input.GetAxis("Run") == 0 && estado == EstadosJugador.Corriendo)
        {
            estado = EstadosJugador.Andando;
            velocidadMaxima = velocidadMaximaBase;
            animator.SetInteger("Estado", 0);
            audio.DesactivarAudio();
        }
    }

    public void ComenzarEscalar()
    {
        // Kinematic mode stops physics from moving the body, and Escalando makes Update skip
        // input; TerminarEscalar reverses both.
        rb.isKinematic = true;
        estado = EstadosJugador.Escalando;
        animator.SetInteger("Estado", 4);
    }
    public void TerminarEscalar()
    {
        rb.isKinematic = false;
        estado = EstadosJugador.Andando;
        animator.SetInteger("Estado", 0);
    }

    void ComenzarAgarre()
    {
        rb.velocity = new Vector3(0, rb.velocity.y, 0);
        estado = EstadosJugador.Arrastrando;
        // Agarrar returns the axis mask that Movimiento applies; OnTriggerStay must have set
        // objetoArrastable beforehand.
        direccionBloqueada = objetoArrastable.GetComponentInParent<ArrastrableObject>().Agarrar(gameObject);
        audio.Arrastrar();
        animator.SetInteger("Estado", 3);
    }

    void TerminarAgarre()
    {
        estado = EstadosJugador.Andando;
        objetoArrastable.GetComponentInParent<ArrastrableObject>().Soltar();
        objetoArrastable = null;
        audio.DesactivarAudio();
        // Restoring Vector3.one makes Movimiento turn the character again.
        direccionBloqueada = Vector3.one;
        animator.SetInteger("Estado", 0);

    }
    #endregion
    #region Triggers

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("AreaAgarre") && estado != EstadosJugador.Cargado && estado !=EstadosJugador.Arrastrando)
        {
            if (other.GetComponentInParent<ArrastrableObject>().canvas != null)
            {
                other.GetComponentInParent<ArrastrableObject>().canvas.SetActive(true);
            }
            
            puedesAgarrar = true;
            objetoArrastable = other.gameObject;
        }
        
    }

    private void OnTriggerExit(Collider other)
    {
        // Ignored while dragging, so leaving the area with the object keeps the reference that
        // TerminarAgarre needs.
        if (other.CompareTag("AreaAgarre") && estado != EstadosJugador.Arrastrando)
        {
            puedesAgarrar = false;
            if (other.GetComponentInParent<ArrastrableObject>().canvas != null)
            {
                other.GetComponentInParent<ArrastrableObject>().canvas.SetActive(false);
            }
            
            objetoArrastable = null;
        }
        
    }

    #endregion
}
