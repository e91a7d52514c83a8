/*
 * Links one package name to the display name given to engine files found in that package.
 */
namespace AlienForms.Droid.Services.UCI
{
    internal class RespectedPackage
    {
        public string _package;
        public string _name;
        
        public RespectedPackage(string name, string package)
        {
            _name = name;
            _package = package;
        }
    }
}
