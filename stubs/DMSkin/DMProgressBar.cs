// Stand-in for the DMSkin control library, which no package registry serves: the progress bars
// that HIDMainFrom uses, as plain Windows Forms controls.
using System.Drawing;
using System.Windows.Forms;

namespace DMSkin.Controls
{
    /// <summary>
    /// Fills DM_Value out of DM_RoundSize of its width in DM_BlockColor over DM_BackColor.
    /// </summary>
    public class DMProgressBar : Control
    {
        public enum OperationModel { Slide }

        private double value;
        private int roundSize = 100;

        public DMProgressBar()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color DM_BackColor { get; set; }
        public Color DM_BlockColor { get; set; }
        public Color DM_BufferColor { get; set; }
        public double DM_BufferValue { get; set; }
        public bool DM_DrawRound { get; set; }
        public OperationModel Dm_OperationModel { get; set; }
        public Color DM_RoundColor { get; set; }
        public int DM_RoundX { get; set; }
        public int DM_RoundY { get; set; }
        public int DM_RoundSize { get { return roundSize; } set { roundSize = value; Invalidate(); } }
        public double DM_Value { get { return value; } set { this.value = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush back = new SolidBrush(DM_BackColor))
            using (Brush block = new SolidBrush(DM_BlockColor))
            {
                e.Graphics.FillRectangle(back, ClientRectangle);
                if (roundSize > 0)
                    e.Graphics.FillRectangle(block, 0, 0, (int)(Width * System.Math.Min(value, roundSize) / roundSize), Height);
            }
        }
    }
}

namespace DMSkin.Metro.Controls
{
    public class MetroProgressBar : ProgressBar
    {
    }
}
