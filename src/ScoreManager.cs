/*
 * Accumulates how far this object moves, scaled down by five, and raises the best distance here
 * and in SaveData when it is reached.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public float distanceTraveled;
    public float bestDistance;
    Vector3 lastPosition;
    public SaveData data;

    private void Start()
    {
        lastPosition = transform.position;
    }

    private void Update()
    {
        if (distanceTraveled >= bestDistance)
        {
            bestDistance = distanceTraveled;
        }

        // For example, moving 10 units in a frame adds 2.
        distanceTraveled += Vector3.Distance(transform.position, lastPosition) / 5;
        lastPosition = transform.position;

        if (bestDistance >= data.bestDistance)
        {
            data.bestDistance = bestDistance;
        }
    }

}
