/*
 * Turns the token stream of a BitReader into PDF objects. aiid advances to the next token, and
 * ReadCurrent builds an object from the current one. ReadCurrent recurses for array items and
 * dictionary values, so one call returns a whole nested array or dictionary. Each container loop
 * advances the reader itself and stops at its end token or at the end of the data.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reads PDF objects one after another from the tokens of a BitReader: numbers, strings, names,
/// arrays and dictionaries, and every other word as an operator (kind 200).
/// </summary>
internal sealed class ObjectReader
{
    private readonly BitReader reader;

    public ObjectReader(BitReader reader)
    {
        this.reader = reader;
    }

    internal BitReader GetReader()
    {
        return reader;
    }

    /// <summary>The next object, or null at the end of the data.</summary>
    public ColorImage aiid()
    {
        return reader.__nb102feecc1b5e94abbbc696c() ? ReadCurrent() : null;
    }

    private ColorImage ReadCurrent()
    {
        switch (reader.__nfff0bb3b3070c64d2773dcc0())
        {
            case BitReader.TokenKind.Number:
                return new PdfNumber(reader.uto());
            case BitReader.TokenKind.String:
                return new PdfStream(reader.GetBytes());
            case BitReader.TokenKind.LiteralName:
                return new ColorTables(reader.__n6f2283d51752b1180651cd30());
            case BitReader.TokenKind.ArrayStart:
            {
                List<ColorImage> items = new List<ColorImage>();
                // Each test of this condition advances one token, so the closing bracket is
                // consumed here. An array left unclosed at the end of the data still returns the
                // items read so far.
                while (reader.__nb102feecc1b5e94abbbc696c() && reader.__nfff0bb3b3070c64d2773dcc0() != BitReader.TokenKind.ArrayEnd)
                {
                    items.Add(ReadCurrent());
                }
                return new ArrayObject(items);
            }
            case BitReader.TokenKind.DictStart:
            {
                Dictionary<string, ColorImage> entries = new Dictionary<string, ColorImage>();
                while (reader.__nb102feecc1b5e94abbbc696c() && reader.__nfff0bb3b3070c64d2773dcc0() != BitReader.TokenKind.DictEnd)
                {
                    string key = reader.__n6f2283d51752b1180651cd30();
                    // A key with no value before the dictionary's end or the data's end is
                    // dropped. A repeated key keeps its last value.
                    if (!reader.__nb102feecc1b5e94abbbc696c() || reader.__nfff0bb3b3070c64d2773dcc0() == BitReader.TokenKind.DictEnd) break;
                    entries[key] = ReadCurrent();
                }
                return new Host(entries);
            }
            default:
            {
                string word = reader.__n6f2283d51752b1180651cd30();
                if (word == "true" || word == "false") return new BooleanObject(word == "true");
                return new PdfOperator(word);
            }
        }
    }
}
