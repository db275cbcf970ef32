/*
 * Loads the scene with the given build index, replacing the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CambiadorEscena : MonoBehaviour
{
    public void CambiarEscena(int index)
    {
        SceneManager.LoadScene(index);
    }
}
