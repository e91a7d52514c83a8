/*
 * Names seven animation styles: Linear plus six exponential variants; no behavior is attached
 * here.
 */
namespace AlienForms.Graphics.Animations.FrontBack
{
    internal enum AnimationStyle
    {
        Linear,
        Exponential0dot1,
        Exponential0dot2,
        Exponential0dot3,
        Exponential2,
        Exponential3,
        Exponential5
    }
}
