/*
 * When a Player-tagged collider enters, freezes the player, fires the Muerta animation trigger,
 * and 1.3 seconds later loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class TerminadarJuego : MonoBehaviour
{
    [SerializeField] private Animator anim;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag=="Player")
        {
            other.GetComponent<PlayerController>().estado = PlayerController.EstadosJugador.Quieto;
            anim.SetTrigger("Muerta");
            Invoke("VolverAlMenu", 1.3f);
        }
    }

    void VolverAlMenu()
    {
        SceneManager.LoadScene(0);
    }
}
