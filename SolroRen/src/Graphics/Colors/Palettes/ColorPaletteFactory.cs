/*
 * Maps each MaterialDesignPalette value to one palette object built in the constructor, so every
 * theme that asks for a palette such as Gray gets the same instance instead of a new one. Nineteen
 * palettes are created eagerly when the factory is constructed and kept in readonly fields. After
 * that, GetPalette is a plain switch that allocates nothing. The palettes expose only getters, so
 * sharing one instance among all theme classes carries no mutable state. Any enum value without a
 * case returns the red palette.
 */
using System.Drawing;

namespace SolroRen.Graphics.Colors.Palettes
{
    public class ColorPaletteFactory : IColorPaletteFactory
    {
        /// <summary>
        /// There is one field per palette. Each is set once in the constructor and never
        /// reassigned, which is what lets GetPalette hand out shared instances.
        /// </summary>
        private readonly IMaterialDesignColors _red;
        private readonly IMaterialDesignColors _pink;
        private readonly IMaterialDesignColors _purple;
        private readonly IMaterialDesignColors _deepPurple;
        private readonly IMaterialDesignColors _indigo;
        private readonly IMaterialDesignColors _blue;
        private readonly IMaterialDesignColors _lightBlue;
        private readonly IMaterialDesignColors _cyan;
        private readonly IMaterialDesignColors _teal;
        private readonly IMaterialDesignColors _green;
        private readonly IMaterialDesignColors _lightGreen;
        private readonly IMaterialDesignColors _lime;
        private readonly IMaterialDesignColors _yellow;
        private readonly IMaterialDesignColors _amber;
        private readonly IMaterialDesignColors _orange;
        private readonly IMaterialDesignColors _deepOrange;
        private readonly IMaterialDesignColors _brown;
        private readonly IMaterialDesignColors _gray;
        private readonly IMaterialDesignColors _blueGray;

        /// <summary>
        /// All nineteen palette constructors run here, so creating a factory parses every palette's
        /// hex strings up front. No palette reads another, so the order of these lines has no
        /// effect.
        /// </summary>
        public ColorPaletteFactory()
        {
            _red = new RedPalette();
            _pink = new PinkPalette();
            _purple = new PurplePalette();
            _deepPurple = new DeepPurplePalette();
            _indigo = new IndigoPalette();
            _blue = new BluePalette();
            _lightBlue = new LightBluePalette();
            _cyan = new CyanPalette();
            _teal = new TealPalette();
            _green = new GreenPalette();
            _lightGreen = new LightGreenPalette();
            _lime = new LimePalette();
            _yellow = new YellowPalette();
            _amber = new AmberPalette();
            _orange = new OrangePalette();
            _deepOrange = new DeepOrangePalette();
            _brown = new BrownPalette();
            _gray = new GrayPalette();
            _blueGray = new BlueGrayPalette();
        }

        /// <summary>
        /// Returns the stored instance for the requested palette. For example,
        /// MaterialDesignPalette.Gray returns _gray on every call, so repeated lookups are
        /// reference-equal.
        /// </summary>
        public IMaterialDesignColors GetPalette(MaterialDesignPalette palette)
        {
            switch (palette) {
                case MaterialDesignPalette.Red:        return _red;
                case MaterialDesignPalette.Pink:       return _pink;
                case MaterialDesignPalette.Purple:     return _purple;
                case MaterialDesignPalette.DeepPurple: return _deepPurple;
                case MaterialDesignPalette.Indigo:     return _indigo;
                case MaterialDesignPalette.Blue:       return _blue;
                case MaterialDesignPalette.LightBlue:  return _lightBlue;
                case MaterialDesignPalette.Cyan:       return _cyan;
                case MaterialDesignPalette.Teal:       return _teal;
                case MaterialDesignPalette.Green:      return _green;
                case MaterialDesignPalette.LightGreen: return _lightGreen;
                case MaterialDesignPalette.Lime:       return _lime;
                case MaterialDesignPalette.Yellow:     return _yellow;
                case MaterialDesignPalette.Amber:      return _amber;
                case MaterialDesignPalette.Orange:     return _orange;
                case MaterialDesignPalette.DeepOrange: return _deepOrange;
                case MaterialDesignPalette.Brown:      return _brown;
                case MaterialDesignPalette.Gray:       return _gray;
                case MaterialDesignPalette.BlueGray:   return _blueGray;
            }

            // This line is reached only for a value with no case above, such as an integer cast to
            // MaterialDesignPalette that the enum does not define. Such a value falls back to red
            // instead of throwing or returning null.
            return _red;
        }
    }
}
