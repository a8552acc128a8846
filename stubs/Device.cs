// Stand-ins for Cinemachine's impulse source (a shake is printed as "impulse") and Unity's Android
// bridge (a call on the activity is printed as "android: METHOD"; no ad is shown and nothing
// answers by itself).
namespace Cinemachine
{
    public class CinemachineCollisionImpulseSource : UnityEngine.Behaviour
    {
        public void GenerateImpulse() => System.Console.WriteLine("impulse");
    }
}

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        public void Call(string methodName, params object[] args) => System.Console.WriteLine($"android: {methodName}");

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        // The device's current activity.
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }
}
