/*
 * Holds an inspector-editable list of route checkpoints, each with a wait time.
 */
using UnityEngine;

public class RutasScript : MonoBehaviour
{
    public Ruta[] ruta;



}
[System.Serializable]
public class Ruta
{
    public Transform checkPoint;
    public float tiempoEspera;
}
