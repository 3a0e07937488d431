using System.Collections.Generic;

/// <summary>
/// The fonts of a text rendering by slot: each slot gets an object number when first asked for,
/// and its font dictionary when written; OutputWriter writes them (slot 0 defaults to Courier).
/// </summary>
internal sealed class TextPainter
{
    private readonly RenderContext context;
    private readonly SortedDictionary<int, int> objects = new SortedDictionary<int, int>();
    private readonly Dictionary<int, string> definitions = new Dictionary<int, string>();

    internal TextPainter(RenderContext context)
    {
        this.context = context;
    }

    /// <summary>Sets the font dictionary of slot.</summary>
    internal void Write(RenderContext target, int slot, TextBuffer definition)
    {
        definitions[slot] = definition.ToString();
        GetFontObject(slot);
    }

    /// <summary>The object number of the font in slot.</summary>
    internal int GetFontObject(int slot)
    {
        int number;
        if (!objects.TryGetValue(slot, out number))
        {
            number = context.NewObject();
            objects[slot] = number;
        }
        return number;
    }

    /// <summary>Writes every font asked for.</summary>
    internal void WriteFonts()
    {
        foreach (KeyValuePair<int, int> entry in objects)
        {
            string definition;
            if (!definitions.TryGetValue(entry.Key, out definition))
            {
                definition = new TextFont("Courier").Definition;
            }
            context.WriteObject(entry.Value, definition);
        }
    }
}
