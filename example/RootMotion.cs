using UnityEngine;

/// <summary>
/// Stand-in for the art, not code of the game: the run clip's root motion moves the object along
/// its forward by its Animator's Forward x 10 units a second of game time while Run is set (or, with
/// needsRun off, as on the AI, while Idle is not set), and the jump clip lifts it while Jump is set.
/// </summary>
public class RootMotion : MonoBehaviour
{
    public bool needsRun = true;
    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        Vector3 position = transform.position;
        if (needsRun ? anim.GetBool("Run") : !anim.GetBool("Idle"))
        {
            position = position + transform.forward * (anim.GetFloat("Forward") * 10f * Time.deltaTime);
        }
        position.y = anim.GetBool("Jump") ? 2f : 0f;
        transform.position = position;
    }
}
