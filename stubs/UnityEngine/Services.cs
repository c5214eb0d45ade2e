// Stand-in for host services that are not rebuilt (not the real services): the sign-in service is never
// signed in, and the Android activity only records what it was asked; it never calls back, so nothing
// is shown, paid or granted.
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get { return false; } }
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ShowLeaderboardUI() { }
    }

    public class AndroidJavaObject
    {
        /// <summary>Every call made on any Android object, as "method arg1 arg2".</summary>
        public static readonly List<string> Calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(methodName + " " + string.Join(" ", args));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}
