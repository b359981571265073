/*
 * Eases the object back and forth between its start position and farEnd, taking secondsForOnLength
 * seconds per one-way trip.
 */
using UnityEngine;

public class Spikes : MonoBehaviour
{
	public float secondsForOnLength = 20f;
	public Transform farEnd;
	public Vector3 from;
	public Vector3 to;

	void Start()
	{
		from = transform.position;
		to = farEnd.position;

	}

	void Update()
	{
		transform.position = Vector3.Lerp(from, to, Mathf.SmoothStep(0f, 1f, Mathf.PingPong(Time.time / secondsForOnLength, 1f)));
	}

}
