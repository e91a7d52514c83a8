// Stand-in for Android's Intent: an action that installed packages may answer.
namespace Android.Content
{
    public class Intent
    {
        public string Action { get; }

        public Intent(string action)
        {
            Action = action;
        }
    }
}
