/*
 * Asset data for a cinematic: camera follow and look targets, plus a clip.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="Cinematica", menuName = "NuevaCinematica/Cinematica")]
public class Cinematicas : ScriptableObject
{
    public Transform follow, lookAt;
    public AudioClip audio;
}
