/*
 * Holds an ordered list of ushort arrow codes. The list can come from a single code, from any
 * sequence of codes, or from a start value and an end value that ArrowPaint.BuildArrow turns into
 * one code. The shared EmptyList has no backing list at all and reports zero arrows.
 */
using System.Collections.Generic;

namespace SolroRen.Graphics.Arrows
{
    public class ArrowList
    {
        private readonly List<ushort> _arrows;

        static ArrowList()
        {
            EmptyList = new ArrowList();
        }

        public static ArrowList EmptyList { get; }

        public int GetArrowsCount()
        {
            // The null check is what lets EmptyList report 0 instead of failing.
            return _arrows == null ? 0 : _arrows.Count;
        }

        /// <summary>
        /// The index must lie below GetArrowsCount(), so EmptyList has no valid index.
        /// </summary>
        public ushort GetArrow(int index)
        {
            return _arrows[index];
        }

        public ArrowList(ushort arrow)
        {
            _arrows = new List<ushort>
            {
                arrow
            };
        }

        public ArrowList(IEnumerable<ushort> arrows)
        {
            _arrows = new List<ushort>();
            // Items are copied into a new list, so later changes to the source sequence leave this
            // list unchanged.
            foreach (var arrow in arrows)
            {
                _arrows.Add(arrow);
            }
        }

        public ArrowList(int start, int end, ArrowType arrowType)
        {
            _arrows = new List<ushort>
            {
                ArrowPaint.BuildArrow(start, end, arrowType)
            };
        }

        private ArrowList()
        {
        }
    }
}
