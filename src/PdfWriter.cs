/*
 * Serializes a document into PDF bytes. WriteDocument resets numbering and may set up encryption,
 * then writes pages, fields, annotations and queued records, followed by the catalog, page tree,
 * info dictionary and cross-reference table, all into a MemoryStream that is finally copied to the
 * caller's stream. Objects 1, 2 and 3 are fixed for the catalog, page tree and info, and objects
 * created in this class take later numbers from NextObjectNumber. BeginObject records each
 * object's start position and sets the encryptor's object key, so cross-reference offsets and
 * encrypted strings both depend on that call coming first. Page objects and records write
 * themselves back through the public writing methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using SautinSoft.Document;

internal sealed partial class PdfWriter : DocumentWriterBase
{
    private DocumentModel document;

    private Dictionary<ObjectReference, int> objectOffsets;

    private List<int> objectNumbers;

    private PlotSettings options;

    /// <summary>
    /// Null means the output is unencrypted. It is created only in InitializeEncryption, and every
    /// encrypting path checks it for null first.
    /// </summary>
    private PdfEncryptor encryptor;

    /// <summary>
    /// A MemoryStream created for the duration of each WriteDocument call. Its Position is the
    /// offset from the start of the file, which BeginObject and WriteCrossReference rely on.
    /// </summary>
    private Stream output;

    /// <summary>
    /// Page object numbers in the order they were written, listed by WritePageTree as its kids and
    /// counted there.
    /// </summary>
    private List<int> pageObjects;

    private PdfObjectList objects;

    /// <summary>
    /// Form field objects. WriteAcroForm and WriteFields iterate them as GraphicsState, so every
    /// entry must be one or the foreach cast throws.
    /// </summary>
    private List<PdfObjectBase> resources;

    /// <summary>
    /// Maps each record to the name it is published under. This is written inside the AcroForm
    /// object only when non-empty.
    /// </summary>
    private Dictionary<RecordBase2, string> namedDestinations;

    private List<PdfObjectBase> annotations;

    /// <summary>
    /// One entry per BeginObject call, holding the object's number and start offset.
    /// WriteCrossReference sorts and prints them.
    /// </summary>
    private List<XrefEntry> xrefEntries;

    /// <summary>
    /// Holds the highest number handed out so far. WriteDocument resets it to 3 because objects 1
    /// to 3 are written under fixed numbers.
    /// </summary>
    private int lastObjectNumber;

    public PdfWriter()
    {
        pageObjects = new List<int>();
        objects = new PdfObjectList(this);
        resources = new List<PdfObjectBase>();
        namedDestinations = new Dictionary<RecordBase2, string>();
        annotations = new List<PdfObjectBase>();
        xrefEntries = new List<XrefEntry>();
        encryptor = null;
        this.SetObjectOffsets(new Dictionary<PdfWriter.ObjectReference, int>());
        this.SetObjectNumbers(new List<int>());
    }

    public Dictionary<PdfWriter.ObjectReference, int> GetObjectOffsets()
    {
        return this.objectOffsets;
    }

    public void SetObjectOffsets(Dictionary<PdfWriter.ObjectReference, int> offsets)
    {
        objectOffsets = offsets;
    }

    public List<int> GetObjectNumbers()
    {
        return objectNumbers;
    }

    public void SetObjectNumbers(List<int> numbers)
    {
        objectNumbers = numbers;
    }

    public PlotSettings GetOptions()
    {
        PlotSettings result = options;
        return result;
    }

    public PdfEncryptor GetEncryptor()
    {
        PdfEncryptor result = encryptor;
        return result;
    }

    public Stream GetOutput()
    {
        Stream result = output;
        return result;
    }

    public List<int> GetPageObjects()
    {
        List<int> result = pageObjects;
        return result;
    }

    public PdfObjectList GetObjects()
    {
        PdfObjectList result = objects;
        return result;
    }

    public List<PdfObjectBase> GetResources()
    {
        List<PdfObjectBase> result = resources;
        return result;
    }

    public Dictionary<RecordBase2, string> GetNamedDestinations()
    {
        Dictionary<RecordBase2, string> result = namedDestinations;
        return result;
    }

    public List<PdfObjectBase> GetAnnotations()
    {
        List<PdfObjectBase> result = annotations;
        return result;
    }

    /// <summary>
    /// Increments and returns the counter. After WriteDocument resets it to 3, the first call
    /// returns 4, the next 5, and so on.
    /// </summary>
    public int NextObjectNumber()
    {
        PdfWriter writer = this;
        int number = lastObjectNumber + 1;
        writer.lastObjectNumber = number;
        int result = number;
        return result;
    }

    /// <summary>
    /// Uses the invariant culture so the decimal separator stays a period whatever the thread
    /// culture is. The two formatters below do the same with their own patterns.
    /// </summary>
    public static string FormatFixedPoint(double value)
    {
        string result = value.ToString(StringTable.GetString2(1268132571), CultureInfo.InvariantCulture);
        return result;
    }

    public static string FormatShortReal(double value)
    {
        string result = value.ToString(StringTable.GetString2(1268132552), CultureInfo.InvariantCulture);
        return result;
    }

    public static string FormatLongReal(double value)
    {
        string result = value.ToString(StringTable.GetString2(1268132539), CultureInfo.InvariantCulture);
        return result;
    }

    /// <summary>
    /// Sets the encryptor's current object from the number and zero before anything is written.
    /// Strings and streams encrypted within this object therefore use its key. The offset is taken
    /// before the header line, so the cross-reference entry points at the object's first byte.
    /// </summary>
    public void BeginObject(int number)
    {
        if (encryptor != null)
        {
            encryptor.SetObject(number, 0);
        }
        xrefEntries.Add(new XrefEntry
        {
            Offset = output.Position,
            EntryNumber = number
        });
        this.WriteLine(number + StringTable.GetString2(1268132528));
    }

    public void BeginDictionary()
    {
        this.WriteLine(StringTable.GetString2(1268132515));
    }

    public void BeginStream()
    {
        this.WriteLine(StringTable.GetString2(1268142107));
    }

    /// <summary>
    /// The line break goes before the end keyword, so binary stream data is always followed by a
    /// line end.
    /// </summary>
    public void EndStream()
    {
        this.WriteByte('\r');
        this.WriteByte('\n');
        this.WriteLine(StringTable.GetString2(1268143220));
    }

    public void EndDictionary()
    {
        this.WriteLine(StringTable.GetString2(1268131819));
    }

    public void EndObject()
    {
        this.WriteLine(StringTable.GetString2(1268143204));
        this.WriteByte('\r');
        this.WriteByte('\n');
    }

    /// <summary>
    /// The char is cast to byte, so only its low 8 bits are written. Callers pass ASCII characters
    /// only.
    /// </summary>
    public void WriteByte(char value)
    {
        this.output.WriteByte((byte)value);
    }

    public void WriteText(string text)
    {
        byte[] array = ByteConverter.ToBytes(text);
        this.output.Write(array, 0, array.Length);
    }

    public void WriteLine(string text)
    {
        this.WriteText(text);
        this.WriteByte('\r');
        this.WriteByte('\n');
    }

    /// <summary>
    /// Picks the Unicode encoding only when PdfStringEncoder reports that the text needs it, and a
    /// single-byte encoding otherwise. The result is always a literal string in parentheses unless
    /// encryption turns it into hex.
    /// </summary>
    public string FormatStringLiteral(string text, bool encrypt)
    {
        byte[] bytes;
        if (PdfStringEncoder.RequiresUnicode(text))
        {
            bytes = PdfStringEncoder.Encode(text, StringTable.GetString2(1268145233));
        }
        else
        {
            bytes = PdfStringEncoder.Encode(text, StringTable.GetString2(1268136659));
        }
        string result = FormatByteArray(bytes, encrypt, false);
        return result;
    }

    /// <summary>
    /// Always asks for encryption, so Info and catalog strings are encrypted whenever an active
    /// encryptor exists.
    /// </summary>
    public string EncodeStringValue(string text)
    {
        string result = FormatStringLiteral(text, true);
        return result;
    }

    /// <summary>
    /// Encryption forces hex output, because encrypted bytes are arbitrary binary. With no
    /// encryptor, or while it is suspended, the bytes stay as given.
    /// </summary>
    public string FormatByteArray(byte[] data, bool encrypt, bool hex)
    {
        if (encrypt && encryptor != null && !this.encryptor.IsSuspended())
        {
            data = encryptor.Encrypt(data);
            hex = true;
        }
        TextBuffer buffer = new TextBuffer();
        // Hex form writes every byte through the two-character format between angle brackets. An
        // empty array gives just the brackets.
        if (hex)
        {
            buffer.Append('<');
            int i = 0;
            while (i < data.Length)
            {
                buffer.Append(string.Format(StringTable.GetString2(1268133014), data[i]));
                i++;
            }
            buffer.Append('>');
        }
        else
        {
            buffer.Append('(');
            int j = 0;
            while (j < data.Length)
            {
                char character = (char)data[j];
                // Parentheses and backslash are escaped so they cannot end the literal or start an
                // escape early.
                if (character == '(' || character == ')' || character == '\\')
                {
                    buffer.Append('\\');
                    buffer.Append(character);
                }
                else if (character < ' ' || character > '\u007f')
                {
                    buffer.Append('\\');
                    buffer.Append(Convert.ToString((int)character, 8).PadLeft(3, '0'));
                }
                else
                {
                    buffer.Append(character);
                }
                j++;
            }
            buffer.Append(')');
        }
        string result = buffer.ToString();
        return result;
    }

    /// <summary>
    /// A stream's body as it is written: encrypted under the current object's key when an
    /// encryptor exists, so that the Length written before it is the body's own.
    /// </summary>
    public byte[] EncryptStream(byte[] data)
    {
        return encryptor == null ? data : encryptor.Encrypt(data);
    }

    /// <summary>
    /// Unlike FormatByteArray, this only checks that an encryptor exists. It encrypts under
    /// whatever object key the last BeginObject set.
    /// </summary>
    public void WriteBytes(byte[] data, bool encrypt)
    {
        if (encrypt && encryptor != null)
        {
            data = encryptor.Encrypt(data);
        }
        this.output.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Deflates data into an in-memory buffer.
    /// </summary>
    public static byte[] CompressBytes(byte[] data)
    {
        MemoryStream stream = new MemoryStream();
        byte[] result;
        try
        {
            DeflaterStream deflater = new DeflaterStream(stream, -1);
            deflater.Write(data, 0, data.Length);
            // Close must come before ToArray so the deflater's buffered tail reaches the
            // MemoryStream. ToArray still works even if that close also closed the memory stream.
            deflater.Close();
            result = stream.ToArray();
        }
        finally
        {
            if (stream != null)
            {
                stream.Dispose();
            }
        }
        return result;
    }

    /// <summary>
    /// When the options' ShowGrid returns true, the body is deflated before encryption and the
    /// dictionary carries both lengths. The first is the compressed, encrypted size and the second
    /// is the original size. Otherwise only the possibly encrypted length is written. Encryption
    /// happens after BeginObject so the object key is already set, and before the dictionary so
    /// that Length matches the bytes actually written.
    /// </summary>
    public void WriteStreamObject(int number, byte[] data)
    {
        this.BeginObject(number);
        if (this.GetOptions().ShowGrid())
        {
            byte[] compressed = EncryptStream(PdfWriter.CompressBytes(data));
            BeginDictionary();
            this.WriteLine(StringTable.GetString2(1268129944));
            this.WriteLine(StringTable.GetString2(1268129925) + compressed.Length + StringTable.GetString2(1268129910) + data.Length);
            this.EndDictionary();
            data = compressed;
        }
        else
        {
            data = EncryptStream(data);
            BeginDictionary();
            this.WriteLine(StringTable.GetString2(1268129925) + data.Length);
            this.EndDictionary();
        }
        BeginStream();
        // Writes the stream body, already encrypted above under the object key set by BeginObject.
        this.WriteBytes(data, false);
        EndStream();
        EndObject();
    }

    /// <summary>
    /// Each queued record writes itself through this writer. The enumerator is disposed in finally,
    /// as a foreach would do.
    /// </summary>
    public void WriteObjects()
    {
        IEnumerator enumerator = ((IEnumerable)GetObjects()).GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                RecordBase2 record = (RecordBase2)enumerator.Current;
                record.WriteTo(this);
            }
        }
        finally
        {
            IDisposable disposable;
            if ((disposable = (enumerator as IDisposable)) != null)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Reads a custom document property and returns an empty string when it is absent. The value is
    /// converted with ToString.
    /// </summary>
    public string GetTitleOrDefault()
    {
        string result;
        if (document.GetProperties().GetCustom().ContainsKey(StringTable.GetString2(1268139309)))
        {
            result = document.GetProperties().GetCustom()[StringTable.GetString2(1268139309)].ToString();
        }
        else
        {
            result = string.Empty;
        }
        return result;
    }

    /// <summary>
    /// A custom property, when present, replaces the whole result with no version appended.
    /// Otherwise the executing assembly's name is matched case-insensitively against two
    /// substrings, may be replaced by a fixed name, and is joined to the assembly version.
    /// </summary>
    public string GetProducerName()
    {
        string name = Assembly.GetExecutingAssembly().GetName().Name.ToString();
        string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        string result;
        if (document.GetProperties().GetCustom().ContainsKey(StringTable.GetString2(1268135495)))
        {
            name = document.GetProperties().GetCustom()[StringTable.GetString2(1268135495)].ToString();
            result = name;
        }
        else
        {
            if (name.ToLower().IndexOf(StringTable.GetString2(1267948342)) != -1)
            {
                name = StringTable.GetString2(1267803690);
            }
            else if (name.ToLower().IndexOf(StringTable.GetString2(1267803925)) != -1)
            {
                name = StringTable.GetString2(1267802361);
            }
            result = name + StringTable.GetString2(1267802340) + version;
        }
        return result;
    }

    /// <summary>
    /// Writes the two header lines chosen by conformance mode. The PDF/A-1 modes share their first
    /// line with Pdf14, and PDF/A-2 and -3 share theirs with Pdf17. Every branch writes the same
    /// second line.
    /// </summary>
    private void WriteHeader()
    {
        switch (options.Mode())
        {
            case PdfConformance.PdfA1a:
            case PdfConformance.PdfA1b:
                this.WriteLine(StringTable.GetString2(1268132506));
                this.WriteLine(StringTable.GetString2(1268132491));
                break;
            case PdfConformance.PdfA2a:
            case PdfConformance.PdfA2b:
            case PdfConformance.PdfA2u:
            case PdfConformance.PdfA3a:
            case PdfConformance.PdfA3b:
            case PdfConformance.PdfA3u:
                this.WriteLine(StringTable.GetString2(1268132487));
                this.WriteLine(StringTable.GetString2(1268132491));
                break;
            case PdfConformance.Pdf15:
                this.WriteLine(StringTable.GetString2(1268132464));
                this.WriteLine(StringTable.GetString2(1268132491));
                break;
            case PdfConformance.Pdf16:
                this.WriteLine(StringTable.GetString2(1268132449));
                this.WriteLine(StringTable.GetString2(1268132491));
                break;
            case PdfConformance.Pdf14:
                this.WriteLine(StringTable.GetString2(1268132506));
                this.WriteLine(StringTable.GetString2(1268132491));
                break;
            case PdfConformance.Pdf17:
                this.WriteLine(StringTable.GetString2(1268132487));
                this.WriteLine(StringTable.GetString2(1268132491));
                break;
            case PdfConformance.Pdf20:
                this.WriteLine(StringTable.GetString2(1268132434));
                this.WriteLine(StringTable.GetString2(1268132491));
                break;
            default:
                this.WriteLine(StringTable.GetString2(1268132419));
                this.WriteLine(StringTable.GetString2(1268132491));
                break;
        }
    }

    /// <summary>
    /// Writes the form dictionary: an array referencing each field object by number, then, when
    /// named destinations exist, a nested mapping from each name to its record's object number.
    /// </summary>
    private void WriteAcroForm(int number)
    {
        this.BeginObject(number);
        this.BeginDictionary();
        this.WriteText(StringTable.GetString2(1268132412));
        foreach (GraphicsState field in resources)
        {
            this.WriteText(string.Format(StringTable.GetString2(1268132387), field.GetObjectNumber()));
        }
        this.WriteLine(StringTable.GetString2(1267922171));
        this.WriteLine(StringTable.GetString2(1268132380));
        if (namedDestinations.Count > 0)
        {
            this.WriteLine(StringTable.GetString2(1268132354));
            this.WriteText(StringTable.GetString2(1268131810));
            foreach (KeyValuePair<RecordBase2, string> keyValuePair in namedDestinations)
            {
                this.WriteText(string.Format(StringTable.GetString2(1268131794), keyValuePair.Value, keyValuePair.Key.GetObjectNumber()));
            }
            // Two closing lines follow, closing the two nested levels opened just before the loop.
            this.WriteLine(StringTable.GetString2(1268131819));
            this.WriteLine(StringTable.GetString2(1268131819));
        }
        this.EndDictionary();
        this.EndObject();
    }

    private void WriteFields()
    {
        foreach (GraphicsState field in resources)
        {
            field.WriteTo(this);
        }
    }

    private void WriteAnnotations()
    {
        foreach (GraphicsState annotation in annotations)
        {
            annotation.WriteTo(this);
        }
    }

    /// <summary>
    /// Writes object 1. Numbers for the AcroForm and the three PDF/A objects are allocated while
    /// the catalog is written, so it can reference them. The objects themselves are written after
    /// EndObject, because PDF objects cannot nest.
    /// </summary>
    private void WriteCatalog()
    {
        this.BeginObject(1);
        BeginDictionary();
        this.WriteLine(StringTable.GetString2(1268132860));
        this.WriteLine(StringTable.GetString2(1268132839));
        // These defaults apply when advanced mode is on but the mode matches no PDF/A case.
        // Metadata then reports part 1, conformance A.
        int part = 1;
        char conformance = 'A';
        int acroFormNumber = -1;
        if (resources.Count > 0)
        {
            acroFormNumber = NextObjectNumber();
            this.WriteLine(string.Format(StringTable.GetString2(1268132820), acroFormNumber));
        }
        int extraDictionaryNumber = -1;
        int profileNumber = -1;
        int metadataNumber = -1;
        if (options.IsAdvancedMode())
        {
            switch (options.Mode())
            {
                case PdfConformance.PdfA1a:
                    part = 1;
                    conformance = 'A';
                    break;
                case PdfConformance.PdfA1b:
                    part = 1;
                    conformance = 'B';
                    break;
                case PdfConformance.PdfA2a:
                    part = 2;
                    conformance = 'A';
                    break;
                case PdfConformance.PdfA2b:
                    part = 2;
                    conformance = 'B';
                    break;
                case PdfConformance.PdfA2u:
                    part = 2;
                    conformance = 'U';
                    break;
                case PdfConformance.PdfA3a:
                    part = 3;
                    conformance = 'A';
                    break;
                case PdfConformance.PdfA3b:
                    part = 3;
                    conformance = 'B';
                    break;
                case PdfConformance.PdfA3u:
                    part = 3;
                    conformance = 'U';
                    break;
            }
            // Allocates three consecutive numbers in a fixed order: the extra dictionary, then the
            // colour profile, then the metadata. They are written in the same order below.
            extraDictionaryNumber = NextObjectNumber();
            profileNumber = NextObjectNumber();
            metadataNumber = NextObjectNumber();
            this.WriteLine(StringTable.GetString2(1268132796));
            this.WriteLine(string.Format(StringTable.GetString2(1268132755), extraDictionaryNumber));
            this.WriteLine(StringTable.GetString2(1268132733));
            this.WriteLine(StringTable.GetString2(1268132699));
            this.WriteLine(StringTable.GetString2(1268132673));
            this.WriteLine(string.Format(StringTable.GetString2(1268132661), this.EncodeStringValue(StringTable.GetString2(1268132616))));
            this.WriteLine(string.Format(StringTable.GetString2(1268132613), this.EncodeStringValue(StringTable.GetString2(1268126957))));
            this.WriteLine(string.Format(StringTable.GetString2(1268126922), this.EncodeStringValue(StringTable.GetString2(1268126906))));
            this.WriteLine(string.Format(StringTable.GetString2(1268126861), profileNumber));
            this.WriteLine(StringTable.GetString2(1268126828));
            this.WriteLine(string.Format(StringTable.GetString2(1268126809), metadataNumber));
        }
        this.EndDictionary();
        this.EndObject();
        // A value of -1 marks an object that was never allocated, so only referenced objects are
        // written.
        if (acroFormNumber > -1)
        {
            this.WriteAcroForm(acroFormNumber);
        }
        if (extraDictionaryNumber > -1)
        {
            this.WriteExtraDictionary(extraDictionaryNumber);
        }
        if (profileNumber > -1)
        {
            this.WriteColorProfile(profileNumber);
        }
        if (metadataNumber > -1)
        {
            this.WriteMetadata(metadataNumber, part, conformance);
        }
    }

    /// <summary>
    /// Writes object 2, listing every page in pageObjects, so it must run after all pages have been
    /// added.
    /// </summary>
    private void WritePageTree()
    {
        this.BeginObject(2);
        BeginDictionary();
        this.WriteLine(StringTable.GetString2(1268126785));
        this.WriteText(StringTable.GetString2(1268126774));
        foreach (int pageNumber in pageObjects)
        {
            this.WriteText(pageNumber + StringTable.GetString2(1268131669));
        }
        this.WriteLine(StringTable.GetString2(1267922171));
        this.WriteLine(StringTable.GetString2(1268126759) + pageObjects.Count);
        this.EndDictionary();
        this.EndObject();
    }

    /// <summary>
    /// Writes object 3. Each value goes through EncodeStringValue, so it is encrypted when an
    /// encryptor is active.
    /// </summary>
    private void WriteInfo()
    {
        this.BeginObject(3);
        BeginDictionary();
        this.WriteLine(string.Format(StringTable.GetString2(1268126737), this.EncodeStringValue(document.GetProperties().GetBuiltIn()[BuiltInDocumentProperty.Title])));
        this.WriteLine(string.Format(StringTable.GetString2(1268126720), this.EncodeStringValue(this.GetProducerName())));
        this.WriteLine(string.Format(StringTable.GetString2(1268127220), this.EncodeStringValue(this.GetTitleOrDefault())));
        this.WriteLine(string.Format(StringTable.GetString2(1268127193), this.EncodeStringValue(document.GetProperties().GetBuiltIn()[BuiltInDocumentProperty.Author])));
        this.WriteLine(string.Format(StringTable.GetString2(1268127183), this.EncodeStringValue(document.GetProperties().GetBuiltIn()[BuiltInDocumentProperty.Subject])));
        this.WriteLine(string.Format(StringTable.GetString2(1268127164), this.EncodeStringValue(document.GetProperties().GetBuiltIn()[BuiltInDocumentProperty.Keywords])));
        this.EndDictionary();
        this.EndObject();
    }

    /// <summary>
    /// Builds the XMP packet from fixed lines plus the producer, title, timestamp, part and
    /// conformance. The packet is converted to bytes once, and Length comes from that byte count.
    /// Metadata exists only in advanced mode, where InitializeEncryption creates no encryptor, so
    /// the bytes pass through WriteBytes unchanged and match Length.
    /// </summary>
    private void WriteMetadata(int number, int part, char conformance)
    {
        this.BeginObject(number);
        string producer = this.GetProducerName();
        string title = this.GetTitleOrDefault();
        // Uses the current local time with offset. The same string fills both date entries, so
        // they always agree.
        string timestamp = DateTimeOffset.Now.ToString(StringTable.GetString2(1268127136));
        string s = string.Join(StringTable.GetString2(1267883969), new string[]
        {
            StringTable.GetString2(1268127107),
            string.Format(StringTable.GetString2(1268127055), producer),
            StringTable.GetString2(1268126998),
            StringTable.GetString2(1268127437),
            StringTable.GetString2(1268127357) + string.Format(StringTable.GetString2(1268127339), timestamp),
            StringTable.GetString2(1268127357) + string.Format(StringTable.GetString2(1268127296), timestamp),
            StringTable.GetString2(1268127261),
            StringTable.GetString2(1268127737),
            StringTable.GetString2(1268127718),
            StringTable.GetString2(1268127627),
            StringTable.GetString2(1268127615),
            StringTable.GetString2(1268127587),
            StringTable.GetString2(1268127545),
            StringTable.GetString2(1268127532),
            StringTable.GetString2(1268127511),
            StringTable.GetString2(1268125945),
            string.Format(StringTable.GetString2(1268125933), title),
            StringTable.GetString2(1268125901),
            StringTable.GetString2(1268125872),
            StringTable.GetString2(1268125849),
            StringTable.GetString2(1268127615),
            StringTable.GetString2(1268127587),
            StringTable.GetString2(1268127545),
            StringTable.GetString2(1268125831),
            StringTable.GetString2(1268127737),
            StringTable.GetString2(1268125804),
            StringTable.GetString2(1268125724),
            string.Format(StringTable.GetString2(1268126203), producer),
            StringTable.GetString2(1268127737),
            StringTable.GetString2(1268126161),
            string.Format(StringTable.GetString2(1268126075), part),
            string.Format(StringTable.GetString2(1268126035), conformance),
            StringTable.GetString2(1268127737),
            StringTable.GetString2(1268125989),
            StringTable.GetString2(1268125963),
            StringTable.GetString2(1268126456)
        });
        byte[] array = ByteConverter.ToBytes(s);
        this.BeginDictionary();
        this.WriteLine(StringTable.GetString2(1268126438) + array.Length);
        this.EndDictionary();
        this.BeginStream();
        this.WriteBytes(array, true);
        this.EndStream();
        this.EndObject();
    }

    /// <summary>
    /// Copies the embedded resource straight to output with its own Length. Like the metadata, it
    /// is written only in advanced mode, where no encryptor exists.
    /// </summary>
    private void WriteColorProfile(int number)
    {
        this.BeginObject(number);
        using (Stream stream = ResourceLoader.OpenStream(StringTable.GetString2(1268126385)))
        {
            this.BeginDictionary();
            this.WriteLine(StringTable.GetString2(1268126370));
            this.WriteLine(StringTable.GetString2(1268129944));
            this.WriteLine(StringTable.GetString2(1268129925) + stream.Length);
            this.EndDictionary();
            this.BeginStream();
            stream.CopyTo(output);
            this.EndStream();
        }
        this.EndObject();
    }

    private void WriteExtraDictionary(int number)
    {
        this.BeginObject(number);
        this.BeginDictionary();
        this.WriteLine(StringTable.GetString2(1268126367));
        this.EndDictionary();
        this.EndObject();
    }

    /// <summary>
    /// The owner and user keys are written as hex and never encrypted, since readers need them to
    /// derive the decryption key. The Permissions enum is written as its integer value.
    /// </summary>
    private void WriteEncryptionDictionary(int number)
    {
        this.BeginObject(number);
        this.BeginDictionary();
        this.WriteLine(StringTable.GetString2(1268126331));
        this.WriteLine(string.Format(StringTable.GetString2(1268126307), this.FormatByteArray(encryptor.OwnerKey, false, true)));
        this.WriteLine(string.Format(StringTable.GetString2(1268126302), this.FormatByteArray(encryptor.UserKey, false, true)));
        this.WriteLine(string.Format(StringTable.GetString2(1268126281), (int)encryptor.Permissions));
        if (options.Renderer().GetAlgorithm() == EncryptionAlgorithm.Rc4)
        {
            this.WriteLine(StringTable.GetString2(1268126276));
            this.WriteLine(StringTable.GetString2(1268126257));
        }
        else
        {
            this.WriteLine(StringTable.GetString2(1268126254));
            this.WriteLine(StringTable.GetString2(1268126235));
            this.WriteLine(StringTable.GetString2(1268126224));
        }
        this.EndDictionary();
        this.EndObject();
    }

    /// <summary>
    /// Adds a signature field only when signing is enabled and no existing resource matches
    /// MatchResource. Repeated calls therefore do not add a second one.
    /// </summary>
    private void AddSignatureField()
    {
        if (options.Tuner().IsEnabled())
        {
            if (!resources.Any(DelegateCache.ResourceFilter ?? (DelegateCache.ResourceFilter = new Func<PdfObjectBase, bool>(DelegateCache.Instance.MatchResource))))
            {
                SignatureField item = new SignatureField(this.NextObjectNumber());
                this.resources.Add(item);
            }
        }
    }

    /// <summary>
    /// Takes the first resource matching MatchAnnotation. The as cast yields null, and nothing is
    /// signed, when there is no match or the match is not a SignatureField.
    /// </summary>
    private void ApplySignature()
    {
        SignatureField field = this.resources.Where(DelegateCache.AnnotationFilter ?? (DelegateCache.AnnotationFilter = new Func<PdfObjectBase, bool>(DelegateCache.Instance.MatchAnnotation))).FirstOrDefault() as SignatureField;
        if (field != null)
        {
            field.Sign(this);
        }
    }

    /// <summary>
    /// The encryption dictionary is written first as an ordinary object, so BeginObject records its
    /// offset in the table.
    /// </summary>
    private void WriteCrossReference()
    {
        int encryptionNumber = -1;
        if (encryptor != null)
        {
            encryptionNumber = NextObjectNumber();
            this.WriteEncryptionDictionary(encryptionNumber);
        }
        // The position before the xref keyword is kept and written after the trailer as the offset
        // a reader starts from.
        long position = output.Position;
        this.WriteLine(StringTable.GetString2(1268143953));
        // The count is one more than the recorded objects, covering the line written just before
        // the loop.
        this.WriteLine(StringTable.GetString2(1268126214) + (xrefEntries.Count + 1));
        this.WriteLine(StringTable.GetString2(1268126717));
        // Entries are sorted by the key SelectKey returns. Each line carries the offset formatted
        // by a fixed pattern plus a fixed suffix.
        foreach (XrefEntry entry in xrefEntries.OrderBy(DelegateCache.OffsetSelector ?? (DelegateCache.OffsetSelector = new Func<XrefEntry, int>(DelegateCache.Instance.SelectKey))))
        {
            this.WriteLine(entry.Offset.ToString(StringTable.GetString2(1268126692)) + StringTable.GetString2(1268126674));
        }
        this.WriteLine(StringTable.GetString2(1268143918));
        this.BeginDictionary();
        this.WriteLine(StringTable.GetString2(1268126659) + (xrefEntries.Count + 1));
        this.WriteLine(StringTable.GetString2(1268126654));
        this.WriteLine(StringTable.GetString2(1268126636));
        if (encryptionNumber > -1)
        {
            this.WriteLine(string.Format(StringTable.GetString2(1268126610), encryptionNumber));
        }
        // The same ID text fills both slots of the pair. With no encryptor, a fresh ID is created
        // on each call.
        string text = this.FormatByteArray(this.GetDocumentId(), false, true);
        this.WriteLine(string.Format(StringTable.GetString2(1268126587), text, text));
        this.EndDictionary();
        this.WriteLine(StringTable.GetString2(1268149117));
        this.WriteLine(position.ToString());
        this.WriteText(StringTable.GetString2(1268126568));
    }

    private byte[] GetDocumentId()
    {
        byte[] result;
        if (encryptor != null)
        {
            result = encryptor.DocumentId;
        }
        else
        {
            result = PdfEncryptor.CreateDocumentId();
        }
        return result;
    }

    /// <summary>
    /// Encryption is set up only outside advanced mode and only when a non-empty user password is
    /// given. An empty owner password is passed as null. The algorithm is passed as 1 for AES and 0
    /// otherwise.
    /// </summary>
    private void InitializeEncryption()
    {
        if (!options.IsAdvancedMode() && !string.IsNullOrEmpty(options.Renderer().GetUserPassword()))
        {
            EncryptionSettings settings = options.Renderer();
            this.encryptor = new PdfEncryptor();
            int useAes = (settings.GetAlgorithm() == EncryptionAlgorithm.Aes) ? 1 : 0;
            this.encryptor.Initialize(useAes, 0);
            byte[] userPassword = ByteConverter.ToBytes(settings.GetUserPassword());
            byte[] ownerPassword = (!string.IsNullOrEmpty(settings.GetOwnerPassword())) ? ByteConverter.ToBytes(settings.GetOwnerPassword()) : null;
            this.encryptor.ComputeKeys(userPassword, ownerPassword, (int)settings.GetPermissions());
        }
    }

    /// <summary>
    /// Writes a single page built from the given element. The order of calls matters. Pages come
    /// first so their numbers start at 4. Fields, annotations and records follow, then the catalog,
    /// which allocates more numbers. The page tree needs the full page list, and the
    /// cross-reference table needs every offset. Signing runs last, on the finished in-memory file,
    /// before the copy.
    /// </summary>
    public void WriteDocument(XmlElement2 root, Stream target, ExportOptions exportOptions)
    {
        this.document = ((ChainNode2)root).GetRoot().squ();
        this.options = (PlotSettings)exportOptions;
        this.lastObjectNumber = 3;
        InitializeEncryption();
        using (output = new MemoryStream())
        {
            WriteHeader();
            PageObject page = new PageObject(NextObjectNumber(), root);
            page.WriteTo(this);
            pageObjects.Add(page.GetObjectNumber());
            AddSignatureField();
            WriteFields();
            WriteAnnotations();
            WriteObjects();
            WriteCatalog();
            WritePageTree();
            WriteInfo();
            WriteCrossReference();
            ApplySignature();
            output.Seek(0L, SeekOrigin.Begin);
            output.CopyTo(target);
        }

        // The target must support seeking. It is rewound so the caller can read the PDF from the
        // start.
        target.Seek(0L, SeekOrigin.Begin);
    }

    /// <summary>
    /// Same sequence as the single-element overload, but pages come from paginating the model.
    /// </summary>
    public void WriteDocument(DocumentModel model, Stream target, ExportOptions exportOptions)
    {
        this.document = model;
        this.options = (PlotSettings)exportOptions;
        this.lastObjectNumber = 3;
        InitializeEncryption();
        using (output = new MemoryStream())
        {
            int firstPage;
            int lastPage;
            // With no Weights, the range is Padding up to Padding plus Divisions, exclusive. For
            // example, Padding 2 and Divisions 3 give pages 2, 3 and 4, and 5 is passed as the
            // paginator's limit.
            if (options.Weights().Length == 0)
            {
                firstPage = options.Padding();
                lastPage = options.Padding() + options.Divisions();
            }
            else
            {
                // With Weights {5, 1, 3}, the range is 1 to 6, and the filter below writes pages
                // 1, 3 and 5 while skipping 2 and 4.
                firstPage = options.Weights().Min();
                lastPage = options.Weights().Max() + 1;
            }
            BackgroundLoader paginator = new BackgroundLoader(model, options.Options(), lastPage);
            WriteHeader();
            // The loop is bounded by the paginator's result count rather than lastPage, so it
            // stops early if fewer pages were produced.
            for (int i = firstPage; i < paginator.GetResults().Count; i++)
            {
                if (!(options.Weights().Length != 0 && !options.Weights().Any((int j) => j == i)))
                {
                    PageObject page = new PageObject(NextObjectNumber(), paginator.GetResults()[i].GetElement());
                    page.WriteTo(this);
                    pageObjects.Add(page.GetObjectNumber());
                }
            }
            AddSignatureField();
            WriteFields();
            WriteAnnotations();
            WriteObjects();
            WriteCatalog();
            WritePageTree();
            WriteInfo();
            WriteCrossReference();
            ApplySignature();
            output.Seek(0L, SeekOrigin.Begin);
            output.CopyTo(target);
        }

        target.Seek(0L, SeekOrigin.Begin);
    }

    [Serializable]
    private sealed partial class DelegateCache
    {
        public static Func<PdfObjectBase, bool> ResourceFilter;
        public static Func<PdfObjectBase, bool> AnnotationFilter;
        public static Func<XrefEntry, int> OffsetSelector;
        public static readonly DelegateCache Instance = new DelegateCache();
    }

    public struct ObjectReference
    {
        public int ObjectNumber;

        public byte Generation;

        public byte Kind;

        public byte Flags;

        public Size2 Target;
    }

    /// <summary>
    /// Offset is the output position captured in BeginObject, and EntryNumber is the object number
    /// passed to it.
    /// </summary>
    private struct XrefEntry
    {
        public long Offset;

        public int EntryNumber;
    }
}
