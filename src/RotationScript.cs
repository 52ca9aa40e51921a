using UnityEngine;

public class RotationScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Sixty degrees about Z each frame, regardless of elapsed time.
        transform.Rotate(0,0,60);
    }
}
