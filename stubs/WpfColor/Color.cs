// Stand-in for WPF's System.Windows.Media.Color and ColorConverter (PresentationCore does not exist under Mono).
// Only the members Bellavex.LogParser calls; the text form is "#AARRGGBB", as written to and read from AppConfig.xml.
using System;
using System.Globalization;

namespace System.Windows.Media
{
    public struct Color : IEquatable<Color>
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            return new Color { A = a, R = r, G = g, B = b };
        }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return FromArgb(255, r, g, b);
        }

        public bool Equals(Color other)
        {
            return A == other.A && R == other.R && G == other.G && B == other.B;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && Equals((Color)obj);
        }

        public override int GetHashCode()
        {
            return (A << 24) | (R << 16) | (G << 8) | B;
        }

        public static bool operator ==(Color left, Color right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Color left, Color right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }
    }

    public static class ColorConverter
    {
        /// <summary>Reads "#AARRGGBB" or "#RRGGBB".</summary>
        public static object ConvertFromString(string value)
        {
            // Only six or eight hex digits are read, with or without '#'; WPF's converter also
            // takes named colors such as "Red" and short "#RGB" or "#ARGB" forms, which throw
            // FormatException here.
            var hex = value.Trim().TrimStart('#');
            if (hex.Length == 6)
            {
                hex = "FF" + hex;
            }
            if (hex.Length != 8)
            {
                throw new FormatException("Token is not valid: " + value);
            }
            uint argb = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }
}
