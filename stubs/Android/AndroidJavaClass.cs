// Stands in for Unity's AndroidJavaClass: a handle on a Java class, whose static field UnityPlayer.currentActivity is the activity stand-in.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)UnityPlayerActivity.Current;
            }
            throw new System.Exception("AndroidJavaException: no static field " + fieldName + " in " + _className);
        }
    }
}
