/*
 * Reads a colour specification box during construction and exposes its method, colour space and
 * optional ICC profile. The constructor calls zle.Write with zlh, then zle.WriteBlock for 11 bytes
 * into a header buffer, and byte 0 chooses between an enumerated colour space and an embedded ICC
 * profile. Only four enumerated values map to known colour spaces; every other value is logged at
 * level 2 and recorded as Unknown. Any other method byte throws a MatrixException.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media.Effects;
using System.Linq;

internal sealed class ColorSpecReader : ProfileBase
{
    private Jp2Header.ColourMethod method;
    private Jp2Header.ColourSpace colorSpace;
    /// <summary>
    /// Stays null unless the method byte is 2.
    /// </summary>
    private byte[] iccProfile = null;

    public Jp2Header.ColourMethod GetMethod()
    {
        return this.method;
    }

    public Jp2Header.ColourSpace GetColorSpace()
    {
        return this.colorSpace;
    }

    /// <summary>
    /// Names come from the enum values' ToString.
    /// </summary>
    public string GetColorSpaceName()
    {
        return this.colorSpace.ToString();
    }

    public string GetMethodName()
    {
        return this.method.ToString();
    }

    public byte[] GetIccProfile()
    {
        return this.iccProfile;
    }

    /// <summary>
    /// All fields are set here, so the getters hold their final values once construction returns,
    /// and a box with an unknown method byte throws from the constructor.
    /// </summary>
    public ColorSpecReader(IStreamCodec stream, int position) : base(stream, position)
    {
        this.ReadBox();
    }

    /// <summary>
    /// zlc is a static field on ProfileBase, so this value is shared with other ProfileBase types
    /// and is set when this type is first initialized.
    /// </summary>
    static ColorSpecReader()
    {
        ProfileBase.zlc = 1668246642;
    }

    private void ReadBox()
    {
        // Only the first 11 of the 256 bytes are filled. Byte 0 selects the method, and
        // ByteReader.aixk reads the value at offset 3.
        byte[] header = new byte[256];
        this.zle.Write(this.zlh);
        this.zle.WriteBlock(header, 0, 11);
        switch (header[0])
        {
            case 1:
                this.method = Jp2Header.ColourMethod.ENUMERATED;
                int enumeratedSpace = (int)ByteReader.aixk(header, 3);
                // 16, 17, 18 and 20 map to known spaces. 3, 4, 9, 11 to 15, 19 and 21 to 24 each
                // log their own message, and any other value logs a message containing the number;
                // all of these leave Unknown.
                switch (enumeratedSpace)
                {
                    case 16:
                        this.colorSpace = Jp2Header.ColourSpace.SRgb;
                        break;
                    case 17:
                        this.colorSpace = Jp2Header.ColourSpace.GreyScale;
                        break;
                    case 18:
                        this.colorSpace = Jp2Header.ColourSpace.SYcc;
                        break;
                    case 20:
                        this.colorSpace = Jp2Header.ColourSpace.esRGB;
                        break;
                    case 3:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267863962));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 4:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267863894));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 9:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267863810));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 11:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267864254));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 12:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267864183));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 13:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267864111));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 14:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267864551));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 15:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267864477));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 19:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267864398));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 21:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267864324));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 22:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267866800));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 23:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267866726));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    case 24:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267866644));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                    default:
                        Diagnostics2.ajrl().__nba92aa84de3a14bb27c00d8b(2, StringTable.GetString2(1267867074) + enumeratedSpace.ToString() + StringTable.GetString2(1267867044));
                        this.colorSpace = Jp2Header.ColourSpace.Unknown;
                        break;
                }
                break;
            case 2:
                {
                    this.method = Jp2Header.ColourMethod.ICC_PROFILED;
                    // The same offset-3 value is taken as the profile length, and the profile
                    // bytes are read from zlh + 3 into an array of exactly that size.
                    int profileLength = (int)ByteReader.aixk(header, 3);
                    this.iccProfile = new byte[profileLength];
                    this.zle.Write(this.zlh + 3);
                    this.zle.WriteBlock(this.iccProfile, 0, profileLength);
                    break;
                }
            default:
                // The message includes the method byte and ToString, which at this point shows the
                // fields' default values because none has been assigned.
                throw new MatrixException(StringTable.GetString2(1267867001) + header[0].ToString() + StringTable.GetString2(1267866968) + this.ToString());
        }
    }

    public override string ToString()
    {
        // Builds a fixed prefix from StringTable, then the method and colour space names, and ends
        // with ']'.
        StringBuilder more = new StringBuilder(StringTable.GetString2(1267866964));
        more.Append(StringTable.GetString2(1267866934)).Append(Convert.ToString(this.method)).Append(StringTable.GetString2(1267882140));
        more.Append(StringTable.GetString2(1267866919)).Append(Convert.ToString(this.colorSpace)).Append(']');
        return more.ToString();
    }
}
