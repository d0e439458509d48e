// Unity engine stand-in: Input, Screen, Handheld, Network connection test and GUILayout (a headless device: no touches, keys or drawing).
namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new System.IndexOutOfRangeException("Index out of bounds."); }
        // The device's tilt: what EngineHost.SetAcceleration last gave it (level until then).
        internal static Vector3 accelerationValue;
        public static Vector3 acceleration { get { return accelerationValue; } }
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetButton(string buttonName) { return false; }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public enum ConnectionTesterStatus
    {
        Error = -2, Undetermined = -1, PrivateIPNoNATPunchthrough = 0, PrivateIPHasNATPunchthrough = 1,
        PublicIPIsConnectable = 2, PublicIPPortBlocked = 3, PublicIPNoServerStarted = 4,
        LimitedNATPunchthroughPortRestricted = 5, LimitedNATPunchthroughSymmetric = 6,
        NATpunchthroughFullCone = 7, NATpunchthroughAddressRestrictedCone = 8
    }

    // The game server stand-in is reached directly on loopback: the address counts as directly connectable.
    public static class Network
    {
        public static ConnectionTesterStatus TestConnection() { return ConnectionTesterStatus.PublicIPIsConnectable; }
        public static ConnectionTesterStatus TestConnectionNAT() { return ConnectionTesterStatus.PublicIPIsConnectable; }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static bool Button(string text) { return false; }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
    }
}
