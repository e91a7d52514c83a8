/*
 * Reshapes a linear 0–1 opacity into the curve chosen by the animation style, clamping curved
 * results back into 0–1.
 */
using System;

namespace AlienForms.Graphics.Animations.FrontBack
{
    class AlphaTransform
    {
        public static float TransformRawAlphaRatio(float rawAlpha, AnimationStyle style )
        {
            // Exact endpoints pass through unchanged for every style, so a finished fade lands on
            // precisely 0 or 1.
            if (rawAlpha == 0f) return 0f;
            if (rawAlpha == 1f) return 1f;

            switch (style)
            {
                case AnimationStyle.Linear:
                    return rawAlpha;

                // Exponents below 1 rise early: 0.5 raised to 0.3 gives about 0.81. Exponents
                // above 1 hold back: 0.5 squared gives 0.25.
                case AnimationStyle.Exponential0dot3:
                    return MinMax((float)Math.Pow(rawAlpha, 0.3));

                case AnimationStyle.Exponential0dot1:
                    return MinMax((float)Math.Pow(rawAlpha, 0.1));

                case AnimationStyle.Exponential0dot2:
                    return MinMax((float)Math.Pow(rawAlpha, 0.2));

                case AnimationStyle.Exponential2:
                    return MinMax((float)Math.Pow(rawAlpha, 2));

                case AnimationStyle.Exponential3:
                    return MinMax((float)Math.Pow(rawAlpha, 3));

                case AnimationStyle.Exponential5:
                    return MinMax((float)Math.Pow(rawAlpha, 5));
            }

            // A style without a case falls back to the linear value.
            return rawAlpha;
        }

        static private float MinMax(float value)
        {
            if (value < 0) return 0;
            if (value > 1) return 1;
            return value;
        }
    }
}
