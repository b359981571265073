using UnityEngine;

/// <summary>
/// On the horse. Any obstacle (an object carrying ObstacleDamage) ends the run by setting gameOver,
/// unless the continue shield cont is up.
/// </summary>
public class Damaged : MonoBehaviour
{
    public bool gameOver;
    public bool cont;

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<ObstacleDamage>() && cont == false)
        {
            gameOver = true;
        }
    }
}
