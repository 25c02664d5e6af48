using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ixronex.ColorHelper {
    /// <summary>
    /// Preview: the background, a shape filled with the brush and outlined with the pen, and the
    /// sample text. Every change redraws it.
    /// </summary>
    internal class VisualPanel : UserControl {
        public VisualPanel() {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Color PenColor {
            set {
                _penColor = value;
                Invalidate();
            }
            get {
                return _penColor;
            }
        }

        public Color BrushColor {
            set {
                _brushColor = value;
                Invalidate();
            }
            get {
                return _brushColor;
            }
        }

        public Color BackgroundColor {
            set {
                _backgroundColor = value;
                Invalidate();
            }
            get {
                return _backgroundColor;
            }
        }

        public DashStyle DashStyle {
            set {
                _dashStyle = value;
                Invalidate();
            }
            get {
                return _dashStyle;
            }
        }

        /// <summary>
        /// Null is a solid brush.
        /// </summary>
        public HatchStyle? BrushHatchStyle {
            set {
                _brushHatchStyle = value;
                Invalidate();
            }
            get {
                return _brushHatchStyle;
            }
        }

        public HatchStyle? BackgroundHatchStyle {
            set {
                _backgroundHatchStyle = value;
                Invalidate();
            }
            get {
                return _backgroundHatchStyle;
            }
        }

        /// <summary>
        /// The pen that outlines the shape, as the Pen snippet creates it.
        /// </summary>
        public Pen GetPen() {
            Pen pen = new Pen(_penColor);
            pen.DashStyle = _dashStyle;
            return pen;
        }

        /// <summary>
        /// The brush that fills the shape and the text, as the Brush snippet creates it.
        /// </summary>
        public Brush GetBrush() {
            return CreateBrush(_brushHatchStyle, _brushColor);
        }

        protected override void OnPaint(PaintEventArgs e) {
            using (Brush background = CreateBrush(_backgroundHatchStyle, _backgroundColor)) {
                e.Graphics.FillRectangle(background, ClientRectangle);
            }

            Rectangle shape = new Rectangle(Width / 8, Height / 8, Width * 3 / 4, Height / 2);
            using (Pen pen = GetPen())
            using (Brush brush = GetBrush())
            using (Font font = new Font(Settings.SampleFont, 24.0f, FontStyle.Bold)) {
                e.Graphics.FillEllipse(brush, shape);
                e.Graphics.DrawEllipse(pen, shape);
                e.Graphics.DrawString(Settings.SampleText, font, brush, shape.Left, shape.Bottom + 8);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// A hatch brush takes the color as its foreground, on the default black background.
        /// </summary>
        private static Brush CreateBrush(HatchStyle? hatchStyle, Color color) {
            if (hatchStyle.HasValue) {
                return new HatchBrush(hatchStyle.Value, color);
            }
            return new SolidBrush(color);
        }

        private Color _penColor;
        private Color _brushColor;
        private Color _backgroundColor;
        private DashStyle _dashStyle;
        private HatchStyle? _brushHatchStyle;
        private HatchStyle? _backgroundHatchStyle;
    }
}
