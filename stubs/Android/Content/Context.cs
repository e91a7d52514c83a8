// Stand-in for Android's Context: the phone's storage is the process's home folder, which the
// device program points at its --data folder; installed packages live under its packages/ folder.
using System;
using System.IO;
using Android.Content.PM;

namespace Android.Content
{
    public class Context
    {
        PackageManager _packageManager;

        public virtual PackageManager PackageManager =>
            _packageManager ??= new PackageManager(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "packages"));
    }
}
