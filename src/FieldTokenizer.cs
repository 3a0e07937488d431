/*
 * Splits text into fields, one per ReadField call, with position recording where the last field
 * stopped; double quotes group text that contains the separator, and a backslash escapes the next
 * character.
 */
using System;
using System.Text;

sealed class FieldTokenizer
{
    private string text;
    private int position;
    private char separator;
    private StringBuilder buffer = new StringBuilder();

    public FieldTokenizer(string text) : this(text, ',') { }

    /// <summary>
    /// Starting at -1 makes the first call scan from index 0.
    /// </summary>
    public FieldTokenizer(string text, char separator) { this.text = text; position = -1; this.separator = separator; }

    public bool HasMoreFields() { return !(position == text.Length); }

    public string ReadField()
    {
        // After a field ends at the text's end, every later call returns null.
        if (position == text.Length) return null;

        int index = position + 1;
        bool inQuotes = false;
        bool escaped = false;

        buffer.Remove(0, buffer.Length);

        while (index != text.Length)
        {
            char c = text[index];

            if (c == '"')
            {
                if (!escaped) inQuotes = !inQuotes;
                else          buffer.Append(c);

                escaped = false;
                ++index;
                continue;
            }
            else if (escaped || inQuotes)
            {
                // Inside quotes or after an escape, "=#" is stored as "=\#", and a plus is stored
                // as "\+" unless plus is the separator.
                if (c == '#' && buffer.Length > 0 && buffer[buffer.Length - 1] == '=') buffer.Append('\\');
                if (c == '+' && separator != '+') buffer.Append('\\');

                buffer.Append(c);
                escaped = false;
                ++index;
                continue;
            }
            else if (c == '\\') escaped = true;
            else if (c == separator) break;
            else                     buffer.Append(c);

            ++index;
        }

        // Position stops on the separator, so the next call starts just after it; for "a,b", the
        // first call stops at 1 and returns "a".
        position = index;
        return buffer.ToString().Trim();
    }
}
