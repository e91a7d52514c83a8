// Stand-in for Android's PackageManager: a package is a folder <packages>/<id>/ with lib/ (its
// NativeLibraryDir) and an optional file "actions" listing the intent actions it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Android.Content.PM
{
    public class PackageManager
    {
        readonly string _packagesDir;

        public PackageManager(string packagesDir)
        {
            _packagesDir = packagesDir;
        }

        /// <summary>
        /// Only the intent's action is matched and flags are ignored; Android also checks
        /// categories and data.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var list = new List<ResolveInfo>();
            if (!Directory.Exists(_packagesDir))
                return list;
            foreach (var dir in Directory.GetDirectories(_packagesDir).OrderBy(d => d, StringComparer.Ordinal))
            {
                var actions = Path.Combine(dir, "actions");
                if (File.Exists(actions) && File.ReadAllLines(actions).Any(a => a.Trim() == intent.Action))
                    list.Add(new ResolveInfo { ActivityInfo = new ActivityInfo { PackageName = Path.GetFileName(dir), ApplicationInfo = ApplicationOf(dir) } });
            }
            return list;
        }

        /// <summary>
        /// The flags are ignored, so no activities are listed even when Activities is asked for, as
        /// Android would list them.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var dir = Path.Combine(_packagesDir, packageName);
            if (!Directory.Exists(dir))
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, ApplicationInfo = ApplicationOf(dir) };
        }

        static ApplicationInfo ApplicationOf(string dir) =>
            new ApplicationInfo { PackageName = Path.GetFileName(dir), NativeLibraryDir = Path.Combine(dir, "lib") };

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MatchAll = 0x20000,
    }

    public class PackageItemInfo
    {
        public string PackageName { get; set; }
    }

    public class ApplicationInfo : PackageItemInfo
    {
        public string NativeLibraryDir { get; set; }
    }

    public class ActivityInfo : PackageItemInfo
    {
        public ApplicationInfo ApplicationInfo { get; set; }
    }

    public class ResolveInfo
    {
        public ActivityInfo ActivityInfo { get; set; }
    }

    public class PackageInfo
    {
        public string PackageName { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
    }
}
