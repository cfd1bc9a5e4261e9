// Stand-in for the phone's vibration motor plug-in (Vibration): a request is logged.
public static class Vibration
{
    public static void Vibrate(long milliseconds) { UnityEngine.Debug.Log("Vibrate " + milliseconds + " ms"); }
}
