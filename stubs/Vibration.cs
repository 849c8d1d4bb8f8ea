// Stand-in for the phone's vibrator plug-in, which this machine lacks. It keeps the last request
// so that a run can read it.
public static class Vibration
{
    public static string LastRequest;

    public static void Vibrate()
    {
        LastRequest = "default";
    }

    public static void Vibrate(long Milliseconds)
    {
        LastRequest = Milliseconds + " ms";
    }

    public static void Vibrate(long[] Pattern, int Repeat)
    {
        LastRequest = "pattern " + string.Join(",", Pattern) + " repeat " + Repeat;
    }
}
