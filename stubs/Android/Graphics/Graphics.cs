// Stands in for Android.Graphics: colours, paints, a Canvas that records what is drawn, bitmaps and drawables.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly uint argb;

        public Color(uint argb)
        {
            this.argb = argb;
        }

        public static Color White
        {
            get { return new Color(0xFFFFFFFF); }
        }

        public static Color Green
        {
            get { return new Color(0xFF00FF00); }
        }

        public static Color Orange
        {
            get { return new Color(0xFFFFA500); }
        }

        public static Color YellowGreen
        {
            get { return new Color(0xFF9ACD32); }
        }

        /// <summary>"#RRGGBB" or "#AARRGGBB", as Color.parseColor; anything else is an IllegalArgumentException.</summary>
        public static Color ParseColor(string colorString)
        {
            uint value;
            // Android's parseColor also accepts colour names such as "red" or "gray"
            // (case-insensitive), but this stub takes only the hex forms, so a name throws here.
            // It also throws a plain Java.Lang.Exception whose message names
            // IllegalArgumentException, not an IllegalArgumentException.
            if (colorString == null || (colorString.Length != 7 && colorString.Length != 9) || colorString[0] != '#'
                || !uint.TryParse(colorString.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
            {
                throw new Java.Lang.Exception("java.lang.IllegalArgumentException: Unknown color " + colorString);
            }
            return new Color(colorString.Length == 7 ? 0xFF000000 | value : value);
        }

        public override string ToString()
        {
            return (argb >> 24) == 0xFF ? "#" + (argb & 0xFFFFFF).ToString("X6") : "#" + argb.ToString("X8");
        }
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style
        {
            Fill,
            Stroke,
        }

        public Color Color { get; set; }

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; } = 12;

        internal Style PaintStyle { get; private set; }

        public void SetStyle(Style style)
        {
            PaintStyle = style;
        }

        // Font metrics of the default sans-serif face, in multiples of the text size.
        public float Ascent()
        {
            // These are fixed proportions of the text size for any text and typeface, while
            // Android measures them from the paint's actual typeface.
            return -0.928f * TextSize;
        }

        public float Descent()
        {
            return 0.244f * TextSize;
        }

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Left = 0;
            bounds.Top = (int)Math.Round(-0.72f * TextSize);
            // The width is 0.55 of the text size for each character, whatever the glyphs, and the
            // box always starts at 0. Android measures the real glyph bounds. For example, 3
            // characters at size 20 give Right 33 and Top -14.
            bounds.Right = (int)Math.Round(0.55f * TextSize * (end - start));
            bounds.Bottom = 0;
        }
    }

    /// <summary>Draws nothing: it keeps a line per call (with the rotation in force) for the device's screen dump.</summary>
    public class Canvas : Java.Lang.Object
    {
        readonly Stack<float> saved = new Stack<float>();
        float rotation;

        internal List<string> Calls { get; } = new List<string>();

        void Record(string call, Paint paint)
        {
            Calls.Add(call + " " + paint.Color + (paint.PaintStyle == Paint.Style.Stroke ? " stroke" : "") + (rotation != 0 ? " rotated " + rotation.ToString("0.#", CultureInfo.InvariantCulture) : ""));
        }

        public void DrawRect(Rect rect, Paint paint)
        {
            Record(FormattableString.Invariant($"rect {rect.Left},{rect.Top} {rect.Right},{rect.Bottom}"), paint);
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
            Record(FormattableString.Invariant($"line {startX:0.#},{startY:0.#} {stopX:0.#},{stopY:0.#}"), paint);
        }

        public void DrawOval(RectF oval, Paint paint)
        {
            Record(FormattableString.Invariant($"oval {oval.Left:0.#},{oval.Top:0.#} {oval.Right:0.#},{oval.Bottom:0.#}"), paint);
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
            Record(FormattableString.Invariant($"text \"{text}\" at {x:0.#},{y:0.#}"), paint);
        }

        public int Save()
        {
            saved.Push(rotation);
            return saved.Count;
        }

        public void Rotate(float degrees, float px, float py)
        {
            // The pivot (px, py) is ignored. Android rotates about that point, but here only the
            // running angle is kept, for the recorded lines.
            rotation += degrees;
        }

        public void Restore()
        {
            rotation = saved.Pop();
        }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float ExactCenterX()
        {
            return (Left + Right) * 0.5f;
        }

        public int Height()
        {
            return Bottom - Top;
        }
    }

    public class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(string format, int length)
        {
            Description = format + " " + length + " bytes";
        }

        internal string Description { get; }
    }

    public static class BitmapFactory
    {
        /// <summary>Accepts PNG, JPEG, GIF and BMP data; anything else gives null, as on the device.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            // Only the leading signature bytes are checked and nothing is decoded, so truncated or
            // corrupt data after a valid header still gives a bitmap, where Android gives null.
            // WebP, which Android decodes, gives null here.
            Func<byte[], bool> starts = magic => length >= magic.Length && data.AsSpan(offset, magic.Length).SequenceEqual(magic);
            string format = starts(new byte[] { 0x89, 0x50, 0x4E, 0x47 }) ? "png"
                : starts(new byte[] { 0xFF, 0xD8, 0xFF }) ? "jpeg"
                : starts(new byte[] { 0x47, 0x49, 0x46, 0x38 }) ? "gif"
                : starts(new byte[] { 0x42, 0x4D }) ? "bmp"
                : null;
            return format == null ? null : new Bitmap(format, length);
        }
    }

    public static class PorterDuff
    {
        public enum Mode
        {
            SrcIn = 5,
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal Drawable(string name)
        {
            Name = name;
        }

        internal string Name { get; }

        internal Color? Tint { get; private set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            // The mode is ignored and only the colour is kept, whereas Android applies the
            // PorterDuff mode when drawing.
            Tint = color;
        }

        public override string ToString()
        {
            return Name + (Tint.HasValue ? " tinted " + Tint.Value : "");
        }
    }
}
