using System.IO;

namespace RegistrationApp
{
    public sealed partial class OptionsWindow
    {
        public sealed partial class FloatRange
        {
            /// <summary>
            /// The typed number, or Default where it does not parse, kept within Min and Max.
            /// </summary>
            public float Validate(string text)
            {
                float value = ParseFloat(text, Default);
                return value < Min ? Min : (value > Max ? Max : value);
            }
        }

        public sealed partial class IntRange
        {
            public int Validate(string text)
            {
                int value = ParseInt(text, Default);
                return value < Min ? Min : (value > Max ? Max : value);
            }
        }

        public sealed partial class PathValidator
        {
            /// <summary>
            /// The typed folder without the characters that no path may hold, trimmed.
            /// </summary>
            public string Validate(string text)
            {
                foreach (char c in Path.GetInvalidPathChars())
                {
                    text = text.Replace(c.ToString(), string.Empty);
                }
                return text.Trim();
            }
        }

        public sealed partial class OcrLanguageItem
        {
            public void OnPropertyChanged(string propertyName)
            {
                if (propertyChanged != null)
                {
                    propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
