// Stand-in for Xamarin.Android's resource id plumbing: the ids of the generated Resource class need
// no updating off a phone.
using System;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public string FullName { get; }
        public bool IsApplication { get; set; }

        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }
    }
}
