using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Brividor.VelriTra.Drawing
{
    /// <summary>
    /// Class to assist creation of brushes for painting or
    /// for table rendering.
    /// </summary>
    public static class BrushesHelper
    {
        /// <summary>
        /// Create a brush from the hatchStyle, using a generated
        /// secondary colour, which is 5% darker or lighter than
        /// the colour passed.
        /// </summary>
        /// <param name="hatchStyle"></param>
        /// <param name="firstColour"></param>
        /// <returns></returns>
        public static HatchBrush CreateHatchBrush(HatchStyle hatchStyle, Color firstColour)
        {
            // Uses the default 5 percent shift.
            return CreateHatchBrush(hatchStyle, firstColour, 5);
        }

        /// <summary>
        /// Create a brush from the hatchStyle, using a generated
        /// secondary colour, which is a specified percentage lighter or
        /// darker than the first colour.
        /// </summary>
        /// <param name="hatchStyle"></param>
        /// <param name="firstColour"></param>
        /// <param name="percentage"></param>
        /// <returns></returns>
        public static HatchBrush CreateHatchBrush(HatchStyle hatchStyle, Color firstColour, int percentage)
        {
            Color secondColour = CreateSecondaryColour(firstColour, percentage);
            return new HatchBrush(hatchStyle, firstColour, secondColour);
        }

        /// <summary>
        /// Create a secondary colour which is 5% darker or lighter than the
        /// colour passed.
        /// </summary>
        /// <param name="firstColour"></param>
        /// <returns></returns>
        public static Color CreateSecondaryColour(Color firstColour)
        {
            return CreateSecondaryColour(firstColour, 5);
        }

        /// <summary>
        /// Create a secondary colour which is a specified percentage lighter or
        /// darker than the colour passed.
        /// </summary>
        /// <param name="firstColour"></param>
        /// <param name="percentage"></param>
        /// <returns></returns>
        public static Color CreateSecondaryColour(Color firstColour, int percentage)
        {
            Color secondColour;
            // Brightness runs from 0 to 1. Colours above 0.1 are darkened; nearly black colours
            // are lightened so the hatch stays visible.
            if (firstColour.GetBrightness() > 0.1)
            {
                // Keeps the original alpha, which the ControlPaint result does not carry.
                secondColour = Color.FromArgb(firstColour.A, ControlPaint.Dark(firstColour, percentage / 100f));
            }
            else
            {
                secondColour = Color.FromArgb(firstColour.A, ControlPaint.Light(firstColour, percentage / 100f));
            }
            return secondColour;
        }

        /// <summary>
        /// Create a brush as a HatchBrush if hatchStyle is specified, otherwise
        /// a solid brush.
        /// </summary>
        /// <param name="hatchStyle">the style of the new brush, or null if a solid brush is required</param>
        /// <param name="backColour">the main colour</param>
        /// <param name="foreColour">the secondary colour for hatch brushes. Ignored for solid brushes</param>
        /// <returns></returns>
        public static Brush CreateBrush(HatchStyle? hatchStyle, Color backColour, Color foreColour)
        {
            // In a HatchBrush, foreColour draws the hatch lines and backColour fills the space
            // between them.
            if (hatchStyle != null)
                return new HatchBrush((HatchStyle)hatchStyle, foreColour, backColour);
            else
                return new SolidBrush(backColour);
        }
    }
}
