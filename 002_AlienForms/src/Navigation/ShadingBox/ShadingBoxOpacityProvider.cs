using SolroRen.Navigation;

namespace AlienForms.Navigation.ShadingBox
{
    class ShadingBoxOpacityProvider
    {
        /// <summary>
        /// Half opacity, so the page under a Partial shade stays visible.
        /// </summary>
        const double PARTIAL_OPACITY = 0.5;

        public static double Get(ShadingState shadingState)
        {
            // Unknown states map to 0, the same as NonShaded, so the box is never left opaque by
            // an unexpected value.
            return shadingState switch
            {
                ShadingState.Shaded => 1.0,
                ShadingState.Partial => PARTIAL_OPACITY,
                ShadingState.NonShaded => 0.0,
                _ => 0.0
            };
        }
    }
}
