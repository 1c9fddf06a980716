// Stand-in for the SmoothProgressBar control (namespace SmoothProgressBar): a UserControl that paints
// the filled share Value/Maximum. Value and Maximum are clamped and never throw; Maximum 0 paints empty.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmoothProgressBar
{
    public class SmoothProgressBar : UserControl
    {
        private int maximum = 100;
        private int value;
        private Color progressBarColor = Color.Blue;

        public SmoothProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public int Maximum
        {
            get { return maximum; }
            set
            {
                maximum = Math.Max(0, value);
                if (this.value > maximum) this.value = maximum;
                Invalidate();
            }
        }

        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0, Math.Min(maximum, value));
                Invalidate();
            }
        }

        public Color ProgressBarColor
        {
            get { return progressBarColor; }
            set
            {
                progressBarColor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (maximum <= 0) return;
            int width = (int)((long)ClientRectangle.Width * value / maximum);
            if (width <= 0) return;
            using (SolidBrush brush = new SolidBrush(progressBarColor))
            {
                e.Graphics.FillRectangle(brush, 0, 0, width, ClientRectangle.Height);
            }
        }
    }
}
