/*
 * Escape toggles a pause panel, freezing time and freeing the cursor. The panel's buttons reset
 * the player or quit, and both restore normal time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControladorPausa : MonoBehaviour
{
    [SerializeField] private GameObject panel;

    void Start()
    {
        panel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (panel != null && Input.GetKeyDown(KeyCode.Escape))
        {
            if (!panel.activeInHierarchy)
            {
                panel.SetActive(true);
                // A timeScale of 0 halts deltaTime-driven motion, but Update keeps running, so
                // Escape can still unpause.
                Time.timeScale = 0;
                Cursor.lockState = CursorLockMode.None;
            }

            else
            {
                Cursor.lockState = CursorLockMode.Locked;
                panel.SetActive(false);
                Time.timeScale = 1;
            }
        }
    }

    public void Resetear()
    {
        // Passes this transform to the death routine in Eventos.
        Eventos.instance.MatarJugador(transform);

        panel.SetActive(false);
        Time.timeScale = 1;
    }
    public void Salir()
    {
        Application.Quit();
        panel.SetActive(false);
        Time.timeScale = 1;
    }
}
