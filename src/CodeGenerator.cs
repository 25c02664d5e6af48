/*
 * Turns a Color, Pen or Brush into source text that would rebuild it, plus the matching namespace
 * imports, in C# or Visual Basic. The abstract class fixes four methods, so a caller can hold
 * either language behind one reference and swap it at any time. The pen and brush methods build
 * their colour text through GenerateColorCode. Each statement line ends with "\r\n", while the
 * import block has no trailing line break.
 */
using System.Drawing;
using System.Text;

namespace Ixronex.ColorHelper {
    internal abstract class CodeGenerator {
        public abstract string GenerateColorCode(Color color);
        public abstract string GeneratePenCode(Pen pen);
        public abstract string GenerateBrushCode(Brush brush);
        public abstract string GenerateUsingCode();
    }

    internal class CSharpCodeGenerator : CodeGenerator {
        public override string GenerateColorCode(Color color) {
            // An opaque colour drops the alpha argument and uses the three-argument FromArgb.
            // Example: A=255, R=255, G=128, B=0 gives "Color.FromArgb(255, 128, 0)", while A=128
            // with the same channels gives "Color.FromArgb(128, 255, 128, 0)".
            if (color.A == 255) {
                return string.Format("Color.FromArgb({0}, {1}, {2})", color.R, color.G, color.B);
            }
            else {
                return string.Format("Color.FromArgb({0}, {1}, {2}, {3})", color.A, color.R, color.G, color.B);
            }
        }

        /// <summary>
        /// Only the pen's colour and dash style reach the text.
        /// </summary>
        public override string GeneratePenCode(Pen pen) {
            StringBuilder sb = new StringBuilder();

            sb.Append("Color penColor = ");
            sb.Append(GenerateColorCode(pen.Color));
            sb.Append(";\r\n");

            sb.Append("Pen pen = new Pen(penColor);\r\n");

            // A Solid style adds no line, because a new Pen already draws solid. Example: a dotted
            // pen yields the two construction lines plus "pen.DashStyle = DashStyle.Dot;".
            if (pen.DashStyle != System.Drawing.Drawing2D.DashStyle.Solid) {
                sb.Append(string.Format("pen.DashStyle = DashStyle.{0};\r\n", pen.DashStyle.ToString()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Anything that is not a SolidBrush is cast to HatchBrush, so the brush passed in must be
        /// one of these two types. For a hatch brush, the text carries the style name and the
        /// foreground colour.
        /// </summary>
        public override string GenerateBrushCode(Brush brush) {
            if (brush is SolidBrush) {
                return string.Format("Brush brush = new SolidBrush({0});\r\n", GenerateColorCode(((SolidBrush) brush).Color));
            }
            else {
                return string.Format("Brush brush = new HatchBrush(HatchStyle.{0}, {1});\r\n", ((System.Drawing.Drawing2D.HatchBrush) brush).HatchStyle.ToString(), GenerateColorCode(((System.Drawing.Drawing2D.HatchBrush) brush).ForegroundColor));
            }
        }

        public override string GenerateUsingCode() {
            StringBuilder sb = new StringBuilder();
            sb.Append("using System.Drawing;\r\n");
            // This line has no line break, unlike the snippet methods.
            sb.Append("using System.Drawing.Drawing2D;");
            return sb.ToString();
        }
    }

    internal class VisualBasicCodeGenerator : CodeGenerator {
        public override string GenerateColorCode(Color color) {
            // Color.FromArgb reads the same in Visual Basic.
            return _cSharpCodeGenerator.GenerateColorCode(color);
        }

        public override string GeneratePenCode(Pen pen) {
            StringBuilder sb = new StringBuilder();

            sb.Append("Dim penColor As Color = ");
            sb.Append(GenerateColorCode(pen.Color));
            sb.Append("\r\n");

            sb.Append("Dim pen As New Pen(penColor)\r\n");

            if (pen.DashStyle != System.Drawing.Drawing2D.DashStyle.Solid) {
                sb.Append(string.Format("pen.DashStyle = DashStyle.{0}\r\n", pen.DashStyle.ToString()));
            }

            return sb.ToString();
        }

        public override string GenerateBrushCode(Brush brush) {
            if (brush is SolidBrush) {
                return string.Format("Dim brush As Brush = New SolidBrush({0})\r\n", GenerateColorCode(((SolidBrush) brush).Color));
            }
            else {
                // The same two-type rule holds here: a non-solid brush must be a HatchBrush.
                System.Drawing.Drawing2D.HatchBrush hatchBrush = (System.Drawing.Drawing2D.HatchBrush) brush;
                return string.Format("Dim brush As Brush = New HatchBrush(HatchStyle.{0}, {1})\r\n", hatchBrush.HatchStyle.ToString(), GenerateColorCode(hatchBrush.ForegroundColor));
            }
        }

        public override string GenerateUsingCode() {
            StringBuilder sb = new StringBuilder();
            sb.Append("Imports System.Drawing\r\n");
            sb.Append("Imports System.Drawing.Drawing2D");
            return sb.ToString();
        }

        /// <summary>
        /// One instance is shared by all Visual Basic generators, so colour text follows the C#
        /// rules in both languages.
        /// </summary>
        private static CSharpCodeGenerator _cSharpCodeGenerator = new CSharpCodeGenerator();
    }
}
