/*
 * Plays its clip once per ActivarAudio call through the AudioSource cached at Start.
 */
using UnityEngine;

public class MusicaTren : MonoBehaviour
{
    [SerializeField] AudioClip clip;
    private AudioSource audio;
    private void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    public void ActivarAudio()
    {
        audio.PlayOneShot(clip);
    }
}
