using System.Drawing;

internal sealed partial class RtfConverter
{
    public sealed partial class FontSettings
    {
        /// <summary>The font's name (callers keep its number in the font table as spaceBefore).</summary>
        internal string GetSpaceBefore()
        {
            return fontName;
        }

        internal float GetFontSize()
        {
            return fontSize;
        }
    }

    public sealed partial class BorderFormat
    {
        internal DocumentLayout.Measurement GetLeftOffset()
        {
            return leftOffset;
        }

        internal DocumentLayout.Measurement GetRightOffset()
        {
            return rightOffset;
        }

        /// <summary>Sets the part's text and how it is taken into the document.</summary>
        internal void SetPart(string text, ConversionMode mode)
        {
            label = text ?? string.Empty;
            unit = mode;
        }

        /// <summary>Gives the part's text and how it is taken into the document.</summary>
        internal void nga(ref string text, ref ConversionMode mode)
        {
            text = label;
            mode = unit;
        }
    }

    public sealed partial class OptionsReader2
    {
        /// <summary>Whether the option is on.</summary>
        internal bool ngh()
        {
            return isEnabled;
        }

        internal void ngh(bool value)
        {
            isEnabled = value;
        }
    }

    public sealed partial class Authenticator
    {
        /// <summary>Clears the value: -1, none given.</summary>
        internal void Reset()
        {
            level = -1;
        }

        /// <summary>The paragraph spacing that overrides the converted ones, or -1 for none.</summary>
        internal int airt()
        {
            return level;
        }

        internal void airt(int value)
        {
            level = value;
        }
    }

    public sealed partial class DocumentLayout
    {
        /// <summary>The left margin.</summary>
        internal Measurement GetMargin()
        {
            return leftMargin;
        }

        /// <summary>The header part.</summary>
        internal BorderFormat airu()
        {
            return header;
        }

        /// <summary>The footer part.</summary>
        internal BorderFormat ngx()
        {
            return footer;
        }

        public sealed partial class PageSize
        {
            /// <summary>A4: 210 by 297 millimetres.</summary>
            internal void SetDefaults()
            {
                width.SetValue(210F);
                height.SetValue(297F);
            }
        }

        public sealed partial class Measurement
        {
            /// <summary>Sets the value, in millimetres.</summary>
            internal void SetValue(float value)
            {
                rawValue = value;
            }

            internal void Reset()
            {
                rawValue = 0;
            }

            /// <summary>The value in points.</summary>
            internal float GetPoints()
            {
                return (float)rawValue * pointsPerMm;
            }

            /// <summary>The value in inches.</summary>
            internal float GetInches()
            {
                return (float)rawValue / mmPerInch;
            }
        }
    }

    public sealed partial class PropertyBag
    {
        /// <summary>Sets the font name.</summary>
        internal void Set(string value)
        {
            keyName = value;
        }

        /// <summary>Sets the font size in points.</summary>
        internal void Set(float value)
        {
            floatValue = value;
        }

        internal void Set(Color value)
        {
            colorValue = value;
        }

        internal void Set(float? value)
        {
            nullableFloat = value;
        }

        internal void Set(Color? value)
        {
            nullableColor = value;
        }

        internal void SetText(string value)
        {
            valueText = value;
        }

        /// <summary>The font size in points.</summary>
        internal float oxc
        {
            get { return floatValue; }
        }

        /// <summary>The font name.</summary>
        internal string GetName()
        {
            return keyName;
        }

        internal Color GetColor()
        {
            return colorValue;
        }
    }
}
