/*
 * Holds one drawing with its transform and the time its fade started; the timestamp stays writable
 * because Paint restarts the older drawing's clock.
 */
namespace AlienForms.Graphics.Animations.FrontBack
{
    class TimestampedObject<ElementToAnimate, TransformToUse>
    {
        public long Timestamp { get; set; }

        public ElementToAnimate Data { get; }
        public TransformToUse Transform { get; }

        public TimestampedObject(ElementToAnimate data, TransformToUse transform, long timestamp)
        {
            Timestamp = timestamp;
            Data = data;
            Transform = transform;
        }
    }
}
