// Stand-in for Unity's Java bridge and the game's Android activity with its ad network: no ad is
// shown here. UnityPlayer's currentActivity prints each call, and its exit quits as the activity
// would close the game.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject(fieldName);
            }
            throw new ArgumentException("no static field " + fieldName + " in " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log(className + "." + methodName + "()");
            if (className == "currentActivity" && methodName == "exit") Application.Quit();
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
