/*
 * Keeps one persistent instance that passes ad and exit requests to the Android activity through
 * Unity's Java bridge. It calls the methods ShowAD, ShowChangeSceneAD and exit on the current
 * activity of UnityPlayer. When pingce is true, both ad methods skip the Java call, and exit quits
 * through Application.Quit instead.
 */
using UnityEngine;
using UnityEngine.UI;


public class myAdController : MonoBehaviour
{
    public static myAdController _AdController;
    public bool pingce = false;
    void Awake()
    {
        // Checked in Awake, so a duplicate from a reloaded scene is removed before its Start or
        // Update can run.
        if (_AdController)
        {
            // if it already exists, destroy myself
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        _AdController = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

        // On Android the back button reports as Escape, so it also leads to exit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exit();
        }
    }

    public void ShowAD()
    {
        print("ShowAD");
        if (!pingce)
        {
            // The using blocks dispose both Java references right after the call.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("ShowAD");
                }
            }
        }
    }

    public void ShowChangeSceneAD()
    {
        print("ShowChangeSceneAD");
        if (!pingce)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("ShowChangeSceneAD");
                }
            }
        }
    }

    public void exit()
    {
        print("exit");
        if (pingce)
        {
            Application.Quit();
        }
        else
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("exit");
                }
            }
        }
    }
}
