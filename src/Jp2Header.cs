/*
 * Parses the box structure of a JP2 stream when constructed, finds the header wrapper box and
 * keeps the image header, colour specification, channel definition, component mapping and palette
 * boxes it contains. Callers then ask for palette entries, bit depths, signedness, channel mapping
 * and colour details through these stored boxes. When a box is absent, the answer falls back to
 * the codestream decoder or to a default. ToString builds an indented text dump of the boxes that
 * were found.
 */
using System.Text;

internal sealed class Jp2Header
{
    /// <summary>
    /// Indent matches only the last character of this sequence.
    /// </summary>
    public static readonly string LineSeparator = System.Environment.NewLine;

    public ParameterList Metadata;
    public HeaderDecoder Codestream;
    /// <summary>
    /// ReadBoxes requires palette and componentMapping to be both set or both null.
    /// </summary>
    private PaletteBox palette = null;
    private ComponentMappingBox componentMapping = null;
    private ColorSpecReader colourSpecification = null;
    private ChannelDefinitionBox channelDefinition = null;
    private ImageHeaderBox imageHeader = null;
    private IStreamCodec input = null;

    public Jp2Header(IStreamCodec stream, HeaderDecoder codestream, ParameterList metadata)
    {
        Metadata = metadata;
        input = stream;
        Codestream = codestream;
        // ReadBoxes reads from input, so the fields must be assigned first; any structural error
        // reaches the caller as a MatrixException thrown from the constructor.
        this.ReadBoxes();
    }

    public byte[] GetIccProfile()
    {
        byte[] profile = colourSpecification.GetIccProfile();
        return profile;
    }
    public ColourMethod GetColourMethod()
    {
        ColourMethod method = colourSpecification.GetMethod();
        return method;
    }
    public PaletteBox GetPalette()
    {
        PaletteBox result = palette;
        return result;
    }
    public int GetPaletteEntryCount()
    {
        // A missing palette box counts as 0 entries.
        int count = palette == null ? 0 : palette.GetEntryCount();
        return count;
    }
    public bool HasPalette()
    {
        bool hasPalette = palette != null;
        return hasPalette;
    }

    public static string Indent(string prefix, StringBuilder text)
    {
        string result = Indent(prefix, text.ToString());
        return result;
    }

    public static string Indent(string prefix, string text)
    {
        StringBuilder builder = new StringBuilder(text);
        // Only the final character of the newline sequence is matched, so with "\r\n" the prefix
        // is inserted after the '\n'.
        char separator = LineSeparator[LineSeparator.Length - 1];
        int index = builder.Length;

        while ((index = index - 1) > 0) {
            bool isSeparator = builder[index] == separator;
            if (isSeparator) {
                builder.Insert(index + 1, prefix);
            }
        }

        string result = prefix + builder.ToString();
        return result;
    }
    protected internal void ReadBoxes()
    {
        int boxType;
        long length = 0;
        int offset = 0;
        byte[] header = new byte[16];
        int boxIndex = 0;
        long end;

        bool isExtended;
        bool noFileHeader;
        bool noFileType;
        bool isCodestream;
        bool isHeader;

        // Walks the top-level boxes until it reaches the header wrapper type. The box at index 0
        // and the box at index 1 must each have a fixed type, and meeting the codestream type
        // before the wrapper is an error.
        while (true) {
            // Write with the offset and WriteBlock with 16 bytes fill header. The length is
            // decoded from bytes 0..3, and the type from bytes 4..7.
            input.Write(offset);
            input.WriteBlock(header, 0, 16);
            length = ByteReader.aixk(header, 0);

            // A length field of 1 means the real length is the 64-bit value at byte 8, and the box
            // header then takes 16 bytes instead of 8.
            isExtended = length == 1;
            if (isExtended) {
                length = ByteReader.ReadInt64(header, 8);
            }

            boxType = ByteReader.aixk(header, 4);
            noFileHeader = boxIndex == 0 && !(boxType == 1783636000);
            if (noFileHeader) {
                throw new MatrixException(StringTable.GetString2(1267866316));
            }

            noFileType = boxIndex == 1 && !(boxType == 1718909296);
            if (noFileType) {
                throw new MatrixException(StringTable.GetString2(1267866277));
            }

            isCodestream = boxType == 1785737827;
            if (isCodestream) {
                throw new MatrixException(StringTable.GetString2(1267866234));
            }

            isHeader = boxType == 1785737832;
            if (isHeader) {
                break;
            }

            // Rejects any length shorter than the box's own header, which also stops a length of 0
            // from looping forever on the same offset. It also rejects a box that would end past
            // int.MaxValue, because offsets are held in an int.
            if (!IsValidBoxLength(offset, length, isExtended ? 16 : 8)) {
                throw new MatrixException("Invalid JP2 box length.");
            }

            boxIndex++;
            offset = (int)(offset + length);
        }

        // end marks where the header wrapper closes; the boxes inside it start after the wrapper's
        // own header.
        end = offset + length;

        bool hasExtendedLength = length == 1;
        if (hasExtendedLength) {
            offset += 8;
        }

        offset += 8;

        // Inside the wrapper, extended lengths are refused. Each recognised type builds its box
        // object from input at the current offset, a later box of the same type replaces an
        // earlier one, and unrecognised types are stepped over.
        while (offset < end) {
            input.Write(offset);
            input.WriteBlock(header, 0, 16);
            length = ByteReader.aixk(header, 0);
            bool extendedInWrapper = length == 1;
            if (extendedInWrapper) {
                throw new MatrixException(StringTable.GetString2(1267866206));
            }

            boxType = ByteReader.aixk(header, 4);
            switch (boxType) {
                case 1768449138:
                    imageHeader = new ImageHeaderBox(input, offset);
                    break;
                case 1668246642:
                    colourSpecification = new ColorSpecReader(input, offset);
                    break;
                case 1667523942:
                    channelDefinition = new ChannelDefinitionBox(input, offset);
                    break;
                case 1668112752:
                    componentMapping = new ComponentMappingBox(input, offset);
                    break;
                case 1885564018:
                    palette = new PaletteBox(input, offset);
                    break;
            }

            if (!IsValidBoxLength(offset, length, 8)) {
                throw new MatrixException("Invalid JP2 box length.");
            }

            offset = (int)(offset + length);
        }

        // A JP2 header without an image header box is rejected after the walk.
        bool noImageHeader = imageHeader == null;
        if (noImageHeader) {
            throw new MatrixException(StringTable.GetString2(1267866164));
        }

        // Palette and component mapping must appear together, either both present or both absent.
        bool unmatched = (palette == null && componentMapping != null) || (palette != null && componentMapping == null);
        if (unmatched) {
            throw new MatrixException(StringTable.GetString2(1267866123));
        }
    }
    /// <summary>
    /// offset + length is computed as a long, so it cannot wrap. Example: offset 100 with length 8
    /// and minimum 8 passes, length 4 fails, and offset 2147483640 with length 16 fails because the
    /// sum exceeds int.MaxValue.
    /// </summary>
    private static bool IsValidBoxLength(int offset, long length, long minimum)
    {
        return length >= minimum && offset + length <= int.MaxValue;
    }
    /// <summary>
    /// Without a channel definition box, channel n maps to itself. Otherwise the box is queried
    /// with a 1-based index, so channel 0 asks for entry 1.
    /// </summary>
    public int GetChannelMapping(int channel)
    {
        int mapped;
        bool noDefinition = channelDefinition == null;
        if (noDefinition) {
            mapped = channel;
        }
        else {
            mapped = channelDefinition.GetChannel(channel + 1);
        }

        return mapped;
    }
    public ColourSpace GetColourSpace()
    {
        ColourSpace space = colourSpecification.GetColorSpace();
        return space;
    }
    /// <summary>
    /// Returns the palette's bit depth for the channel, or 0 when there is no palette.
    /// </summary>
    public int GetPaletteValue(int channel)
    {
        int depth;
        if (palette != null) {
            depth = palette.GetBitDepth(channel);
        }
        else {
            depth = 0;
        }

        int result = depth;
        return result;
    }
    public int GetPaletteIndex(int channel, int entry)
    {
        // With no palette every lookup yields 0, whatever the channel and entry.
        int value = palette == null ? 0 : palette.GetEntry(channel, entry);
        return value;
    }
    /// <summary>
    /// Reports the palette's signedness for the channel when a palette exists, and otherwise the
    /// codestream's original signedness for that channel.
    /// </summary>
    public bool IsOpaque(int channel)
    {
        bool result;
        if (palette != null) {
            result = palette.IsSigned(channel);
        }
        else {
            result = Codestream.IsOriginalSigned(channel);
        }

        return result;
    }
    /// <summary>
    /// Starts with the method name and a palette marker, adding the colour space name only for
    /// enumerated colour. Each box that is present is then appended on its own line, indented
    /// through Indent so that multi-line box text stays aligned, and the result ends with ']'.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(StringTable.GetString2(1267866577));
        sb.Append(colourSpecification.GetMethodName());
        sb.Append(HasPalette() ? StringTable.GetString2(1267866555) : StringTable.GetString2(1267884061));
        sb.Append(GetColourMethod() == ColourMethod.ENUMERATED ? colourSpecification.GetColorSpaceName() : string.Empty);
        bool hasImageHeader = imageHeader != null;
        if (hasImageHeader) {
            sb.Append(LineSeparator).Append(Indent(StringTable.GetString2(1267866531), imageHeader.ToString()));
        }

        bool hasChannelDefinition = channelDefinition != null;
        if (hasChannelDefinition) {
            sb.Append(LineSeparator).Append(Indent(StringTable.GetString2(1267866531), channelDefinition.ToString()));
        }

        bool hasColourSpecification = colourSpecification != null;
        if (hasColourSpecification) {
            sb.Append(LineSeparator).Append(Indent(StringTable.GetString2(1267866531), colourSpecification.ToString()));
        }

        bool hasPalette = palette != null;
        if (hasPalette) {
            sb.Append(LineSeparator).Append(Indent(StringTable.GetString2(1267866531), palette.ToString()));
        }

        bool hasComponentMapping = componentMapping != null;
        if (hasComponentMapping) {
            sb.Append(LineSeparator).Append(Indent(StringTable.GetString2(1267866531), componentMapping.ToString()));
        }

        string result = sb.Append(']').ToString();
        return result;
    }
    internal enum ColourSpace
    {
        SRgb,
        GreyScale,
        SYcc,
        esRGB,
        Illegal,
        Unknown,
    }
    internal enum ColourMethod
    {
        ICC_PROFILED,
        ENUMERATED,
    }
    public bool IsColourspaceSet()
    {
        // True only when the metadata entry exists and equals the expected string once both are
        // uppercased; a missing entry gives false rather than an exception.
        bool isSet = Metadata.Get(StringTable.GetString2(1267866520)) != null && Metadata.Get(StringTable.GetString2(1267866520)).ToUpper().Equals(StringTable.GetString2(1267866497).ToUpper());
        return isSet;
    }
}
