using UnityEngine;

/// <summary>
/// On the horse. Riding into a track section's trigger builds the next section and its obstacle set.
/// </summary>
public class DetectCollision : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        ProceduralGeneration section = other.GetComponent<ProceduralGeneration>();
        if (section)
        {
            section.GenerateMap();
            section.GenerateRandomObstacle();
        }
    }
}
