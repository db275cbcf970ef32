/*
 * Plays the menu loop with a free cursor. StartButton switches to the drum clip and starts the
 * fade animation.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    [SerializeField] private Animator animFade;
    [SerializeField] private AudioClip loopMenu;
    [SerializeField] private AudioClip tambores;

    private AudioSource audio;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        audio.clip = loopMenu;
        audio.Play();

        Cursor.lockState = CursorLockMode.None;
    }

    public void StartButton()
    {
        audio.Stop();
        // The loop flag is unchanged, so the drums repeat only if the AudioSource already loops.
        audio.clip = tambores;
        audio.Play();

        animFade.SetTrigger("Fade");
    }
}
