/*
 * Converts between System.Drawing.Color and other color notations: six-digit HTML hex strings, the
 * names of the predefined colors, and alpha, hue, saturation and brightness values held as
 * decimals. Each method is a stateless static conversion, so callers may use them in any order.
 * The hue, saturation and brightness getters return values in the ranges that ColorFromAhsb
 * accepts. Their results can therefore be passed back in to rebuild a color, up to rounding to
 * whole channel values.
 */
using System;
using System.Drawing;

namespace Ixronex.ColorHelper
{
    internal static class ColorHelper
    {
        #region public methods

        /// <summary>
        /// Writes the red, green and blue bytes as two lowercase hex digits each and drops alpha.
        /// R=255, G=128, B=0 gives "#ff8000" whatever the color's transparency.
        /// </summary>
        public static string HtmlFromColor(Color color)
        {
            return string.Format("#{0:x2}{1:x2}{2:x2}", color.R, color.G, color.B);
        }
        
        /// <summary>
        /// Returns null rather than throwing for any string that, after trimming, is not '#'
        /// followed by exactly six hex digits. A valid string yields a fully opaque color.
        /// </summary>
        public static Color? ColorFromHtml(string color)
        {
            // Trimming first lets surrounding whitespace pass, and the length check below then
            // counts only the '#' and the digits.
            color = color.Trim();
            if (!color.StartsWith("#"))
            {
                return null;
            }

            if (color.Length != 7)
            {
                return null;
            }

            // Checks every digit up front so the Convert calls below cannot fail on a non-hex
            // character. Digits and both cases of A to F pass.
            for (var i = 1; i < color.Length; i++)
            {
                var chr = color[i];
                if (chr < '0' || chr > '9')
                {
                    if (chr < 'A' || chr > 'F')
                    {
                        if (chr < 'a' || chr > 'f')
                        {
                            return null;
                        }
                    }
                }
            }

            // Each channel is two hex digits at fixed offsets, so "#1A2b3C" gives red 26, green 43
            // and blue 60.
            var red = Convert.ToInt32(color.Substring(1, 2), 16);
            var green = Convert.ToInt32(color.Substring(3, 2), 16);
            var blue = Convert.ToInt32(color.Substring(5, 2), 16);

            // The three-argument FromArgb sets alpha to 255, so the returned color is always
            // opaque.
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Looks the color up by its packed ARGB value, so only an exact match of all four
        /// channels, alpha included, finds a name. A color equal to a named one in RGB but with a
        /// different alpha falls to the default. Named and unnamed Color instances with the same
        /// channels get the same answer, because only the numeric value is compared.
        /// </summary>
        public static string NameFromColor(Color color)
        {
            switch (color.ToArgb())
            {
                case -984833: return "AliceBlue";
                case -332841: return "AntiqueWhite";
                case -16711681: return "Aqua";
                case -8388652: return "Aquamarine";
                case -983041: return "Azure";
                case -657956: return "Beige";
                case -6972: return "Bisque";
                case -16777216: return "Black";
                case -5171: return "BlanchedAlmond";
                case -16776961: return "Blue";
                case -7722014: return "BlueViolet";
                case -5952982: return "Brown";
                case -2180985: return "BurlyWood";
                case -10510688: return "CadetBlue";
                case -8388864: return "Chartreuse";
                case -2987746: return "Chocolate";
                case -32944: return "Coral";
                case -10185235: return "CornflowerBlue";
                case -1828: return "Cornsilk";
                case -2354116: return "Crimson";
                case -16777077: return "DarkBlue";
                case -16741493: return "DarkCyan";
                case -4684277: return "DarkGoldenrod";
                case -5658199: return "DarkGray";
                case -16751616: return "DarkGreen";
                case -4343957: return "DarkKhaki";
                case -7667573: return "DarkMagenta";
                case -11179217: return "DarkOliveGreen";
                case -29696: return "DarkOrange";
                case -6737204: return "DarkOrchid";
                case -7667712: return "DarkRed";
                case -1468806: return "DarkSalmon";
                case -7357301: return "DarkSeaGreen";
                case -12042869: return "DarkSlateBlue";
                case -13676721: return "DarkSlateGray";
                case -16724271: return "DarkTurquoise";
                case -7077677: return "DarkViolet";
                case -60269: return "DeepPink";
                case -16728065: return "DeepSkyBlue";
                case -9868951: return "DimGray";
                case -14774017: return "DodgerBlue";
                case -5103070: return "Firebrick";
                case -1296: return "FloralWhite";
                case -14513374: return "ForestGreen";
                case -65281: return "Fuchsia";
                case -2302756: return "Gainsboro";
                case -460545: return "GhostWhite";
                case -10496: return "Gold";
                case -2448096: return "Goldenrod";
                case -8355712: return "Gray";
                case -16744448: return "Green";
                case -5374161: return "GreenYellow";
                case -983056: return "Honeydew";
                case -38476: return "HotPink";
                case -3318692: return "IndianRed";
                case -11861886: return "Indigo";
                case -16: return "Ivory";
                case -989556: return "Khaki";
                case -1644806: return "Lavender";
                case -3851: return "LavenderBlush";
                case -8586240: return "LawnGreen";
                case -1331: return "LemonChiffon";
                case -5383962: return "LightBlue";
                case -1015680: return "LightCoral";
                case -2031617: return "LightCyan";
                case -329006: return "LightGoldenrodYellow";
                case -7278960: return "LightGreen";
                case -2894893: return "LightGray";
                case -18751: return "LightPink";
                case -24454: return "LightSalmon";
                case -14634326: return "LightSeaGreen";
                case -7876870: return "LightSkyBlue";
                case -8943463: return "LightSlateGray";
                case -5192482: return "LightSteelBlue";
                case -32: return "LightYellow";
                case -16711936: return "Lime";
                case -13447886: return "LimeGreen";
                case -331546: return "Linen";
                case -8388608: return "Maroon";
                case -10039894: return "MediumAquamarine";
                case -16777011: return "MediumBlue";
                case -4565549: return "MediumOrchid";
                case -7114533: return "MediumPurple";
                case -12799119: return "MediumSeaGreen";
                case -8689426: return "MediumSlateBlue";
                case -16713062: return "MediumSpringGreen";
                case -12004916: return "MediumTurquoise";
                case -3730043: return "MediumVioletRed";
                case -15132304: return "MidnightBlue";
                case -655366: return "MintCream";
                case -6943: return "MistyRose";
                case -6987: return "Moccasin";
                case -8531: return "NavajoWhite";
                case -16777088: return "Navy";
                case -133658: return "OldLace";
                case -8355840: return "Olive";
                case -9728477: return "OliveDrab";
                case -23296: return "Orange";
                case -47872: return "OrangeRed";
                case -2461482: return "Orchid";
                case -1120086: return "PaleGoldenrod";
                case -6751336: return "PaleGreen";
                case -5247250: return "PaleTurquoise";
                case -2396013: return "PaleVioletRed";
                case -4139: return "PapayaWhip";
                case -9543: return "PeachPuff";
                case -3308225: return "Peru";
                case -16181: return "Pink";
                case -2252579: return "Plum";
                case -5185306: return "PowderBlue";
                case -8388480: return "Purple";
                case -65536: return "Red";
                case -4419697: return "RosyBrown";
                case -12490271: return "RoyalBlue";
                case -7650029: return "SaddleBrown";
                case -360334: return "Salmon";
                case -744352: return "SandyBrown";
                case -13726889: return "SeaGreen";
                case -2578: return "SeaShell";
                case -6270419: return "Sienna";
                case -4144960: return "Silver";
                case -7876885: return "SkyBlue";
                case -9807155: return "SlateBlue";
                case -9404272: return "SlateGray";
                case -1286: return "Snow";
                case -16711809: return "SpringGreen";
                case -12156236: return "SteelBlue";
                case -2968436: return "Tan";
                case -16744320: return "Teal";
                case -2572328: return "Thistle";
                case -40121: return "Tomato";
                case -12525360: return "Turquoise";
                case -1146130: return "Violet";
                case -663885: return "Wheat";
                case -1: return "White";
                case -657931: return "WhiteSmoke";
                case -256: return "Yellow";
                case -6632142: return "YellowGreen";
                case 16777215: return "Transparent";
                // The no-match result is a text value, not null, so callers must compare strings
                // to detect it.
                default: return "(none)";
            }
        }
        
        /// <summary>
        /// Builds a color from the hue, saturation and lightness model. Brightness is the midpoint
        /// of the largest and smallest channel, and saturation scales their spread. Hue picks which
        /// channel is largest and which is smallest, and where the third lies between them.
        /// </summary>
        public static Color ColorFromAhsb(decimal alpha, decimal hue, decimal saturation, decimal brightness)
        {
            // The decimal-to-int cast truncates toward zero, so an alpha of 255.9 becomes 255 and
            // passes the check. The float casts keep fractional hue, saturation and brightness.
            var alphaAsInt = (int)alpha;
            var hueAsSingle = (float)hue;
            var saturationAsSingle = (float)saturation;
            var brightnessAsSingle = (float)brightness;

            // All four range checks are inclusive at both ends. A failure throws
            // ArgumentOutOfRangeException naming a single letter rather than the method's
            // parameter name.
            if (0 > alphaAsInt || 255 < alphaAsInt)
            {
                throw new ArgumentOutOfRangeException("a");
            }

            if (0.0f > hueAsSingle || 360.0f < hueAsSingle)
            {
                throw new ArgumentOutOfRangeException("h");
            }

            if (0.0f > saturationAsSingle || 1.0f < saturationAsSingle)
            {
                throw new ArgumentOutOfRangeException("s");
            }

            if (0.0f > brightnessAsSingle || 1.0f < brightnessAsSingle)
            {
                throw new ArgumentOutOfRangeException("b");
            }

            // With no saturation every channel equals brightness scaled to 0–255 and hue is
            // ignored. Brightness 0.5 gives 127.5, which rounds to even, so each channel becomes
            // 128.
            if (0.0f == saturationAsSingle)
            {
                return Color.FromArgb(alphaAsInt, Convert.ToInt32(brightnessAsSingle * 255.0f), Convert.ToInt32(brightnessAsSingle * 255.0f), Convert.ToInt32(brightnessAsSingle * 255.0f));
            }

            var fMax = 0.0f;
            var fMid = 0.0f;
            var fMin = 0.0f;

            // fMax and fMin are the highest and lowest channel levels on a 0–1 scale. Above half
            // brightness the spread is limited by the distance to 1, otherwise by the distance to
            // 0. In both branches their average equals brightness.
            if (0.5 < brightnessAsSingle)
            {
                fMax = brightnessAsSingle - (brightnessAsSingle * saturationAsSingle) + saturationAsSingle;
                fMin = brightnessAsSingle + (brightnessAsSingle * saturationAsSingle) - saturationAsSingle;
            }
            else
            {
                fMax = brightnessAsSingle + (brightnessAsSingle * saturationAsSingle);
                fMin = brightnessAsSingle - (brightnessAsSingle * saturationAsSingle);
            }

            // Sextant numbers the 60-degree segment of the hue, 0 through 5. A hue of exactly 360
            // gives 6, which the adjustments below turn into pure hue 0 and the final switch sends
            // to the default case, like 0.
            var sextant = (int)Math.Floor(hueAsSingle / 60.0f);

            // Hues in the last sextant are moved below zero so that, after the division below,
            // they already lie in the range the odd-sextant formula expects.
            if (300.0f <= hueAsSingle)
            {
                hueAsSingle -= 360.0f;
            }

            // Dividing by 60 and subtracting an even number chosen per sextant leaves a fraction
            // in [0, 1) for even sextants and in [-1, 0) for odd ones. It measures how far the
            // middle channel lies from fMin.
            hueAsSingle /= 60.0f;
            hueAsSingle -= 2.0f * (float)Math.Floor(((sextant + 1.0f) % 6.0f) / 2.0f);

            // Example: hue 90, saturation 1 and brightness 0.5 give fMax 1, fMin 0 and sextant 1.
            // The fraction is 1.5 - 2 = -0.5, so the odd branch yields fMid 0.5.
            if (0 == sextant % 2)
            {
                fMid = hueAsSingle * (fMax - fMin) + fMin;
            }
            else
            {
                fMid = fMin - hueAsSingle * (fMax - fMin);
            }

            // Convert.ToInt32 rounds to the nearest integer with ties to even, so the example's
            // fMid of 0.5 becomes 127.5 and then 128.
            var iMax = Convert.ToInt32(fMax * 255.0f);
            var iMid = Convert.ToInt32(fMid * 255.0f);
            var iMin = Convert.ToInt32(fMin * 255.0f);

            // The sextant decides which channel receives the max, middle and min values. The
            // example's sextant 1 returns red 128, green 255 and blue 0.
            switch (sextant)
            {
                case 1: return Color.FromArgb(alphaAsInt, iMid, iMax, iMin);
                case 2: return Color.FromArgb(alphaAsInt, iMin, iMax, iMid);
                case 3: return Color.FromArgb(alphaAsInt, iMin, iMid, iMax);
                case 4: return Color.FromArgb(alphaAsInt, iMid, iMin, iMax);
                case 5: return Color.FromArgb(alphaAsInt, iMax, iMin, iMid);
                default: return Color.FromArgb(alphaAsInt, iMax, iMid, iMin);
            }
        }

        /// <summary>
        /// Returns the alpha byte widened to decimal, so it ranges from 0 to 255, like the alpha
        /// that ColorFromAhsb accepts.
        /// </summary>
        public static decimal AlphaFromColor(Color color)
        {
            return color.A;
        }

        /// <summary>
        /// GetHue reports degrees from 0 up to but not including 360, and a gray color reports 0.
        /// </summary>
        public static decimal HueFromColor(Color color)
        {
            return (decimal)color.GetHue();
        }

        /// <summary>
        /// GetSaturation uses the same lightness-based model as ColorFromAhsb, with values from 0
        /// to 1. The float-to-decimal conversion carries float rounding into the result.
        /// </summary>
        public static decimal SaturationFromColor(Color color)
        {
            return (decimal)color.GetSaturation();
        }

        /// <summary>
        /// GetBrightness is the midpoint of the largest and smallest channel on a 0–1 scale,
        /// matching the brightness that ColorFromAhsb accepts.
        /// </summary>
        public static decimal BrightnessFromColor(Color color)
        {
            return (decimal)color.GetBrightness();
        }

        #endregion // public methods
    }
}
