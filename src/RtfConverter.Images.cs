/*
 * Reads markup from an http(s) URL or a local file, converts it with ParseText and writes the
 * result to disk, either as one byte per character or as ordinary text. It also resolves the
 * images that element attributes and styles refer to. LoadElementImage is the main path: it
 * gathers the source, alt and size tokens and decodes inline base64 data, matches a cached item,
 * or opens an HTTP, UNC or disk source. It then builds an Image, sizes it with ComputeSize and
 * appends the record to the shared list that FindRecord searches on later calls. Location, set by
 * ResolveContent, is the base that LoadElementImage uses for relative sources, so it must be set
 * before images are loaded. The net delegate is changed without locks by the add and remove
 * methods and is invoked on each outgoing image request.
 */
using System;
using System.IO;
using System.Web;
using System.Data.Common;
using System.Collections;
using System.Drawing;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Net;
using System.Text;
using System.Runtime.ConstrainedExecution;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Web.Configuration;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.Web.Hosting;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;


internal sealed partial class RtfConverter
{
    /// <summary>
    /// Returns 0 on success, 3 when ResolveContent yields null or empty text (including a path that
    /// is not an existing file), and 2 when creating or writing the output file throws.
    /// </summary>
    public int SaveResolvedText(string s, string to)
    {
        string str = ResolveContent(s);

        if ((str == null) || (str.Length < 1)) return 3;

        try
        {
            if (Output == OutputFormat.Ansi)
            {
                using (FileStream sw = new FileStream(to, FileMode.Create, FileAccess.Write))
                {
                    // In Ansi mode each UTF-16 character is cut to its low byte, so U+00E9 becomes
                    // 0xE9, but U+20AC also becomes 0xAC.
                    byte[] data = new byte[str.Length];
                    for (int i = 0; i < str.Length; i++)
                        data[i] = (byte)str[i];
                    sw.Write(data, 0, data.Length);
                }
            }
            else
            {
                // Without an explicit encoding, WriteAllText writes UTF-8 with no byte order mark.
                System.IO.File.WriteAllText(to, str);
            }
        }
        catch
        {
            return 2;
        }

        return 0;
    }



    /// <summary>
    /// Returns the parsed text, null when a fetch or read gives nothing or the read or parse
    /// throws, and an empty string when a non-URL path does not exist. A null argument throws on
    /// the Length check.
    /// </summary>
    public string ResolveContent(string s)
    {
        string result = null;
        string temp = null;
        temp = null;

        if (s.Length > 6)
        {
            if (s.ToLower().StartsWith("http://") || s.ToLower().StartsWith("https://"))
            {
                temp = FetchUrl(s, GetCookieContainer());
                // The URL's directory becomes the base that later image lookups use for relative
                // sources.
                Location = GetUrlDirectory(s);

                if (temp.Length > 0)
                {
                    result = ParseText(temp);
                }

                return result;
            }
        }

        if (!(File.Exists(s)))
        {
            return string.Empty;
        }

        // For "C:\docs\a.htm", Location becomes "C:\docs\" once the trailing backslash is added,
        // so relative names can be appended directly.
        Location = System.IO.Path.GetDirectoryName(s);
        if ((Location.Length > 0) && (Location[Location.Length - 1] != '\\'))
            Location += @"\";

        // Read or parse errors are swallowed, and result stays null.
        try
        {
            temp = FileTextReader.aaoh(s);
            if (temp.Length > 0)
            {
                result = ParseText(temp);
            }
        }

        catch (Exception) { }
        return result;
    }

    /// <summary>
    /// The argument is the content itself and is handed straight to ParseText, not a path. Both an
    /// empty result and a parse exception give 3, a write failure gives 2, and success gives 0.
    /// </summary>
    public int SaveFileContent(string s, string to)
    {
        string data = string.Empty;

        try
        {
            data = ParseText(s);

            if (data.Length == 0)
            {
                return 3;
            }
        }
        catch
        {
            return 3;
        }

        try
        {
            if (Output == OutputFormat.Ansi)
            {
                using (FileStream sw = new FileStream(to, FileMode.Create, FileAccess.Write))
                {
                    byte[] d = new byte[data.Length];
                    for (int i = 0; i < data.Length; i++)
                        d[i] = (byte)data[i];
                    sw.Write(d, 0, d.Length);
                }
            }
            else
            {
                System.IO.File.WriteAllText(to, data);
            }
        }
        catch
        {
            return 2;
        }

        return 0;
    }





    /// <summary>
    /// Delegates are immutable, so Combine builds a new list. CompareExchange installs it only if
    /// net still equals the snapshot; if another thread swapped net in between, the newer value
    /// comes back and the loop retries on it.
    /// </summary>
    public void AddRequestHandler(RequestCallback handler)
    {
        RequestCallback current = net;
        RequestCallback previous;
        do
        {
            previous = current;
            RequestCallback combined = (RequestCallback)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange<RequestCallback>(ref net, combined, previous);
        }
        while ((object)current != (object)previous);
    }

    /// <summary>
    /// Same compare-and-swap retry as the add method. Removing a handler that is not in the list
    /// leaves the delegate unchanged, and the loop exits after one pass.
    /// </summary>
    public void RemoveRequestHandler(RequestCallback handler)
    {
        RequestCallback current = net;
        RequestCallback previous;
        do
        {
            previous = current;
            RequestCallback remaining = (RequestCallback)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange<RequestCallback>(ref net, remaining, previous);
        }
        while ((object)current != (object)previous);
    }

    /// <summary>
    /// Linear search by exact, case-sensitive comparison of vev. The first match is copied into
    /// record; when nothing matches, record is left untouched. Every element must be an
    /// ImageRecord, or the cast throws.
    /// </summary>
    private bool FindRecord(string name, ArrayList records, ref ImageRecord record)
    {
        bool found = false;
        for (int index = 0; index < records.Count; index++)
        {
            if (((ImageRecord)(records[index])).vev == name)
            {
                found = true;
                record = (ImageRecord)(records[index]);
                break;
            }
        }
        return found;
    }

    /// <summary>
    /// The file is copied into memory before decoding because an Image made by FromStream needs its
    /// stream for as long as it lives. Returns null when the file cannot be opened or decoding
    /// fails.
    /// </summary>
    private System.Drawing.Image LoadImageFile(string s)
    {
        Stream sm = null;
        try
        {
            sm = new FileStream(s, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }
        catch
        {
            return null;
        }

        System.Drawing.Image temp = null;

        try
        {
            MemoryStream ms = new MemoryStream();
            sm.CopyTo(ms);
            ms.Position = 0;
            temp = Image.FromStream(ms);
            sm.Dispose();
        }
        catch
        {
            return temp;
        }

        return temp;
    }

    /// <summary>
    /// A value of -1 means unspecified. Percent values are taken of the image's natural size (veu);
    /// a missing side follows the aspect ratio; any other case keeps or replaces both sides as
    /// shown below.
    /// </summary>
    private void ComputeSize(ref int width, ref int height, HorizontalAlign widthUnit, HorizontalAlign heightUnit, ref ImageRecord record)
    {
        float ratio = 0.0f;

        // Both sides unspecified or percent: each side is scaled on its own, in integer math, so
        // 33% of 250 gives 8250 / 100 = 82. Aspect is not kept when both are percent.
        if (((width == -1) || (widthUnit == HorizontalAlign.Percent)) && ((height == -1) || (heightUnit == HorizontalAlign.Percent)))
        {
            if (widthUnit == HorizontalAlign.Percent)
            {
                width = (width * record.veu.Width) / 100;
            }
            else
            {
                width = record.veu.Width;
            }

            if (heightUnit == HorizontalAlign.Percent)
            {
                height = height * record.veu.Height / 100;
            }
            else
            {
                height = record.veu.Height;
            }
        }
        else if ((width == -1) && ((height > 0) || (heightUnit == HorizontalAlign.Percent)))
        {
            if (heightUnit == HorizontalAlign.Percent)
            {
                // For a 200x100 image with width -1 and height 50%, ratio is 0.5, height becomes
                // 50 and width becomes 50 / 0.5 = 100.
                ratio = (float)record.veu.Height / (float)record.veu.Width;
                // A zero-height image gives ratio 0; using 1 keeps height / ratio from dividing by
                // zero.
                if (ratio == 0)
                    ratio = 1;
                height = height * record.veu.Height / 100;
                width = (int)(height / ratio);
            }
            else
            {
                ratio = (float)record.veu.Height / (float)record.veu.Width;
                if (ratio == 0)
                    ratio = 1;
                // Absolute height 50 on a 200x100 image gives width 100.
                width = (int)(height / ratio);
            }
        }
        else if ((height == -1) && ((width > 0) || (widthUnit == HorizontalAlign.Percent)))
        {
            if (widthUnit == HorizontalAlign.Percent)
            {
                // For a 200x100 image with width 50% and height -1, ratio is 2, width becomes 100
                // and height becomes 50.
                ratio = (float)record.veu.Width / (float)record.veu.Height;
                if (ratio == 0)
                    ratio = 1;

                width = width * record.veu.Width / 100;
                height = (int)(width / ratio);
            }
            else
            {
                ratio = (float)record.veu.Width / (float)record.veu.Height;
                if (ratio == 0)
                    ratio = 1;

                height = (int)(width / ratio);
            }

        }
        else if ((width == 0) || (height == 0))
        {
            // A zero on either side hides the image by zeroing both.
            width = height = 0;
        }

        else if ((width > 0) && (height > 0))
        {

        }
        else
        {
            // Reached for any other pair, such as a negative value other than -1; the natural size
            // is used.
            width = record.veu.Width;
            height = record.veu.Height;
        }
    }

    /// <summary>
    /// Reads width and height from attributes first and then from styles. Because the style loop
    /// runs second, a style value overrides the attribute. The ref outputs are written only when a
    /// value is found, and the method always returns false.
    /// </summary>
    private bool ReadDimensions(ref ElementList2 element, ref float width, ref float height, int scale)
    {

        float widthValue = -1, heightValue = -1;
        HorizontalAlign widthUnit = HorizontalAlign.Absolute, heightUnit = HorizontalAlign.Absolute;

        foreach (HtmlToken attribute in element.jxs)
        {
            if (attribute.mpl == HtmlToken.NodeType.Width)
            {
                if (attribute.mpp == HorizontalAlign.Percent)
                {
                    widthValue = (int)attribute.mpo;
                    widthUnit = HorizontalAlign.Percent;
                }
                else
                {
                    widthValue = (int)Checksums.ajxd(attribute.mpn);
                }
            }
            else if (attribute.mpl == HtmlToken.NodeType.Height)
            {
                if (attribute.mpp == HorizontalAlign.Percent)
                {
                    heightValue = (int)attribute.mpo;
                    heightUnit = HorizontalAlign.Percent;
                }
                else
                {
                    heightValue = (int)Checksums.ajxd(attribute.mpn);
                }
            }
            else if ((attribute.mpl == HtmlToken.NodeType.Size) && (element.jxv == TagKind.Hr))
            {
                // On an Hr element, the size attribute is treated as the height.
                heightValue = (int)Checksums.ajxd(attribute.mpn);
            }
        }

        foreach (HtmlToken style in element.jxt)
        {
            if (style.mpl == HtmlToken.NodeType.StyleWidth)
            {
                if (style.mpp == HorizontalAlign.Percent)
                {
                    widthValue = (int)style.mpo;
                    widthUnit = HorizontalAlign.Percent;
                }
                else
                {
                    // The unit is reset explicitly here, so an absolute style width replaces a
                    // percent attribute width.
                    widthValue = (int)Checksums.ajxd(style.mpn);
                    widthUnit = HorizontalAlign.Absolute;
                }
            }
            else if (style.mpl == HtmlToken.NodeType.StyleHeight)
            {
                if (style.mpp == HorizontalAlign.Percent)
                {
                    heightValue = (int)style.mpo;
                    heightUnit = HorizontalAlign.Percent;
                }
                else
                {
                    heightValue = (int)Checksums.ajxd(style.mpn);
                    heightUnit = HorizontalAlign.Absolute;
                }
            }
        }

        if (widthValue != -1)
        {
            if (widthUnit == HorizontalAlign.Absolute)
            {
                width = widthValue;
            }
            else if (widthUnit == HorizontalAlign.Percent)
            {
                // A percent width is not stored as is; it is passed twice through MathUtil2.aato
                // with the caller's scale.
                width = MathUtil2.aato(MathUtil2.aato(widthValue, scale));
            }
        }

        // Percent heights are read but never written back; only an absolute height reaches the
        // caller.
        if ((heightValue != -1) && (heightUnit == HorizontalAlign.Absolute))
            height = heightValue;

        return false;
    }

    /// <summary>
    /// Read loops until the buffer is full, since Read may return fewer bytes than asked. This
    /// method has no try block, so open or decode errors reach the caller.
    /// </summary>
    private System.Drawing.Image LoadImageBuffered(string s)
    {
        System.Drawing.Image temp = null;

        using (System.IO.FileStream fstream = new System.IO.FileStream(s, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            byte[] b = new byte[fstream.Length];
            int offset = 0, read;
            while (offset < b.Length && (read = fstream.Read(b, offset, b.Length - offset)) > 0)
                offset += read;
            // The MemoryStream is left open because it backs the returned image.
            temp = Image.FromStream(new MemoryStream(b));
            b = null;
        }

        GC.Collect();

        return temp;
    }

    /// <summary>
    /// Any failure, including a null array from a failed base64 decode, gives null.
    /// </summary>
    private System.Drawing.Image ImageFromBytes(byte[] b)
    {
        System.Drawing.Image temp = null;

        try
        {
            temp = Image.FromStream(new MemoryStream(b));
        }
        catch
        {
            return null;
        }

        return temp;
    }

    /// <summary>
    /// Resolves one element's image into record and returns true when the record is usable. With
    /// flag set, inline and cached sources are skipped, and an absolute width alone is enough to
    /// return true. ari is the shared record list; it is searched by FindRecord, walked as
    /// CachedItem entries, and each loaded or failed record is appended to it.
    /// </summary>
    private bool LoadElementImage(ref ElementList2 coord, ref ImageRecord record, ArrayList ari, bool flag)
    {
        int num = 0;

        TextBuffer2 tmp = new TextBuffer2();
        TextBuffer2 tmp2 = new TextBuffer2();
        TextBuffer2 decoded = new TextBuffer2();

        int a = -1;
        int b = -1;

        System.Drawing.Image img = null;
        bool flag2 = false;
        string aLocation2 = string.Empty;
        // aCopy keeps Location as raw bytes to rebuild a disk base further on.
        TextBuffer2 aCopy = new TextBuffer2();
        aCopy.akku();
        aCopy.wsw(this.Location);

        // Both copies start out equal; aLocation is cut to a URL directory below, while
        // fileLocation stays the disk base.
        string aLocation = this.Location.TrimStart(new char[] { ' ', '\n', '\r' });
        string fileLocation = this.Location.TrimStart(new char[] { ' ', '\n', '\r' });
        if (aLocation == string.Empty)
            aLocation = fileLocation;

        tmp.akku();
        HorizontalAlign type1 = HorizontalAlign.Absolute, type2 = HorizontalAlign.Absolute;
        for (num = 0; num < coord.jxs.Count; num++)
        {
            // Image sources are src, background, and data on Object elements only.
            if ((coord.jxs[num].mpl == HtmlToken.NodeType.Src) || (coord.jxs[num].mpl == HtmlToken.NodeType.Background) || ((coord.jxv == TagKind.Object) && (coord.jxs[num].mpl == HtmlToken.NodeType.Data)))
            {
                int tmpPos, pos;

                // Both searches return -1 when the marker is missing. pos is moved four characters
                // past the second marker, or set to 0.
                tmpPos = coord.jxs[num].mpn.wsw("base64", 50);
                pos = coord.jxs[num].mpn.wsw("iVBORw", 10);
                if (pos > -1)
                    pos += 4;
                else
                    pos = 0;

                if ((tmpPos > -1) && (!flag))
                {
                    StringBuilder tmpBuilder = new StringBuilder();

                    // Skipping seven characters passes the six-letter "base64" marker and one
                    // separator, such as the comma in "base64,". Whitespace is dropped because
                    // encoded data may be wrapped.
                    for (int i = tmpPos + 7; i < coord.jxs[num].mpn.wsu; i++)
                        if (!Char.IsWhiteSpace((char)coord.jxs[num].mpn.wst[i]))
                            tmpBuilder.Append((char)coord.jxs[num].mpn.wst[i]);

                    // Base64 needs a length that is a multiple of 4; 10 characters get two '='
                    // appended.
                    if (((tmpBuilder.Length % 4) > 0))
                        tmpBuilder.Append('=', 4 - (tmpBuilder.Length % 4));

                    byte[] imgData = null;
                    try
                    {
                        imgData = Convert.FromBase64String(tmpBuilder.ToString());
                    }
                    catch
                    {
                        img = null;
                    }
                    // If decoding threw, imgData is null and ImageFromBytes returns null. flag2 is
                    // still set, so no path is recorded for this source.
                    img = ImageFromBytes(imgData);
                    flag2 = true;
                }
                else
                {
                    if ((pos > 0) && (!flag) && (ari.Count > 0))
                    {
                        TextBuffer2 tmp3 = new TextBuffer2();
                        // The text from pos is cut at the first quote and compared with each
                        // cached item's name; a zero result from wsz counts as a match.
                        tmp3.wsx(coord.jxs[num].mpn, pos, coord.jxs[num].mpn.wsu - pos);
                        int l3 = tmp3.akla("\"");
                        if (l3 > -1)
                            tmp3.wsw(l3, tmp3.wsu - l3);

                        foreach (CachedItem imageList in ari)
                        {
                            if (tmp3.wsz(imageList.GetName()) == 0)
                            {
                                img = imageList.GetImage();
                                flag2 = true;
                                break;
                            }
                        }
                    }
                }

                if (!flag2)
                {
                    // Unresolved sources are kept trimmed, both in tmp for path work and in veq
                    // for the UNC branch.
                    string alocation = coord.jxs[num].mpn.akkw().Trim();
                    tmp.wsw(alocation);
                    record.veq = alocation;
                }
            }
            else if (coord.jxs[num].mpl == HtmlToken.NodeType.Alt)
            {
                record.vet = coord.jxs[num].mpn.akkw();
            }
            else if (coord.jxs[num].mpl == HtmlToken.NodeType.Width)
            {
                if (coord.jxs[num].mpp == HorizontalAlign.Percent)
                {
                    a = (int)coord.jxs[num].mpo;
                    type1 = HorizontalAlign.Percent;
                }
                else
                    a = (int)Checksums.ajxd(coord.jxs[num].mpn);
            }
            else if (coord.jxs[num].mpl == HtmlToken.NodeType.Height)
            {
                if (coord.jxs[num].mpp == HorizontalAlign.Percent)
                {
                    b = (int)coord.jxs[num].mpo;
                    type2 = HorizontalAlign.Percent;
                }
                else
                    b = (int)Checksums.ajxd(coord.jxs[num].mpn);
            }
        }

        for (num = 0; num < coord.jxt.Count; num++)
        {
            if (coord.jxt[num].mpl == HtmlToken.NodeType.StyleWidth)
            {
                if (coord.jxt[num].mpp == HorizontalAlign.Percent)
                {
                    a = (int)coord.jxt[num].mpo;
                    type1 = HorizontalAlign.Percent;
                }
                else
                    a = (int)Checksums.ajxd(coord.jxt[num].mpn);
            }
            else if (coord.jxt[num].mpl == HtmlToken.NodeType.StyleHeight)
            {
                if (coord.jxt[num].mpp == HorizontalAlign.Percent)
                {
                    b = (int)coord.jxt[num].mpo;
                    type2 = HorizontalAlign.Percent;
                }
                else
                    b = (int)Checksums.ajxd(coord.jxt[num].mpn);
            }
        }

        // In flag mode, only an absolute width is recorded.
        if ((flag) && (type1 != HorizontalAlign.Percent) && (a > -1))
        {
            record.ver = a;
            return true;
        }

        // Nothing was found to load.
        if ((tmp.wsu == 0) && (!flag2))
            return false;

        // Leading spaces are dropped, then "%20" becomes a space and "&amp;" becomes '&'.
        if (tmp.wst[0] == 32)
        {
            for (num = 0; tmp.wst[num] == 32; num++) ;
            while (num < tmp.wsu)
            {
                tmp2.wsw(tmp.wst[num]);
                num++;
            }
            tmp.akku();

            for (num = 0; num < tmp2.wsu; num++)
            {
                if ((tmp2.wst[num] == '%') && (tmp2.wst[num + 1] == '2') && (tmp2.wst[num + 2] == '0'))
                {
                    tmp.wsw((byte)(' '));
                    num += 2;
                }
                else if ((tmp2.wst[num] == '&') && (tmp2.wst[num + 1] == 'a') && (tmp2.wst[num + 2] == 'm') && (tmp2.wst[num + 3] == 'p') && (tmp2.wst[num + 4] == ';'))
                {
                    tmp.wsw((byte)('&'));
                    num += 4;
                }
                else
                    tmp.wsw(tmp2.wst[num]);
            }

        }

        // Same decoding over the whole buffer, so "my%20pic&amp;1.png" becomes "my pic&1.png".
        decoded.akku();
        for (num = 0; num < tmp.wsu; num++)
        {
            if ((tmp.wst[num] == '%') && (tmp.wst[num + 1] == '2') && (tmp.wst[num + 2] == '0'))
            {
                decoded.wsw((byte)(' '));
                num += 2;
            }
            else if ((tmp.wst[num] == '&') && (tmp.wst[num + 1] == 'a') && (tmp.wst[num + 2] == 'm') && (tmp.wst[num + 3] == 'p') && (tmp.wst[num + 4] == ';'))
            {
                decoded.wsw((byte)('&'));
                num += 4;
            }
            else
                decoded.wsw(tmp.wst[num]);
        }
        tmp.akku();
        tmp.wsw(decoded);

        string alocation2 = System.Text.Encoding.UTF8.GetString(tmp.wst, 0, tmp.wsu);
        Stream sr = null;
        bool opened = false;

        bool href_flag = false;
        System.Net.WebResponse webResponse = null;

        if (aLocation.Length > 6)
        {
            if ((aLocation[0] == 'h' || aLocation[0] == 'H') &&
                (aLocation[1] == 't' || aLocation[1] == 'T') &&
                (aLocation[2] == 't' || aLocation[2] == 'T') &&
                (aLocation[3] == 'p' || aLocation[3] == 'P') &&
                (aLocation[4] == ':' || aLocation[4] == 's' || aLocation[4] == 'S'))
            {
                for (num = aLocation.Length - 1; num > 0; num--)
                {
                    if (aLocation[num] != '/')
                        aLocation = aLocation.Remove(num, 1);
                    else
                        break;
                }

                href_flag = true;
            }
        }
        if ((tmp.wst[0] == 'w' || tmp.wst[0] == 'W') && (tmp.wst[1] == 'w' || tmp.wst[1] == 'W') && (tmp.wst[2] == 'w' || tmp.wst[2] == 'W') && tmp.wst[3] == '.')
        {
            decoded.akku();
            decoded.wsw("http://");
            decoded.wsw(tmp);
            tmp.akku();
            tmp.wsw(decoded);
            alocation2 = System.Text.Encoding.UTF8.GetString(tmp.wst, 0, tmp.wsu);
        }

        // Absolute http or https source. When AllowEmpty is false, the method returns false
        // without any request.
        if ((tmp.wst[0] == 'h' || tmp.wst[0] == 'H') && (tmp.wst[1] == 't' || tmp.wst[1] == 'T') && (tmp.wst[2] == 't' || tmp.wst[2] == 'T') && (tmp.wst[3] == 'p' || tmp.wst[3] == 'P') && ((tmp.wst[4] == ':') || ((tmp.wst[4] == 's' || tmp.wst[4] == 'S') && (tmp.wst[5] == ':'))))
        {
            if (!AllowEmpty)
                return false;

            CollapseWhitespace(tmp);
            alocation2 = System.Text.Encoding.UTF8.GetString(tmp.wst, 0, tmp.wsu);

            System.Net.HttpWebRequest myHttpWebRequest1 = null;

            try
            {
                // On a cache hit, FindRecord replaces record with the stored one. A stored failure
                // returns false at once; otherwise only the size is recomputed.
                if ((this.FindRecord(alocation2, ari, ref record)) == true)
                {
                    if (record.vew == LoadStatus.Failed)
                    {
                        if (IsDirty)
                        {
                            this.AppendTextToFile(StringTable.GetString2(1267945397) + Caption, DefaultRoot);
                            this.AppendTextToFile("recovery=" + alocation2 + Caption, DefaultRoot);
                        }

                        return false;
                    }
                    this.ComputeSize(ref a, ref b, type1, type2, ref record);
                    record.ver = a;
                    record.ves = b;
                    
                    return true;
                }

                if (IsDirty)
                {
                    this.AppendTextToFile("Try to find ", DefaultRoot);
                    this.AppendTextToFile(alocation2 + Caption, DefaultRoot);
                }

                // Cookies are attached when a container exists, and every registered net handler
                // can adjust the request before it is sent.
                myHttpWebRequest1 = (HttpWebRequest)System.Net.WebRequest.Create(alocation2);
                myHttpWebRequest1.UserAgent = "CalneVo";
                myHttpWebRequest1.Timeout = GetTimeout();

                if (GetCookieContainer() != null)
                    myHttpWebRequest1.CookieContainer = GetCookieContainer();                

                if (net != null)
                    net(myHttpWebRequest1);

                webResponse = myHttpWebRequest1.GetResponse();
                sr = webResponse.GetResponseStream();

                if (sr.CanRead)
                {
                    opened = true;
                    // Saving the URL in vev lets later FindRecord calls for the same source hit
                    // this record.
                    record.vev = alocation2;

                    if (IsDirty)
                    {
                        this.AppendTextToFile("Set infinite timeout for reading" + Caption, DefaultRoot);
                    }
                }
            }

            catch (Exception ex1)
            {
                // The failure is cached: the record is marked Failed and appended, so later
                // elements with the same URL return false without a new request.
                GetErrors().Add(ex1);

                if (IsDirty)
                {
                    this.AppendTextToFile(StringTable.GetString2(1267945397) + Caption, DefaultRoot);
                    this.AppendTextToFile(ex1.Message + Caption, DefaultRoot);
                }

                opened = false;
                if (webResponse != null) webResponse.Close();
                record.vew = LoadStatus.Failed;

                record.vev = alocation2;
                ari.Add(record);

                return false;
            }
        }


        else if (href_flag && !flag2)
        {
            if (!AllowEmpty) { return false; }

            // A relative source under a web base is resolved with CombineUrl. This branch sets no
            // cookies, does not cache failures, and logs without checking IsDirty.
            alocation2 = CombineUrl(aLocation, alocation2);

            System.Net.HttpWebRequest myHttpWebRequest1 = (HttpWebRequest)System.Net.WebRequest.Create(alocation2);
            myHttpWebRequest1.UserAgent = "CalneVo";
            myHttpWebRequest1.Timeout = GetTimeout();

            if (net != null)
                net(myHttpWebRequest1);

            try
            {
                webResponse = myHttpWebRequest1.GetResponse();
                sr = webResponse.GetResponseStream();

                if (sr.CanRead)
                {
                    opened = true;
                    record.vev = alocation2;
                }
            }
            catch (Exception ex1)
            {
                this.GetErrors().Add(ex1);
                this.AppendTextToFile(StringTable.GetString2(1267945397) + Caption, DefaultRoot);
                this.AppendTextToFile(ex1.Message + Caption, DefaultRoot);
                opened = false;

                if (webResponse != null) { webResponse.Close(); }
                return false;
            }
        }
        else if (tmp.wst[0] == '\\' && tmp.wst[1] == '\\')
        {
            if (IsDirty)
            {
                this.AppendTextToFile("Try to find ", DefaultRoot);
                this.AppendTextToFile(record.veq + Caption, DefaultRoot);
            }
            try
            {
                sr = new System.IO.FileStream(record.veq, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                opened = true;

                if (IsDirty)
                {
                    this.AppendTextToFile("Set infinite timeout for reading" + Caption, DefaultRoot);
                }
            }
            catch (Exception ex1)
            {
                this.GetErrors().Add(ex1);
                this.AppendTextToFile(StringTable.GetString2(1267945397) + Caption, DefaultRoot);
                this.AppendTextToFile(ex1.Message + Caption, DefaultRoot);
                opened = false;
            }
        }

        if (!opened)
        {
            // Slashes become backslashes, and the buffer is cut at '?', so "img/a.png?v=2" becomes
            // "img\a.png".
            for (num = 0; num < tmp.wsu; num++)
            {
                if (tmp.wst[num] == '/')
                    tmp.wst[num] = (byte)'\\';

                if (tmp.wst[num] == '?')
                    tmp.wsu = num;
            }

            if ((tmp.wst[0] == 'f' || tmp.wst[0] == 'F') && (tmp.wst[1] == 'i' || tmp.wst[1] == 'I') && (tmp.wst[2] == 'l' || tmp.wst[2] == 'L') && (tmp.wst[3] == 'e' || tmp.wst[3] == 'E') && tmp.wst[4] == ':')
            {
                for (num = 5; (tmp.wst[num] == '\\') && (num < tmp.wsu); num++) ;
                while (num < tmp.wsu)
                {
                    tmp2.wsw(tmp.wst[num]);
                    num++;
                }
                tmp.akku();
                for (num = 0; num < tmp2.wsu; num++)
                {
                    tmp.wsw(tmp2.wst[num]);
                }
            }

            // tmp2 is rebuilt as the disk base with a trailing backslash.
            tmp2.akku();
            for (num = 0; num < aCopy.wsu; num++)
            {
                tmp2.wsw(aCopy.wst[num]);
            }
            if (tmp2.wsu > 0)
            {
                if (tmp2.wst[tmp2.wsu - 1] != '\\')
                    tmp2.wsw((byte)'\\');
            }
            if (fileLocation.Length > 0)
            {
                if (fileLocation[fileLocation.Length - 1] != '\\')
                    fileLocation += StringTable.GetString2(1267944739);
            }
            // A source counts as simple and relative only when none of the drive, root or dot
            // checks match; it is appended to fileLocation, with a leading '~' removed first.
            if ((tmp.wst[1] != ':') && (tmp.wst[2] != '\\') && (tmp.wst[0] != '.') && (tmp.wst[1] != '.'))
            {
                if (tmp.wst[0] == '~')
                    tmp.wsw(0, 1);

                aLocation2 = fileLocation + tmp.akkw();
                for (num = 0; num < tmp.wsu; num++)
                {
                    tmp2.wsw(tmp.wst[num]);
                }
            }
            else
            {
                // Path.Combine returns a rooted second argument unchanged, so "C:\x.png" stays as
                // it is, while "..\a.png" is joined to the base.
                aLocation2 = System.IO.Path.Combine(fileLocation, tmp.akkw());
                automaticLocation(tmp2, tmp);
            }


            // A missing file fails unless an inline image was already decoded, in which case that
            // image is kept.
            if (!System.IO.File.Exists(aLocation2))
            {
                if (sr != null)
                {
                    sr.Dispose();
                }
                if (!flag2 || img == null)
                    return false;
            }
            else
                img = LoadImageBuffered(aLocation2);
        }
        else
        {
            try
            {
                // The response is copied fully into memory so the image does not depend on the
                // network stream, which is then closed.
                MemoryStream ms = new MemoryStream();
                sr.CopyTo(ms);
                ms.Position = 0;
                img = Image.FromStream(ms);

                if (webResponse != null)
                    webResponse.Close();
            }
            catch (Exception ex1)
            {
                this.GetErrors().Add(ex1);
                if (webResponse != null) webResponse.Close();
                return false;
            }
        }
        // Success stores the image, computes its size, marks it Loaded and adds it to the shared
        // list.
        if (img != null)
        {
            record.veu = img;

            this.ComputeSize(ref a, ref b, type1, type2, ref record);
            record.ver = a;
            record.ves = b;
            record.vew = LoadStatus.Loaded;
            ari.Add(record);
        }

        else
        {
            if (sr != null)
                sr.Dispose();
            return false;
        }

        if (sr != null)
            sr.Dispose();

        return true;
    }

    /// <summary>
    /// Every space byte is replaced with the string from the string table. The buffer is rewritten
    /// only when the new length differs, so a buffer with no spaces is left as is.
    /// </summary>
    private void CollapseWhitespace(TextBuffer2 s)
    {
        TextBuffer2 til2 = new TextBuffer2();
        int num = 0;

        til2.akku();
        for (num = 0; num < s.wsu; num++)
        {
            if (s.wst[num] == ((byte)' '))
                til2.wsw(StringTable.GetString2(1267944451));
            else
                til2.wsw(s.wst[num]);
        }
        if ((til2.wsu > 0) && (til2.wsu != s.wsu))
        {
            s.akku();
            for (num = 0; num < til2.wsu; num++)
            {
                s.wsw(til2.wst[num]);
            }
        }
    }
}
