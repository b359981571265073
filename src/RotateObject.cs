using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public float rotateSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Turns by rotateSpeed degrees about the local up axis once per frame.
    /// </summary>
    void Rotate()
    {
        transform.Rotate(Vector3.up * rotateSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        Rotate();
    }
}
