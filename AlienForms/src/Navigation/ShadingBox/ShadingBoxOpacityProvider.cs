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
            // Unknown states map to 0, the same as Invisible, so the box is never left opaque by
            // an unexpected value.
            return shadingState switch
            {
                ShadingState.Visible => 1.0,
                ShadingState.Partial => PARTIAL_OPACITY,
                ShadingState.Invisible => 0.0,
                _ => 0.0
            };
        }
    }
}
