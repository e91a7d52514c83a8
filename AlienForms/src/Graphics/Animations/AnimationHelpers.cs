/*
 * Declares an empty helper type with only a default constructor.
 */
namespace AlienForms.Graphics.Animations
{
    class AnimationHelpers
    {
        public AnimationHelpers()
        {
        }
    }
}
