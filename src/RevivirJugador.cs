/*
 * Caches this object's Animator in Start, then Morir fires its "Muerta" trigger and Resetear calls
 * GameManager.instance.ResetearPartida.
 */
using UnityEngine;

public class RevivirJugador : MonoBehaviour
{
    Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Morir()
    {
        anim.SetTrigger("Muerta");
    }

    public void Resetear()
    {
        GameManager.instance.ResetearPartida();
    }


}
