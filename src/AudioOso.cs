using UnityEngine;

/// <summary>
/// Has no behaviour; only empty lifecycle methods.
/// </summary>
public class AudioOso : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
