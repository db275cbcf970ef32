using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
public class VideoController : MonoBehaviour
{
    [SerializeField] private VideoClip video;
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the cursor locked during the video so it does not show over it.
        Cursor.lockState = CursorLockMode.Locked;
    }
    float count;
    // Update is called once per frame
    void Update()
    {
        count += Time.deltaTime;
        // Timed by elapsed frame time, not by a player, so the scene changes after the clip length
        // even if playback stalls.
        if (video.length<=count)
        {
            SceneManager.LoadScene(3);
        }
    }
}
