using UnityEngine;

/// <summary>
/// Follows the player with fixed offsets and no smoothing.
/// </summary>
public class CameraController : MonoBehaviour
{
    [SerializeField] private float zDelay;
    [SerializeField] private float yDelay;

    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerController>().gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with zDelay -5 and yDelay 3, the camera sits 3 above the player and 5 behind on
        // Z.
        transform.position = new Vector3(player.transform.position.x, yDelay + player.transform.position.y, player.transform.position.z + zDelay);
    }
}
