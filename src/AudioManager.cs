/*
 * Keeps one persistent music player across scene loads and switches its single AudioSource between
 * the theme loop and the caught, alert, cinematic, bits and tension clips. Each switch stops the
 * current sound first. Alert and tension schedule a return to the theme after 4 and 11 seconds
 * through Invoke, and Pillado cancels pending invokes so the caught clip is not cut off.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    [SerializeField] private AudioClip loop;
    [SerializeField] private AudioClip osoTePilla;
    [SerializeField] private AudioClip osoAlerta;
    [SerializeField] private AudioClip bits;
    [SerializeField] private AudioClip tension;

    private AudioSource fuenteSonido;

    private void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys its own object.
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

    private void Start()
    {
        fuenteSonido = GetComponent<AudioSource>();

        fuenteSonido.clip = loop;
        fuenteSonido.Play();
        // A spatialBlend of 0 plays the music fully 2D, regardless of listener position.
        fuenteSonido.spatialBlend = 0;
    }

    public void Pillado()
    {
        fuenteSonido.Stop();

        fuenteSonido.clip = osoTePilla;
        fuenteSonido.Play();
        fuenteSonido.loop = false;

        CancelInvoke();
    }

    public void PonerMusicaGeneral()
    {
        fuenteSonido.Stop();

        fuenteSonido.clip = loop;
        fuenteSonido.Play();
        fuenteSonido.loop = true;
    }

    public void OsoAlerta()
    {
        fuenteSonido.Stop();

        fuenteSonido.clip = osoAlerta;
        fuenteSonido.Play();
        fuenteSonido.loop = false;

        Invoke("PonerMusicaGeneral", 4);
    }

    public void AudioCinematica(AudioClip audio)
    {
        fuenteSonido.Stop();

        fuenteSonido.clip = audio;
        fuenteSonido.Play();
        fuenteSonido.loop = false;
    }

    public void ActivarBits()
    {
        fuenteSonido.Stop();

        fuenteSonido.clip = bits;
        fuenteSonido.Play();
        fuenteSonido.loop = true;
    }

    public void ActivarTension()
    {
        fuenteSonido.Stop();

        // PlayOneShot leaves the clip field and loop flag untouched, so the stopped previous clip
        // stays assigned.
        fuenteSonido.PlayOneShot(tension);

        Invoke("PonerMusicaGeneral", 11);
    }
}
