/*
 * Cross-fades between the two most recent drawings held in a two-slot buffer. Paint writes the new
 * drawing into the slot the write counter points at and restarts the other slot's clock.
 * GetBuffers reads both slots, fading the newest in and the previous one out from that shared
 * moment. One lock guards the slots and counter, and an animating flag set by both calls tells
 * callers whether another frame is needed.
 */
namespace AlienForms.Graphics.Animations.FrontBack
{
    class AnimationWithHistory<ElementToAnimate, TransformToUse>
    {
        readonly int _duration;
        readonly AnimationStyle _style;

        /// <summary>
        /// Slot _writeIndex % 2 is the next to be overwritten and holds the older drawing; the
        /// other slot holds the newest.
        /// </summary>
        readonly TimestampedObject<ElementToAnimate, TransformToUse>[] _paintings = new TimestampedObject<ElementToAnimate, TransformToUse>[] { null, null };

        bool _isAnimating;
        int _writeIndex = 0;

        public AnimationWithHistory(int duration, AnimationStyle style)
        {
            // The duration is scaled by 10000, so now and the timestamps must be in units 10000
            // times finer, such as DateTime ticks for a duration in milliseconds.
            _duration = 10000 * duration;
            _style = style;
        }

        public void Paint(ElementToAnimate paint, TransformToUse transform, long now)
        {
            lock (_paintings)
            {
                // Set under the lock, so a GetBuffers running on the old drawings cannot clear it.
                _isAnimating = true;
                int index = GetIndexToWrite();

                _paintings[index] = new TimestampedObject<ElementToAnimate, TransformToUse>(paint, transform, now);

                // Restarting the previous drawing's clock makes its fade-out begin now at full
                // opacity, in step with the new drawing's fade-in.
                int indexBack = (index + 1) % 2;
                if (_paintings[indexBack] != null)
                {
                    _paintings[indexBack].Timestamp = now;
                }

                // After Paint A then Paint B, A sits in slot 0, B in slot 1 and the counter is 2.
                // B is then the front, and A is the back and next to be replaced.
                _writeIndex++;
            }
        }

        public bool GetBuffers(long now, out AlphaObject<ElementToAnimate, TransformToUse> frontObject, out AlphaObject<ElementToAnimate, TransformToUse> backObject)
        {
            lock (_paintings)
            {
                int iWrite = GetIndexToWrite();
                int iFront = (iWrite + 1) % 2;

                if (_paintings[iWrite] != null)
                {
                    backObject = new AlphaObject<ElementToAnimate, TransformToUse>(
                        _paintings[iWrite].Data,
                        _paintings[iWrite].Transform,
                        AlphaCalculator.GetAlpha(now, _paintings[iWrite].Timestamp, (long)_duration, _style, false)
                        );
                }
                else
                {
                    // An empty slot yields default data at zero opacity, as after the first Paint,
                    // when only the front exists.
                    backObject = new AlphaObject<ElementToAnimate, TransformToUse>(default, default, 0f);
                }

                if (_paintings[iFront] != null)
                {
                    frontObject = new AlphaObject<ElementToAnimate, TransformToUse>(
                        _paintings[iFront].Data,
                        _paintings[iFront].Transform,
                        AlphaCalculator.GetAlpha(now, _paintings[iFront].Timestamp, (long)_duration, _style, true)
                        );
                }
                else
                {
                    frontObject = new AlphaObject<ElementToAnimate, TransformToUse>(default, default, 0f);
                }

                // Animation stops once the front is fully in and the back is gone, or when there
                // is no front drawing.
                _isAnimating = !(frontObject.Alpha > 0.9999 && backObject.Alpha < 0.0001) && _paintings[iFront] != null;

                return _isAnimating;
            }
        }

        /// <summary>
        /// Paints the newest drawing again with another transform, fading over the old view.
        /// </summary>
        public void Repaint(TransformToUse transform, long now)
        {
            TimestampedObject<ElementToAnimate, TransformToUse> newest;
            lock (_paintings)
                newest = _paintings[(GetIndexToWrite() + 1) % 2];
            if (newest != null)
                Paint(newest.Data, transform, now);
        }

        public bool RequiresPainting()
        {
            return _isAnimating;
        }

        int GetIndexToWrite() { return _writeIndex % 2; }
    }
}
