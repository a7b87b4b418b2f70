using UnityEngine;

/// <summary>
/// Empty component; it adds no behaviour beyond MonoBehaviour.
/// </summary>
public class EnlessBossUI : MonoBehaviour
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
