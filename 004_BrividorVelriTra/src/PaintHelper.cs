/*
 * Draws an analog clock for a TimeSpan into a rectangle: a white disc, twelve tick marks, then
 * hour, minute and second hands from the centre. The pens are public static fields shared by every
 * call. The Graphics state is saved first and restored at the end so the translations do not reach
 * the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Brividor.VelriTra
{
    public static class PaintHelper
    {
        public static Pen tackPen = new Pen(Color.DarkGray, 4.0f);
        public static Pen hourPen = new Pen(Color.Black, 4.0f);
        public static Pen minutePen = new Pen(Color.Black, 2.0f);
        public static Pen secondPen = new Pen(Color.DarkRed, 1.0f);
        /// <summary>
        /// The origin, which after both translations is the clock centre.
        /// </summary>
        private static PointF center = PointF.Empty;

        public static void PaintAnalogClock(TimeSpan timeElapsed, RectangleF paintRect, Graphics g)
        {            
            float halfWidth = paintRect.Width / 2;
            // The caller's transform is given back at the end.
            GraphicsState callerState = g.Save();
            //translate the coordinates
            g.TranslateTransform(paintRect.X, paintRect.Y, MatrixOrder.Append);
            //paint the background (the origin is now paintRect's corner)
            g.FillEllipse(Brushes.White, 0, 0, paintRect.Width, paintRect.Height);
            g.DrawEllipse(Pens.Black, 0, 0, paintRect.Width, paintRect.Height);
            //move to the center
            g.TranslateTransform(halfWidth, halfWidth, MatrixOrder.Append);
            /* 
             * paint the 12 tacks 
             * y = -cos...
             * x = sin...
             */
            double curRadian;
            for (int i = 0; i < 12; i++)
            {
                // Step i covers (i+1)/12 of a full turn, so i = 11 gives 2π, the top mark. With x
                // = sin and y = -cos, angle 0 points up and angles grow clockwise, since screen y
                // grows downward.
                curRadian = ((2 * Math.PI) * (i + 1)) / 12;
                Point toolPoint = new Point((int)(halfWidth * Math.Sin(curRadian)), (int)(-halfWidth * Math.Cos(curRadian)));
                g.DrawLine(tackPen, PaintHelper.center, toolPoint);
            }
            // A white disc inset 10 units on each side hides the inner part of every tack line,
            // leaving only the outer 10 units as ticks.
            g.FillEllipse(Brushes.White, -halfWidth + 10, -halfWidth + 10, paintRect.Width - 20, paintRect.Height - 20);
            /* 
             * paint hands            
             * y = -cos...
             * x = sin...
             */
            double radSeconds = ((2 * Math.PI) * timeElapsed.Seconds) / 60;
            // Minutes include the fraction from seconds: 15 min 30 s gives 15.5/60 of a turn.
            double radMinutes = ((2 * Math.PI) * (timeElapsed.Minutes + (timeElapsed.Seconds / 60.0))) / 60;
            // 13 hours gives 13/12 of a turn, which sin and cos place where 1 hour sits.
            double radHours = ((2 * Math.PI) * (timeElapsed.Hours + (timeElapsed.Minutes / 60.0))) / 12;
            // A width of 100 gives radius 50 and an hour hand of 30.
            double hourHeight = halfWidth * 3/5;
            double minHeight = halfWidth;
            //paint the minute hand
            Point minutePoint = new Point((int)(minHeight * Math.Sin(radMinutes)), (int)(-minHeight * Math.Cos(radMinutes)));
            g.DrawLine(minutePen, PointF.Empty, minutePoint);
            //paint the hour hand
            Point hourPoint = new Point((int)(hourHeight * Math.Sin(radHours)), (int)(-hourHeight * Math.Cos(radHours)));
            g.DrawLine(hourPen, PointF.Empty, hourPoint);
            //paint the second hand
            Point secondsPoint = new Point((int)(minHeight * Math.Sin(radSeconds)), (int)(-minHeight * Math.Cos(radSeconds)));
            g.DrawLine(secondPen, PointF.Empty, secondsPoint);
            g.Restore(callerState);
        }
    }
}
