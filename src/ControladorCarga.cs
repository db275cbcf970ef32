using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fills the bar over time, then loads the next scene.
/// </summary>
public class ControladorCarga : MonoBehaviour
{
    [SerializeField] private Image barraCarga;
    [SerializeField] private float speed;
    [SerializeField] private int nextscene;

    // Start is called before the first frame update
    void Start()
    {
        barraCarga.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // At speed 0.5 the bar is full after about 2 seconds.
        barraCarga.fillAmount += Time.deltaTime * speed;

        if (barraCarga.fillAmount >= 1)
        {
            // Once the bar is full, LoadScene runs again on every frame until the scene changes.
            SceneManager.LoadScene(nextscene);
        }

    }

}
