/*
 * Hides its own object when QuitarBarrera is called.
 */
using UnityEngine;

public class BarreraController : MonoBehaviour
{
    public void QuitarBarrera()
    {
        gameObject.SetActive(false);
    }
}
