// Stands in for Unity's AndroidJavaObject, a handle on a Java object; the only one the game gets is the activity (see UnityPlayerActivity).
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string _className;

        protected AndroidJavaObject(string className)
        {
            _className = className;
        }

        public virtual void Call(string methodName, params object[] args)
        {
            throw new System.Exception("AndroidJavaException: no method " + methodName + " in " + _className);
        }

        public virtual void CallStatic(string methodName, params object[] args)
        {
            throw new System.Exception("AndroidJavaException: no static method " + methodName + " in " + _className);
        }
    }
}
