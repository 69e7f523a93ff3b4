/*
 * Enumerates five drawing modes: pen, brush, line, bullet and text.
 */
using System.Drawing;

namespace Brividor.ExtendedElleliaControls {
  public enum DrawingTool { Pen, Brush, Line, Bullet, Text }
}
