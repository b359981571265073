using UnityEngine;

/// <summary>
/// This class holds no state and has no behaviour of its own.
/// </summary>
public class Score : MonoBehaviour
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
