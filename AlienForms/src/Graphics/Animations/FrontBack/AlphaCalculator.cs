/*
 * Maps elapsed time to an eased opacity. With duration 100 and 25 elapsed, a front object gets raw
 * 0.25 and a back one 0.75, and both hold their end value once past the duration.
 */
namespace AlienForms.Graphics.Animations.FrontBack
{
    class AlphaCalculator
    {
        public static float GetAlpha(long now, long timestamp, long duration, AnimationStyle animationStyle, bool isFrontObject)
        {
            float start = isFrontObject ? 0f : +1f;
            float change = isFrontObject ? 1f : -1f;

            float ratio = (float)(now - timestamp) / (float)duration;
            float rawAlpha = start + ratio * change;

            if (ratio > 1f)
                rawAlpha = start + change;

            return AlphaTransform.TransformRawAlphaRatio(rawAlpha, animationStyle);
        }
    }
}
