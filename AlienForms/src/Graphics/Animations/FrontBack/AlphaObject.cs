/*
 * Immutable snapshot of one drawing, its transform and the opacity computed for it at a given
 * moment, as handed out by GetBuffers.
 */
namespace AlienForms.Graphics.Animations.FrontBack
{
    class AlphaObject<ElementToAnimate, TransformToUse>
    {
        public ElementToAnimate Data { get; }
        public TransformToUse Transform { get; }
        public float Alpha { get; }

        public AlphaObject(ElementToAnimate paint, TransformToUse transform, float alpha)
        {
            Data = paint;
            Transform = transform;
            Alpha = alpha;
        }
    }
}
