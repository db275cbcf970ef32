/*
 * Ends a cinematic by disabling this object's virtual camera, re-enabling the third-person
 * free-look camera, restoring the general music and destroying this object; Start must run first,
 * because it fetches vCamCinematica.
 */
using Cinemachine;
using UnityEngine;

public class TerminarCinematica : MonoBehaviour
{
    [SerializeField] private CinemachineFreeLook cam3dPerson;
    private CinemachineVirtualCamera vCamCinematica;

    // Start is called before the first frame update
    void Start()
    {
        vCamCinematica = GetComponent<CinemachineVirtualCamera>();
        
    }

    public void FinalizarCinematica()
    {
        vCamCinematica.enabled = false;
        cam3dPerson.enabled = true;
        AudioManager.instance.PonerMusicaGeneral();
        Destroy(gameObject);
    }
}
