/*
 * Lists the six named families for Awesome glyphs.
 */
namespace AlienForms.CustomControls.Glyphs.Implementations
{
    internal enum AwesomeFamily
    {
        Brands,
        Duotone,
        Light,
        Regular,
        Solid,
        Thin
    }
}
