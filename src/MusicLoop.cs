/*
 * Plays one of four music tracks, picked once in Start, and keeps a single instance alive across
 * scene loads. Each frame PlayRandomClip activates only the chosen clip object. Update then
 * enables only the matching AudioSource when the saved audio setting is ON, or disables all four
 * when it is OFF; any other value leaves the sources as they were.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicLoop : MonoBehaviour
{
    public AudioSource audioSource0;
    public AudioSource audioSource1;
    public AudioSource audioSource2;
    public AudioSource audioSource3;

    public int randomClip;

    public GameObject clip0;
    public GameObject clip1;
    public GameObject clip2;
    public GameObject clip3;

    /// <summary>
    /// Set by the first instance to run Start; any later instance destroys its own GameObject
    /// there.
    /// </summary>
    public static MusicLoop Instance { get; set; }
    // Start is called before the first frame update
    void Start()
    {
        // The integer overload of Random.Range excludes its upper bound, so the pick is 0, 1, 2 or
        // 3.
        randomClip = Random.Range(0, 4);
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// For a pick of 0 to 3, exactly one of the four clip objects ends up active.
    /// </summary>
    public void PlayRandomClip()
    {
        if (randomClip == 0)
        {
            clip0.SetActive(true);
            clip1.SetActive(false);
            clip2.SetActive(false);
            clip3.SetActive(false);
        }
        else if(randomClip == 1)
        {
            clip0.SetActive(false);
            clip1.SetActive(true);
            clip2.SetActive(false);
            clip3.SetActive(false);
        }
        else if (randomClip == 2)
        {
            clip0.SetActive(false);
            clip1.SetActive(false);
            clip2.SetActive(true);
            clip3.SetActive(false);
        }
        else if(randomClip == 3)
        {
            clip0.SetActive(false);
            clip1.SetActive(false);
            clip2.SetActive(false);
            clip3.SetActive(true);
        }
    }



    IEnumerator Generate()
    {
        yield return new WaitForSeconds(120f);
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        PlayRandomClip();

        // Re-applied every frame, so a change to the setting mutes or restores the track on the
        // next frame.
        if (SaveData.Instance.audioOn == "ON")
        {
            if (randomClip == 0)
            {
                audioSource0.enabled = true;
                audioSource1.enabled = false;
                audioSource2.enabled = false;
                audioSource3.enabled = false;
            }
            else if (randomClip == 1)
            {
                audioSource0.enabled = false;
                audioSource1.enabled = true;
                audioSource2.enabled = false;
                audioSource3.enabled = false;
            }
            else if (randomClip == 2)
            {
                audioSource0.enabled = false;
                audioSource1.enabled = false;
                audioSource2.enabled = true;
                audioSource3.enabled = false;
            }
            else if (randomClip == 3)
            {
                audioSource0.enabled = false;
                audioSource1.enabled = false;
                audioSource2.enabled = false;
                audioSource3.enabled = true;
            }

        }
        else if (SaveData.Instance.audioOn == "OFF") //on mute
        {
            audioSource0.enabled = false;
            audioSource1.enabled = false;
            audioSource2.enabled = false;
            audioSource3.enabled = false;
        }
    }
}
