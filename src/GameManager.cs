using UnityEngine;

/// <summary>
/// Persistent manager for death and restart using the saved checkpoints.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [SerializeField] private RevivirJugador animMuerte;

    public Transform checkPoint;
    public Transform checkPointOso;

    private Target player;
    private EnemigoBase oso;
    private void Start()
    {
        // Start only runs once on the persistent instance, so these scene references come from the
        // first scene.
        oso = FindObjectOfType<EnemigoBase>();
        player = FindObjectOfType<Target>();
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Este metodo se invoca cuando el oso te ve:
    // Le dice al AudioManager que te han pillado y al canvas que saque la interfaz de muerte.
    public void MatarJugador()
    {
        AudioManager.instance.Pillado();

        // The 4 seconds leave time for the caught music before the death screen.
        Invoke("AnimMuerte", 4);
    }

    private void AnimMuerte()
    {
        animMuerte.Morir();
    }

    // Resetear el nivel atraves de el checkPoint guardado.
    public void ResetearPartida()
    {
        // The player and the creature are reset together, and the music goes back to the loop.
        player.Resetear(checkPoint);
        oso.Resetear(checkPointOso);
        AudioManager.instance.PonerMusicaGeneral();
    }
}
