/*
 * Feeds the public movement fields into the Animator every frame. It also runs a timed jump while
 * Space reads as held through the ControlFreak2 input wrapper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MovementController : MonoBehaviour
{

    Animator anim;
    public bool run;

    public float horizontal;
    public float vertical;

    public bool jump;
    public float jumpTimer;
    public GameObject jumpButton;



    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Run()
    {
        anim.SetFloat("Forward", vertical);
        anim.SetFloat("Turn", horizontal);
        anim.SetBool("Run", run);
    }
   
    /// <summary>
    /// Started from every Update; when Space is not held it ends at once, otherwise jump stays true
    /// and the button stays hidden for jumpTimer seconds of scaled time.
    /// </summary>
    IEnumerator Jump()
    {
        if (ControlFreak2.CF2Input.GetKey(KeyCode.Space))
        {

            jump = true;
            jumpButton.SetActive(false);

            yield return new WaitForSeconds(jumpTimer);

            jump = false;
            jumpButton.SetActive(true);


        }
        

    }

    // Update is called once per frame
    void Update()
    {

        Run();
        StartCoroutine(Jump());

        anim.SetBool("Jump", jump);


    }
}
