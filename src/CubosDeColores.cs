/*
 * At start, paints every object tagged CubosDeColores with a random colour from colores.
 */
using UnityEngine;

public class CubosDeColores : MonoBehaviour
{
    private GameObject[] cubos;
    [SerializeField] private Color[] colores;
    private Renderer[] cubosColores;

    void Start()
    {
        cubos = GameObject.FindGameObjectsWithTag("CubosDeColores");
        cubosColores = new Renderer[cubos.Length];

        for (int i = 0; i < cubos.Length; i++)
        {
            cubosColores[i] = cubos[i].GetComponent<Renderer>();

            // The integer Random.Range excludes its maximum, giving indices 0 to colores.Length -
            // 1. Reading material makes a copy for each renderer.
            cubosColores[i].material.SetColor("_Color", colores[Random.Range(0, colores.Length)]);
        }
    }
}
