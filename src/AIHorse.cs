using UnityEngine;

/// <summary>
/// On the AI horse and its rider. MenuManager.StartGame sets forward, which is passed to the
/// Animator every frame.
/// </summary>
public class AIHorse : MonoBehaviour
{
    Animator anim;
    public float forward;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetFloat("Forward", forward);
    }
}
