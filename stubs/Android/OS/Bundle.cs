// Stand-in for Android's Bundle: the saved state handed to OnCreate (the device starts fresh, so null).
namespace Android.OS
{
    public class Bundle
    {
    }
}
