using UnityEngine;


//To detect collision
public class ObstacleDamage : MonoBehaviour
{

    GameObject player;
    GameObject rider;
    Animator playerAnim;
    Animator riderAnim;

    public bool gameOver;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Only objects tagged Player count. Nothing in this class clears gameOver once it is set.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            playerAnim.SetTrigger("Hurt");
            riderAnim.SetTrigger("Hurt");
            gameOver = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up again each frame so the animators follow the current player and rider.
        player = GameObject.FindGameObjectWithTag("Player");
        rider = GameObject.FindGameObjectWithTag("Rider");
        playerAnim = player.GetComponent<Animator>();
        riderAnim = rider.GetComponent<Animator>();
    }
}
