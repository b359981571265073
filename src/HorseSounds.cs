using UnityEngine;

/// <summary>
/// Plays the neigh once per game over. MenuManager calls PlayNeighSound every frame of a game over
/// and sets play again on Continue.
/// </summary>
public class HorseSounds : MonoBehaviour
{
    public AudioSource neigh;
    public bool play = true;

    public void PlayNeighSound()
    {
        if (play == true)
        {
            neigh.Play();
            play = false;
        }
    }
}
