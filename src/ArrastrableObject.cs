/*
 * Marks an object the player can drag. Agarrar parents it to the player and returns an axis mask
 * for the chosen Eje, and Soltar unparents it.
 */
using UnityEngine;

public class ArrastrableObject : MonoBehaviour
{
    private Rigidbody rb;

    public enum Eje
    {
        X,
        Z,
        XZ,
    }

    public Eje ejeMovible;
    [SerializeField] public GameObject canvas;

    public bool arrastable = true;

    // Start is called before the first frame update
    void Start()
    {
        if (canvas != null)
        {
            canvas.SetActive(false);
        }

        // rb stays null when no Rigidbody is attached.
        if (GetComponent<Rigidbody>() != null)
        {
            rb = GetComponent<Rigidbody>();
        }
    }

    public Vector3 Agarrar(GameObject player)
    {
        Vector3 direccion = new Vector3(0,0,0);

        // While parented, the object follows every move of the player until Soltar clears the
        // parent.
        transform.parent = player.transform;

        switch (ejeMovible)
        {
            case Eje.X:
                direccion = new Vector3(1, 0, 0);
                break;
            case Eje.Z:
                direccion = new Vector3(0, 0, 1);
                break;
            case Eje.XZ:
                // XZ yields (1,1,1), so Y is kept as well, while X gives (1,0,0) and Z gives
                // (0,0,1).
                direccion = new Vector3(1, 1, 1);
                break;
            default:
                direccion = new Vector3(1, 0, 1);
                break;
        }

        return direccion;
    }

    public void Soltar()
    {
        transform.parent = null;
    }
}
