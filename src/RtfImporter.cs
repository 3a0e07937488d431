/*
 * Turns RTF bytes into document nodes. RtfTokenizer splits the bytes into control words, brace
 * groups, the \* marker and text bytes; Parse keeps a stack of ParserState frames, one per open
 * group, each naming the RtfDestination that receives keywords through HandleKeyword and text
 * through AppendText. When a closing brace ends a destination, EndGroup calls its Complete, pops
 * the frame, then calls Commit, and many destinations gather results from finished child
 * destinations in OnChildComplete. Font, color, style and list tables built this way live on the
 * importer for later content. Load fills a new DocumentModel from a stream; ParseText returns
 * nodes for an existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class RtfImporter : DocumentReaderBase
{
    /// <summary>
    /// Static lookup built once per process by the static constructor: 35 integer keys between 0
    /// and 255, each mapped to a code page number. Keys are not contiguous, so a lookup must allow
    /// for a missing key, and several keys share one value, for example 178, 179 and 180 all map to
    /// 1256.
    /// </summary>
    private static Dictionary<int, int> codePages;

    /// <summary>
    /// Created afresh by Load or ParseText from the full input bytes; Parse and the nested
    /// destinations read tokens from it, and only one token can be pushed back at a time.
    /// </summary>
    private RtfTokenizer tokenizer;

    /// <summary>
    /// The model being filled: Load creates a new one, ParseText writes into the caller's document.
    /// Destinations reach it through their owner field.
    /// </summary>
    private DocumentModel document;

    /// <summary>
    /// Created once in the constructor and reused as the destination of the bottom frame; EndGroup
    /// completes it when the outermost group closes, and ParseText reads its nodes directly.
    /// </summary>
    private ContentDestination rootDestination;

    /// <summary>
    /// Fallback charset used when a frame's character.charset is null, as in StyleNameDestination
    /// when it builds a TextRun; it starts at 0.
    /// </summary>
    private int defaultCharset;

    /// <summary>
    /// Key into fonts that StyleNameDestination.Commit reads after the font table, to choose the
    /// font run assigned to asciiFont, highAnsiFont and complexFont. Starts at 0, so entry 0 is
    /// chosen unless something changes it.
    /// </summary>
    private int defaultFontIndex;

    /// <summary>
    /// Key into fonts that StyleNameDestination.Commit uses to pick eastAsiaFont, separately from
    /// the other three script fonts.
    /// </summary>
    private int defaultEastAsiaFontIndex;

    /// <summary>
    /// The four theme indices are keys into fonts; ParagraphStyleDestination swaps the current
    /// script fonts to these entries while a style group is open, and only when an entry exists.
    /// </summary>
    private int themeComplexFontIndex;

    private int themeAsciiFontIndex;

    private int themeHighAnsiFontIndex;

    private int themeEastAsiaFontIndex;

    private System.Globalization.CultureInfo defaultCulture;

    private System.Globalization.CultureInfo eastAsiaCulture;

    private System.Globalization.CultureInfo complexCulture;

    /// <summary>
    /// Current font run per script slot. The constructor gives each a TextRun with an empty name
    /// and charset 0, so code that falls back to them, such as FieldDestination with an unknown
    /// font index, always has a non-null run.
    /// </summary>
    private TextRun asciiFont;

    private TextRun highAnsiFont;

    private TextRun complexFont;

    private TextRun eastAsiaFont;

    /// <summary>
    /// Black from the constructor until ColorTableDestination.Commit replaces it with color table
    /// entry 0, if that entry exists.
    /// </summary>
    private Color2 defaultColor;

    /// <summary>
    /// Font table keyed by the font index of the frame that read the name. StyleNameDestination
    /// writes here, and a later name for the same index replaces the earlier entry.
    /// </summary>
    private Dictionary<int, TextRun> fonts;

    /// <summary>
    /// Color table keyed by position: ColorTableDestination uses the current Count as the next key,
    /// so keys run 0, 1, 2 without gaps. GetColor still answers Auto for key 0 whatever is stored
    /// there.
    /// </summary>
    private Dictionary<int, Color2> colors;

    /// <summary>
    /// Style sheet keyed by style index. Values are OwnerBinding, TableElement or
    /// ListLevelDefinition, and readers check the runtime type before using an entry, because one
    /// index could have been defined with another kind.
    /// </summary>
    private Dictionary<int, IChart> styleTable;

    /// <summary>
    /// List templates keyed by list id. ContainerDestination adds parsed definitions under their
    /// own id; FieldDestination adds templates it generates under the largest existing key plus
    /// one, or 1 when empty.
    /// </summary>
    private Dictionary<int, ListTemplate> listTemplates;

    /// <summary>
    /// List overrides keyed by override id, filled by ListOverrideDestination only for entries that
    /// have both an id and a resolved template.
    /// </summary>
    private Dictionary<int, ListState> listOverrides;

    /// <summary>
    /// Links a paragraph style to the template level that names it; BookmarkDestination fills it
    /// when a level carries a style reference that SetStyle resolved.
    /// </summary>
    private Dictionary<ListLevelDefinition, ListLevel> levelStyles;

    /// <summary>
    /// Created lazily by FieldDestination the first time a multi-level field needs it, then reused
    /// by every later multi-level field of this importer.
    /// </summary>
    private ListTemplate defaultNumberingTemplate;

    /// <summary>
    /// Single-level templates generated by FieldDestination, in creation order; reuse searches them
    /// from the end, so the most recent match wins.
    /// </summary>
    private List<ListTemplate> createdListTemplates;

    /// <summary>
    /// Every culture the runtime reports, keyed by LCID; filled in the constructor.
    /// </summary>
    private Dictionary<int, System.Globalization.CultureInfo> cultures;

    /// <summary>
    /// Every encoding the runtime reports, keyed by code page; filled in the constructor.
    /// </summary>
    private Dictionary<int, System.Text.EncodingInfo> encodings;

    public FieldInfo2 Styles;

    /// <summary>
    /// Author names in table order; a revision's author number is an index into this list, so
    /// RevisionDateDestination resolves authors only after FontTableEntryDestination has filled it.
    /// </summary>
    private List<string> revisionAuthors;

    private Dictionary<string, FieldInfo2> fieldInfos;

    /// <summary>
    /// Metadata object given fixed values in the constructor.
    /// </summary>
    private DocumentMetadata defaultMetadata;

    /// <summary>
    /// Where top-level node groups are collected: the document's own collection in Load, a fresh
    /// caller-side list in ParseText.
    /// </summary>
    private System.Collections.Generic.IList<NodeGroup> targetNodes;

    /// <summary>
    /// One frame per open brace group, plus the bottom frame Parse pushes for the root. An empty
    /// stack ends Parse; CurrentState throws if called on an empty stack.
    /// </summary>
    private System.Collections.Generic.Stack<ParserState> states;

    static RtfImporter()
    {
        // Keys must be distinct: Dictionary.Add throws ArgumentException on a duplicate, which
        // would make the static constructor fail and the whole type unusable.
        codePages = new System.Collections.Generic.Dictionary<int, int>();
        codePages.Add(0, 1252);
        codePages.Add(1, 0);
        codePages.Add(2, 42);
        codePages.Add(77, 10000);
        codePages.Add(78, 10001);
        codePages.Add(79, 10003);
        codePages.Add(80, 10008);
        codePages.Add(81, 10002);
        codePages.Add(82, 10002);
        codePages.Add(83, 10005);
        codePages.Add(84, 10004);
        codePages.Add(85, 10006);
        codePages.Add(86, 10081);
        codePages.Add(87, 10021);
        codePages.Add(88, 10029);
        codePages.Add(89, 10007);
        codePages.Add(128, 932);
        codePages.Add(129, 949);
        codePages.Add(130, 1361);
        codePages.Add(134, 936);
        codePages.Add(136, 950);
        codePages.Add(161, 1253);
        codePages.Add(162, 1254);
        codePages.Add(163, 1258);
        codePages.Add(177, 1255);
        codePages.Add(178, 1256);
        codePages.Add(179, 1256);
        codePages.Add(180, 1256);
        codePages.Add(181, 1255);
        codePages.Add(186, 1257);
        codePages.Add(204, 1251);
        codePages.Add(222, 874);
        codePages.Add(238, 1250);
        codePages.Add(254, 437);
        codePages.Add(255, 850);
    }

    public RtfImporter()
    {
        // The stack starts empty; Parse pushes the bottom frame, so CurrentState must not be
        // called before Parse begins.
        states = new System.Collections.Generic.Stack<ParserState>();
        this.defaultFontIndex = 0;
        this.defaultEastAsiaFontIndex = 0;
        this.defaultCharset = 0;
        this.defaultCulture = null;
        this.eastAsiaCulture = null;
        this.complexCulture = null;
        // Empty-named placeholder runs, replaced once the font table commits and the default
        // indices resolve to real entries.
        this.asciiFont = new TextRun() { Name = string.Empty, Charset = 0 };
        this.highAnsiFont = new TextRun() { Name = string.Empty, Charset = 0 };
        this.complexFont = new TextRun() { Name = string.Empty, Charset = 0 };
        this.eastAsiaFont = new TextRun() { Name = string.Empty, Charset = 0 };
        this.defaultColor = Color2.Black;
        this.fonts = new System.Collections.Generic.Dictionary<int, TextRun>();
        this.colors = new System.Collections.Generic.Dictionary<int, Color2>();
        this.styleTable = new System.Collections.Generic.Dictionary<int, IChart>();
        this.listTemplates = new System.Collections.Generic.Dictionary<int, ListTemplate>();
        this.listOverrides = new System.Collections.Generic.Dictionary<int, ListState>();
        this.levelStyles = new System.Collections.Generic.Dictionary<ListLevelDefinition, ListLevel>();
        this.defaultNumberingTemplate = null;
        this.createdListTemplates = new System.Collections.Generic.List<ListTemplate>();
        this.revisionAuthors = new System.Collections.Generic.List<string>();
        this.Styles = null;
        this.fieldInfos = new System.Collections.Generic.Dictionary<string, FieldInfo2>();
        this.cultures = new System.Collections.Generic.Dictionary<int, System.Globalization.CultureInfo>();
        // The indexer overwrites, so when two cultures report the same LCID the one enumerated
        // last is kept.
        foreach (System.Globalization.CultureInfo culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures))
        {
            this.cultures[culture.LCID] = culture;
        }

        this.encodings = new System.Collections.Generic.Dictionary<int, System.Text.EncodingInfo>();
        // Same overwrite rule for encodings that share a code page number.
        foreach (System.Text.EncodingInfo encoding in System.Text.Encoding.GetEncodings())
        {
            this.encodings[encoding.CodePage] = encoding;
        }

        // The default metadata receives fixed constants: Left is 42.525 * 2.0 = 85.05, Top and one
        // other value are 56.7, one value is 42.5, and three values are set to 0.
        this.defaultMetadata = new DocumentMetadata();
        this.defaultMetadata.afem((arp)24);
        this.defaultMetadata.ambx().Left = 42.525 * 2.0d;
        this.defaultMetadata.ambx().aauk(42.5 * 1.0d);
        this.defaultMetadata.ambx().Top = 56.7 * 1.0d;
        this.defaultMetadata.ambx().aaug(56.7 * 1.0d);
        this.defaultMetadata.ambx().aauj(0.0d);
        this.defaultMetadata.ambx().aauh(0.0d);
        this.defaultMetadata.ambx().aaui(0.0d);
        // The root destination is created last, with this importer as its owner, so its
        // construction can rely on the fields set above.
        this.rootDestination = new ContentDestination(this);
    }

    /// <summary>
    /// Returns the frame for the innermost open group. Complete methods called from EndGroup see
    /// the closing group's own frame; Commit methods see the parent frame, because EndGroup pops in
    /// between.
    /// </summary>
    private ParserState CurrentState()
    {
        ParserState state = this.states.Peek();
        return state;
    }

    /// <summary>
    /// Resolves a color index read from a keyword. Index 0 always yields Color2.Auto, a stored
    /// index yields its color, and any other index yields Color2.Empty; for example index 5 with
    /// only three table entries gives Empty.
    /// </summary>
    private Color2 GetColor(int index)
    {
        Color2 found;
        bool isAuto = index == 0;
        Color2 result;
        if (isAuto)
        {
            result = Color2.Auto;
        }
        else
        {
            bool known = this.colors.TryGetValue(index, out found);
            if (known)
            {
                result = found;
            }
            else
            {
                result = Color2.Empty;
            }
        }

        return result;
    }

    /// <summary>
    /// Handles a closing brace. If the group being closed owns a different destination than its
    /// parent frame, that destination is finished: Complete, then pop, then Commit; otherwise only
    /// the frame is popped, dropping the formatting changes made inside the group.
    /// </summary>
    private void EndGroup()
    {
        RtfDestination destination = this.CurrentState().destination;
        // One frame left means this brace closes the outermost group, and the whole document is
        // finished here.
        bool isLast = this.states.Count == 1;
        if (isLast)
        {
            // A keyword handler may have given the bottom frame a destination other than the root;
            // that destination is completed first so its content is final before the root
            // completes.
            bool isNotRoot = destination != this.rootDestination;
            if (isNotRoot)
            {
                destination.Complete();
            }

            // The root is completed, and only when alln() still yields nodes afterwards is
            // abxu(false) called on it.
            this.rootDestination.Complete();
            bool hasContent = this.rootDestination.alln().Count() > 0;
            if (hasContent)
            {
                this.rootDestination.abxu(false);
            }

            // Popping the last frame empties the stack, which stops the loop in Parse and the
            // closing loop in Load.
            this.states.Pop();
        }
        else
        {
            // The frame below the top is the parent; a different destination there means this
            // group opened its own destination.
            bool destinationEnds = this.CurrentState().parent.destination != destination;
            if (destinationEnds)
            {
                // Complete runs while the group's frame is still on top, so it reads the group's
                // formatting; after the pop, Commit runs against the parent frame, which is where
                // header, footer and table-part destinations add their BodyPart.
                destination.Complete();
                this.states.Pop();
                destination.Commit();
            }
            else
            {
                // Same destination as the parent: the group only scoped formatting, so popping its
                // frame is all that is needed.
                this.states.Pop();
            }
        }
    }

    /// <summary>
    /// Handles an opening brace by pushing a frame built from the current one (see the copying
    /// ParserState constructor), so the new group inherits the destination and formatting. Throws
    /// if no frame is open.
    /// </summary>
    private void BeginGroup()
    {
        this.states.Push(new ParserState(this.document, this.CurrentState()));
    }

    /// <summary>
    /// Main token loop. It seeds the bottom frame and document defaults, then routes each token to
    /// the current destination or to the group-stack helpers until input ends or the stack empties.
    /// </summary>
    private void Parse()
    {
        // The bottom frame uses rootDestination; Load has already consumed the opening brace and
        // the first keyword, so this frame takes the place of that first group.
        this.states.Push(new ParserState(this.document, this.rootDestination));
        // Calls the static acqi handler on the root with no parameter, the same handler the
        // keyword table binds to one key, so its setup happens before any input.
        ContentDestination.acqi(this.rootDestination, null);
        // Document defaults are set before reading, so any matching keywords in the input override
        // them.
        this.document.alqp().advb((agj)1);
        this.document.alqp().advd(false);

        this.document.alqj().aaku(12d);
        this.document.alqj().aakw(StringTable.GetString2(1267805393));

        this.document.alqk().snt(0.0d);
        this.document.alqk().sns(0.0d);
        this.document.alqk().snp((Alignment)2);
        this.document.alqk().snq(1.0d);

        // Initial values for the bottom frame: unicodeSkip 1 and imj 12, the same imj field a
        // FieldDestination keyword sets from half its parameter. Nested frames copy them.
        this.CurrentState().character.unicodeSkip = 1;
        this.CurrentState().characterFormat.imj = 12;

        // Reused for every run of text bytes, so one allocation serves the whole parse.
        System.IO.MemoryStream buffer = new System.IO.MemoryStream();
        // True only between a \* marker and the next token; it decides whether an unknown keyword
        // skips its group.
        bool ignorable = false;
        dha token = this.tokenizer.NextToken();
        // Stops at end of input (token 0) or once the last frame is popped, so trailing bytes
        // after the final closing brace are never read.
        while (this.states.Count > 0 && token != (dha)0)
        {
            switch (token)
            {
                case (dha)1:
                {
                    // The keyword and its optional numeric parameter go to the innermost
                    // destination, which returns false when it does not know the keyword.
                    bool unhandled = !this.CurrentState().destination.HandleKeyword(this.tokenizer.Keyword(), this.tokenizer.Parameter());
                    if (unhandled)
                    {
                        // An unknown keyword right after \* makes the rest of its group be
                        // ignored. SkipGroup consumes tokens through the matching closing brace,
                        // which EndGroup then never sees, so the frame pushed at the opening brace
                        // is popped here, without Complete or Commit.
                        if (ignorable)
                        {
                            this.tokenizer.SkipGroup();
                            this.states.Pop();
                        }
                    }

                    // The \* flag covers only the first keyword after it; known or not, later
                    // keywords are handled normally.
                    ignorable = false;
                    break;
                }

                case (dha)5:
                {
                    // Consecutive text-byte tokens are gathered so the destination gets a whole
                    // run at once; for example plain a, an escaped \'e9 and plain b reach
                    // AppendText as three bytes in one call. The loop stops on the first other
                    // token.
                    do
                    {
                        buffer.WriteByte((byte)this.tokenizer.Parameter().Value);
                        token = this.tokenizer.NextToken();
                    }
                    while (token == (dha)5);

                    // The loop read one token too many; PushBack makes the NextToken call at the
                    // end of this iteration return it again with its keyword and parameter intact.
                    this.tokenizer.PushBack();
                    // GetBuffer exposes the internal array, which may be longer than the data, so
                    // the real length is passed separately.
                    byte[] data = buffer.GetBuffer();
                    this.CurrentState().destination.AppendText(data, (int)buffer.Length);
                    // Resets the buffer for the next run without reallocating.
                    buffer.SetLength(0L);
                    break;
                }

                case (dha)2:
                {
                    // A group opening right after \* cancels the marker; only a keyword can use
                    // it.
                    ignorable = false;
                    this.BeginGroup();
                    break;
                }

                case (dha)3:
                {
                    ignorable = false;
                    this.EndGroup();
                    break;
                }

                case (dha)4:
                {
                    // Sets the \* flag for the next token only.
                    ignorable = true;
                    break;
                }
            }

            // Advances to the next token, or replays the pushed-back one after a text run.
            token = this.tokenizer.NextToken();
        }
    }

    /// <summary>
    /// Reads the whole stream, checks the RTF header, parses into a new document and closes any
    /// groups left open. The handler must be a LegacyParseOptions, because its joz() encoding is
    /// used for the reader.
    /// </summary>
    public DocumentModel Load(System.IO.Stream stream, ContentHandler handler)
    {
        // The as-cast yields null for other handler types, and calling joz() on it would throw.
        // Disposing the BinaryReader also closes the caller's stream.
        using (var reader = new System.IO.BinaryReader(stream, (handler as LegacyParseOptions).joz()))
        {
            // All bytes from the current stream position are read at once; the length is cast to
            // int, so inputs over int.MaxValue bytes are not supported.
            this.tokenizer = new RtfTokenizer(reader.ReadBytes((int)stream.Length));
        }

        // The data must begin with an opening brace followed directly by a control word equal to a
        // fixed string-table value; the || chain stops at the first mismatch. Both tokens are
        // consumed here, which is why Parse starts without a BeginGroup.
        bool invalid = this.tokenizer.NextToken() != (dha)2 || this.tokenizer.NextToken() != (dha)1 || this.tokenizer.Keyword() != StringTable.GetString2(1267944757);
        if (invalid)
        {
            throw new System.IO.IOException(StringTable.GetString2(1268122287));
        }

        // A new document is set up before parsing, and its node collection becomes the target for
        // top-level groups.
        this.document = new DocumentModel();
        this.document.alqp().advc(12);
        this.targetNodes = this.document.alqi();
        this.Parse();
        // Unbalanced input can end with groups still open. Each is closed as if its brace had
        // appeared, so every open destination still gets Complete and Commit, and the last call
        // completes the root.
        bool hasOpenGroups = this.states.Count > 0;
        if (hasOpenGroups)
        {
            do
            {
                this.EndGroup();
            }
            while (this.states.Count > 0);
        }

        DocumentModel result = this.document;
        return result;
    }

    /// <summary>
    /// Parses an RTF fragment into nodes for an existing document. Unlike Load there is no header
    /// check, top-level groups go to a private list, and the bottom frame is left for the code
    /// below rather than being closed by EndGroup.
    /// </summary>
    public System.Collections.Generic.IEnumerable<TreeNode> ParseText(DocumentModel target, string text, ContentHandler handler)
    {
        System.Collections.Generic.List<TreeNode> nodes = new System.Collections.Generic.List<TreeNode>();
        // Null or empty text returns an empty list and leaves the tokenizer and document fields
        // untouched.
        bool isEmpty = System.String.IsNullOrEmpty(text);
        System.Collections.Generic.IEnumerable<TreeNode> result;
        if (isEmpty)
        {
            result = nodes;
        }
        else
        {
            // The text is turned into bytes with the handler's joz() encoding, so non-ASCII
            // characters must be representable in it; the handler must be a LegacyParseOptions.
            this.tokenizer = new RtfTokenizer((handler as LegacyParseOptions).joz().GetBytes(text));
            this.document = target;
            // Top-level groups go to this local list rather than the document, so nothing is added
            // to the document body directly.
            System.Collections.Generic.List<NodeGroup> groups = new System.Collections.Generic.List<NodeGroup>();
            this.targetNodes = groups;
            this.Parse();
            // Open frames above the bottom one are closed normally; the bottom frame, if still
            // open, is left so its root completion can be done below.
            bool hasOpenGroups = this.states.Count > 1;
            if (hasOpenGroups)
            {
                do
                {
                    this.EndGroup();
                }
                while (this.states.Count > 1);
            }

            // When top-level groups were produced, the root is completed, remaining nodes pass
            // through abxu(false), and the groups are returned.
            bool hasGroups = this.targetNodes.Count > 0;
            if (hasGroups)
            {
                this.rootDestination.Complete();
                bool hasContent = this.rootDestination.alln().Count() > 0;
                if (hasContent)
                {
                    this.rootDestination.abxu(false);
                }

                nodes.AddRange(groups);
            }
            else
            {
                // Without groups, alln() is checked before completing; if it yields nodes they are
                // returned after Complete, otherwise allo() supplies the result.
                bool hasContent = this.rootDestination.alln().Count() > 0;
                if (hasContent)
                {
                    this.rootDestination.Complete();
                    nodes.AddRange(this.rootDestination.alln());
                }
                else
                {
                    nodes.AddRange(this.rootDestination.allo());
                }
            }

            result = nodes;
        }

        return result;
    }

    private abstract partial class RtfDestination
    {
        /// <summary>
        /// The importer whose tables, document and state stack this destination reads and writes.
        /// </summary>
        public RtfImporter owner;

        /// <summary>
        /// Null from the constructor; FieldInstructionDestination and ListTableDestination call
        /// through it, so those need it set before use.
        /// </summary>
        public RtfDestination parent;

        protected RtfDestination(RtfImporter owner)
        {
            this.owner = owner;
            this.parent = null;
        }
    }

    /// <summary>
    /// Gathers six date and time parts from keywords; its subclasses differ only by type, which is
    /// how parents such as DocumentInfoDestination tell them apart.
    /// </summary>
    private class DateTimeDestination : RtfDestination
    {
        private int year;

        private int month;

        private int day;

        private int hour;

        private int minute;

        private int second;

        public DateTimeDestination(RtfImporter owner) : base(owner)
        {
        }

        /// <summary>
        /// Any invalid combination, including parts never set (month 0, day 0), makes the DateTime
        /// constructor throw; the catch turns that into default(DateTime), midnight of 1 January
        /// year 1. For example month 13 yields that value.
        /// </summary>
        public System.DateTime ToDateTime()
        {
            try
            {
                return new System.DateTime(this.year, this.month, this.day, this.hour, this.minute, this.second);
            }
            catch
            {
                return default(System.DateTime);
            }
        }

        /// <summary>
        /// Each of the six keywords stores its parameter, or 0 when the keyword has none; anything
        /// else goes to the base handler.
        /// </summary>
        public override bool HandleKeyword(string keyword, int? parameter)
        {
            if (keyword == StringTable.GetString2(1268122260))
            {
                this.year = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122243))
            {
                this.month = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122234))
            {
                this.day = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267853164))
            {
                this.hour = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267769127))
            {
                this.minute = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122225))
            {
                this.second = parameter.GetValueOrDefault(0);
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }
    }

    /// <summary>
    /// Its Complete writes the closing group's acus(true) result to the document through adoc,
    /// while the group's frame is still on top.
    /// </summary>
    private sealed class ParagraphEndDestination : RtfDestination
    {
        public ParagraphEndDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Complete()
        {
            this.owner.document.adoc(this.owner.CurrentState().acus(true));
        }

        /// <summary>
        /// Overridden empty, so the base Commit does nothing for this destination.
        /// </summary>
        public override void Commit()
        {
        }
    }

    /// <summary>
    /// Has no behavior of its own; ParagraphFormatDestination recognises it by type and keeps its
    /// text as targetText.
    /// </summary>
    private sealed class TargetTextDestination : TextDestination
    {
        public TargetTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Collects field result content. It records whether the last paragraph was still open when the
    /// group ended, which FieldCodeDestination uses to decide on a trailing paragraph break.
    /// </summary>
    private sealed class ListDestination : ContentDestination
    {
        private bool lastParagraphClosed;

        public ListDestination(RtfImporter owner) : base(owner)
        {
            // True until Complete finds open nodes; a result group that ends after a finished
            // paragraph keeps it true.
            this.lastParagraphClosed = true;
        }

        public bool IsLastParagraphClosed()
        {
            bool result = this.lastParagraphClosed;
            return result;
        }

        /// <summary>
        /// Replaces the base Complete: when nodes are still open at the end of the group, the flag
        /// is cleared and abxv() is called.
        /// </summary>
        public override void Complete()
        {
            bool hasOpenNodes = this.openNodes.Count > 0;
            if (hasOpenNodes)
            {
                this.lastParagraphClosed = false;
                this.abxv();
            }
        }
    }

    /// <summary>
    /// Collects form-field settings from keywords and child text destinations, then builds one
    /// properties object in CreateProperties. FieldCodeDestination calls that when this destination
    /// finishes inside a field.
    /// </summary>
    private sealed class ParagraphFormatDestination : RtfDestination
    {
        private int fieldKind;

        private FieldFormat format;

        private string caption;

        private bool notLocked;

        private string title;

        private string tooltip;

        private bool shown;

        private bool editable;

        private string label;

        private string description;

        private bool enabled;

        private string defaultText;

        private string targetText;

        private int? maxLength;

        private double? checkSize;

        private int defaultIndex;

        private int? resultIndex;

        private System.Collections.Generic.List<string> items;

        public ParagraphFormatDestination(RtfImporter owner) : base(owner)
        {
            this.items = new System.Collections.Generic.List<string>();
            // Fields not set here start at the language defaults: false, null, 0 or a null string.
            this.shown = (this.editable = false);
            this.maxLength = null;
            this.checkSize = null;
        }

        /// <summary>
        /// The fieldKind keyword selects the object: 1 builds CheckBoxProperties, 2 builds
        /// ComboBoxProperties with the collected items, and any other value, including none, builds
        /// a CommentInfo text input. Common settings are applied to all three afterwards.
        /// </summary>
        public PropertyHolderBase CreateProperties()
        {
            PropertyHolderBase properties;
            switch (this.fieldKind)
            {
                case 1:
                    CheckBoxProperties checkBox = new CheckBoxProperties(null);
                    checkBox.vjr(this.checkSize);
                    properties = checkBox;
                    break;
                case 2:
                    ComboBoxProperties comboBox = new ComboBoxProperties(null);
                    foreach (string item in this.items)
                    {
                        comboBox.ajit().Add(item);
                    }

                    comboBox.rxm(this.defaultIndex);
                    comboBox.rxm(this.resultIndex);
                    properties = comboBox;
                    break;
                default:
                    CommentInfo textInput = new CommentInfo(null);
                    // Without a length keyword the text input gets int.MaxValue.
                    textInput.adgz(this.maxLength.GetValueOrDefault(System.Int32.MaxValue));
                    textInput.adgz(this.format);
                    textInput.adgz(this.defaultText);
                    textInput.adha(this.targetText);
                    properties = textInput;
                    break;
            }

            // Stored flags are inverted where needed: Locked is true unless the not-locked keyword
            // had a non-zero value, Hidden is true unless the shown keyword appeared, ReadOnly is
            // true unless the editable keyword appeared.
            properties.SetEnabled(this.enabled);
            properties.SetLocked(!this.notLocked);
            properties.mtx(this.label);
            properties.SetDescription(this.description);
            properties.SetTitle(this.title);
            properties.SetHidden(!this.shown);
            properties.SetReadOnly(!this.editable);
            properties.SetCaption(this.caption);
            properties.SetTooltip(this.tooltip);
            return properties;
        }

        /// <summary>
        /// Each recognised keyword stores one setting and returns true; others go to the base
        /// handler.
        /// </summary>
        public override bool HandleKeyword(string keyword, int? parameter)
        {
            if (keyword == StringTable.GetString2(1268122183))
            {
                this.fieldKind = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122162))
            {
                // Any non-zero parameter counts as set; a missing parameter counts as 0.
                this.notLocked = (parameter.GetValueOrDefault(0) != 0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122157))
            {
                this.format = (FieldFormat)parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122141))
            {
                this.enabled = (parameter.GetValueOrDefault(0) != 0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122126))
            {
                // A keyword without a parameter stores int.MaxValue rather than leaving the value
                // null.
                this.maxLength = new int?(parameter.GetValueOrDefault(int.MaxValue));
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122623))
            {
                // The parameter is halved, so 20 gives 10.0; without a parameter the size becomes
                // 0.0, not null.
                this.checkSize = new double?(parameter.GetValueOrDefault(0) / 2.0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122603))
            {
                this.defaultIndex = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122596))
            {
                this.resultIndex = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122576))
            {
                // These two keywords ignore their parameter and only switch a flag on.
                this.shown = true;
                return true;
            }
            else if (keyword == StringTable.GetString2(1268122560))
            {
                this.editable = true;
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        /// <summary>
        /// Child destinations are told apart by runtime type; each listed type is a separate sealed
        /// TextDestination subclass, so at most one branch matches, and children of other types are
        /// ignored.
        /// </summary>
        public override void OnChildComplete(RtfDestination child)
        {
            bool isItem = child is ListTextDestination;
            if (isItem)
            {
                // Each list-text child adds one entry, so items keep the order of the child
                // groups.
                this.items.Add(((TextDestination)child).aczk());
            }
            else
            {
                bool isCaption = child is LabelDestination;
                if (isCaption)
                {
                    this.caption = ((TextDestination)child).aczk();
                }
                else
                {
                    bool isDefaultText = child is ListLevelTextDestination;
                    if (isDefaultText)
                    {
                        this.defaultText = ((TextDestination)child).aczk();
                    }
                    else
                    {
                        bool isTargetText = child is TargetTextDestination;
                        if (isTargetText)
                        {
                            this.targetText = ((TextDestination)child).aczk();
                        }
                        else
                        {
                            bool isTitle = child is FontTableDestination;
                            if (isTitle)
                            {
                                this.title = ((TextDestination)child).aczk();
                            }
                            else
                            {
                                bool isTooltip = child is ListTableDestination;
                                if (isTooltip)
                                {
                                    this.tooltip = ((TextDestination)child).aczk();
                                }
                                else
                                {
                                    bool isLabel = child is ManagerDestination;
                                    if (isLabel)
                                    {
                                        this.label = ((TextDestination)child).aczk();
                                    }
                                    else
                                    {
                                        bool isDescription = child is ContentTextDestination;
                                        if (isDescription)
                                        {
                                            this.description = ((TextDestination)child).aczk();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Has no behavior of its own; DocumentInfoDestination recognises it by type and writes its
    /// text to the HyperlinkBase document property.
    /// </summary>
    private sealed class HyperlinkBaseDestination : TextDestination
    {
        public HyperlinkBaseDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Builds one ListLevel from keywords and two child texts. BookmarkDestination and
    /// ShadingDestination read its level, restartAfterPrevious and styleLink after it finishes.
    /// </summary>
    private sealed class BorderDestination : RtfDestination
    {
        /// <summary>
        /// Shared keyword table, looked up by exact keyword string. Two pairs of keys share a
        /// setter (SetNumberFormat and SetJustification).
        /// </summary>
        private static Dictionary<string, PropertySetter> setters;

        public ListLevel level;

        public bool? restartAfterPrevious;

        public ListLevelDefinition styleLink;

        private string levelText;

        private string levelNumbers;

        static BorderDestination()
        {
            // Every key must be distinct; a duplicate would make Dictionary.Add throw and the
            // static constructor fail.
            setters = new System.Collections.Generic.Dictionary<string, PropertySetter>();
            setters.Add(StringTable.GetString2(1267835383), new PropertySetter(SetStartAt));
            setters.Add(StringTable.GetString2(1267834949), new PropertySetter(SetNumberFormat));
            setters.Add(StringTable.GetString2(1267834934), new PropertySetter(SetNumberFormat));
            setters.Add(StringTable.GetString2(1267834918), new PropertySetter(SetJustification));
            setters.Add(StringTable.GetString2(1267834896), new PropertySetter(SetJustification));
            setters.Add(StringTable.GetString2(1267835193), new PropertySetter(SetLegal));
            setters.Add(StringTable.GetString2(1267835176), new PropertySetter(SetRestart));
            setters.Add(StringTable.GetString2(1267834881), new PropertySetter(SetFollow));
            setters.Add(StringTable.GetString2(1267835276), new PropertySetter(SetIndent));
            setters.Add(StringTable.GetString2(1267835293), new PropertySetter(SetSpace));
            setters.Add(StringTable.GetString2(1267835337), new PropertySetter(SetFlag));
            // This key is also registered in the content keyword table; each table is consulted
            // only by its own destination, so the active destination decides what the keyword
            // does.
            setters.Add(StringTable.GetString2(1267947941), new PropertySetter(SetStyle));
        }

        public BorderDestination(RtfImporter owner) : base(owner)
        {
            // Starts from a fresh ListLevel(0); keyword setters change it in place.
            this.level = new ListLevel(0);
            this.restartAfterPrevious = null;
            this.styleLink = null;
        }

        private static void SetStartAt(BorderDestination destination, int? value)
        {
            destination.level.aeed(value.GetValueOrDefault(0));
        }

        /// <summary>
        /// Parameters 0 and 5 both give BulletKind 0, 1 to 4 keep their number, 23 gives 10, and
        /// anything else gives 11; for example 7 gives 11 and a missing parameter gives 0.
        /// </summary>
        private static void SetNumberFormat(BorderDestination destination, int? value)
        {
            switch (value.GetValueOrDefault(0))
            {
                case 0:
                case 5:
                    destination.level.aeec((BulletKind)0);
                    break;
                case 1:
                    destination.level.aeec((BulletKind)1);
                    break;
                case 2:
                    destination.level.aeec((BulletKind)2);
                    break;
                case 3:
                    destination.level.aeec((BulletKind)3);
                    break;
                case 4:
                    destination.level.aeec((BulletKind)4);
                    break;
                case 23:
                    destination.level.aeec((BulletKind)10);
                    break;
                default:
                    destination.level.aeec((BulletKind)11);
                    break;
            }
        }

        /// <summary>
        /// Only 1 and 2 are kept; every other value, including negatives and a missing parameter,
        /// gives 0.
        /// </summary>
        private static void SetJustification(BorderDestination destination, int? value)
        {
            switch (value.GetValueOrDefault(0))
            {
                case 1:
                    destination.level.aeec((Alignment3)1);
                    break;
                case 2:
                    destination.level.aeec((Alignment3)2);
                    break;
                default:
                    destination.level.aeec((Alignment3)0);
                    break;
            }
        }

        /// <summary>
        /// True only for exactly 1, so 2 gives false.
        /// </summary>
        private static void SetLegal(BorderDestination destination, int? value)
        {
            destination.level.alvf(value.GetValueOrDefault(0) == 1);
        }

        /// <summary>
        /// Stores true when the parameter is 0 or missing, false for any other value; for example 1
        /// gives false.
        /// </summary>
        private static void SetRestart(BorderDestination destination, int? value)
        {
            destination.restartAfterPrevious = new System.Nullable<bool>(value.GetValueOrDefault(0) == 0);
        }

        /// <summary>
        /// Same mapping shape as justification: 1 and 2 are kept, everything else gives 0.
        /// </summary>
        private static void SetFollow(BorderDestination destination, int? value)
        {
            switch (value.GetValueOrDefault(0))
            {
                case 1:
                    destination.level.aeec((TabLeader)1);
                    break;
                case 2:
                    destination.level.aeec((TabLeader)2);
                    break;
                default:
                    destination.level.aeec((TabLeader)0);
                    break;
            }
        }

        /// <summary>
        /// The parameter is converted with UnitConverter.adwy from UnitKind 6 before being stored;
        /// a missing parameter converts 0.
        /// </summary>
        private static void SetIndent(BorderDestination destination, int? value)
        {
            destination.level.aeed(UnitConverter.adwy((double)value.GetValueOrDefault(0), (UnitKind)6));
        }

        private static void SetSpace(BorderDestination destination, int? value)
        {
            destination.level.aeec(UnitConverter.adwy((double)value.GetValueOrDefault(0), (UnitKind)6));
        }

        /// <summary>
        /// The value is ignored; the keyword alone sets the flag.
        /// </summary>
        private static void SetFlag(BorderDestination destination, int? value)
        {
            destination.level.aeed(true);
        }

        /// <summary>
        /// Links the level to a paragraph style only if that style index is already in the style
        /// table and is a ListLevelDefinition; unknown indices and other style kinds are ignored.
        /// </summary>
        private static void SetStyle(BorderDestination destination, int? value)
        {
            IChart style;
            bool found = destination.owner.styleTable.TryGetValue(value.GetValueOrDefault(0), out style) && style is ListLevelDefinition;
            if (found)
            {
                destination.styleLink = (ListLevelDefinition)style;
            }
        }

        /// <summary>
        /// A known keyword runs its setter and reports handled; others go to the base handler.
        /// </summary>
        public override bool HandleKeyword(string keyword, int? parameter)
        {
            PropertySetter setter;
            if (setters.TryGetValue(keyword, out setter))
            {
                setter.Invoke(this, parameter);
                return true;
            }
            else
            {
                return base.HandleKeyword(keyword, parameter);
            }
        }

        /// <summary>
        /// Spaces are trimmed before semicolons, so a text ending in a semicolon and a space loses
        /// both, while a space before the final semicolon survives: "ab ;" becomes "ab ".
        /// </summary>
        public override void OnChildComplete(RtfDestination child)
        {
            bool isText = child is ImportantTextDestination;
            if (isText)
            {
                this.levelText = ((ImportantTextDestination)child).aczk().TrimEnd(' ').TrimEnd(';');
            }
            else
            {
                bool isNumbers = child is SubjectDestination;
                if (isNumbers)
                {
                    this.levelNumbers = ((SubjectDestination)child).aczk().TrimEnd(' ').TrimEnd(';');
                }
            }
        }

        /// <summary>
        /// Builds the level's text from levelText: its first character is a count, following
        /// characters below a space become numbered placeholders, and levelNumbers must list only
        /// positions where a placeholder sits, otherwise the text is left unchanged.
        /// </summary>
        public override void Complete()
        {
            // The level's formatting comes from the group's acus(true) result (the group's frame
            // is still on top during Complete); a color and an Alignment4 value are then cleared
            // to Empty.
            this.level.aeec(this.owner.CurrentState().acus(true));
            this.level.aluw().aaks(Color2.Empty);
            this.level.aluw().aaks(Alignment4.Empty);

            this.level.aeec(this.owner.CurrentState().ally(true));
            int index;
            char[] text = this.levelText.ToCharArray();
            // With no level text the method stops after the formatting step, keeping any text the
            // level already had.
            bool isEmpty = text.Length == 0;
            if (isEmpty)
            {
                return;
            }
            else
            {
                // The first character's code is the count of characters that follow, capped by
                // what is really there; for example text of four characters starting with code 9
                // gives length 3.
                int length = System.Math.Min((int)text[0], text.Length - 1);
                System.Collections.Generic.HashSet<int> placeholders = new System.Collections.Generic.HashSet<int>();
                System.Text.StringBuilder builder = new System.Text.StringBuilder();

                for (index = 1; index <= length; ++index)
                {
                    char current = text[index];
                    bool isPlaceholder = current < ' ';
                    if (isPlaceholder)
                    {
                        // A control character becomes a fixed string-table prefix followed by its
                        // code plus one; char plus int is int arithmetic, so code 0 becomes the
                        // digit 1 and code 2 becomes 3. The position is recorded for the check
                        // below.
                        builder.Append(StringTable.GetString2(1267765126) + (current + 1).ToString());
                        placeholders.Add(index);
                    }
                    else
                    {
                        builder.Append(current);
                    }
                }

                bool hasNumbers = this.levelNumbers.Length > 0;
                if (hasNumbers)
                {
                    // Each character's code in levelNumbers must equal a recorded placeholder
                    // position; for example text with a placeholder at position 1 accepts a single
                    // character of code 1, and any other code returns without setting the text.
                    char[] numbers = this.levelNumbers.ToCharArray();
                    for (index = 0; index < numbers.Length; ++index)
                    {
                        bool unknownPlaceholder = !placeholders.Contains(numbers[index]);
                        if (unknownPlaceholder)
                        {
                            return;
                        }
                    }
                }

                // An empty result, as with a count of 0, leaves the level's text unchanged.
                bool hasText = builder.Length > 0;
                if (hasText)
                {
                    this.level.aeec(builder.ToString());
                }
            }
        }

        internal delegate void PropertySetter(BorderDestination destination, int? value);
    }

    /// <summary>
    /// Keeps the text of the most recent AppendText call as its name; it starts empty.
    /// </summary>
    private sealed class NameDestination : TextDestination
    {
        private string name;

        public NameDestination(RtfImporter owner) : base(owner)
        {
            this.name = string.Empty;
        }

        public string GetName()
        {
            string result = this.name;
            return result;
        }

        public override void AppendText(byte[] data, int length)
        {
            base.AppendText(data, length);
            // The name is read right after the base call and almn() is called afterwards, so name
            // holds only the latest run, not all runs joined.
            this.name = this.aczk();
            this.almn();
        }
    }

    /// <summary>
    /// Reads a picture: keywords pick the format, size, scale and crop, the binary data comes from
    /// the base class, and CreatePictureShape combines them into a PictureShape.
    /// </summary>
    private sealed class PictureDestination : BinaryDestination
    {
        private PropertyBag properties;

        private SautinSoft.Document.Drawing.PictureFormat pictureFormat;

        private ViewSettings format;

        private int? scaleX;

        private int? scaleY;

        private int? width;

        private int? height;

        private int? cropLeft;

        private int? cropTop;

        private int? cropRight;

        private int? cropBottom;

        public PictureDestination(RtfImporter owner) : base(owner)
        {
            this.properties = new PropertyBag();
            this.format = new ViewSettings();
        }

        /// <summary>
        /// Size comes from explicit width and height when both are given, otherwise from the image;
        /// crop then shrinks it, scaling multiplies it by percentages, and WMF data is converted to
        /// PNG at the final size.
        /// </summary>
        public ShapeBase2 CreatePictureShape()
        {
            PictureData picture = this.GetPicture();
            Size2 size;
            bool hasSize = this.width.HasValue && this.height.HasValue;
            if (hasSize)
            {
                // Only used when both keywords appeared; one without the other falls back to the
                // image's own size.
                size = new Size2((double)this.width.GetValueOrDefault(0), (double)this.height.GetValueOrDefault(0), (UnitKind)6);
            }
            else
            {
                size = picture.GetImageSize();
            }

            // Cropping applies when any crop keyword appeared and the data is neither WMF nor EMF.
            bool hasCrop = (this.cropLeft.HasValue || this.cropTop.HasValue || this.cropRight.HasValue || this.cropBottom.HasValue) && picture.GetFormat() != SautinSoft.Document.Drawing.PictureFormat.Wmf && !(picture.GetFormat() == SautinSoft.Document.Drawing.PictureFormat.Emf);
            if (hasCrop)
            {
                try
                {
                    // Crop amounts are converted from UnitKind 6 to UnitKind 0; a missing side
                    // counts as 0.
                    double left = UnitConverter.adwy((double)this.cropLeft.GetValueOrDefault(0), (UnitKind)6, (UnitKind)0);
                    double top = UnitConverter.adwy((double)this.cropTop.GetValueOrDefault(0), (UnitKind)6, (UnitKind)0);
                    double right = UnitConverter.adwy((double)this.cropRight.GetValueOrDefault(0), (UnitKind)6, (UnitKind)0);
                    double bottom = UnitConverter.adwy((double)this.cropBottom.GetValueOrDefault(0), (UnitKind)6, (UnitKind)0);
                    picture.Crop(new Padding(left, top, right, bottom));
                    // Crops shrink the size and are clamped at zero; for example width 100 with
                    // left 30 and right 80 gives 0, not -10.
                    size = new Size2(System.Math.Max(0d, size.Width - left - right), System.Math.Max(0d, size.Height - top - bottom));
                }
                catch
                {
                }
            }

            // Scale values are percentages defaulting to 100; for example width 200 with scale 50
            // gives 100.
            size = new Size2((size.Width * this.scaleX.GetValueOrDefault(100) / 100.0d), (size.Height * this.scaleY.GetValueOrDefault(100) / 100.0d));
            bool isWmf = picture.GetFormat() == SautinSoft.Document.Drawing.PictureFormat.Wmf;
            if (isWmf)
            {
                picture.ResizeToPng(size);
            }

            // The format captured in Complete is applied after construction, when present.
            PictureShape shape = new PictureShape(this.owner.document, new ImageSource(size), picture);
            bool hasFormat = this.format != null;
            if (hasFormat)
            {
                shape.lta(this.format.alcc());
            }

            ShapeBase2 result = shape;
            return result;
        }

        public PictureData GetPicture()
        {
            // Builds the picture from the bytes returned by acsv() and the chosen format; without
            // a format keyword the enum's default value is used.
            PictureData picture = PictureData.wsg(this.acsv(), this.pictureFormat);
            return picture;
        }

        /// <summary>
        /// Format keywords are mutually exclusive, with the last one seen winning; four different
        /// keywords all map to Unknown.
        /// </summary>
        public override bool HandleKeyword(string keyword, int? parameter)
        {
            if (keyword == StringTable.GetString2(1267842616))
            {
                this.pictureFormat = SautinSoft.Document.Drawing.PictureFormat.Emf;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842602))
            {
                this.pictureFormat = SautinSoft.Document.Drawing.PictureFormat.Png;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842596))
            {
                this.pictureFormat = SautinSoft.Document.Drawing.PictureFormat.Jpeg;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267843062))
            {
                this.pictureFormat = SautinSoft.Document.Drawing.PictureFormat.Wmf;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842581) || keyword == StringTable.GetString2(1267842567) || keyword == StringTable.GetString2(1267843046) || keyword == StringTable.GetString2(1267843031))
            {
                this.pictureFormat = SautinSoft.Document.Drawing.PictureFormat.Unknown;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842965))
            {
                // Scale keywords without a parameter mean 100 percent, the other size and crop
                // keywords without one mean 0.
                this.scaleX = new System.Nullable<int>(parameter.GetValueOrDefault(100));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842949))
            {
                this.scaleY = new System.Nullable<int>(parameter.GetValueOrDefault(100));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842987))
            {
                this.width = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842980))
            {
                this.height = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842903))
            {
                this.cropLeft = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842933))
            {
                this.cropTop = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842880))
            {
                this.cropRight = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842918))
            {
                this.cropBottom = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        /// <summary>
        /// Object-data children add a name and value pair to this picture's property bag.
        /// </summary>
        public override void OnChildComplete(RtfDestination child)
        {
            bool isObjectData = child is ObjectDataDestination;
            if (isObjectData)
            {
                ObjectDataDestination data = (ObjectDataDestination)child;
                this.properties.acyr(data.name, data.value);
            }
        }

        /// <summary>
        /// Captures the formatting of the picture group's own frame before the base Complete runs,
        /// while that frame is still on top of the stack.
        /// </summary>
        public override void Complete()
        {
            this.format = this.owner.CurrentState().acus(true);
            base.Complete();
        }
    }

    /// <summary>
    /// Adds each non-empty text run, with spaces and semicolons trimmed at both ends, to the author
    /// list. Empty runs add nothing, so they do not take an author number.
    /// </summary>
    private sealed class FontTableEntryDestination : TextDestination
    {
        public FontTableEntryDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void AppendText(byte[] data, int length)
        {
            base.AppendText(data, length);
            string author = this.aczk().Trim(' ', ';');
            this.almn();
            bool hasAuthor = !System.String.IsNullOrEmpty(author);
            if (hasAuthor)
            {
                this.owner.revisionAuthors.Add(author);
            }
        }
    }

    /// <summary>
    /// Holds one name and value pair read from two child destinations; PictureDestination and
    /// ShapeDestination copy it into their property bags.
    /// </summary>
    private sealed class ObjectDataDestination : RtfDestination
    {
        public string name;

        public object value;

        public ObjectDataDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isName = child is PropertyValueDestination;
            if (isName)
            {
                // The name comes from a PropertyValueDestination child.
                this.name = ((TextDestination)child).aczk();
            }
            else
            {
                bool isValue = child is ObjectValueDestination;
                if (isValue)
                {
                    // The value comes from an ObjectValueDestination child: a PictureData when a
                    // picture was nested in it, otherwise its text.
                    this.value = ((ObjectValueDestination)child).value;
                }
            }
        }
    }

    private partial class ContentDestination : RtfDestination
    {
        /// <summary>
        /// Shared by every ContentDestination and subclass: maps a keyword string to a static
        /// handler that receives the destination instance and the optional parameter.
        /// </summary>
        private static Dictionary<string, KeywordHandler> keywordHandlers;

        /// <summary>
        /// Keyed by System.Type, so a lookup with a child's exact runtime type matches only that
        /// type's entry, not a base class entry.
        /// </summary>
        private static Dictionary<System.Type, ContentHandler> childHandlers;

        private ContentDestination parentContent;

        private ContentDestination childContent;

        /// <summary>
        /// Protected so subclasses can inspect it; ListDestination reads its Count in Complete.
        /// </summary>
        protected System.Collections.Generic.List<ContainerNode2> openNodes;

        private System.Collections.Generic.List<ChainNode> content;

        /// <summary>
        /// The bottom entry is the content list itself, pushed by the constructor, so the stack is
        /// never empty after construction.
        /// </summary>
        private System.Collections.Generic.Stack<System.Collections.Generic.List<ChainNode>> contentStack;

        private System.Collections.Generic.Stack<Dictionary<int, Cell5>> cellStack;

        private System.Collections.Generic.Stack<HashSet<int>> mergedCellStack;

        private System.Collections.Generic.Stack<List<Cell5>> rowCellStack;

        static ContentDestination()
        {
            keywordHandlers = new System.Collections.Generic.Dictionary<string, KeywordHandler>();
            // Registration order does not affect lookups, but every key string must be distinct:
            // Dictionary.Add throws on a duplicate and the static constructor would fail, making
            // ContentDestination unusable.
            keywordHandlers.Add(StringTable.GetString2(1267842765), new KeywordHandler(acpc));
            keywordHandlers.Add(StringTable.GetString2(1267842745), new KeywordHandler(acpd));
            keywordHandlers.Add(StringTable.GetString2(1268129120), new KeywordHandler(acpe));
            keywordHandlers.Add(StringTable.GetString2(1268147505), new KeywordHandler(acpf));
            keywordHandlers.Add(StringTable.GetString2(1268129104), new KeywordHandler(acpg));
            keywordHandlers.Add(StringTable.GetString2(1268129091), new KeywordHandler(acph));
            keywordHandlers.Add(StringTable.GetString2(1268129075), new KeywordHandler(acpi));
            keywordHandlers.Add(StringTable.GetString2(1268129068), new KeywordHandler(acpj));
            keywordHandlers.Add(StringTable.GetString2(1268129043), new KeywordHandler(acpk));
            keywordHandlers.Add(StringTable.GetString2(1268129026), new KeywordHandler(acpl));
            keywordHandlers.Add(StringTable.GetString2(1268129521), new KeywordHandler(acpm));
            keywordHandlers.Add(StringTable.GetString2(1267842715), new KeywordHandler(acpn));
            keywordHandlers.Add(StringTable.GetString2(1267845622), new KeywordHandler(acmi));
            keywordHandlers.Add(StringTable.GetString2(1267845124), new KeywordHandler(acmj));
            keywordHandlers.Add(StringTable.GetString2(1268129505), new KeywordHandler(acmk));
            keywordHandlers.Add(StringTable.GetString2(1268129503), new KeywordHandler(acml));
            // Several keys can share one handler: acmm here is bound to three keys, and acmn to
            // the next three.
            keywordHandlers.Add(StringTable.GetString2(1268129493), new KeywordHandler(acmm));
            keywordHandlers.Add(StringTable.GetString2(1268129479), new KeywordHandler(acmm));
            keywordHandlers.Add(StringTable.GetString2(1268129458), new KeywordHandler(acmm));
            keywordHandlers.Add(StringTable.GetString2(1268129441), new KeywordHandler(acmn));
            keywordHandlers.Add(StringTable.GetString2(1268129427), new KeywordHandler(acmn));
            keywordHandlers.Add(StringTable.GetString2(1268129422), new KeywordHandler(acmn));
            keywordHandlers.Add(StringTable.GetString2(1267764841), new KeywordHandler(ackd));
            keywordHandlers.Add(StringTable.GetString2(1267826106), new KeywordHandler(acke));
            keywordHandlers.Add(StringTable.GetString2(1267846933), new KeywordHandler(ackf));
            keywordHandlers.Add(StringTable.GetString2(1268129405), new KeywordHandler(ackg));
            keywordHandlers.Add(StringTable.GetString2(1268129391), new KeywordHandler(ackh));
            keywordHandlers.Add(StringTable.GetString2(1267846964), new KeywordHandler(acki));
            keywordHandlers.Add(StringTable.GetString2(1267847022), new KeywordHandler(ackj));
            keywordHandlers.Add(StringTable.GetString2(1267847013), new KeywordHandler(ackk));
            keywordHandlers.Add(StringTable.GetString2(1267767493), new KeywordHandler(ackl));
            keywordHandlers.Add(StringTable.GetString2(1268129369), new KeywordHandler(ackm));
            keywordHandlers.Add(StringTable.GetString2(1267825947), new KeywordHandler(ackn));
            keywordHandlers.Add(StringTable.GetString2(1267922050), new KeywordHandler(acko));
            keywordHandlers.Add(StringTable.GetString2(1267826063), new KeywordHandler(ackp));
            keywordHandlers.Add(StringTable.GetString2(1267921353), new KeywordHandler(ackq));
            keywordHandlers.Add(StringTable.GetString2(1268129355), new KeywordHandler(ackr));
            keywordHandlers.Add(StringTable.GetString2(1267845136), new KeywordHandler(acks));
            keywordHandlers.Add(StringTable.GetString2(1267965587), new KeywordHandler(ackt));
            keywordHandlers.Add(StringTable.GetString2(1267847004), new KeywordHandler(acku));
            keywordHandlers.Add(StringTable.GetString2(1267846973), new KeywordHandler(ackv));
            keywordHandlers.Add(StringTable.GetString2(1267821543), new KeywordHandler(ackw));
            keywordHandlers.Add(StringTable.GetString2(1267842002), new KeywordHandler(acky));
            keywordHandlers.Add(StringTable.GetString2(1268129349), new KeywordHandler(ackz));
            keywordHandlers.Add(StringTable.GetString2(1267826036), new KeywordHandler(acla));
            keywordHandlers.Add(StringTable.GetString2(1268129331), new KeywordHandler(aclb));
            keywordHandlers.Add(StringTable.GetString2(1267846979), new KeywordHandler(aclc));
            keywordHandlers.Add(StringTable.GetString2(1268129320), new KeywordHandler(acld));
            keywordHandlers.Add(StringTable.GetString2(1267858975), new KeywordHandler(acle));
            keywordHandlers.Add(StringTable.GetString2(1267851665), new KeywordHandler(aclf));
            keywordHandlers.Add(StringTable.GetString2(1267846950), new KeywordHandler(aclg));
            keywordHandlers.Add(StringTable.GetString2(1267846913), new KeywordHandler(aclh));
            keywordHandlers.Add(StringTable.GetString2(1267851478), new KeywordHandler(acli));
            keywordHandlers.Add(StringTable.GetString2(1267845375), new KeywordHandler(aclj));
            keywordHandlers.Add(StringTable.GetString2(1267845365), new KeywordHandler(aclk));
            keywordHandlers.Add(StringTable.GetString2(1267845344), new KeywordHandler(acll));
            keywordHandlers.Add(StringTable.GetString2(1267845330), new KeywordHandler(aclm));
            keywordHandlers.Add(StringTable.GetString2(1267845315), new KeywordHandler(acln));
            keywordHandlers.Add(StringTable.GetString2(1267845304), new KeywordHandler(aclo));
            keywordHandlers.Add(StringTable.GetString2(1267845290), new KeywordHandler(aclp));
            keywordHandlers.Add(StringTable.GetString2(1267845157), new KeywordHandler(aclq));
            keywordHandlers.Add(StringTable.GetString2(1267845284), new KeywordHandler(aclr));
            keywordHandlers.Add(StringTable.GetString2(1267845265), new KeywordHandler(acls));
            keywordHandlers.Add(StringTable.GetString2(1267845261), new KeywordHandler(aclt));
            keywordHandlers.Add(StringTable.GetString2(1267845246), new KeywordHandler(aclu));
            keywordHandlers.Add(StringTable.GetString2(1267845230), new KeywordHandler(aclv));
            keywordHandlers.Add(StringTable.GetString2(1267845213), new KeywordHandler(aclw));
            keywordHandlers.Add(StringTable.GetString2(1267845197), new KeywordHandler(aclx));
            keywordHandlers.Add(StringTable.GetString2(1267845180), new KeywordHandler(acly));
            keywordHandlers.Add(StringTable.GetString2(1267845162), new KeywordHandler(aclz));
            keywordHandlers.Add(StringTable.GetString2(1267847059), new KeywordHandler(acma));
            keywordHandlers.Add(StringTable.GetString2(1267922163), new KeywordHandler(acmb));
            keywordHandlers.Add(StringTable.GetString2(1267845576), new KeywordHandler(acmc));
            keywordHandlers.Add(StringTable.GetString2(1267845573), new KeywordHandler(acmd));
            keywordHandlers.Add(StringTable.GetString2(1267845554), new KeywordHandler(acme));
            keywordHandlers.Add(StringTable.GetString2(1267845600), new KeywordHandler(acmf));
            keywordHandlers.Add(StringTable.GetString2(1267845596), new KeywordHandler(acmg));
            keywordHandlers.Add(StringTable.GetString2(1268129316), new KeywordHandler(acmh));
            keywordHandlers.Add(StringTable.GetString2(1267845485), new KeywordHandler(ackx));
            // The same string-table key that TableCellDestination uses for its override id; which
            // meaning applies depends on the current destination.
            keywordHandlers.Add(StringTable.GetString2(1267767634), new KeywordHandler(achb));
            keywordHandlers.Add(StringTable.GetString2(1267825740), new KeywordHandler(achc));
            // The same key that BorderDestination's setter table binds to SetStyle.
            keywordHandlers.Add(StringTable.GetString2(1267947941), new KeywordHandler(achd));
            keywordHandlers.Add(StringTable.GetString2(1267840141), new KeywordHandler(ache));
            keywordHandlers.Add(StringTable.GetString2(1267840121), new KeywordHandler(achf));
            keywordHandlers.Add(StringTable.GetString2(1267840087), new KeywordHandler(achg));
            keywordHandlers.Add(StringTable.GetString2(1267840078), new KeywordHandler(achh));
            keywordHandlers.Add(StringTable.GetString2(1267840097), new KeywordHandler(achi));
            keywordHandlers.Add(StringTable.GetString2(1267840088), new KeywordHandler(achj));
            keywordHandlers.Add(StringTable.GetString2(1267840069), new KeywordHandler(achk));
            keywordHandlers.Add(StringTable.GetString2(1267840394), new KeywordHandler(achl));
            keywordHandlers.Add(StringTable.GetString2(1268129298), new KeywordHandler(achm));
            keywordHandlers.Add(StringTable.GetString2(1268129294), new KeywordHandler(achn));
            keywordHandlers.Add(StringTable.GetString2(1268129786), new KeywordHandler(acho));
            keywordHandlers.Add(StringTable.GetString2(1268129783), new KeywordHandler(achp));
            keywordHandlers.Add(StringTable.GetString2(1267840060), new KeywordHandler(achq));
            keywordHandlers.Add(StringTable.GetString2(1267853133), new KeywordHandler(achr));
            keywordHandlers.Add(StringTable.GetString2(1268129763), new KeywordHandler(achs));
            keywordHandlers.Add(StringTable.GetString2(1267840043), new KeywordHandler(acht));
            keywordHandlers.Add(StringTable.GetString2(1268129753), new KeywordHandler(achu));
            keywordHandlers.Add(StringTable.GetString2(1267840510), new KeywordHandler(achv));
            keywordHandlers.Add(StringTable.GetString2(1267840415), new KeywordHandler(achw));
            keywordHandlers.Add(StringTable.GetString2(1268129751), new KeywordHandler(achx));
            keywordHandlers.Add(StringTable.GetString2(1268129735), new KeywordHandler(achy));
            keywordHandlers.Add(StringTable.GetString2(1268129705), new KeywordHandler(achz));
            keywordHandlers.Add(StringTable.GetString2(1267840118), new KeywordHandler(acia));
            keywordHandlers.Add(StringTable.GetString2(1268129694), new KeywordHandler(acib));
            keywordHandlers.Add(StringTable.GetString2(1268129673), new KeywordHandler(acic));
            keywordHandlers.Add(StringTable.GetString2(1267840034), new KeywordHandler(acid));
            keywordHandlers.Add(StringTable.GetString2(1267840025), new KeywordHandler(acie));
            keywordHandlers.Add(StringTable.GetString2(1267840016), new KeywordHandler(acif));
            keywordHandlers.Add(StringTable.GetString2(1267840003), new KeywordHandler(acig));
            keywordHandlers.Add(StringTable.GetString2(1267840388), new KeywordHandler(acih));
            keywordHandlers.Add(StringTable.GetString2(1267840372), new KeywordHandler(acii));
            keywordHandlers.Add(StringTable.GetString2(1267840810), new KeywordHandler(acij));
            keywordHandlers.Add(StringTable.GetString2(1267840800), new KeywordHandler(acik));
            keywordHandlers.Add(StringTable.GetString2(1267840798), new KeywordHandler(acil));
            keywordHandlers.Add(StringTable.GetString2(1267762656), new KeywordHandler(acim));
            keywordHandlers.Add(StringTable.GetString2(1267840778), new KeywordHandler(acin));
            keywordHandlers.Add(StringTable.GetString2(1267840774), new KeywordHandler(acio));
            keywordHandlers.Add(StringTable.GetString2(1267839217), new KeywordHandler(acip));
            keywordHandlers.Add(StringTable.GetString2(1267839212), new KeywordHandler(aciq));
            keywordHandlers.Add(StringTable.GetString2(1267840819), new KeywordHandler(acir));
            keywordHandlers.Add(StringTable.GetString2(1268129668), new KeywordHandler(acis));
            keywordHandlers.Add(StringTable.GetString2(1268129652), new KeywordHandler(acit));
            keywordHandlers.Add(StringTable.GetString2(1268129637), new KeywordHandler(aciu));
            keywordHandlers.Add(StringTable.GetString2(1268129620), new KeywordHandler(aciv));
            keywordHandlers.Add(StringTable.GetString2(1268129594), new KeywordHandler(aciw));
            keywordHandlers.Add(StringTable.GetString2(1268129578), new KeywordHandler(acix));
            keywordHandlers.Add(StringTable.GetString2(1268129562), new KeywordHandler(aciy));
            keywordHandlers.Add(StringTable.GetString2(1268129546), new KeywordHandler(aciz));
            keywordHandlers.Add(StringTable.GetString2(1268127994), new KeywordHandler(acja));
            keywordHandlers.Add(StringTable.GetString2(1268127978), new KeywordHandler(acjb));
            keywordHandlers.Add(StringTable.GetString2(1268127962), new KeywordHandler(acjc));
            keywordHandlers.Add(StringTable.GetString2(1267840346), new KeywordHandler(acjd));
            keywordHandlers.Add(StringTable.GetString2(1267840343), new KeywordHandler(acje));
            keywordHandlers.Add(StringTable.GetString2(1267840332), new KeywordHandler(acjf));
            keywordHandlers.Add(StringTable.GetString2(1267840312), new KeywordHandler(acjg));
            keywordHandlers.Add(StringTable.GetString2(1267840309), new KeywordHandler(acjh));
            keywordHandlers.Add(StringTable.GetString2(1267840289), new KeywordHandler(acji));
            keywordHandlers.Add(StringTable.GetString2(1267840286), new KeywordHandler(acjj));
            keywordHandlers.Add(StringTable.GetString2(1267840264), new KeywordHandler(acjk));
            keywordHandlers.Add(StringTable.GetString2(1267840260), new KeywordHandler(acjl));
            keywordHandlers.Add(StringTable.GetString2(1267840752), new KeywordHandler(acjm));
            keywordHandlers.Add(StringTable.GetString2(1267840748), new KeywordHandler(acjn));
            keywordHandlers.Add(StringTable.GetString2(1267840728), new KeywordHandler(acjo));
            keywordHandlers.Add(StringTable.GetString2(1267840724), new KeywordHandler(acjp));
            keywordHandlers.Add(StringTable.GetString2(1267840704), new KeywordHandler(acjq));
            keywordHandlers.Add(StringTable.GetString2(1267840701), new KeywordHandler(acjr));
            keywordHandlers.Add(StringTable.GetString2(1267840680), new KeywordHandler(acjs));
            keywordHandlers.Add(StringTable.GetString2(1267840677), new KeywordHandler(acjt));
            keywordHandlers.Add(StringTable.GetString2(1267840642), new KeywordHandler(acju));
            keywordHandlers.Add(StringTable.GetString2(1267840638), new KeywordHandler(acjv));
            keywordHandlers.Add(StringTable.GetString2(1267840618), new KeywordHandler(acjw));
            keywordHandlers.Add(StringTable.GetString2(1267840614), new KeywordHandler(acjx));
            keywordHandlers.Add(StringTable.GetString2(1267840593), new KeywordHandler(acjy));
            keywordHandlers.Add(StringTable.GetString2(1267840558), new KeywordHandler(acjz));
            keywordHandlers.Add(StringTable.GetString2(1267840543), new KeywordHandler(acka));
            keywordHandlers.Add(StringTable.GetString2(1267840957), new KeywordHandler(ackb));
            keywordHandlers.Add(StringTable.GetString2(1267840941), new KeywordHandler(ackc));
            keywordHandlers.Add(StringTable.GetString2(1267839825), new KeywordHandler(acda));
            keywordHandlers.Add(StringTable.GetString2(1267839821), new KeywordHandler(acdb));
            keywordHandlers.Add(StringTable.GetString2(1267839801), new KeywordHandler(acdc));
            keywordHandlers.Add(StringTable.GetString2(1267839796), new KeywordHandler(acdd));
            keywordHandlers.Add(StringTable.GetString2(1267842084), new KeywordHandler(acde));
            keywordHandlers.Add(StringTable.GetString2(1267842070), new KeywordHandler(acdf));
            keywordHandlers.Add(StringTable.GetString2(1267842048), new KeywordHandler(acdg));
            keywordHandlers.Add(StringTable.GetString2(1267842546), new KeywordHandler(acdh));
            keywordHandlers.Add(StringTable.GetString2(1267842128), new KeywordHandler(acdi));
            keywordHandlers.Add(StringTable.GetString2(1267842115), new KeywordHandler(acdj));
            keywordHandlers.Add(StringTable.GetString2(1267842110), new KeywordHandler(acdk));
            keywordHandlers.Add(StringTable.GetString2(1267842089), new KeywordHandler(acdl));
            keywordHandlers.Add(StringTable.GetString2(1267839895), new KeywordHandler(acdm));
            keywordHandlers.Add(StringTable.GetString2(1267839873), new KeywordHandler(acdn));
            // Handlers acde to acdl are bound a second time under these keys, so each of them
            // answers two keywords.
            keywordHandlers.Add(StringTable.GetString2(1268127946), new KeywordHandler(acde));
            keywordHandlers.Add(StringTable.GetString2(1268127935), new KeywordHandler(acdf));
            keywordHandlers.Add(StringTable.GetString2(1268127916), new KeywordHandler(acdg));
            keywordHandlers.Add(StringTable.GetString2(1268127889), new KeywordHandler(acdh));
            keywordHandlers.Add(StringTable.GetString2(1268127878), new KeywordHandler(acdi));
            keywordHandlers.Add(StringTable.GetString2(1268127860), new KeywordHandler(acdj));
            keywordHandlers.Add(StringTable.GetString2(1268127834), new KeywordHandler(acdk));
            keywordHandlers.Add(StringTable.GetString2(1268127816), new KeywordHandler(acdl));
            // acdo is bound to two keys here.
            keywordHandlers.Add(StringTable.GetString2(1267839926), new KeywordHandler(acdo));
            keywordHandlers.Add(StringTable.GetString2(1268127806), new KeywordHandler(acdo));
            keywordHandlers.Add(StringTable.GetString2(1267839904), new KeywordHandler(acdp));
            keywordHandlers.Add(StringTable.GetString2(1268127788), new KeywordHandler(acdq));
            keywordHandlers.Add(StringTable.GetString2(1268127762), new KeywordHandler(acdr));
            keywordHandlers.Add(StringTable.GetString2(1267839757), new KeywordHandler(acds));
            keywordHandlers.Add(StringTable.GetString2(1267842301), new KeywordHandler(acdt));
            keywordHandlers.Add(StringTable.GetString2(1267842285), new KeywordHandler(acdu));
            // acds, acdt and acdu get second keys here.
            keywordHandlers.Add(StringTable.GetString2(1268127746), new KeywordHandler(acds));
            keywordHandlers.Add(StringTable.GetString2(1268128242), new KeywordHandler(acdt));
            keywordHandlers.Add(StringTable.GetString2(1268128226), new KeywordHandler(acdu));
            keywordHandlers.Add(StringTable.GetString2(1267842269), new KeywordHandler(acdv));
            keywordHandlers.Add(StringTable.GetString2(1267842239), new KeywordHandler(acdw));
            keywordHandlers.Add(StringTable.GetString2(1267842254), new KeywordHandler(acdx));
            // acdy answers two keys.
            keywordHandlers.Add(StringTable.GetString2(1268128210), new KeywordHandler(acdy));
            keywordHandlers.Add(StringTable.GetString2(1268128195), new KeywordHandler(acdy));
            keywordHandlers.Add(StringTable.GetString2(1268128188), new KeywordHandler(acdz));
            keywordHandlers.Add(StringTable.GetString2(1268128163), new KeywordHandler(acea));
            keywordHandlers.Add(StringTable.GetString2(1267839930), new KeywordHandler(aceb));
            keywordHandlers.Add(StringTable.GetString2(1267839084), new KeywordHandler(acec));
            keywordHandlers.Add(StringTable.GetString2(1267839051), new KeywordHandler(aced));
            keywordHandlers.Add(StringTable.GetString2(1268128156), new KeywordHandler(acee));
            keywordHandlers.Add(StringTable.GetString2(1268128131), new KeywordHandler(acef));
            keywordHandlers.Add(StringTable.GetString2(1267839046), new KeywordHandler(aceg));
            keywordHandlers.Add(StringTable.GetString2(1267839090), new KeywordHandler(aceh));
            keywordHandlers.Add(StringTable.GetString2(1268128124), new KeywordHandler(acei));
            keywordHandlers.Add(StringTable.GetString2(1267839071), new KeywordHandler(acej));
            keywordHandlers.Add(StringTable.GetString2(1267839348), new KeywordHandler(acek));
            keywordHandlers.Add(StringTable.GetString2(1267839333), new KeywordHandler(acel));
            keywordHandlers.Add(StringTable.GetString2(1267839318), new KeywordHandler(acem));
            keywordHandlers.Add(StringTable.GetString2(1267839303), new KeywordHandler(acen));
            keywordHandlers.Add(StringTable.GetString2(1267839404), new KeywordHandler(aceo));
            keywordHandlers.Add(StringTable.GetString2(1267839390), new KeywordHandler(acep));
            keywordHandlers.Add(StringTable.GetString2(1267839368), new KeywordHandler(aceq));
            keywordHandlers.Add(StringTable.GetString2(1267839354), new KeywordHandler(acer));
            keywordHandlers.Add(StringTable.GetString2(1268128111), new KeywordHandler(aces));
            keywordHandlers.Add(StringTable.GetString2(1268128090), new KeywordHandler(acet));
            keywordHandlers.Add(StringTable.GetString2(1268128085), new KeywordHandler(aceu));
            keywordHandlers.Add(StringTable.GetString2(1268128064), new KeywordHandler(acev));
            keywordHandlers.Add(StringTable.GetString2(1268128051), new KeywordHandler(acew));
            keywordHandlers.Add(StringTable.GetString2(1268128045), new KeywordHandler(acex));
            keywordHandlers.Add(StringTable.GetString2(1268128031), new KeywordHandler(acey));
            keywordHandlers.Add(StringTable.GetString2(1268128009), new KeywordHandler(acez));
            keywordHandlers.Add(StringTable.GetString2(1268128507), new KeywordHandler(acgn));
            keywordHandlers.Add(StringTable.GetString2(1268128491), new KeywordHandler(acgo));
            keywordHandlers.Add(StringTable.GetString2(1268128475), new KeywordHandler(acgp));
            keywordHandlers.Add(StringTable.GetString2(1268128457), new KeywordHandler(acgq));
            keywordHandlers.Add(StringTable.GetString2(1268128440), new KeywordHandler(acgr));
            keywordHandlers.Add(StringTable.GetString2(1268128430), new KeywordHandler(acgs));
            keywordHandlers.Add(StringTable.GetString2(1268128413), new KeywordHandler(acgt));
            keywordHandlers.Add(StringTable.GetString2(1268128384), new KeywordHandler(acgu));
            keywordHandlers.Add(StringTable.GetString2(1268128362), new KeywordHandler(acgv));
            keywordHandlers.Add(StringTable.GetString2(1268128349), new KeywordHandler(acgw));
            keywordHandlers.Add(StringTable.GetString2(1268128327), new KeywordHandler(acgx));
            keywordHandlers.Add(StringTable.GetString2(1268128311), new KeywordHandler(acgy));
            keywordHandlers.Add(StringTable.GetString2(1268128295), new KeywordHandler(acgz));
            keywordHandlers.Add(StringTable.GetString2(1268128279), new KeywordHandler(acha));
            keywordHandlers.Add(StringTable.GetString2(1267839133), new KeywordHandler(acfa));
            keywordHandlers.Add(StringTable.GetString2(1268128263), new KeywordHandler(acfb));
            keywordHandlers.Add(StringTable.GetString2(1268128754), new KeywordHandler(acfc));
            keywordHandlers.Add(StringTable.GetString2(1267839280), new KeywordHandler(acfd));
            keywordHandlers.Add(StringTable.GetString2(1267839269), new KeywordHandler(acfe));
            keywordHandlers.Add(StringTable.GetString2(1267839241), new KeywordHandler(acff));
            keywordHandlers.Add(StringTable.GetString2(1267839743), new KeywordHandler(acfg));
            keywordHandlers.Add(StringTable.GetString2(1267839696), new KeywordHandler(acfh));
            keywordHandlers.Add(StringTable.GetString2(1267839683), new KeywordHandler(acfi));
            keywordHandlers.Add(StringTable.GetString2(1267839678), new KeywordHandler(acfj));
            keywordHandlers.Add(StringTable.GetString2(1267839654), new KeywordHandler(acfk));
            keywordHandlers.Add(StringTable.GetString2(1267839658), new KeywordHandler(acfl));
            keywordHandlers.Add(StringTable.GetString2(1267839639), new KeywordHandler(acfm));
            keywordHandlers.Add(StringTable.GetString2(1267839618), new KeywordHandler(acfn));
            keywordHandlers.Add(StringTable.GetString2(1267839613), new KeywordHandler(acfo));
            keywordHandlers.Add(StringTable.GetString2(1267839592), new KeywordHandler(acfp));
            keywordHandlers.Add(StringTable.GetString2(1267839579), new KeywordHandler(acfq));
            keywordHandlers.Add(StringTable.GetString2(1267839969), new KeywordHandler(acfr));
            keywordHandlers.Add(StringTable.GetString2(1267839964), new KeywordHandler(acfs));
            keywordHandlers.Add(StringTable.GetString2(1267839950), new KeywordHandler(acft));
            keywordHandlers.Add(StringTable.GetString2(1267839554), new KeywordHandler(acfu));
            keywordHandlers.Add(StringTable.GetString2(1267839574), new KeywordHandler(acfv));
            keywordHandlers.Add(StringTable.GetString2(1267839539), new KeywordHandler(acfw));
            keywordHandlers.Add(StringTable.GetString2(1267839534), new KeywordHandler(acfx));
            keywordHandlers.Add(StringTable.GetString2(1267839513), new KeywordHandler(acfy));
            keywordHandlers.Add(StringTable.GetString2(1267839499), new KeywordHandler(acfz));
            keywordHandlers.Add(StringTable.GetString2(1267839493), new KeywordHandler(acga));
            keywordHandlers.Add(StringTable.GetString2(1267839990), new KeywordHandler(acgb));
            keywordHandlers.Add(StringTable.GetString2(1267839027), new KeywordHandler(acgc));
            keywordHandlers.Add(StringTable.GetString2(1267839013), new KeywordHandler(acgd));
            keywordHandlers.Add(StringTable.GetString2(1267839016), new KeywordHandler(acge));
            keywordHandlers.Add(StringTable.GetString2(1268128737), new KeywordHandler(acgf));
            keywordHandlers.Add(StringTable.GetString2(1268128721), new KeywordHandler(acgg));
            keywordHandlers.Add(StringTable.GetString2(1268128707), new KeywordHandler(acgh));
            keywordHandlers.Add(StringTable.GetString2(1268128688), new KeywordHandler(acgi));
            keywordHandlers.Add(StringTable.GetString2(1268128677), new KeywordHandler(acgj));
            keywordHandlers.Add(StringTable.GetString2(1268128650), new KeywordHandler(acgk));
            keywordHandlers.Add(StringTable.GetString2(1268128639), new KeywordHandler(acgl));
            keywordHandlers.Add(StringTable.GetString2(1268128610), new KeywordHandler(acgm));
            keywordHandlers.Add(StringTable.GetString2(1267840180), new KeywordHandler(acbe));
            keywordHandlers.Add(StringTable.GetString2(1267840166), new KeywordHandler(acbf));
            keywordHandlers.Add(StringTable.GetString2(1267845812), new KeywordHandler(acbg));
            keywordHandlers.Add(StringTable.GetString2(1267845792), new KeywordHandler(acbh));
            keywordHandlers.Add(StringTable.GetString2(1267845774), new KeywordHandler(acbi));
            keywordHandlers.Add(StringTable.GetString2(1267845753), new KeywordHandler(acbj));
            keywordHandlers.Add(StringTable.GetString2(1267845739), new KeywordHandler(acbk));
            keywordHandlers.Add(StringTable.GetString2(1267845717), new KeywordHandler(acbl));
            keywordHandlers.Add(StringTable.GetString2(1267845700), new KeywordHandler(acbm));
            keywordHandlers.Add(StringTable.GetString2(1267845684), new KeywordHandler(acbn));
            keywordHandlers.Add(StringTable.GetString2(1267845658), new KeywordHandler(acbo));
            keywordHandlers.Add(StringTable.GetString2(1267845641), new KeywordHandler(acbp));
            keywordHandlers.Add(StringTable.GetString2(1267846140), new KeywordHandler(acbq));
            keywordHandlers.Add(StringTable.GetString2(1267846124), new KeywordHandler(acbr));
            keywordHandlers.Add(StringTable.GetString2(1267846109), new KeywordHandler(acbs));
            keywordHandlers.Add(StringTable.GetString2(1267846092), new KeywordHandler(acbt));
            keywordHandlers.Add(StringTable.GetString2(1267846067), new KeywordHandler(acbu));
            keywordHandlers.Add(StringTable.GetString2(1267846050), new KeywordHandler(acbv));
            keywordHandlers.Add(StringTable.GetString2(1267846033), new KeywordHandler(acbw));
            keywordHandlers.Add(StringTable.GetString2(1267846022), new KeywordHandler(acbx));
            keywordHandlers.Add(StringTable.GetString2(1267846005), new KeywordHandler(acby));
            keywordHandlers.Add(StringTable.GetString2(1267845988), new KeywordHandler(acbz));
            keywordHandlers.Add(StringTable.GetString2(1267845961), new KeywordHandler(acca));
            keywordHandlers.Add(StringTable.GetString2(1267845944), new KeywordHandler(accb));
            keywordHandlers.Add(StringTable.GetString2(1267845935), new KeywordHandler(accc));
            keywordHandlers.Add(StringTable.GetString2(1267845916), new KeywordHandler(accd));
            keywordHandlers.Add(StringTable.GetString2(1267845901), new KeywordHandler(acce));
            keywordHandlers.Add(StringTable.GetString2(1267840231), new KeywordHandler(accf));
            keywordHandlers.Add(StringTable.GetString2(1267840214), new KeywordHandler(accg));
            keywordHandlers.Add(StringTable.GetString2(1267845817), new KeywordHandler(acch));
            keywordHandlers.Add(StringTable.GetString2(1267845840), new KeywordHandler(acci));
            keywordHandlers.Add(StringTable.GetString2(1267845836), new KeywordHandler(accj));
            keywordHandlers.Add(StringTable.GetString2(1268128597), new KeywordHandler(acck));
            keywordHandlers.Add(StringTable.GetString2(1267840477), new KeywordHandler(accl));
            keywordHandlers.Add(StringTable.GetString2(1267840501), new KeywordHandler(accm));
            keywordHandlers.Add(StringTable.GetString2(1267840457), new KeywordHandler(accn));
            keywordHandlers.Add(StringTable.GetString2(1267840481), new KeywordHandler(acco));
            keywordHandlers.Add(StringTable.GetString2(1267840453), new KeywordHandler(accp));
            keywordHandlers.Add(StringTable.GetString2(1267842170), new KeywordHandler(accq));
            keywordHandlers.Add(StringTable.GetString2(1267842184), new KeywordHandler(accr));
            keywordHandlers.Add(StringTable.GetString2(1267842150), new KeywordHandler(accs));
            keywordHandlers.Add(StringTable.GetString2(1267842164), new KeywordHandler(acct));
            keywordHandlers.Add(StringTable.GetString2(1267839783), new KeywordHandler(accu));
            keywordHandlers.Add(StringTable.GetString2(1267839762), new KeywordHandler(accv));
            // accq to accv get a second set of keys here, matching the first set above.
            keywordHandlers.Add(StringTable.GetString2(1268128576), new KeywordHandler(accq));
            keywordHandlers.Add(StringTable.GetString2(1268128562), new KeywordHandler(accr));
            keywordHandlers.Add(StringTable.GetString2(1268128556), new KeywordHandler(accs));
            keywordHandlers.Add(StringTable.GetString2(1268128542), new KeywordHandler(acct));
            keywordHandlers.Add(StringTable.GetString2(1268128520), new KeywordHandler(accu));
            keywordHandlers.Add(StringTable.GetString2(1268122872), new KeywordHandler(accv));
            keywordHandlers.Add(StringTable.GetString2(1268122856), new KeywordHandler(accw));
            keywordHandlers.Add(StringTable.GetString2(1268122842), new KeywordHandler(accx));
            keywordHandlers.Add(StringTable.GetString2(1268122836), new KeywordHandler(accy));
            keywordHandlers.Add(StringTable.GetString2(1268122822), new KeywordHandler(accz));
            // abxu to abyt are also names of content handlers used in childHandlers; the delegate
            // type picks the overload whose signature matches, so these bind to the versions
            // taking an int parameter.
            keywordHandlers.Add(StringTable.GetString2(1267841776), new KeywordHandler(abxu));
            keywordHandlers.Add(StringTable.GetString2(1267841763), new KeywordHandler(abxv));
            keywordHandlers.Add(StringTable.GetString2(1267841758), new KeywordHandler(abxw));
            keywordHandlers.Add(StringTable.GetString2(1267841738), new KeywordHandler(abxx));
            keywordHandlers.Add(StringTable.GetString2(1267841734), new KeywordHandler(abxy));
            keywordHandlers.Add(StringTable.GetString2(1267841714), new KeywordHandler(abxz));
            keywordHandlers.Add(StringTable.GetString2(1267826478), new KeywordHandler(abya));
            keywordHandlers.Add(StringTable.GetString2(1267763198), new KeywordHandler(abyb));
            keywordHandlers.Add(StringTable.GetString2(1267841186), new KeywordHandler(abyc));
            keywordHandlers.Add(StringTable.GetString2(1267841181), new KeywordHandler(abyd));
            keywordHandlers.Add(StringTable.GetString2(1267841160), new KeywordHandler(abye));
            keywordHandlers.Add(StringTable.GetString2(1267841145), new KeywordHandler(abyf));
            keywordHandlers.Add(StringTable.GetString2(1267841130), new KeywordHandler(abyg));
            keywordHandlers.Add(StringTable.GetString2(1267841115), new KeywordHandler(abyh));
            keywordHandlers.Add(StringTable.GetString2(1268122800), new KeywordHandler(abyi));
            keywordHandlers.Add(StringTable.GetString2(1267841480), new KeywordHandler(abyj));
            keywordHandlers.Add(StringTable.GetString2(1267841464), new KeywordHandler(abyk));
            keywordHandlers.Add(StringTable.GetString2(1267841222), new KeywordHandler(abyl));
            keywordHandlers.Add(StringTable.GetString2(1267841200), new KeywordHandler(abym));
            keywordHandlers.Add(StringTable.GetString2(1267841108), new KeywordHandler(abyn));
            keywordHandlers.Add(StringTable.GetString2(1267841094), new KeywordHandler(abyo));
            keywordHandlers.Add(StringTable.GetString2(1267841073), new KeywordHandler(abyp));
            keywordHandlers.Add(StringTable.GetString2(1267841059), new KeywordHandler(abyq));
            keywordHandlers.Add(StringTable.GetString2(1267841053), new KeywordHandler(abyr));
            keywordHandlers.Add(StringTable.GetString2(1267826678), new KeywordHandler(abys));
            keywordHandlers.Add(StringTable.GetString2(1267841032), new KeywordHandler(abyt));
            keywordHandlers.Add(StringTable.GetString2(1267841515), new KeywordHandler(abyv));
            keywordHandlers.Add(StringTable.GetString2(1267841511), new KeywordHandler(abyw));
            keywordHandlers.Add(StringTable.GetString2(1267841491), new KeywordHandler(abyx));
            keywordHandlers.Add(StringTable.GetString2(1267841028), new KeywordHandler(abyu));
            keywordHandlers.Add(StringTable.GetString2(1268122784), new KeywordHandler(abyy));
            keywordHandlers.Add(StringTable.GetString2(1268122770), new KeywordHandler(abyz));
            keywordHandlers.Add(StringTable.GetString2(1268122766), new KeywordHandler(abza));
            keywordHandlers.Add(StringTable.GetString2(1268122749), new KeywordHandler(abzb));
            keywordHandlers.Add(StringTable.GetString2(1268122723), new KeywordHandler(abzc));
            keywordHandlers.Add(StringTable.GetString2(1268122707), new KeywordHandler(abzd));
            keywordHandlers.Add(StringTable.GetString2(1267841450), new KeywordHandler(abze));
            keywordHandlers.Add(StringTable.GetString2(1267841428), new KeywordHandler(abzf));
            keywordHandlers.Add(StringTable.GetString2(1267841434), new KeywordHandler(abzg));
            keywordHandlers.Add(StringTable.GetString2(1268122700), new KeywordHandler(abzh));
            keywordHandlers.Add(StringTable.GetString2(1268122687), new KeywordHandler(abzi));
            keywordHandlers.Add(StringTable.GetString2(1268122665), new KeywordHandler(abzj));
            keywordHandlers.Add(StringTable.GetString2(1268122651), new KeywordHandler(abzk));
            keywordHandlers.Add(StringTable.GetString2(1268122644), new KeywordHandler(abzl));
            keywordHandlers.Add(StringTable.GetString2(1268122629), new KeywordHandler(abzm));
            keywordHandlers.Add(StringTable.GetString2(1268123121), new KeywordHandler(abzn));
            keywordHandlers.Add(StringTable.GetString2(1268123117), new KeywordHandler(abzo));
            keywordHandlers.Add(StringTable.GetString2(1268123101), new KeywordHandler(abzp));
            keywordHandlers.Add(StringTable.GetString2(1268123087), new KeywordHandler(abzq));
            keywordHandlers.Add(StringTable.GetString2(1268123064), new KeywordHandler(abzr));
            keywordHandlers.Add(StringTable.GetString2(1268123048), new KeywordHandler(abzs));
            keywordHandlers.Add(StringTable.GetString2(1268123033), new KeywordHandler(abzt));
            keywordHandlers.Add(StringTable.GetString2(1268123016), new KeywordHandler(abzu));
            keywordHandlers.Add(StringTable.GetString2(1268123007), new KeywordHandler(abzv));
            keywordHandlers.Add(StringTable.GetString2(1268122989), new KeywordHandler(abzw));
            keywordHandlers.Add(StringTable.GetString2(1268122963), new KeywordHandler(abzx));
            keywordHandlers.Add(StringTable.GetString2(1268122958), new KeywordHandler(abzy));
            keywordHandlers.Add(StringTable.GetString2(1268122936), new KeywordHandler(abzz));
            keywordHandlers.Add(StringTable.GetString2(1268122922), new KeywordHandler(acaa));
            keywordHandlers.Add(StringTable.GetString2(1268122916), new KeywordHandler(acab));
            keywordHandlers.Add(StringTable.GetString2(1268122902), new KeywordHandler(acac));
            keywordHandlers.Add(StringTable.GetString2(1268122880), new KeywordHandler(acad));
            keywordHandlers.Add(StringTable.GetString2(1268123378), new KeywordHandler(acae));
            keywordHandlers.Add(StringTable.GetString2(1268123363), new KeywordHandler(acaf));
            keywordHandlers.Add(StringTable.GetString2(1268123356), new KeywordHandler(acag));
            keywordHandlers.Add(StringTable.GetString2(1268123341), new KeywordHandler(acah));
            keywordHandlers.Add(StringTable.GetString2(1268123326), new KeywordHandler(acai));
            keywordHandlers.Add(StringTable.GetString2(1268123311), new KeywordHandler(acaj));
            keywordHandlers.Add(StringTable.GetString2(1268123290), new KeywordHandler(acak));
            keywordHandlers.Add(StringTable.GetString2(1268123285), new KeywordHandler(acal));
            keywordHandlers.Add(StringTable.GetString2(1268123269), new KeywordHandler(acam));
            keywordHandlers.Add(StringTable.GetString2(1268123252), new KeywordHandler(acan));
            keywordHandlers.Add(StringTable.GetString2(1268123236), new KeywordHandler(acao));
            keywordHandlers.Add(StringTable.GetString2(1268123210), new KeywordHandler(acap));
            keywordHandlers.Add(StringTable.GetString2(1268123192), new KeywordHandler(acaq));
            keywordHandlers.Add(StringTable.GetString2(1268123181), new KeywordHandler(acar));
            keywordHandlers.Add(StringTable.GetString2(1268123154), new KeywordHandler(acas));
            keywordHandlers.Add(StringTable.GetString2(1268123148), new KeywordHandler(acat));
            keywordHandlers.Add(StringTable.GetString2(1268123645), new KeywordHandler(acau));
            keywordHandlers.Add(StringTable.GetString2(1268123630), new KeywordHandler(acav));
            keywordHandlers.Add(StringTable.GetString2(1268123615), new KeywordHandler(acaw));
            keywordHandlers.Add(StringTable.GetString2(1268123592), new KeywordHandler(acax));
            keywordHandlers.Add(StringTable.GetString2(1268123577), new KeywordHandler(acay));
            keywordHandlers.Add(StringTable.GetString2(1268123562), new KeywordHandler(acaz));
            keywordHandlers.Add(StringTable.GetString2(1268123546), new KeywordHandler(acba));
            keywordHandlers.Add(StringTable.GetString2(1268123530), new KeywordHandler(acbb));
            keywordHandlers.Add(StringTable.GetString2(1268123514), new KeywordHandler(acbc));
            keywordHandlers.Add(StringTable.GetString2(1268123498), new KeywordHandler(acbd));
            keywordHandlers.Add(StringTable.GetString2(1268123482), new KeywordHandler(acpo));
            keywordHandlers.Add(StringTable.GetString2(1268123477), new KeywordHandler(acpp));
            keywordHandlers.Add(StringTable.GetString2(1267847047), new KeywordHandler(acpq));
            keywordHandlers.Add(StringTable.GetString2(1267847050), new KeywordHandler(acpr));
            keywordHandlers.Add(StringTable.GetString2(1268123461), new KeywordHandler(acps));
            keywordHandlers.Add(StringTable.GetString2(1267841710), new KeywordHandler(acpt));
            keywordHandlers.Add(StringTable.GetString2(1268123441), new KeywordHandler(acpu));
            keywordHandlers.Add(StringTable.GetString2(1268123425), new KeywordHandler(acpv));
            keywordHandlers.Add(StringTable.GetString2(1268123409), new KeywordHandler(acpw));
            keywordHandlers.Add(StringTable.GetString2(1268123395), new KeywordHandler(acpx));
            keywordHandlers.Add(StringTable.GetString2(1268121853), new KeywordHandler(acpy));
            keywordHandlers.Add(StringTable.GetString2(1268121837), new KeywordHandler(acpz));
            keywordHandlers.Add(StringTable.GetString2(1267841610), new KeywordHandler(acqa));
            keywordHandlers.Add(StringTable.GetString2(1268121822), new KeywordHandler(acqb));
            keywordHandlers.Add(StringTable.GetString2(1268121800), new KeywordHandler(acqc));
            // Bound out of alphabetical order; order has no effect on lookup.
            keywordHandlers.Add(StringTable.GetString2(1267841679), new KeywordHandler(acqf));
            keywordHandlers.Add(StringTable.GetString2(1267841663), new KeywordHandler(acqd));
            keywordHandlers.Add(StringTable.GetString2(1268121791), new KeywordHandler(acqe));
            keywordHandlers.Add(StringTable.GetString2(1267841604), new KeywordHandler(acqg));
            keywordHandlers.Add(StringTable.GetString2(1267842038), new KeywordHandler(acmo));
            keywordHandlers.Add(StringTable.GetString2(1268121773), new KeywordHandler(acmp));
            keywordHandlers.Add(StringTable.GetString2(1267841880), new KeywordHandler(acmq));
            keywordHandlers.Add(StringTable.GetString2(1268121754), new KeywordHandler(acmr));
            keywordHandlers.Add(StringTable.GetString2(1268121749), new KeywordHandler(acms));
            keywordHandlers.Add(StringTable.GetString2(1267850928), new KeywordHandler(acmt));
            keywordHandlers.Add(StringTable.GetString2(1267835447), new KeywordHandler(acmu));
            keywordHandlers.Add(StringTable.GetString2(1267820196), new KeywordHandler(acmv));
            keywordHandlers.Add(StringTable.GetString2(1267820162), new KeywordHandler(acmw));
            keywordHandlers.Add(StringTable.GetString2(1267826287), new KeywordHandler(acmx));
            keywordHandlers.Add(StringTable.GetString2(1268121728), new KeywordHandler(acmy));
            keywordHandlers.Add(StringTable.GetString2(1268121714), new KeywordHandler(acmz));
            keywordHandlers.Add(StringTable.GetString2(1268121708), new KeywordHandler(acna));
            keywordHandlers.Add(StringTable.GetString2(1267820109), new KeywordHandler(acnb));
            keywordHandlers.Add(StringTable.GetString2(1267820066), new KeywordHandler(acnc));
            keywordHandlers.Add(StringTable.GetString2(1268121693), new KeywordHandler(acnd));
            keywordHandlers.Add(StringTable.GetString2(1268121679), new KeywordHandler(acne));
            keywordHandlers.Add(StringTable.GetString2(1268121657), new KeywordHandler(acnf));
            keywordHandlers.Add(StringTable.GetString2(1268121641), new KeywordHandler(acng));
            keywordHandlers.Add(StringTable.GetString2(1268121627), new KeywordHandler(acnh));
            keywordHandlers.Add(StringTable.GetString2(1268121622), new KeywordHandler(acni));
            keywordHandlers.Add(StringTable.GetString2(1268121600), new KeywordHandler(acnj));
            keywordHandlers.Add(StringTable.GetString2(1268122099), new KeywordHandler(acnk));
            keywordHandlers.Add(StringTable.GetString2(1268122083), new KeywordHandler(acnl));
            keywordHandlers.Add(StringTable.GetString2(1268122076), new KeywordHandler(acnm));
            keywordHandlers.Add(StringTable.GetString2(1267836681), new KeywordHandler(acnn));
            keywordHandlers.Add(StringTable.GetString2(1267835119), new KeywordHandler(acno));
            keywordHandlers.Add(StringTable.GetString2(1267834965), new KeywordHandler(acnp));
            keywordHandlers.Add(StringTable.GetString2(1267835250), new KeywordHandler(acnq));
            keywordHandlers.Add(StringTable.GetString2(1267835220), new KeywordHandler(acnr));
            keywordHandlers.Add(StringTable.GetString2(1267835010), new KeywordHandler(acns));
            keywordHandlers.Add(StringTable.GetString2(1267835139), new KeywordHandler(acnt));
            keywordHandlers.Add(StringTable.GetString2(1267835627), new KeywordHandler(acnu));
            keywordHandlers.Add(StringTable.GetString2(1267835584), new KeywordHandler(acnv));
            keywordHandlers.Add(StringTable.GetString2(1267836696), new KeywordHandler(acnw));
            keywordHandlers.Add(StringTable.GetString2(1267836109), new KeywordHandler(acnx));
            keywordHandlers.Add(StringTable.GetString2(1267836717), new KeywordHandler(acny));
            keywordHandlers.Add(StringTable.GetString2(1267836722), new KeywordHandler(acnz));
            keywordHandlers.Add(StringTable.GetString2(1267836129), new KeywordHandler(acoa));
            keywordHandlers.Add(StringTable.GetString2(1267842527), new KeywordHandler(acob));
            keywordHandlers.Add(StringTable.GetString2(1267842540), new KeywordHandler(acoc));
            keywordHandlers.Add(StringTable.GetString2(1267825462), new KeywordHandler(acod));
            keywordHandlers.Add(StringTable.GetString2(1267842802), new KeywordHandler(acoe));
            keywordHandlers.Add(StringTable.GetString2(1267823913), new KeywordHandler(acof));
            keywordHandlers.Add(StringTable.GetString2(1267842783), new KeywordHandler(acog));
            keywordHandlers.Add(StringTable.GetString2(1267842774), new KeywordHandler(acoh));
            keywordHandlers.Add(StringTable.GetString2(1267835526), new KeywordHandler(acoi));
            keywordHandlers.Add(StringTable.GetString2(1267835510), new KeywordHandler(acoj));
            keywordHandlers.Add(StringTable.GetString2(1267826457), new KeywordHandler(acok));
            keywordHandlers.Add(StringTable.GetString2(1267826483), new KeywordHandler(acol));
            keywordHandlers.Add(StringTable.GetString2(1267842863), new KeywordHandler(acom));
            keywordHandlers.Add(StringTable.GetString2(1267842841), new KeywordHandler(acon));
            keywordHandlers.Add(StringTable.GetString2(1267842827), new KeywordHandler(acoo));
            keywordHandlers.Add(StringTable.GetString2(1267842821), new KeywordHandler(acop));
            keywordHandlers.Add(StringTable.GetString2(1267841271), new KeywordHandler(acoq));
            keywordHandlers.Add(StringTable.GetString2(1267841249), new KeywordHandler(acor));
            keywordHandlers.Add(StringTable.GetString2(1267819328), new KeywordHandler(acos));
            keywordHandlers.Add(StringTable.GetString2(1268122060), new KeywordHandler(acot));
            keywordHandlers.Add(StringTable.GetString2(1268122047), new KeywordHandler(acou));
            keywordHandlers.Add(StringTable.GetString2(1268122025), new KeywordHandler(acov));
            keywordHandlers.Add(StringTable.GetString2(1268122011), new KeywordHandler(acow));
            keywordHandlers.Add(StringTable.GetString2(1268122004), new KeywordHandler(acox));
            keywordHandlers.Add(StringTable.GetString2(1268121991), new KeywordHandler(acoy));
            keywordHandlers.Add(StringTable.GetString2(1268121971), new KeywordHandler(acoz));
            keywordHandlers.Add(StringTable.GetString2(1268121967), new KeywordHandler(acpa));
            keywordHandlers.Add(StringTable.GetString2(1268121947), new KeywordHandler(acpb));
            keywordHandlers.Add(StringTable.GetString2(1267857038), new KeywordHandler(acqh));
            // The same acqi handler Parse calls directly on the root before reading input.
            keywordHandlers.Add(StringTable.GetString2(1267841235), new KeywordHandler(acqi));
            // acqj answers two keys.
            keywordHandlers.Add(StringTable.GetString2(1267839158), new KeywordHandler(acqj));
            keywordHandlers.Add(StringTable.GetString2(1267839138), new KeywordHandler(acqj));
            keywordHandlers.Add(StringTable.GetString2(1268121943), new KeywordHandler(acqk));
            keywordHandlers.Add(StringTable.GetString2(1267840144), new KeywordHandler(acql));
            // acqm is also called directly on the root by StyleNameDestination.Commit and
            // ColorTableDestination.Commit, outside of keyword lookup.
            keywordHandlers.Add(StringTable.GetString2(1267847026), new KeywordHandler(acqm));
            keywordHandlers.Add(StringTable.GetString2(1267841796), new KeywordHandler(acqn));
            keywordHandlers.Add(StringTable.GetString2(1267841565), new KeywordHandler(acqo));
            keywordHandlers.Add(StringTable.GetString2(1267942582), new KeywordHandler(acqp));
            keywordHandlers.Add(StringTable.GetString2(1267942612), new KeywordHandler(acqr));
            keywordHandlers.Add(StringTable.GetString2(1267841547), new KeywordHandler(acqq));
            keywordHandlers.Add(StringTable.GetString2(1267841540), new KeywordHandler(acqs));
            keywordHandlers.Add(StringTable.GetString2(1267761518), new KeywordHandler(acqt));
            keywordHandlers.Add(StringTable.GetString2(1267762807), new KeywordHandler(acqu));
            keywordHandlers.Add(StringTable.GetString2(1267762926), new KeywordHandler(acqv));
            keywordHandlers.Add(StringTable.GetString2(1267948299), new KeywordHandler(acqw));
            keywordHandlers.Add(StringTable.GetString2(1268121922), new KeywordHandler(acqx));
            keywordHandlers.Add(StringTable.GetString2(1267912336), new KeywordHandler(acqy));
            keywordHandlers.Add(StringTable.GetString2(1267835902), new KeywordHandler(acra));
            keywordHandlers.Add(StringTable.GetString2(1267835395), new KeywordHandler(acqz));
            keywordHandlers.Add(StringTable.GetString2(1268121914), new KeywordHandler(acrb));
            keywordHandlers.Add(StringTable.GetString2(1268121908), new KeywordHandler(acrc));
            keywordHandlers.Add(StringTable.GetString2(1267763167), new KeywordHandler(acrd));
            keywordHandlers.Add(StringTable.GetString2(1267835881), new KeywordHandler(acre));
            keywordHandlers.Add(StringTable.GetString2(1267835876), new KeywordHandler(acrf));
            keywordHandlers.Add(StringTable.GetString2(1267835863), new KeywordHandler(acrg));
            keywordHandlers.Add(StringTable.GetString2(1267835847), new KeywordHandler(acrh));
            keywordHandlers.Add(StringTable.GetString2(1268121894), new KeywordHandler(acri));
            keywordHandlers.Add(StringTable.GetString2(1268121874), new KeywordHandler(acrj));
            keywordHandlers.Add(StringTable.GetString2(1268121859), new KeywordHandler(acrk));
            keywordHandlers.Add(StringTable.GetString2(1268122355), new KeywordHandler(acrl));
            keywordHandlers.Add(StringTable.GetString2(1268122350), new KeywordHandler(acrm));
            keywordHandlers.Add(StringTable.GetString2(1268122329), new KeywordHandler(acrn));
            keywordHandlers.Add(StringTable.GetString2(1268122325), new KeywordHandler(acro));
            // acrp is bound to four keys and acrr to six in the lines that follow.
            keywordHandlers.Add(StringTable.GetString2(1267835458), new KeywordHandler(acrp));
            keywordHandlers.Add(StringTable.GetString2(1268122311), new KeywordHandler(acrp));
            keywordHandlers.Add(StringTable.GetString2(1268122289), new KeywordHandler(acrp));
            keywordHandlers.Add(StringTable.GetString2(1267839171), new KeywordHandler(acrr));
            keywordHandlers.Add(StringTable.GetString2(1267842797), new KeywordHandler(acrr));
            keywordHandlers.Add(StringTable.GetString2(1267842652), new KeywordHandler(acrr));
            keywordHandlers.Add(StringTable.GetString2(1267847076), new KeywordHandler(acrr));
            keywordHandlers.Add(StringTable.GetString2(1267842638), new KeywordHandler(acrr));
            keywordHandlers.Add(StringTable.GetString2(1267835420), new KeywordHandler(acrp));
            keywordHandlers.Add(StringTable.GetString2(1267825443), new KeywordHandler(acrr));
            // This key is the one RtfTokenizer.SkipGroup treats as a binary-data keyword, skipping
            // the number of bytes given by its parameter.
            keywordHandlers.Add(StringTable.GetString2(1267842865), new KeywordHandler(acrq));
            // Handlers for finished child destinations, one per exact child type; both shape
            // destination kinds share abxu.
            childHandlers = new System.Collections.Generic.Dictionary<System.Type, ContentHandler>();
            childHandlers.Add(typeof(GroupShapeDestination), new ContentHandler(abxu));
            childHandlers.Add(typeof(PictureGroupDestination), new ContentHandler(abxu));
            childHandlers.Add(typeof(PictureDestination), new ContentHandler(abxv));
            childHandlers.Add(typeof(FieldCodeDestination), new ContentHandler(abxw));
            childHandlers.Add(typeof(HyperlinkFieldDestination), new ContentHandler(abxx));
            childHandlers.Add(typeof(HyperlinkDestination), new ContentHandler(abxy));
            childHandlers.Add(typeof(ParagraphBorderDestination), new ContentHandler(abyd));
            childHandlers.Add(typeof(ContentSectionDestination), new ContentHandler(abye));
            childHandlers.Add(typeof(FieldDestination), new ContentHandler(abyf));
            childHandlers.Add(typeof(TableOfContentsDestination), new ContentHandler(abyg));
            childHandlers.Add(typeof(SavedDateDestination), new ContentHandler(abxz));
            childHandlers.Add(typeof(ShapeGroupDestination), new ContentHandler(abya));
            childHandlers.Add(typeof(ColorDestination), new ContentHandler(abyb));
            childHandlers.Add(typeof(TimestampDestination), new ContentHandler(abyc));
        }

        /// <summary>
        /// Each stack starts with one empty frame except rowCellStack, which starts empty; the
        /// content list is both a field and the stack's bottom entry.
        /// </summary>
        public ContentDestination(RtfImporter owner) : base(owner)
        {
            this.contentStack = new System.Collections.Generic.Stack<System.Collections.Generic.List<ChainNode>>();
            this.parentContent = null;
            this.childContent = null;
            this.openNodes = new System.Collections.Generic.List<ContainerNode2>();
            this.content = new System.Collections.Generic.List<ChainNode>();
            this.contentStack.Push(this.content);
            this.cellStack = new System.Collections.Generic.Stack<Dictionary<int, Cell5>>();
            this.cellStack.Push(new Dictionary<int, Cell5>());
            this.mergedCellStack = new System.Collections.Generic.Stack<HashSet<int>>();
            this.mergedCellStack.Push(new HashSet<int>());
            this.rowCellStack = new System.Collections.Generic.Stack<System.Collections.Generic.List<Cell5>>();
        }

        internal delegate void ContentHandler(ContentDestination destination, RtfDestination child);

        internal delegate void KeywordHandler(ContentDestination destination, int? value);
    }

    /// <summary>
    /// Turns the input bytes into tokens: 0 for end of input, 1 for a control word, 2 and 3 for
    /// opening and closing braces, 4 for the \* marker, and 5 for one text byte in parameter.
    /// Keyword() and Parameter() describe the last token read.
    /// </summary>
    private sealed class RtfTokenizer
    {
        private byte[] data;

        private System.Text.StringBuilder builder;

        private int position;

        private bool pushedBack;

        /// <summary>
        /// Kept so PushBack can replay the last token without rereading bytes.
        /// </summary>
        private dha lastToken;

        private string keyword;

        /// <summary>
        /// Cleared at the start of every fresh token, so it is null unless the token carried a
        /// number or a byte value.
        /// </summary>
        private int? parameter;

        public RtfTokenizer(byte[] data)
        {
            this.data = data;
            // Starts one before the first byte because ReadByte increments before reading.
            this.position = -1;
            this.lastToken = (dha)0;
            this.pushedBack = false;
            this.builder = new System.Text.StringBuilder();
        }

        public string Keyword()
        {
            string result = this.keyword;
            return result;
        }

        public int? Parameter()
        {
            int? result = this.parameter;
            return result;
        }

        /// <summary>
        /// ASCII letters only, a to z and A to Z; bytes outside that range end a control word.
        /// </summary>
        private bool IsLetter(int value)
        {
            bool result = (value >= 97 && value <= 122) || (value >= 65 && value <= 90);
            return result;
        }

        private bool IsDigit(int value)
        {
            bool result = (value >= 48 && value <= 57);
            return result;
        }

        /// <summary>
        /// Converts one hex digit code: subtracts 48 for 0 to 9, 55 for A to F and 87 for a to f;
        /// for example B (66) gives 11. Other codes are not rejected and give values outside 0 to
        /// 15.
        /// </summary>
        public static int HexDigitValue(int value)
        {
            int result = value - ((value < 58) ? 48 : ((value < 97) ? 55 : 87));
            return result;
        }

        /// <summary>
        /// Returns the next byte, or -1 past the end. Position keeps advancing even then, so later
        /// calls keep returning -1.
        /// </summary>
        private int ReadByte()
        {
            this.position++;
            bool atEnd = this.position >= this.data.Length;
            int result;
            if (atEnd)
            {
                result = -1;
            }
            else
            {
                result = this.data[this.position];
            }

            return result;
        }

        /// <summary>
        /// Copies count bytes starting right after the current position and leaves position on the
        /// last byte copied, so the next ReadByte continues after them; for example position 9 and
        /// count 4 copy bytes 10 to 13 and leave position 13. A count past the end is clamped.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            this.position++;
            byte[] result;
            bool tooLong = this.position + count > this.data.Length;
            if (tooLong)
            {
                count = this.data.Length - this.position;
            }

            result = new byte[count];
            System.Array.Copy(this.data, this.position, result, 0, count);
            this.position += count - 1;
            return result;
        }

        /// <summary>
        /// Skips the rest of the current group, whose opening brace and first keyword are already
        /// read: depth starts at 1 and the method returns after the matching closing brace, or at
        /// end of input.
        /// </summary>
        public void SkipGroup()
        {
            int depth = 1;
            do
            {
                dha token = this.NextToken();
                switch (token)
                {
                    case (dha)2:
                        ++depth;
                        break;
                    case (dha)3:
                        --depth;
                        break;
                    case (dha)0:
                        return;
                    case (dha)1:
                        // Binary data is skipped by length, so brace bytes inside it are not
                        // counted as groups.
                        bool isBinary = this.keyword == StringTable.GetString2(1267842865);
                        if (isBinary)
                        {
                            this.ReadBytes(this.parameter.GetValueOrDefault(0));
                        }

                        break;
                }
            }
            while (depth > 0);
        }

        /// <summary>
        /// Single-level pushback: the next NextToken returns the last token again, and keyword and
        /// parameter are still those of that token because the replay path does not clear them.
        /// </summary>
        public void PushBack()
        {
            this.pushedBack = true;
        }

        public dha NextToken()
        {
            bool hasPushedBack = this.pushedBack;
            dha result;
            if (hasPushedBack)
            {
                this.pushedBack = false;
                result = this.lastToken;
            }
            else
            {
                // Parameter is reset for every freshly read token; keyword is only set for control
                // words and symbols.
                this.parameter = null;
                int current;
                do
                {
                    // Carriage return and line feed bytes are skipped completely, so line breaks
                    // in the input never become text.
                    current = this.ReadByte();
                }
                while (current == 10 || current == 13);

                switch (current)
                {
                    case -1:
                        this.lastToken = (dha)0;
                        break;
                    case 92:
                        this.keyword = string.Empty;
                        current = this.ReadByte();
                        // A control word is a run of letters, optionally followed by a minus sign
                        // and digits; for example "\ab-12 " gives keyword ab and parameter -12.
                        if (this.IsLetter(current))
                        {
                            while (this.IsLetter(current))
                            {
                                this.builder.Append((char)current);
                                current = this.ReadByte();
                            }

                            this.keyword = this.builder.ToString();
                            // The builder is shared across tokens and must be cleared after each
                            // keyword.
                            this.builder.Clear();
                            int sign = 1;
                            // The minus sign is consumed even if no digit follows, in which case
                            // parameter stays null.
                            if (current == 45)
                            {
                                sign = -1;
                                current = this.ReadByte();
                            }

                            bool hasNumber = this.IsDigit(current);
                            if (hasNumber)
                            {
                                int value = 0;
                                while (this.IsDigit(current))
                                {
                                    value = value * 10 + (current - 48);
                                    current = this.ReadByte();
                                }

                                this.parameter = value * sign;
                            }

                            // One space after a control word is its delimiter and is consumed; any
                            // other byte is un-read by stepping position back, so it starts the
                            // next token. For example "\ab}" yields the keyword and then a
                            // closing-brace token.
                            bool notSpace = current != 32;
                            if (notSpace)
                            {
                                --this.position;
                            }

                            this.lastToken = (dha)1;
                        }
                        else
                        {
                            switch (current)
                            {
                                case -1:
                                    this.lastToken = (dha)0;
                                    break;
                                // An apostrophe starts a two-digit hex escape, returned as a text
                                // byte; for example e9 gives 14 * 16 + 9 = 233. The byte cast
                                // keeps only the low 8 bits when a digit is invalid.
                                case 39:
                                    int high = this.ReadByte();
                                    int low = this.ReadByte();
                                    this.parameter = (int)(byte)((HexDigitValue(high) << 4) + HexDigitValue(low));
                                    this.lastToken = (dha)5;
                                    break;
                                // The asterisk becomes the ignorable marker that Parse uses to
                                // decide whether to skip an unknown group.
                                case 42:
                                    this.lastToken = (dha)4;
                                    break;
                                // An escaped backslash or brace becomes a text byte with that
                                // character's code, so it reaches AppendText as ordinary text.
                                case 92:
                                case 123:
                                case 125:
                                    this.parameter = current;
                                    this.lastToken = (dha)5;
                                    break;
                                default:
                                    // Any other single character after a backslash becomes a
                                    // one-character keyword with no parameter.
                                    this.keyword = ((char)current).ToString();
                                    this.lastToken = (dha)1;
                                    break;
                            }
                        }

                        break;
                    case 123:
                        this.lastToken = (dha)2;
                        break;
                    case 125:
                        this.lastToken = (dha)3;
                        break;
                    // Every other byte, including spaces, is a text byte whose value is in
                    // parameter.
                    default:
                        this.parameter = current;
                        this.lastToken = (dha)5;
                        break;
                }

                result = this.lastToken;
            }

            return result;
        }
    }

    /// <summary>
    /// A DateTimeDestination that differs only by type.
    /// </summary>
    private sealed class CreationDateDestination : DateTimeDestination
    {
        public CreationDateDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Its Complete writes the group's ally(true) result to the document through adoc, while the
    /// group's frame is on top; its Commit does nothing.
    /// </summary>
    private sealed class SectionDestination : RtfDestination
    {
        public SectionDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Complete()
        {
            this.owner.document.adoc(this.owner.CurrentState().ally(true));
        }

        public override void Commit()
        {
        }
    }

    /// <summary>
    /// Has no behavior of its own; ParagraphFormatDestination recognises it by type and keeps its
    /// text as the title.
    /// </summary>
    private sealed class FontTableDestination : TextDestination
    {
        public FontTableDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Fills the importer's font dictionary: each named run becomes a TextRun under the group's
    /// current font index, with the group's charset or the importer default, and the default fonts
    /// are picked when the group commits.
    /// </summary>
    private sealed class StyleNameDestination : TextDestination
    {
        public StyleNameDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void AppendText(byte[] data, int length)
        {
            base.AppendText(data, length);
            // Spaces and semicolons are trimmed at both ends; an empty result adds nothing.
            string name = this.aczk().Trim(' ', ';');
            this.almn();
            bool hasName = !System.String.IsNullOrEmpty(name);
            if (hasName)
            {
                TextRun font = new TextRun() { Name = name, Charset = this.owner.CurrentState().character.charset.GetValueOrDefault(this.owner.defaultCharset) };
                // A later name for the same index replaces the earlier entry.
                this.owner.fonts[this.owner.CurrentState().character.fontIndex] = font;
            }
        }

        /// <summary>
        /// An alternate name from a PageDestination child is used only when the index has no entry
        /// yet, or its current name fails DocumentModel.adoc().adbc.
        /// </summary>
        public override void OnChildComplete(RtfDestination child)
        {
            bool isAlternative = child is PageDestination;
            if (isAlternative)
            {
                string name = ((PageDestination)child).aczk().Trim(' ', ';');
                bool hasName = !System.String.IsNullOrEmpty(name);
                if (hasName)
                {
                    TextRun existing;
                    bool knownFont = this.owner.fonts.TryGetValue(this.owner.CurrentState().character.fontIndex, out existing) && DocumentModel.adoc().adbc(existing.Name);
                    if (knownFont)
                    {
                        return;
                    }
                    else
                    {
                        TextRun font = new TextRun() { Name = name, Charset = this.owner.CurrentState().character.charset.GetValueOrDefault(this.owner.defaultCharset) };
                        this.owner.fonts[this.owner.CurrentState().character.fontIndex] = font;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the pop, once the whole group is read, so every entry is available when the
        /// default indices are resolved; missing entries leave the current fonts unchanged.
        /// </summary>
        public override void Commit()
        {
            this.owner.CurrentState();
            TextRun font;
            if (this.owner.fonts.TryGetValue(this.owner.defaultFontIndex, out font))
            {
                this.owner.asciiFont = font;
                this.owner.highAnsiFont = font;
                this.owner.complexFont = font;
            }

            if (this.owner.fonts.TryGetValue(this.owner.defaultEastAsiaFontIndex, out font))
            {
                this.owner.eastAsiaFont = font;
            }

            // Calls the acqm keyword handler on the root directly, with no parameter.
            ContentDestination.acqm(this.owner.rootDestination, null);
        }
    }

    /// <summary>
    /// After the base Commit, replaces the contents of the document collection returned by
    /// alqp().alsr() with this destination's nodes.
    /// </summary>
    private sealed class HeaderContentDestination : ContentDestination
    {
        public HeaderContentDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            base.Commit();
            this.owner.document.alqp().alsr().Clear();
            foreach (ChainNode node in this.alln())
            {
                this.owner.document.alqp().alsr().Add(node);
            }
        }
    }

    /// <summary>
    /// Writes its children's text into built-in document properties, picking the property by the
    /// child's runtime type; Commit is overridden empty.
    /// </summary>
    private sealed class DocumentInfoDestination : RtfDestination
    {
        public DocumentInfoDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isTitle = child is TitleTextDestination;
            if (isTitle)
            {
                this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.Title] = ((TextDestination)child).aczk();
            }
            else
            {
                bool isSubject = child is KeywordsDestination;
                if (isSubject)
                {
                    this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.Subject] = ((TextDestination)child).aczk();
                }
                else
                {
                    bool isAuthor = child is AuthorDestination;
                    if (isAuthor)
                    {
                        this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.Author] = ((TextDestination)child).aczk();
                    }
                    else
                    {
                        bool isManager = child is LastSavedByDestination;
                        if (isManager)
                        {
                            this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.Manager] = ((TextDestination)child).aczk();
                        }
                        else
                        {
                            bool isCompany = child is CompanyDestination;
                            if (isCompany)
                            {
                                this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.Company] = ((TextDestination)child).aczk();
                            }
                            else
                            {
                                bool isLastSavedBy = child is LastSavedByTextDestination;
                                if (isLastSavedBy)
                                {
                                    this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.LastSavedBy] = ((TextDestination)child).aczk();
                                }
                                else
                                {
                                    bool isKeywords = child is KeywordTextDestination;
                                    if (isKeywords)
                                    {
                                        this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.Keywords] = ((TextDestination)child).aczk();
                                    }
                                    else
                                    {
                                        bool isComments = child is CommentsDestination;
                                        if (isComments)
                                        {
                                            this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.Comments] = ((TextDestination)child).aczk();
                                        }
                                        else
                                        {
                                            bool isStatus = child is StatusDestination;
                                            if (isStatus)
                                            {
                                                this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.Status] = ((TextDestination)child).aczk();
                                            }
                                            else
                                            {
                                                bool isHyperlinkBase = child is HyperlinkBaseDestination;
                                                if (isHyperlinkBase)
                                                {
                                                    this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.HyperlinkBase] = ((TextDestination)child).aczk();
                                                }
                                                else
                                                {
                                                    bool isCreated = child is ContentCreatedDestination;
                                                    if (isCreated)
                                                    {
                                                        // Dates are written with DateTime.ToString(), which
                                                        // uses the current culture's format; an invalid date
                                                        // is written as default(DateTime).
                                                        this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.DateContentCreated] = ((DateTimeDestination)child).ToDateTime().ToString();
                                                    }
                                                    else
                                                    {
                                                        bool isLastSaved = child is LastSavedDateDestination;
                                                        if (isLastSaved)
                                                        {
                                                            this.abvb().alqo().sli()[SautinSoft.Document.BuiltInDocumentProperty.DateLastSaved] = ((DateTimeDestination)child).ToDateTime().ToString();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Has no behavior of its own; BookmarkDestination recognises it by type and uses its text as
    /// the list template name.
    /// </summary>
    private sealed class InfoTextDestination : TextDestination
    {
        public InfoTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Reads a text of the form "id token": the first word is the id, and the second word holds an
    /// author number in its first four characters and a packed date in the next eight, both parsed
    /// by csa.akuu.
    /// </summary>
    private class RevisionDateDestination : TextDestination
    {
        private string id;

        private string author;

        private System.DateTime date;

        public RevisionDateDestination(RtfImporter owner) : base(owner)
        {
            this.id = string.Empty;
            this.author = string.Empty;
            this.date = System.DateTime.MinValue;
        }

        public string GetId()
        {
            string result = this.id;
            return result;
        }

        public string GetAuthor()
        {
            string result = this.author;
            return result;
        }

        public System.DateTime GetDate()
        {
            System.DateTime result = this.date;
            return result;
        }

        public override void AppendText(byte[] data, int length)
        {
            base.AppendText(data, length);
            // Trimmed of spaces and semicolons, then split on single spaces; empty parts are kept,
            // so two spaces in a row shift the later parts.
            string[] parts = this.aczk().Trim(' ', ';').Split(new char[] { ' ' }, System.StringSplitOptions.None);
            int packedDate, authorIndex;

            bool hasId = parts.Length != 0;
            if (hasId)
            {
                this.id = parts[0];
            }

            bool hasDetails = parts.Length > 1;
            if (hasDetails)
            {
                // The author number indexes the author list; a number beyond its end gives an
                // empty author.
                authorIndex = csa.akuu(parts[1].Substring(0, 4));
                this.author = authorIndex < this.owner.revisionAuthors.Count ? this.owner.revisionAuthors[authorIndex] : string.Empty;

                packedDate = csa.akuu(parts[1].Substring(4, 8));
                // Bit layout of the packed value: minute in bits 0 to 5, hour in 6 to 10, day in
                // 11 to 15, month in 16 to 19 and the year offset from 1900 in 20 to 28. For
                // example a packed value of 1000 gives minute 1000 & 63 = 40 and hour (1000 >> 6)
                // & 31 = 15.
                int minute = packedDate & 63;
                int hour = (packedDate >> 6) & 31;
                int day = (packedDate >> 11) & 31;
                int month = (packedDate >> 16) & 15;
                int year = ((packedDate >> 20) & 511) + 1900;
                // A zero month or day, as in an all-zero token, is not a valid date, so the date
                // falls back to its minimum value.
                try
                {
                    this.date = new System.DateTime(year, month, day, hour, minute, 0);
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    this.date = System.DateTime.MinValue;
                }
            }

            // almn() is called after every run, whether or not it had two parts.
            this.almn();
        }
    }

    /// <summary>
    /// Reads paragraph numbering given by keywords (level, number kind, text before and after,
    /// character and indent settings) and turns it into a ListState in GetFieldResult, reusing or
    /// creating list templates on the importer.
    /// </summary>
    private sealed class FieldDestination : RtfDestination
    {
        private int? level;

        private bool isSimple;

        private string textAfter;

        private string textBefore;

        private bool isSkipped;

        private acp levelProperties;

        private CharacterFormatting characterFormat;

        private BorderInfo paragraphFormat;

        public FieldDestination(RtfImporter owner) : base(owner)
        {
            this.isSimple = true;
            this.textAfter = string.Empty;
            this.textBefore = string.Empty;
            this.isSkipped = false;
            this.levelProperties = new acp();
            // Number kind 11 until a keyword chooses another.
            this.levelProperties.kqj = (BulletKind)11;
            this.characterFormat = new CharacterFormatting();
            this.paragraphFormat = new BorderInfo();
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            // Multi-level form: the level is clamped to 1 through 9, with 1 when no parameter; for
            // example 12 gives 9 and 0 gives 1.
            if (keyword == StringTable.GetString2(1267836789))
            {
                int value = parameter.GetValueOrDefault(1);
                this.level = new System.Nullable<int>(System.Math.Max(1, System.Math.Min(value, 9)));
                this.isSimple = false;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836753))
            {
                // Bullet form: kind 10, single-level, level 1.
                this.levelProperties.kqj = (BulletKind)10;
                this.isSimple = true;
                this.level = 1;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836769))
            {
                this.isSimple = true;
                this.level = 1;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836738))
            {
                this.isSkipped = true;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836100))
            {
                this.levelProperties.kqj = (BulletKind)6;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836087) || keyword == StringTable.GetString2(1267836401))
            {
                this.levelProperties.kqj = (BulletKind)0;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836067))
            {
                this.levelProperties.kqj = (BulletKind)3;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836061))
            {
                this.levelProperties.kqj = (BulletKind)1;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836040))
            {
                this.levelProperties.kqj = (BulletKind)4;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836026))
            {
                this.levelProperties.kqj = (BulletKind)2;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836021))
            {
                this.levelProperties.kqj = (BulletKind)5;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836001))
            {
                this.levelProperties.kqj = (BulletKind)7;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836580))
            {
                // These flags are true for a missing parameter or exactly 1; 0, and any other
                // value such as 2, gives false.
                this.characterFormat.ilr = (parameter.GetValueOrDefault(1) == 1);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836525))
            {
                this.characterFormat.imc = (parameter.GetValueOrDefault(1) == 1);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836562))
            {
                this.characterFormat.ilp = (parameter.GetValueOrDefault(1) == 1);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836507))
            {
                this.characterFormat.imk = (parameter.GetValueOrDefault(1) == 1);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836486))
            {
                this.characterFormat.imq = (FontHint)1;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836467))
            {
                this.characterFormat.imq = (FontHint)3;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836206))
            {
                this.characterFormat.imq = (FontHint)4;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836191))
            {
                this.characterFormat.imq = (FontHint)5;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836175))
            {
                this.characterFormat.imq = (FontHint)6;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836634))
            {
                this.characterFormat.imq = (FontHint)7;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836463))
            {
                this.characterFormat.imq = (FontHint)2;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836438))
            {
                this.characterFormat.imq = (FontHint)0;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836442))
            {
                this.characterFormat.imq = (FontHint)9;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836501))
            {
                this.characterFormat.imm = true;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836557))
            {
                // GetValueOrDefault() gives 0 for a missing parameter, and GetColor maps 0 to
                // Auto.
                this.characterFormat.ilu = this.owner.GetColor(parameter.GetValueOrDefault());
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836538))
            {
                ParserState state = this.owner.CurrentState();
                TextRun font;
                TextRun eastAsiaFont;
                // An unknown font index falls back to the importer's current ascii and east-Asian
                // runs; a known one is used for every slot.
                bool unknownFont = !this.owner.fonts.TryGetValue(parameter.GetValueOrDefault(0), out font);
                if (unknownFont)
                {
                    font = this.owner.asciiFont;
                    eastAsiaFont = this.owner.eastAsiaFont;
                }
                else
                {
                    eastAsiaFont = font;
                }

                // The frame's fontSlot picks which name field receives the font; with no slot, all
                // four get a name, the east-Asian field taking the east-Asian run.
                switch (state.character.fontSlot.GetValueOrDefault(0))
                {
                    case 1:
                        this.characterFormat.ilv = font.Name;
                        break;
                    case 2:
                        this.characterFormat.ilw = font.Name;
                        break;
                    case 3:
                        this.characterFormat.ily = font.Name;
                        break;
                    default:
                        this.characterFormat.ilv = font.Name;
                        this.characterFormat.ilw = font.Name;
                        this.characterFormat.ilx = eastAsiaFont.Name;
                        this.characterFormat.ily = font.Name;
                        break;
                }

                return true;
            }
            else if (keyword == StringTable.GetString2(1267836528))
            {
                // The parameter is halved with a floor of 1; for example 24 gives 12 and 1 gives 1
                // rather than 0.5.
                this.characterFormat.imj = new System.Nullable<double>(System.Math.Max(1d, parameter.GetValueOrDefault(0) / 2.0d));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836896))
            {
                // Converted from UnitKind 6 with UnitConverter.adwy; a missing parameter converts
                // 0.
                this.paragraphFormat.zju = new System.Nullable<double>(UnitConverter.adwy((double)parameter.GetValueOrDefault(0), (UnitKind)6));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836881))
            {
                this.levelProperties.kqi = new System.Nullable<double>(UnitConverter.adwy((double)parameter.GetValueOrDefault(0), (UnitKind)6));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836822))
            {
                this.levelProperties.kqf = (Alignment3)0;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836792))
            {
                this.levelProperties.kqf = (Alignment3)1;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836803))
            {
                this.levelProperties.kqf = (Alignment3)2;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267836857))
            {
                this.levelProperties.kql = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        public override void OnChildComplete(RtfDestination child)
        {
            // Text after the number comes from a ShapeTextDestination child, text before it from a
            // TitleDestination child.
            bool isTextAfter = child is ShapeTextDestination;
            if (isTextAfter)
            {
                this.textAfter = ((TextDestination)child).aczk();
            }
            else
            {
                bool isTextBefore = child is TitleDestination;
                if (isTextBefore)
                {
                    this.textBefore = ((TextDestination)child).aczk();
                }
            }
        }

        /// <summary>
        /// Builds a nine-level template: each level gets a kind from the kinds array, a text from
        /// the string table, and two values: -36 for all levels, and 36 times the level number, so
        /// 36 at index 0 and 324 at index 8.
        /// </summary>
        private static ListTemplate CreateDefaultTemplate()
        {
            ListTemplate template = new ListTemplate(StringTable.GetString2(1268122535));
            int[] kinds = new int[] { 1, 3, 0, 4, 0, 4, 2, 4, 2 };
            int[] texts = new int[] { 1267829124, 1268122501, 1268122483, 1268122473, 1268122471, 1268122460, 1268122441, 1268122438, 1268122419 };
            for (int index = 0; index < 9; index++)
            {
                ListLevel level = template.GetLevels()[index];
                level.aeec((BulletKind)kinds[index]);
                level.aeec((Alignment3)0);
                level.aeec((TabLeader)0);
                level.aeed(1);
                level.aeec(0.0d);
                level.aeed(0.0d);
                level.aeec(StringTable.GetString2(texts[index]));
                level.alux().snu(-36.0d);
                level.alux().snp(36.0d * (index + 1));
            }

            return template;
        }

        /// <summary>
        /// Returns null when the skip keyword appeared. Multi-level fields point at the shared
        /// default template at the requested level; single-level fields get a one-level template,
        /// reused when a previous one has the same kind and text, with any other differences
        /// recorded on the returned state.
        /// </summary>
        public ListState GetFieldResult()
        {
            ListTemplate template;
            ListState state;
            ListState result;
            bool skipped = this.isSkipped;
            if (skipped)
            {
                result = null;
            }
            else
            {
                // A missing level means 1; values above 9 are reset to 1.
                int levelNumber = this.level.GetValueOrDefault(1);
                bool tooDeep = levelNumber > 9;
                if (tooDeep)
                {
                    levelNumber = 1;
                }

                bool isMultiLevel = !this.isSimple;
                if (isMultiLevel)
                {
                    bool noTemplate = this.owner.defaultNumberingTemplate == null;
                    if (noTemplate)
                    {
                        this.owner.defaultNumberingTemplate = CreateDefaultTemplate();
                        // The new id is one above the largest key, or 1 when there are none; for
                        // example keys 1 and 4 give 5.
                        int id = (this.owner.listTemplates.Count == 0) ? 1 : this.owner.listTemplates.Keys.Max() + 1;
                        this.owner.document.alqm().adlo(this.owner.defaultNumberingTemplate, true);
                        this.owner.listTemplates[id] = this.owner.defaultNumberingTemplate;
                    }

                    state = new ListState();
                    state.obi(this.owner.defaultNumberingTemplate);
                    // Level numbers are 1-based, state levels 0-based, so level 3 selects index 2.
                    state.obi(levelNumber - 1);
                    result = state;
                }
                else
                {
                    this.levelProperties.kqo = true;
                    this.levelProperties.kqn = (TabLeader)0;
                    bool isBullet = this.levelProperties.kqj == (BulletKind)10;
                    if (isBullet)
                    {
                        // Bullets use the text before, or a fixed string-table text when it is
                        // empty; numbers join text before, a fixed separator and text after.
                        this.levelProperties.kqh = (string.IsNullOrEmpty(this.textBefore) ? StringTable.GetString2(1268122408) : this.textBefore);
                    }
                    else
                    {
                        this.levelProperties.kqh = this.textBefore + StringTable.GetString2(1267828907) + this.textAfter;
                    }

                    template = null;
                    bool reuse;
                    // With kql set, only bullets look for a template to reuse; without kql, both
                    // bullets and numbers do.
                    if (this.levelProperties.kql.HasValue)
                    {
                        reuse = this.levelProperties.kqj == (BulletKind)10;
                    }
                    else
                    {
                        reuse = true;
                    }

                    if (reuse)
                    {
                        // LastOrDefault searches from the end, so the most recently created
                        // matching template is reused.
                        template = this.owner.createdListTemplates.LastOrDefault(new System.Func<ListTemplate, bool>(this.MatchesTemplate));
                    }

                    bool isNew = template == null;
                    if (isNew)
                    {
                        // A new template gets this field's settings on its first level and is
                        // registered in the created list, the document and the template
                        // dictionary.
                        template = new ListTemplate(StringTable.GetString2(1268122407));
                        template.GetLevels()[0].aeec(this.levelProperties);
                        template.GetLevels()[0].aluw().aaks(this.characterFormat);
                        template.GetLevels()[0].alux().snp(this.paragraphFormat);
                        this.owner.createdListTemplates.Add(template);
                        int id = (this.owner.listTemplates.Count == 0) ? 1 : this.owner.listTemplates.Keys.Max() + 1;
                        this.owner.document.alqm().adlo(template, true);
                        this.owner.listTemplates[id] = template;
                        state = new ListState();
                        state.obi(template);
                        state.obi(0);
                    }
                    else
                    {
                        state = new ListState();
                        state.obi(template);
                        state.obi(0);
                        ListLevel first = template.GetLevels()[0];
                        // With a reused template, settings that differ from its first level go to
                        // the state's own level through aiuq(), leaving the shared template
                        // unchanged for other fields.
                        bool differentLevel = !first.aeec().Equals(this.levelProperties);
                        if (differentLevel)
                        {
                            state.aiuq().aeec(this.levelProperties);
                        }

                        bool differentCharacters = !first.aluw().aaks().Equals(this.characterFormat);
                        if (differentCharacters)
                        {
                            state.aiuq().aluw().aaks(this.characterFormat);
                        }

                        bool differentParagraph = !first.alux().snp().Equals(this.paragraphFormat);
                        if (differentParagraph)
                        {
                            state.aiuq().alux().snp(this.paragraphFormat);
                        }
                    }

                    result = state;
                }
            }

            return result;
        }

        /// <summary>
        /// Two templates match when their first level has the same number kind (alvc) and the same
        /// text (alva); indents and character settings are not compared.
        /// </summary>
        private bool MatchesTemplate(ListTemplate template)
        {
            ListLevel first = template.GetLevels()[0];
            bool matches = first.alvc() == this.levelProperties.kqj && first.alva() == this.levelProperties.kqh;
            return matches;
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the DateLastSaved property.
    /// </summary>
    private sealed class LastSavedDateDestination : DateTimeDestination
    {
        public LastSavedDateDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the value text to CustomPropertyDestination.
    /// </summary>
    private sealed class NumericTextDestination : TextDestination
    {
        public NumericTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    private partial class BinaryDestination : RtfDestination
    {
        /// <summary>
        /// True from construction.
        /// </summary>
        private bool readingHex;

        private System.IO.MemoryStream buffer;

        public BinaryDestination(RtfImporter owner) : base(owner)
        {
            this.readingHex = true;
            this.buffer = new System.IO.MemoryStream();
        }
    }

    /// <summary>
    /// After the base Commit, replaces the document's alqp().alsm() collection contents with this
    /// destination's nodes.
    /// </summary>
    private sealed class ParagraphNamesDestination : ContentDestination
    {
        public ParagraphNamesDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            base.Commit();
            this.owner.document.alqp().alsm().Clear();
            foreach (ChainNode node in this.alln())
            {
                this.owner.document.alqp().alsm().Add(node);
            }
        }
    }

    private sealed class ReferenceTextDestination : TextDestination
    {
        public ReferenceTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the Status property.
    /// </summary>
    private sealed class StatusDestination : TextDestination
    {
        public StatusDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Each one adds an item to a ParagraphFormatDestination's item list.
    /// </summary>
    private sealed class ListTextDestination : TextDestination
    {
        public ListTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Replaces table parts in the frame's acul collection: removes any parts of kinds 3 and 4 and
    /// adds a new kind 3 part holding this destination's nodes. The base Commit is not called.
    /// </summary>
    private sealed class BorderSetDestination : ContentDestination
    {
        public BorderSetDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            // Commit runs after the group's frame is popped, so this is the parent frame. The
            // copying ParserState constructor passes acul by reference, so all frames descended
            // from one bottom frame share a single collection.
            ParserState state = this.owner.CurrentState();
            BodyPart part = state.acul[(FooterKind)3];
            bool hasPart = part != null;
            if (hasPart)
            {
                state.acul.Remove(part);
            }

            part = state.acul[(FooterKind)4];
            bool hasOther = part != null;
            if (hasOther)
            {
                state.acul.Remove(part);
            }

            part = new BodyPart(this.owner.document, (FooterKind)3);
            state.acul.Add(part);
            IEnumerable<ChainNode> nodes = this.alln();
            foreach (ChainNode node in nodes)
            {
                part.akez().Add(node);
            }
        }
    }

    /// <summary>
    /// After the base Commit, replaces the document's alqp().alss() collection contents with this
    /// destination's nodes.
    /// </summary>
    private sealed class TabStopDestination : ContentDestination
    {
        public TabStopDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            base.Commit();
            this.owner.document.alqp().alss().Clear();
            foreach (ChainNode node in this.alln())
            {
                this.owner.document.alqp().alss().Add(node);
            }
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the Keywords property.
    /// </summary>
    private sealed class KeywordTextDestination : TextDestination
    {
        public KeywordTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Reads one list override entry: a list id picking a template, an override id, a level count,
    /// and level children; ListOverrideDestination keeps it only when both an id and a template
    /// were found.
    /// </summary>
    private sealed class TableCellDestination : RtfDestination
    {
        public int? overrideId;

        public ListState list;

        private ListLevel[] levels;

        private int levelCount;

        private int levelIndex;

        public TableCellDestination(RtfImporter owner) : base(owner)
        {
            this.levelCount = 0;
            this.levelIndex = 0;
            this.levels = new ListLevel[9];
            this.list = new ListState();
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            // The same key BookmarkDestination uses for its list id. An unknown id leaves the list
            // without a template, so Complete does nothing and the entry is dropped.
            if (keyword == StringTable.GetString2(1267835031))
            {
                ListTemplate template;
                bool found = this.owner.listTemplates.TryGetValue(parameter.GetValueOrDefault(0), out template);
                if (found)
                {
                    this.list.obi(template);
                }

                return true;
            }
            else if (keyword == StringTable.GetString2(1267767634))
            {
                this.overrideId = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267835608))
            {
                // Clamped to 0 through 9, so 12 gives 9 and -1 gives 0.
                this.levelCount = System.Math.Max(0, System.Math.Min(9, parameter.GetValueOrDefault(0)));
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        /// <summary>
        /// Levels are taken from ShadingDestination children in order; at most nine are kept and
        /// later ones are dropped.
        /// </summary>
        public override void OnChildComplete(RtfDestination child)
        {
            bool isLevel = child is ShadingDestination;
            if (isLevel)
            {
                ShadingDestination levelDestination = (ShadingDestination)child;
                ListLevel level = levelDestination.level;
                bool hasStartFlag = levelDestination.startFlag.HasValue;
                if (hasStartFlag)
                {
                    // A start flag of true gives the level the position it will occupy, false
                    // gives 0.
                    level.aeec(levelDestination.startFlag.Value ? this.levelIndex : 0);
                }

                bool hasRoom = this.levelIndex < this.levels.Length;
                if (hasRoom)
                {
                    this.levels[this.levelIndex] = level;
                    ++this.levelIndex;
                }
            }
        }

        /// <summary>
        /// Copies the first levelCount collected levels into the list's own levels, stopping at the
        /// first gap; for example a count of 3 with two level children copies two.
        /// </summary>
        public override void Complete()
        {
            bool hasNoTemplate = !this.list.obl();
            if (hasNoTemplate)
            {
                return;
            }
            else
            {
                for (int index = 0; index < this.levelCount; ++index)
                {
                    ListLevel source = this.levels[index];
                    bool missing = source == null;
                    if (missing)
                    {
                        break;
                    }

                    ListLevel target = this.list.obi()[index];
                    target.aeec(source.aeec().aibk());
                    target.aeec(source.aluw().alcc());
                    target.aeec(source.alux().ajmt());
                }
            }
        }
    }

    /// <summary>
    /// A RevisionDateDestination type for which ContentDestination has a child handler (abxz).
    /// </summary>
    private sealed class SavedDateDestination : RevisionDateDestination
    {
        public SavedDateDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// A ContentDestination type for which ContentDestination has a child handler (abye).
    /// </summary>
    private sealed class ContentSectionDestination : ContentDestination
    {
        public ContentSectionDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Base for drawn shapes: collects position, wrap and anchor keywords plus named properties
    /// from object-data children, and BuildShape turns them into a positioned shape. Subclasses
    /// supply CreateShape.
    /// </summary>
    private class ShapeDestination : RtfDestination
    {
        private int left;

        private int top;

        private int right;

        private int bottom;

        private int? wrapKind;

        private int? wrapSide;

        private int? wrapExtent;

        private int? zOrder;

        private bool hasHorizontalAnchor;

        private bool hasVerticalAnchor;

        private asq? horizontalAnchor;

        private sg? verticalAnchor;

        private ViewSettings format;

        protected PropertyBag properties;

        public ShapeDestination(RtfImporter owner) : base(owner)
        {
            this.format = new ViewSettings();
            this.properties = new PropertyBag();
        }

        /// <summary>
        /// Computes the shape's box from named properties, falling back to the four coordinate
        /// keywords, then applies rotation and flips. Width and height are right minus left and
        /// bottom minus top.
        /// </summary>
        protected virtual void ApplyProperties(ShapeBase2 shape)
        {
            int flip;
            int? value = this.properties.acys(StringTable.GetString2(1267837092));
            int x = value.GetValueOrDefault(this.left);
            value = this.properties.acys(StringTable.GetString2(1267837078));
            int y = value.GetValueOrDefault(this.top);
            value = this.properties.acys(StringTable.GetString2(1267837057));
            int width = value.GetValueOrDefault(this.right) - x;
            value = this.properties.acys(StringTable.GetString2(1267837042));
            int height = value.GetValueOrDefault(this.bottom) - y;
            double? rotation = this.properties.almj(StringTable.GetString2(1267820980));
            // Rotation comes from one property, then a second one, then 0.
            shape.lta(rotation.GetValueOrDefault(this.properties.almj(StringTable.GetString2(1268124908)).GetValueOrDefault(0d)));
            // For rotations in [45, 135) or [225, 315) the stored box is turned about its center;
            // for example x 0, y 0, width 200, height 100 becomes x 50, y -50, width 100, height
            // 200. Integer division drops half units for odd sizes.
            bool isTurned = shape.aigi() >= 45d && shape.aigi() < 135d || shape.aigi() >= 225d && shape.aigi() < 315d;
            if (isTurned)
            {
                int turnedX = x + width / 2 - height / 2;
                int turnedY = y + height / 2 - width / 2;
                shape.lta(new DocumentContext(new Point3(UnitConverter.adwy((double)turnedX, (UnitKind)6), UnitConverter.adwy((double)turnedY, (UnitKind)6)), new Size2(UnitConverter.adwy((double)height, (UnitKind)6), UnitConverter.adwy((double)width, (UnitKind)6))));
            }
            else
            {
                shape.lta(new DocumentContext(new Point3(UnitConverter.adwy((double)x, (UnitKind)6), UnitConverter.adwy((double)y, (UnitKind)6)), new Size2(UnitConverter.adwy((double)width, (UnitKind)6), UnitConverter.adwy((double)height, (UnitKind)6))));
            }

            flip = 0;
            bool? primary = this.properties.almc(StringTable.GetString2(1267838134));
            bool? fallback = this.properties.almc(StringTable.GetString2(1267838113));
            // For each flip the first property wins over the second, and missing means false.
            bool flipHorizontal = primary.GetValueOrDefault(fallback.GetValueOrDefault(false));
            if (flipHorizontal)
            {
                flip++;
            }

            primary = this.properties.almc(StringTable.GetString2(1267838097));
            fallback = this.properties.almc(StringTable.GetString2(1267838092));
            bool flipVertical = primary.GetValueOrDefault(fallback.GetValueOrDefault(false));
            if (flipVertical)
            {
                flip += 2;
            }

            // Horizontal flip adds 1 and vertical adds 2, so both give 3.
            shape.lta((cwv)flip);
        }

        /// <summary>
        /// Returns null here, so BuildShape needs a subclass that overrides it.
        /// </summary>
        public virtual ShapeBase2 CreateShape()
        {
            return null;
        }

        /// <summary>
        /// Creates the shape, applies the captured format, then either makes it inline or gives it
        /// an anchored layout with alignment, relation, wrap, visibility, overlap, z-order and
        /// distances.
        /// </summary>
        public ShapeBase2 BuildShape()
        {
            ShapeBase2 shape = this.CreateShape();
            bool hasFormat = this.format != null;
            if (hasFormat)
            {
                shape.lta(this.format.alcc());
            }

            bool isInline = this.properties.almc(StringTable.GetString2(1268124882)).GetValueOrDefault(false);
            if (isInline)
            {
                shape.lta(new ImageSource(shape.aigh().alwr()));
            }
            else
            {
                DocumentContext context = (DocumentContext)shape.aigh();
                PositionMode horizontal;
                asq horizontalAlignment;
                int? horizontalPosition = this.properties.acys(StringTable.GetString2(1267835698));
                // With neither a position property nor the anchor flag, the anchor keyword's value
                // is used, defaulting to 2. Once the flag is set but no property exists, the
                // switch below falls back to 2 and the anchor keyword value is ignored.
                bool useHorizontalDefault = !horizontalPosition.HasValue && !this.hasHorizontalAnchor;
                if (useHorizontalDefault)
                {
                    horizontalAlignment = this.horizontalAnchor.GetValueOrDefault((asq)2);
                }
                else
                {
                    switch (horizontalPosition.GetValueOrDefault(2))
                    {
                        case 0:
                            horizontalAlignment = (asq)0;
                            break;
                        case 1:
                            horizontalAlignment = (asq)1;
                            break;
                        case 3:
                            horizontalAlignment = (asq)3;
                            break;
                        case 4:
                            horizontalAlignment = (asq)4;
                            break;
                        case 5:
                            horizontalAlignment = (asq)5;
                            break;
                        case 6:
                            horizontalAlignment = (asq)6;
                            break;
                        case 7:
                            horizontalAlignment = (asq)7;
                            break;
                        default:
                            horizontalAlignment = (asq)2;
                            break;
                    }
                }

                // A non-zero relation gives a rule from 1 to 5 (unlisted values give 1); zero or
                // missing means an absolute offset taken from the box's x coordinate in UnitKind
                // 0.
                int horizontalRelation = this.properties.acys(StringTable.GetString2(1267835717)).GetValueOrDefault(0);
                bool hasHorizontalRelation = horizontalRelation != 0;
                if (hasHorizontalRelation)
                {
                    LengthRule horizontalRule = (LengthRule)1;
                    switch (horizontalRelation)
                    {
                        case 2:
                            horizontalRule = (LengthRule)2;
                            break;
                        case 3:
                            horizontalRule = (LengthRule)3;
                            break;
                        case 4:
                            horizontalRule = (LengthRule)4;
                            break;
                        case 5:
                            horizontalRule = (LengthRule)5;
                            break;
                    }

                    horizontal = new PositionMode(horizontalRule, horizontalAlignment);
                }
                else
                {
                    horizontal = new PositionMode(context.kuc().afri(), (UnitKind)0, horizontalAlignment);
                }

                WrapStyle vertical;
                sg verticalAlignment;
                int? verticalPosition = this.properties.acys(StringTable.GetString2(1267835673));
                // The vertical side follows the same rules as the horizontal one.
                bool useVerticalDefault = !verticalPosition.HasValue && !this.hasVerticalAnchor;
                if (useVerticalDefault)
                {
                    verticalAlignment = this.verticalAnchor.GetValueOrDefault((sg)2);
                }
                else
                {
                    switch (verticalPosition.GetValueOrDefault(2))
                    {
                        case 0:
                            verticalAlignment = (sg)0;
                            break;
                        case 1:
                            verticalAlignment = (sg)1;
                            break;
                        case 3:
                            verticalAlignment = (sg)3;
                            break;
                        case 4:
                            verticalAlignment = (sg)4;
                            break;
                        case 5:
                            verticalAlignment = (sg)5;
                            break;
                        case 6:
                            verticalAlignment = (sg)6;
                            break;
                        case 7:
                            verticalAlignment = (sg)7;
                            break;
                        default:
                            verticalAlignment = (sg)2;
                            break;
                    }
                }

                int verticalRelation = this.properties.acys(StringTable.GetString2(1267835692)).GetValueOrDefault(0);
                bool hasVerticalRelation = verticalRelation != 0;
                if (hasVerticalRelation)
                {
                    LineRule verticalRule = (LineRule)1;
                    switch (verticalRelation)
                    {
                        case 2:
                            verticalRule = (LineRule)2;
                            break;
                        case 3:
                            verticalRule = (LineRule)3;
                            break;
                        case 4:
                            verticalRule = (LineRule)4;
                            break;
                        case 5:
                            verticalRule = (LineRule)5;
                            break;
                    }

                    vertical = new WrapStyle(verticalRule, verticalAlignment);
                }
                else
                {
                    vertical = new WrapStyle(context.kuc().afrj(), (UnitKind)0, verticalAlignment);
                }

                ImageLayout layout = new ImageLayout(horizontal, vertical, shape.aigh().alwr());
                // The behind-text property wins when present (true gives 4, false gives 5);
                // otherwise the wrap keyword maps 1 to 3, 2 to 0, 4 to 1, 5 to 2, and anything
                // else, including no keyword, to 5.
                bool? behindText = this.properties.almc(StringTable.GetString2(1267838187));
                if (behindText.HasValue)
                {
                    layout.hsj((Alignment2)(behindText.Value ? 4 : 5));
                }
                else
                {
                    switch (this.wrapKind.GetValueOrDefault(3))
                    {
                        case 1:
                            layout.hsj((Alignment2)3);
                            break;
                        case 2:
                            layout.hsj((Alignment2)0);
                            break;
                        case 4:
                            layout.hsj((Alignment2)1);
                            break;
                        case 5:
                            layout.hsj((Alignment2)2);
                            break;
                        default:
                            layout.hsj((Alignment2)5);
                            break;
                    }
                }

                bool isHidden = this.properties.almc(StringTable.GetString2(1268124870)).GetValueOrDefault(false);
                layout.hsl(isHidden);

                // Overlap is allowed unless the property says otherwise.
                bool allowOverlap = this.properties.almc(StringTable.GetString2(1268124842)).GetValueOrDefault(true);
                layout.hsk(allowOverlap);

                layout.hsj(this.zOrder.GetValueOrDefault(0));
                // Left and right distances default to 114305 converted from UnitKind 7, top and
                // bottom to 0.
                double distanceLeft = this.properties.acyt(StringTable.GetString2(1268124830)).GetValueOrDefault(UnitConverter.adwy(114305d, (UnitKind)7));
                double distanceTop = this.properties.acyt(StringTable.GetString2(1268124801)).GetValueOrDefault(0.0d);
                double distanceRight = this.properties.acyt(StringTable.GetString2(1268124789)).GetValueOrDefault(UnitConverter.adwy(114305d, (UnitKind)7));
                double distanceBottom = this.properties.acyt(StringTable.GetString2(1268124767)).GetValueOrDefault(0.0d);
                layout.hsk(new Padding(distanceLeft, distanceTop, distanceRight, distanceBottom));
                shape.lta(layout);
            }

            return shape;
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            if (keyword == StringTable.GetString2(1267842517))
            {
                this.left = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842503))
            {
                this.top = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842466))
            {
                this.right = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842482))
            {
                this.bottom = parameter.GetValueOrDefault(0);
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842310))
            {
                this.wrapKind = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1268124736))
            {
                this.wrapSide = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1268124723))
            {
                this.wrapExtent = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842451))
            {
                this.zOrder = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842440))
            {
                this.horizontalAnchor = (asq)1;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842424))
            {
                this.horizontalAnchor = (asq)0;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842414))
            {
                this.horizontalAnchor = (asq)2;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842396))
            {
                this.hasHorizontalAnchor = true;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842370))
            {
                this.verticalAnchor = (sg)1;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842354))
            {
                this.verticalAnchor = (sg)0;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842336))
            {
                this.verticalAnchor = (sg)2;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267842320))
            {
                this.hasVerticalAnchor = true;
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isObjectData = child is ObjectDataDestination;
            if (isObjectData)
            {
                ObjectDataDestination data = (ObjectDataDestination)child;
                this.properties.acyr(data.name, data.value);
            }
        }

        /// <summary>
        /// Captures the shape group's formatting before the base Complete, while its frame is still
        /// on top.
        /// </summary>
        public override void Complete()
        {
            this.format = this.owner.CurrentState().acus(true);
            base.Complete();
        }
    }

    /// <summary>
    /// Defines one style sheet entry: creates or finds the style for the group's style index, fills
    /// it from the group's formatting, and links its base style. While the group is open, the
    /// importer's current fonts are swapped to the theme fonts.
    /// </summary>
    private sealed class ParagraphStyleDestination : TextDestination
    {
        private TextRun savedAsciiFont;

        private TextRun savedHighAnsiFont;

        private TextRun savedComplexFont;

        private TextRun savedEastAsiaFont;

        public ParagraphStyleDestination(RtfImporter owner) : base(owner)
        {
            // The current fonts are saved when the destination is created, at the group's opening,
            // and restored in Commit, so the theme fonts apply only inside the group.
            this.savedAsciiFont = owner.asciiFont;
            this.savedHighAnsiFont = owner.highAnsiFont;
            this.savedComplexFont = owner.complexFont;
            this.savedEastAsiaFont = owner.eastAsiaFont;
            TextRun font;
            bool hasAscii = this.owner.fonts.TryGetValue(this.owner.themeAsciiFontIndex, out font);
            if (hasAscii)
            {
                this.owner.asciiFont = font;
            }

            bool hasHighAnsi = this.owner.fonts.TryGetValue(this.owner.themeHighAnsiFontIndex, out font);
            if (hasHighAnsi)
            {
                this.owner.highAnsiFont = font;
            }

            bool hasComplex = this.owner.fonts.TryGetValue(this.owner.themeComplexFontIndex, out font);
            if (hasComplex)
            {
                this.owner.complexFont = font;
            }

            bool hasEastAsia = this.owner.fonts.TryGetValue(this.owner.themeEastAsiaFontIndex, out font);
            if (hasEastAsia)
            {
                this.owner.eastAsiaFont = font;
            }
        }

        /// <summary>
        /// Each named run defines or updates the style: kind 1 gives a character style, kind 2 a
        /// table style, any other kind a paragraph style.
        /// </summary>
        public override void AppendText(byte[] data, int length)
        {
            base.AppendText(data, length);
            ParserState state;
            IChart style;
            string name = this.aczk().Trim(' ', ';');
            this.almn();
            bool hasName = !System.String.IsNullOrEmpty(name);
            if (hasName)
            {
                state = this.owner.CurrentState();
                switch (state.style.kind)
                {
                    case 1:
                        // An index already holding another style kind ends processing without
                        // changes, including no base-style link.
                        bool isNewCharacterStyle = !this.owner.styleTable.TryGetValue(state.style.index, out style);
                        if (isNewCharacterStyle)
                        {
                            style = new OwnerBinding(name);
                            this.owner.document.alqm().adlo(style, true);
                            this.owner.styleTable[state.style.index] = style;
                        }
                        else
                        {
                            bool wrongKind = !(style is OwnerBinding);
                            if (wrongKind)
                            {
                                return;
                            }
                        }

                        (style as OwnerBinding).xnc(state.acus(false));
                        break;
                    case 2:
                        bool isNewTableStyle = !this.owner.styleTable.TryGetValue(state.style.index, out style);
                        if (isNewTableStyle)
                        {
                            style = new TableElement(name);
                            this.owner.document.alqm().adlo(style, true);
                            this.owner.styleTable[state.style.index] = style;
                        }
                        else
                        {
                            bool wrongKind = !(style is TableElement);
                            if (wrongKind)
                            {
                                return;
                            }
                        }

                        TableElement table = (TableElement)style;
                        // With a condition kind, the settings go to that condition's ChartSeries,
                        // created once per kind; otherwise they go to the table style itself.
                        bool hasCondition = state.section.conditionKind.HasValue;
                        if (hasCondition)
                        {
                            SeriesKind kind = state.section.conditionKind.Value;
                            bool isNewCondition = !table.GetCells().Contains(kind);
                            ChartSeries series;
                            if (isNewCondition)
                            {
                                series = new ChartSeries(kind);
                                table.GetCells().Add(series);
                            }
                            else
                            {
                                series = table.GetCells()[kind];
                            }

                            series.SetFont(state.acus(false));
                            series.SetParagraphFormat(state.ally(false));
                            series.SetRowFormat(state.allz(false));
                            series.SetTableFormat(state.acus());
                            bool hasBorder = state.border != null;
                            if (hasBorder)
                            {
                                series.SetCellFormat(state.border.acwh());
                            }
                        }
                        else
                        {
                            table.SetTableFormat(state.acus(false));
                            table.SetRowFormat(state.ally(false));
                            table.SetParagraphFormat(state.allz(false));
                            table.SetShadingFormat(state.acus());
                            bool hasBorder = state.border != null;
                            if (hasBorder)
                            {
                                table.SetBorderFormat(state.border.acwh());
                            }
                        }

                        break;
                    default:
                        bool isNewParagraphStyle = !this.owner.styleTable.TryGetValue(state.style.index, out style);
                        if (isNewParagraphStyle)
                        {
                            style = new ListLevelDefinition(name);
                            this.owner.document.alqm().adlo(style, true);
                            this.owner.styleTable[state.style.index] = style;
                        }
                        else
                        {
                            bool wrongKind = !(style is ListLevelDefinition);
                            if (wrongKind)
                            {
                                return;
                            }
                        }

                        (style as ListLevelDefinition).adxh(state.acus(false));
                        (style as ListLevelDefinition).adxh(state.ally(false));
                        break;
                }

                // The base style is linked only if its index is already defined and of the same
                // item type, so references to styles defined later are ignored.
                bool hasBaseStyle = state.style.basedOn.HasValue;
                if (hasBaseStyle)
                {
                    IChart baseStyle;
                    if (this.owner.styleTable.TryGetValue(state.style.basedOn.Value, out baseStyle))
                    {
                        bool sameKind = style.GetItemType() == baseStyle.GetItemType();
                        if (sameKind)
                        {
                            style.SetBaseElement(baseStyle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the fonts saved at construction.
        /// </summary>
        public override void Commit()
        {
            this.owner.asciiFont = this.savedAsciiFont;
            this.owner.highAnsiFont = this.savedHighAnsiFont;
            this.owner.complexFont = this.savedComplexFont;
            this.owner.eastAsiaFont = this.savedEastAsiaFont;
        }
    }

    private sealed partial class ParserState
    {
        /// <summary>
        /// Parent frame, null for the bottom frame; EndGroup compares destinations through it to
        /// see whether a group opened its own destination.
        /// </summary>
        public ParserState parent;

        public RtfDestination destination;

        public NoteInfo note;

        public CharacterState character;

        public CharacterFormatting characterFormat;

        public ParagraphState paragraph;

        public BorderInfo paragraphBorder;

        public BorderCollection borders;

        public arx cellFormat;

        /// <summary>
        /// Written global::ListState because the nested struct ListState declared below hides the
        /// top-level type of that name inside this class.
        /// </summary>
        public global::ListState list;

        public int? listLevel;

        public SectionState section;

        public ColumnSettings columns;

        public TableLayout tableLayout;

        public DocumentMetadata metadata;

        public PageSetup pageSetup;

        public PageSetup firstPageSetup;

        public BorderSpec border;

        public System.Collections.Generic.List<BorderSpec> cellBorders;

        public BorderSetting borderSetting;

        public TableState table;

        public TabSetting tab;

        /// <summary>
        /// The nested ListState struct: style kind, index and optional base index used by
        /// ParagraphStyleDestination.
        /// </summary>
        public ListState style;

        /// <summary>
        /// Bottom-frame constructor: fresh formatting objects, page setups from the document
        /// through aidy(), and struct fields left at defaults, so section, tab, style and
        /// borderSetting start zeroed.
        /// </summary>
        public ParserState(DocumentModel document, RtfDestination destination)
        {
            this.parent = null;
            this.destination = destination;
            this.note = null;
            this.character.characterStyle = null;
            this.characterFormat = new CharacterFormatting();
            this.paragraph.paragraphStyle = null;
            this.paragraphBorder = new BorderInfo();
            this.borders = new BorderCollection((ElementKind3)63);
            this.cellFormat = new arx();
            this.table = new TableState() { breakKind = (BreakKind)1 };
            this.list = null;
            this.listLevel = null;
            this.columns = new ColumnSettings();
            this.tableLayout = new TableLayout();
            this.metadata = new DocumentMetadata();
            this.pageSetup = document.alqp().alsq().aidy();
            this.firstPageSetup = document.alqp().alsl().aidy();
            this.acul = new TypedNodeCollection(document);
            this.cellBorders = new System.Collections.Generic.List<BorderSpec>();
            this.border = new BorderSpec();
        }

        /// <summary>
        /// Copying constructor used by BeginGroup. Struct fields (character, paragraph, section,
        /// table, tab, style, borderSetting) are copied by value, destination, note, list and acul
        /// are shared by reference, and the formatting objects are taken from the source through
        /// calls such as imv(), zkj() and alma().
        /// </summary>
        public ParserState(DocumentModel document, ParserState source)
        {
            this.destination = source.destination;
            this.parent = source;
            this.note = source.note;
            this.character = source.character;
            this.characterFormat = source.characterFormat.imv();
            this.paragraph = source.paragraph;
            this.paragraphBorder = source.paragraphBorder.zkj();
            this.borders = source.borders.ajri();
            this.cellFormat = source.cellFormat.aiuc();
            this.list = source.list;
            this.listLevel = source.listLevel;
            this.section = source.section;
            this.columns = source.columns.aabw();
            this.tableLayout = source.tableLayout.hqm();
            this.metadata = source.metadata.amcf();
            this.pageSetup = source.pageSetup.aidy();
            this.firstPageSetup = source.firstPageSetup.aidy();
            this.acul = source.acul;
            this.borderSetting = source.borderSetting;
            this.table = source.table;
            this.tab = source.tab;
            this.style = source.style;
            this.border = source.border.alma();
            this.cellBorders = new System.Collections.Generic.List<BorderSpec>();
            // Each cell border entry is passed through alma() into a new list, so adding entries
            // in a child frame does not change the parent's list.
            foreach (BorderSpec spec in source.cellBorders)
            {
                this.cellBorders.Add(spec.alma());
            }
        }

        public sealed partial class BorderSpec
        {
            /// <summary>
            /// Per-side flags and values for one border set.
            /// </summary>
            public BorderFlags flags;

            public CellProperties cellProperties;

            public BorderCollection borders;

            public BorderSpec()
            {
                this.cellProperties = new CellProperties();
                // All elements start with a style value of -1, Empty color and width 0.
                this.borders = new BorderCollection((ElementKind3)255);
                this.borders.SetBorder((ElementKind3)255, (DashStyle3)(-1), Color2.Empty, 0.0d);
            }

            public struct BorderFlags
            {
                /// <summary>
                /// Per-side presence flags with matching style, width and color integers.
                /// </summary>
                public bool hasTop;

                public bool hasLeft;

                public bool hasBottom;

                public bool hasRight;

                public int topStyle;

                public int leftStyle;

                public int bottomStyle;

                public int rightStyle;

                public int topWidth;

                public int leftWidth;

                public int bottomWidth;

                public int rightWidth;

                public int topColor;

                public int leftColor;

                public int bottomColor;

                public int rightColor;
            }
        }

        public struct BorderSetting
        {
            public int width;

            public SautinSoft.Document.SingleBorderType style;
        }

        public struct CharacterState
        {
            /// <summary>
            /// Index into the font dictionary; StyleNameDestination uses it as the key for the name
            /// it reads.
            /// </summary>
            public int fontIndex;

            /// <summary>
            /// Null means the importer's defaultCharset applies.
            /// </summary>
            public int? charset;

            public int languageId;

            public int eastAsiaLanguageId;

            public int complexLanguageId;

            /// <summary>
            /// Selects which font name field a FieldDestination font keyword fills; null fills all
            /// four.
            /// </summary>
            public int? fontSlot;

            public int? colorIndex;

            public int? unicodeSkip;

            public int? backgroundIndex;

            public OwnerBinding characterStyle;
        }

        public struct TabSetting
        {
            public int position;
        }

        public struct ParagraphState
        {
            public int? outlineLevel;

            public bool keepTogether;

            public int frameWidth;

            public int frameHeight;

            public int frameX;

            public int frameY;

            public int frameSpacing;

            public int? wrapMode;

            public SectionBreakType? breakType;

            public asq? horizontalAnchor;

            public sg? verticalAnchor;

            public int horizontalDistance;

            public int verticalDistance;

            public LengthRule? widthRule;

            public LineRule? heightRule;

            public int? dropCapLines;

            public ListLevelDefinition paragraphStyle;
        }

        public struct ListState
        {
            /// <summary>
            /// 1 for a character style and 2 for a table style; any other value is treated as a
            /// paragraph style.
            /// </summary>
            public int kind;

            public int index;

            public int? basedOn;
        }

        public struct TableState
        {
            public BreakKind breakKind;

            public dpe leftPadding;

            public dpe rightPadding;
        }

        public struct SectionState
        {
            public int columnCount;

            public int columnSpacing;

            public int columnIndex;

            public int? lineNumberStart;

            public bool titlePage;

            public int marginLeft;

            public int marginRight;

            public int marginTop;

            public int marginBottom;

            public int gutter;

            public int headerDistance;

            public int footerDistance;

            public int pageWidth;

            public int pageHeight;

            public int orientation;

            public int pageNumberStart;

            public int lineNumberInterval;

            public int lineNumberDistance;

            public int verticalAlignment;

            public int textDirection;

            public int cellLeftPadding;

            public int cellRightPadding;

            public int? rowHeight;

            public int cellX;

            public int rowLeft;

            public int rowIndent;

            public int gapHalf;

            public asq? horizontalAnchor;

            public sg? verticalAnchor;

            public int positionX;

            public int positionY;

            public LengthRule? widthRule;

            public LineRule? heightRule;

            public TableElement table;

            /// <summary>
            /// When set, a table style's settings go to the series for this condition instead of
            /// the table style itself.
            /// </summary>
            public SeriesKind? conditionKind;
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the Author property.
    /// </summary>
    private sealed class AuthorDestination : TextDestination
    {
        public AuthorDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the Comments property.
    /// </summary>
    private sealed class CommentsDestination : TextDestination
    {
        public CommentsDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the default text of a ParagraphFormatDestination.
    /// </summary>
    private sealed class ListLevelTextDestination : TextDestination
    {
        public ListLevelTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the tooltip text of a ParagraphFormatDestination.
    /// </summary>
    private sealed class ListTableDestination : TextDestination
    {
        public ListTableDestination(RtfImporter owner) : base(owner)
        {
        }

        /// <summary>
        /// Replaces the base Complete with a direct call to the parent, so parent must be set.
        /// </summary>
        public override void Complete()
        {
            this.parent.OnChildComplete(this);
        }
    }

    /// <summary>
    /// Replaces any kind 4 part in the shared acul collection with a new one holding this
    /// destination's nodes.
    /// </summary>
    private sealed class HeaderFooterDestination : ContentDestination
    {
        public HeaderFooterDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            ParserState state = this.owner.CurrentState();
            BodyPart part = state.acul[(FooterKind)4];
            bool hasPart = part != null;
            if (hasPart)
            {
                state.acul.Remove(part);
            }

            part = new BodyPart(this.owner.document, (FooterKind)4);
            state.acul.Add(part);
            IEnumerable<ChainNode> nodes = this.alln();
            foreach (ChainNode node in nodes)
            {
                part.akez().Add(node);
            }
        }
    }

    /// <summary>
    /// Replaces any kind 2 part in the shared acul collection with a new one holding this
    /// destination's nodes.
    /// </summary>
    private sealed class FooterDestination : ContentDestination
    {
        public FooterDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            ParserState state = this.owner.CurrentState();
            BodyPart part = state.acul[(FooterKind)2];
            bool hasPart = part != null;
            if (hasPart)
            {
                state.acul.Remove(part);
            }

            part = new BodyPart(this.owner.document, (FooterKind)2);
            state.acul.Add(part);
            IEnumerable<ChainNode> nodes = this.alln();
            foreach (ChainNode node in nodes)
            {
                part.akez().Add(node);
            }
        }
    }

    /// <summary>
    /// Supplies the level text of a BorderDestination.
    /// </summary>
    private sealed class ImportantTextDestination : TextDestination
    {
        public ImportantTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Registers each finished BookmarkDestination child's template in the document and under its
    /// list id; a repeated id replaces the dictionary entry while the document keeps both
    /// templates.
    /// </summary>
    private sealed class ContainerDestination : RtfDestination
    {
        public ContainerDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isList = child is BookmarkDestination;
            if (isList)
            {
                BookmarkDestination list = (BookmarkDestination)child;
                this.owner.document.alqm().adlo(list.template, true);
                this.owner.listTemplates[list.listId] = list.template;
            }
        }

        public override void Commit()
        {
        }
    }

    /// <summary>
    /// A RevisionDateDestination type for which ContentDestination has a child handler (abyb).
    /// </summary>
    private sealed class ColorDestination : RevisionDateDestination
    {
        public ColorDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the text before the number in a FieldDestination.
    /// </summary>
    private sealed class TitleDestination : TextDestination
    {
        public TitleDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Builds a group shape from child shape destinations. Child shapes are created as soon as each
    /// child finishes and placed relative to the group's offset.
    /// </summary>
    private sealed class GroupShapeDestination : ShapeDestination
    {
        private double offsetX;

        private double offsetY;

        private System.Collections.Generic.List<ShapeBase2> children;

        public GroupShapeDestination(RtfImporter owner) : base(owner)
        {
            this.offsetX = (this.offsetY = 0.0d);
            this.properties = new PropertyBag();
            this.children = new System.Collections.Generic.List<ShapeBase2>();
        }

        /// <summary>
        /// The two offset properties and the two extent properties give the group's inner size:
        /// extent minus offset on each axis. The offsets must be set before CreateShape moves the
        /// children.
        /// </summary>
        protected override void ApplyProperties(ShapeBase2 shape)
        {
            bvf group = (bvf)shape;
            this.offsetX = this.properties.almd(StringTable.GetString2(1267837026)).GetValueOrDefault(0.0d);
            this.offsetY = this.properties.almd(StringTable.GetString2(1267837010)).GetValueOrDefault(0.0d);
            group.use(new Size2(this.properties.almd(StringTable.GetString2(1267836995)).GetValueOrDefault(0.0d) - this.offsetX, this.properties.almd(StringTable.GetString2(1267836978)).GetValueOrDefault(0.0d) - this.offsetY));
            base.ApplyProperties(group);
        }

        /// <summary>
        /// ApplyProperties runs before the loop because it sets the offsets; each child is then
        /// shifted by them, so a child at x 150 in a group offset by 100 ends at x 50.
        /// </summary>
        public override ShapeBase2 CreateShape()
        {
            bvf group = new bvf(this.owner.document, new DocumentContext(default(Point3), default(Size2)));
            this.ApplyProperties(group);
            foreach (ShapeBase2 child in this.children)
            {
                DocumentContext context = (DocumentContext)child.aigh();
                Point3 location = context.kuc();
                double x = location.afri() - this.offsetX;
                location = context.kuc();
                context.kuc(new Point3(x, location.afrj() - this.offsetY));
                group.ajwe().Add(child);
            }

            return group;
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isShape = child is GroupShapeDestination || child is PictureGroupDestination;
            if (isShape)
            {
                // Children are built with CreateShape, not BuildShape, so they get their own
                // properties but not the format and layout steps of BuildShape.
                ShapeBase2 shape = ((ShapeDestination)child).CreateShape();
                this.children.Add(shape);
            }
            else
            {
                base.OnChildComplete(child);
            }
        }
    }

    /// <summary>
    /// Holds either a picture from a nested PictureDestination or, failing that, its own text.
    /// </summary>
    private sealed class ObjectValueDestination : TextDestination
    {
        public object value;

        public ObjectValueDestination(RtfImporter owner) : base(owner)
        {
            this.value = null;
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isPicture = child is PictureDestination;
            if (isPicture)
            {
                this.value = ((PictureDestination)child).GetPicture();
            }
        }

        /// <summary>
        /// Replaces the base Complete; the text is used only when no picture arrived.
        /// </summary>
        public override void Complete()
        {
            bool noValue = this.value == null;
            if (noValue)
            {
                this.value = this.aczk();
            }
        }
    }

    /// <summary>
    /// A font table entry: name and charset.
    /// </summary>
    private sealed class TextRun
    {
        public string Name;

        public int Charset;
    }

    /// <summary>
    /// After the base Commit, replaces the document's alqp().alsp() collection contents with this
    /// destination's nodes.
    /// </summary>
    private sealed class ColumnDestination : ContentDestination
    {
        public ColumnDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            base.Commit();
            this.owner.document.alqp().alsp().Clear();
            foreach (ChainNode node in this.alln())
            {
                this.owner.document.alqp().alsp().Add(node);
            }
        }
    }

    /// <summary>
    /// Builds the color table: red, green and blue keywords set the components and each text run
    /// adds one entry at the next index.
    /// </summary>
    private sealed class ColorTableDestination : RtfDestination
    {
        private int? red;

        private int? green;

        private int? blue;

        public ColorTableDestination(RtfImporter owner) : base(owner)
        {
            this.blue = null;
            this.green = null;
            this.red = null;
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            if (keyword == StringTable.GetString2(1267769071))
            {
                this.red = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267768577))
            {
                this.green = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267768607))
            {
                this.blue = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        /// <summary>
        /// One entry per AppendText call: Parse passes adjacent text bytes as one run, and line
        /// breaks are dropped by the tokenizer, so separators with no keywords between them produce
        /// a single entry. With no component keywords set the entry is Auto.
        /// </summary>
        public override void AppendText(byte[] data, int length)
        {
            int index = this.owner.colors.Count;
            bool isAuto = !this.red.HasValue && !this.green.HasValue && !this.blue.HasValue;
            if (isAuto)
            {
                this.owner.colors[index] = Color2.Auto;
            }
            else
            {
                // Each component is cast to byte, so values above 255 keep only their low 8 bits;
                // for example 256 gives 0.
                this.owner.colors[index] = new Color2((byte)this.red.GetValueOrDefault(0), (byte)this.green.GetValueOrDefault(0), (byte)this.blue.GetValueOrDefault(0));
            }
        }

        /// <summary>
        /// Runs after the pop, so entry 0 becomes the default color and the parent frame's
        /// character color, then acqm runs on the root.
        /// </summary>
        public override void Commit()
        {
            Color2 first;
            bool hasFirst = this.owner.colors.TryGetValue(0, out first);
            if (hasFirst)
            {
                this.owner.defaultColor = first;
                this.owner.CurrentState().characterFormat.ilu = first;
            }

            ContentDestination.acqm(this.owner.rootDestination, null);
        }
    }

    /// <summary>
    /// Supplies an alternate font name to StyleNameDestination.
    /// </summary>
    private sealed class PageDestination : TextDestination
    {
        public PageDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the caption of a ParagraphFormatDestination.
    /// </summary>
    private sealed class LabelDestination : TextDestination
    {
        public LabelDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Replaces any kind 5 part in the shared acul collection with a new one holding this
    /// destination's nodes.
    /// </summary>
    private sealed class ListNameDestination : ContentDestination
    {
        public ListNameDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            ParserState state = this.owner.CurrentState();
            BodyPart part = state.acul[(FooterKind)5];
            bool hasPart = part != null;
            if (hasPart)
            {
                state.acul.Remove(part);
            }

            part = new BodyPart(this.owner.document, (FooterKind)5);
            state.acul.Add(part);
            IEnumerable<ChainNode> nodes = this.alln();
            foreach (ChainNode node in nodes)
            {
                part.akez().Add(node);
            }
        }
    }

    /// <summary>
    /// Removes any parts of kinds 0 and 1 and adds a new kind 0 part holding this destination's
    /// nodes.
    /// </summary>
    private sealed class TableBorderDestination : ContentDestination
    {
        public TableBorderDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            ParserState state = this.owner.CurrentState();
            BodyPart part = state.acul[(FooterKind)0];
            bool hasPart = part != null;
            if (hasPart)
            {
                state.acul.Remove(part);
            }

            part = state.acul[(FooterKind)1];
            bool hasOther = part != null;
            if (hasOther)
            {
                state.acul.Remove(part);
            }

            part = new BodyPart(this.owner.document, (FooterKind)0);
            state.acul.Add(part);
            IEnumerable<ChainNode> nodes = this.alln();
            foreach (ChainNode node in nodes)
            {
                part.akez().Add(node);
            }
        }
    }

    /// <summary>
    /// Supplies the level number positions of a BorderDestination.
    /// </summary>
    private sealed class SubjectDestination : TextDestination
    {
        public SubjectDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Collects override entries into the importer's override table; a repeated id replaces the
    /// earlier entry.
    /// </summary>
    private sealed class ListOverrideDestination : RtfDestination
    {
        public ListOverrideDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isOverride = child is TableCellDestination;
            if (isOverride)
            {
                TableCellDestination entry = (TableCellDestination)child;
                bool isValid = entry.overrideId.HasValue && entry.list.obl();
                if (isValid)
                {
                    this.owner.listOverrides[entry.overrideId.Value] = entry.list;
                }
            }
        }
    }

    /// <summary>
    /// A RevisionDateDestination type for which ContentDestination has a child handler (abya).
    /// </summary>
    private sealed class ShapeGroupDestination : RevisionDateDestination
    {
        public ShapeGroupDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the text after the number in a FieldDestination.
    /// </summary>
    private sealed class ShapeTextDestination : TextDestination
    {
        public ShapeTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Builds a single drawn shape or picture frame from named properties, with text content taken
    /// from PictureTextDestination children.
    /// </summary>
    private sealed class PictureGroupDestination : ShapeDestination
    {
        private System.Collections.Generic.List<ChainNode> textNodes;

        public PictureGroupDestination(RtfImporter owner) : base(owner)
        {
            this.properties = new PropertyBag();
            this.textNodes = new List<ChainNode>();
        }

        /// <summary>
        /// Applies outline, fill, geometry, text layout and finally the base box, rotation and
        /// flips. Line and fill default to on for plain shapes and off for PictureShape.
        /// </summary>
        protected override void ApplyProperties(ShapeBase2 shape)
        {
            Shape2 target = (Shape2)shape;
            bool hasLine = this.properties.almc(StringTable.GetString2(1267837366)).GetValueOrDefault(!(shape is PictureShape));
            if (hasLine)
            {
                BorderStyle outline = target.GetOutline();
                int? value = this.properties.acys(StringTable.GetString2(1267837277));
                // Dash values map in groups: 1, 6 and 7 give 2; 2 and 5 give 1; 3, 8 and 9 give 3;
                // 4 and 10 give 4; anything else gives 0.
                switch (value.GetValueOrDefault(0))
                {
                    case 1:
                    case 6:
                    case 7:
                        outline.SetFill((ArrowStyle)2);
                        break;
                    case 2:
                    case 5:
                        outline.SetFill((ArrowStyle)1);
                        break;
                    case 3:
                    case 8:
                    case 9:
                        outline.SetFill((ArrowStyle)3);
                        break;
                    case 4:
                    case 10:
                        outline.SetFill((ArrowStyle)4);
                        break;
                    default:
                        outline.SetFill((ArrowStyle)0);
                        break;
                }

                value = this.properties.acys(StringTable.GetString2(1267837593));
                switch (value.GetValueOrDefault(2))
                {
                    case 0:
                        outline.SetStroke((Pen2)1);
                        break;
                    case 1:
                        outline.SetStroke((Pen2)2);
                        break;
                    default:
                        outline.SetStroke((Pen2)0);
                        break;
                }

                value = this.properties.acys(StringTable.GetString2(1267837324));
                // Line fill kind 0 uses a color property, default black; 3 uses a picture when one
                // is present; any other kind calls hje() with no arguments.
                switch (value.GetValueOrDefault(0))
                {
                    case 0:
                        BrushInfo lineBrush = outline.GetOwner();
                        lineBrush.hje(this.properties.alme(StringTable.GetString2(1267837340)).GetValueOrDefault(Color2.Black));
                        break;
                    case 3:
                        PictureData linePicture = this.properties.almb(StringTable.GetString2(1268124927)) as PictureData;
                        bool hasLinePicture = linePicture != null;
                        if (hasLinePicture)
                        {
                            outline.GetOwner().hje(linePicture);
                        }

                        break;
                    default:
                        outline.GetOwner().hje();
                        break;
                }

                // Line width defaults to 0.75 when the property is missing.
                outline.Width = this.properties.acyt(StringTable.GetString2(1267837309)).GetValueOrDefault(0.75d);
            }
            else
            {
                target.GetOutline().GetOwner().hje();
            }

            bool hasFill = this.properties.almc(StringTable.GetString2(1267837403)).GetValueOrDefault(!(shape is PictureShape));
            if (hasFill)
            {
                BrushInfo fill = target.aigk();
                int? fillKind = this.properties.acys(StringTable.GetString2(1267836960));
                // Fill kind 0 uses a color property, default white; 1 uses a picture when present;
                // no kind (-1) or any other calls hje() with no arguments.
                switch (fillKind.GetValueOrDefault(-1))
                {
                    case 0:
                        fill.hje(this.properties.alme(StringTable.GetString2(1267836945)).GetValueOrDefault(Color2.White));
                        break;
                    case 1:
                        PictureData fillPicture = this.properties.almb(StringTable.GetString2(1267837397)) as PictureData;
                        bool hasFillPicture = fillPicture != null;
                        if (hasFillPicture)
                        {
                            fill.hje(fillPicture);
                        }

                        break;
                    default:
                        fill.hje();
                        break;
                }
            }
            else
            {
                target.aigk().hje();
            }

            int shapeType = this.properties.acys(StringTable.GetString2(1267838203)).GetValueOrDefault(0);
            // Shape type 0 builds a freeform path from vertex and segment properties; other types
            // pick a preset with kon, type minus one.
            bool isFreeform = shapeType == 0;
            if (isFreeform)
            {
                GeometryCollection geometry = target.GetFill().aibb();
                Point3[] vertices = this.properties.almi(StringTable.GetString2(1267838854));
                bool hasVertices = vertices.Length > 1;
                if (hasVertices)
                {
                    double left = UnitConverter.adwy((double)this.properties.acys(StringTable.GetString2(1267838904)).GetValueOrDefault(0), (UnitKind)7, (UnitKind)0);
                    double top = UnitConverter.adwy((double)this.properties.acys(StringTable.GetString2(1267838890)).GetValueOrDefault(0), (UnitKind)7, (UnitKind)0);
                    // Path bounds default to 0 through 21600 on each axis, converted from UnitKind
                    // 7 to UnitKind 0.
                    double right = UnitConverter.adwy((double)this.properties.acys(StringTable.GetString2(1267838885)).GetValueOrDefault(21600), (UnitKind)7, (UnitKind)0);
                    double bottom = UnitConverter.adwy((double)this.properties.acys(StringTable.GetString2(1267838870)).GetValueOrDefault(21600), (UnitKind)7, (UnitKind)0);
                    PathSegmentList path = geometry.CreateElement(new Size2(right - left, bottom - top));
                    int[] segments = this.properties.almg(StringTable.GetString2(1267838837));
                    // The first vertex is a move unless a segment says otherwise, because kind
                    // starts at 1.
                    ValueKind kind = (ValueKind)1;
                    int vertexIndex = 0;
                    int segmentIndex = 0;

                    while (vertexIndex < vertices.Length)
                    {
                        int count = 1;
                        if (segmentIndex < segments.Length)
                        {
                            int segment = segments[segmentIndex++];
                            // >> binds tighter than &, so this is (segment >> 13) & 7: the top
                            // three bits pick the command and the low 13 bits give a count. For
                            // example 0x0003 adds three lines, 0x2001 one cubic, 0x4000 a move and
                            // 0x6001 a close.
                            switch (segment >> 13 & 7)
                            {
                                case 0:
                                    kind = (ValueKind)2;
                                    count = segment & 8191;
                                    break;
                                case 1:
                                    kind = (ValueKind)5;
                                    count = segment & 8191;
                                    break;
                                case 2:
                                    kind = (ValueKind)1;
                                    break;
                                case 3:
                                    // Close and unknown commands consume no vertex and start the
                                    // next loop pass.
                                    path.CloseFigure();
                                    continue;
                                default:
                                    continue;
                            }
                        }

                        while (count-- > 0)
                        {
                            switch (kind)
                            {
                                case (ValueKind)1:
                                    bool hasMove = vertexIndex < vertices.Length;
                                    if (hasMove)
                                    {
                                        path.AddMove(new Point3(vertices[vertexIndex].afri(), vertices[vertexIndex].afrj()));
                                    }

                                    vertexIndex++;
                                    break;
                                case (ValueKind)2:
                                    bool hasLinePoint = vertexIndex < vertices.Length;
                                    if (hasLinePoint)
                                    {
                                        path.AddLine(new Point3(vertices[vertexIndex].afri(), vertices[vertexIndex].afrj()));
                                    }

                                    vertexIndex++;
                                    break;
                                case (ValueKind)5:
                                    // A cubic needs three vertices; when fewer remain none is
                                    // added, but the index still advances by three.
                                    bool hasCurve = vertexIndex + 2 < vertices.Length;
                                    if (hasCurve)
                                    {
                                        Point3 first = new Point3(vertices[vertexIndex].afri(), vertices[vertexIndex].afrj());
                                        Point3 second = new Point3(vertices[vertexIndex + 1].afri(), vertices[vertexIndex + 1].afrj());
                                        Point3 third = new Point3(vertices[vertexIndex + 2].afri(), vertices[vertexIndex + 2].afrj());
                                        path.AddCubic(first, second, third);
                                    }

                                    vertexIndex += 3;
                                    break;
                            }
                        }

                        // After each command the kind falls back to line, so once segment data
                        // runs out each remaining vertex adds one line point.
                        kind = (ValueKind)2;
                    }

                    // Without segment data, a path with more than one element is closed.
                    bool closeImplicitly = segments.Length == 0 && path.GetCount() > 1;
                    if (closeImplicitly)
                    {
                        path.CloseFigure();
                    }
                }
            }
            else
            {
                target.GetFill().kon((FillOrigin)(shapeType - 1));
            }

            // The vertical property wins over the rotated one; with neither, the text mode is left
            // as it was.
            bool isVertical = this.properties.almc(StringTable.GetString2(1267838367)).GetValueOrDefault(false);
            if (isVertical)
            {
                target.GetGeometry().abib((TextRenderMode)2);
            }
            else
            {
                bool isRotated = this.properties.almc(StringTable.GetString2(1267838337)).GetValueOrDefault(false);
                if (isRotated)
                {
                    target.GetGeometry().abib((TextRenderMode)1);
                }
            }

            // Text insets default to 91440 for left and right and 45720 for top and bottom,
            // converted from UnitKind 7.
            double textLeft = this.properties.acyt(StringTable.GetString2(1267838076)).GetValueOrDefault(UnitConverter.adwy(91440d, (UnitKind)7));
            double textTop = this.properties.acyt(StringTable.GetString2(1267838051)).GetValueOrDefault(UnitConverter.adwy(45720d, (UnitKind)7));
            double textRight = this.properties.acyt(StringTable.GetString2(1267838035)).GetValueOrDefault(UnitConverter.adwy(91440d, (UnitKind)7));
            double textBottom = this.properties.acyt(StringTable.GetString2(1267838017)).GetValueOrDefault(UnitConverter.adwy(45720d, (UnitKind)7));
            target.GetGeometry().abib(new Padding(textLeft, textTop, textRight, textBottom));
            ContentStream2 wrapBody = target.GetGeometry();
            // Wrap is off only when the property equals 2.
            wrapBody.abib(!(this.properties.acys(StringTable.GetString2(1267838006)).GetValueOrDefault(0) == 2));
            ContentStream2 fitBody = target.GetGeometry();
            bool fitShape = this.properties.almc(StringTable.GetString2(1267838377)).GetValueOrDefault(false);
            fitBody.abic(fitShape);

            // Text anchor: 1, 3 and 5 give 1, 2 gives 2, everything else gives 0.
            switch (this.properties.acys(StringTable.GetString2(1267837974)).GetValueOrDefault(0))
            {
                case 1:
                case 3:
                case 5:
                    target.GetGeometry().abib((LabelSide)1);
                    break;
                case 2:
                    target.GetGeometry().abib((LabelSide)2);
                    break;
                default:
                    target.GetGeometry().abib((LabelSide)0);
                    break;
            }

            // The base box is applied last, after the geometry has been set.
            base.ApplyProperties(shape);
        }

        /// <summary>
        /// Type 75 with a picture property gives a PictureShape; type 75 without one, and every
        /// other type, gives a Shape2 whose outline owner is cleared with hje() before the
        /// properties are applied.
        /// </summary>
        public override ShapeBase2 CreateShape()
        {
            Shape2 shape;
            bool isPictureFrame = this.properties.acys(StringTable.GetString2(1267838203)).GetValueOrDefault(0) == 75;
            if (isPictureFrame)
            {
                object picture = this.properties.almb(StringTable.GetString2(1267838617));
                bool hasPicture = picture is PictureData;
                if (hasPicture)
                {
                    shape = new PictureShape(this.owner.document, new DocumentContext(default(Point3), default(Size2)), (PictureData)picture);
                }
                else
                {
                    shape = new Shape2(this.owner.document, new DocumentContext(default(Point3), default(Size2)));
                    shape.GetOutline().GetOwner().hje();
                }
            }
            else
            {
                shape = new Shape2(this.owner.document, new DocumentContext(default(Point3), default(Size2)));
                shape.GetOutline().GetOwner().hje();
            }

            this.ApplyProperties(shape);
            foreach (ChainNode node in this.textNodes)
            {
                shape.GetGeometry().alkf().Add(node);
            }

            return shape;
        }

        /// <summary>
        /// Text content is collected from PictureTextDestination children; other children, such as
        /// object data, go to the base handler.
        /// </summary>
        public override void OnChildComplete(RtfDestination child)
        {
            bool isText = child is PictureTextDestination;
            if (isText)
            {
                this.textNodes.AddRange(((PictureTextDestination)child).alln());
            }
            else
            {
                base.OnChildComplete(child);
            }
        }
    }

    private sealed class KeywordsDestination : TextDestination
    {
        public KeywordsDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    private sealed partial class PropertyBag
    {
        /// <summary>
        /// Named property values; the default string comparer makes keys case-sensitive and
        /// ordinal.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> values;

        public PropertyBag()
        {
            this.values = new System.Collections.Generic.Dictionary<string, object>();
        }
    }

    /// <summary>
    /// Its text becomes the name of a BookmarkEnd; ContentDestination has a child handler for it
    /// (abxy).
    /// </summary>
    private sealed class HyperlinkDestination : TextDestination
    {
        public HyperlinkDestination(RtfImporter owner) : base(owner)
        {
        }

        public BookmarkEnd CreateBookmarkEnd()
        {
            BookmarkEnd bookmarkEnd = new BookmarkEnd(this.owner.document, this.aczk());
            return bookmarkEnd;
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the Company property.
    /// </summary>
    private sealed class CompanyDestination : TextDestination
    {
        public CompanyDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the label text of a ParagraphFormatDestination.
    /// </summary>
    private sealed class ManagerDestination : TextDestination
    {
        public ManagerDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Gathers one field: instruction text and its formatting from a FieldInstructionDestination,
    /// result content from ListDestination children, form-field properties, and a lock flag.
    /// Complete splits the field type from the instruction, and the Create methods build document
    /// nodes from the result.
    /// </summary>
    private sealed class FieldCodeDestination : RtfDestination
    {
        private bool isLocked;

        private ViewSettings format;

        private PropertyHolderBase properties;

        private NoteInfo note;

        private string instruction;

        private bool lastParagraphClosed;

        private System.Collections.Generic.List<ChainNode> result;

        private SautinSoft.Document.FieldType fieldType;

        public FieldCodeDestination(RtfImporter owner) : base(owner)
        {
            this.format = new ViewSettings();
            this.fieldType = SautinSoft.Document.FieldType.Unknown;
            this.instruction = string.Empty;
            this.note = null;
            this.result = new System.Collections.Generic.List<ChainNode>();
        }

        public SautinSoft.Document.FieldType GetFieldType()
        {
            SautinSoft.Document.FieldType type = this.fieldType;
            return type;
        }

        /// <summary>
        /// Builds a field node: the instruction becomes a leading Area, each result group's items
        /// are copied in, and paragraph breaks go between groups, plus after the last one when the
        /// result ended with a closed paragraph.
        /// </summary>
        public ElementWrapper CreateField()
        {
            ElementWrapper field = new ElementWrapper(this.owner.document, this.fieldType);
            field.yme(this.format.alcc());
            field.ymf(this.isLocked);
            field.zry(this.note?.ahxa());
            bool hasInstruction = this.instruction.Length > 0;
            if (hasInstruction)
            {
                Area code = new Area(this.owner.document, this.instruction);
                code.zry(this.note?.ahxa());
                code.vhm(this.format.alcc());
                field.akrq().Insert(0, code);
            }

            // Counts down over all result nodes, not only groups, so a group followed by non-group
            // nodes still gets a break; for example groups G1 and G2 with the flag false give
            // items of G1, a break, then items of G2.
            int remaining = this.result.Count;
            foreach (ChainNode node in this.result)
            {
                --remaining;
                bool isGroup = node is ElementGroup;
                if (!isGroup)
                {
                    continue;
                }

                ElementGroup group = (ElementGroup)node;
                foreach (ContainerNode2 item in group.wbe())
                {
                    // Each item is copied by zry(true) and given its own note value, so the
                    // originals in the result list stay unchanged.
                    ContainerNode2 copy = item.zry(true);
                    copy.zry(item.akxg()?.ahxa());
                    field.akru().Add(copy);
                }

                bool addBreak = remaining > 0 || this.lastParagraphClosed;
                if (addBreak)
                {
                    FrameElement paragraphBreak = new FrameElement(this.owner.document, (BreakKind2)0);
                    paragraphBreak.adzv(group.akfz().alcc());
                    field.akru().Add(paragraphBreak);
                }
            }

            // Form-field properties are copied only when the field already has a properties object
            // of exactly the same runtime type.
            bool copyProperties = this.properties != null && field.akrp() != null && this.properties.GetType() == field.akrp().GetType();
            if (copyProperties)
            {
                field.akrp().CopyFrom(this.properties);
            }

            return field;
        }

        /// <summary>
        /// Wraps the raw result nodes and the instruction in a ContentRunBuilder without copying
        /// the nodes.
        /// </summary>
        public ContentRunBuilder CreateFieldCode()
        {
            ContentRunBuilder builder = new ContentRunBuilder(this.owner.document, this.fieldType);
            builder.wec(this.isLocked);
            builder.wec(this.instruction);
            foreach (ChainNode node in this.result)
            {
                builder.wec().Add(node);
            }

            return builder;
        }

        /// <summary>
        /// Builds a link from the instruction: quoted parts fill one of three slots and unquoted
        /// parts act as switches. Result content is copied the same way as in CreateField.
        /// </summary>
        public Comment CreateHyperlink()
        {
            Comment hyperlink = new Comment(this.abvb(), string.Empty);
            hyperlink.zry(this.note?.ahxa());
            // After splitting on double quotes, odd indices are quoted text; for example x "A" y
            // "B" splits into " x ", "A", " y ", "B" and an empty part.
            string[] parts = this.instruction.Split(new char[] { '"' });
            bool hasParts = parts.Length > 1;
            if (hasParts)
            {
                int target = 0;
                for (int index = 0; index < parts.Length; ++index)
                {
                    string part = parts[index].Trim();
                    bool isBlank = string.IsNullOrWhiteSpace(part);
                    if (isBlank)
                    {
                        continue;
                    }

                    bool isQuoted = index % 2 != 0;
                    if (isQuoted)
                    {
                        // The slot stays as last switched: the first quoted part goes to slot 0
                        // unless a switch came before it, and the second and third switches move
                        // later quoted parts to slots 1 and 2.
                        switch (target)
                        {
                            case 0:
                                hyperlink.mvi(part);
                                break;
                            case 1:
                                hyperlink.mvj(part);
                                break;
                            case 2:
                                hyperlink.mvk(part);
                                break;
                        }
                    }
                    else
                    {
                        bool isLocal = part == StringTable.GetString2(1268122223);
                        if (isLocal)
                        {
                            hyperlink.mvi(true);
                        }
                        else
                        {
                            bool isSecond = part == StringTable.GetString2(1268122214);
                            if (isSecond)
                            {
                                target = 1;
                            }
                            else
                            {
                                bool isThird = part == StringTable.GetString2(1268122205);
                                if (isThird)
                                {
                                    target = 2;
                                }
                            }
                        }
                    }
                }
            }

            int remaining = this.result.Count;
            foreach (ChainNode node in this.result)
            {
                --remaining;
                bool isGroup = node is ElementGroup;
                if (!isGroup)
                {
                    continue;
                }

                ElementGroup group = (ElementGroup)node;
                foreach (ContainerNode2 item in group.wbe())
                {
                    ContainerNode2 copy = item.zry(true);
                    copy.zry(item.akxg()?.ahxa());
                    hyperlink.aiot().Add(copy);
                }

                bool addBreak = remaining > 0 || this.lastParagraphClosed;
                if (addBreak)
                {
                    FrameElement paragraphBreak = new FrameElement(this.owner.document, (BreakKind2)0);
                    paragraphBreak.adzv(group.akfz().alcc());
                    hyperlink.aiot().Add(paragraphBreak);
                }
            }

            return hyperlink;
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            if (keyword == StringTable.GetString2(1267842709))
            {
                this.isLocked = true;
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        /// <summary>
        /// Instruction, format and note come from the instruction child; each ListDestination child
        /// adds its nodes, with the last one's closed-paragraph flag kept; a form-field child
        /// supplies properties, either directly or forwarded by FieldInstructionDestination.
        /// </summary>
        public override void OnChildComplete(RtfDestination child)
        {
            bool isInstruction = child is FieldInstructionDestination;
            if (isInstruction)
            {
                this.instruction = ((TextDestination)child).aczk();
                this.format = ((FieldInstructionDestination)child).GetFormat().alcc();
                this.note = ((FieldInstructionDestination)child).GetNote();
            }
            else
            {
                bool isResult = child is ListDestination;
                if (isResult)
                {
                    ListDestination resultDestination = (ListDestination)child;
                    this.lastParagraphClosed = resultDestination.IsLastParagraphClosed();
                    this.result.AddRange(resultDestination.alln());
                }
                else
                {
                    bool isFormField = child is ParagraphFormatDestination;
                    if (isFormField)
                    {
                        this.properties = ((ParagraphFormatDestination)child).CreateProperties();
                    }
                }
            }
        }

        /// <summary>
        /// The first word of the trimmed instruction is parsed case-insensitively as a FieldType
        /// and removed, leaving the rest with its leading space; for example "ABC def" becomes "
        /// def" when ABC parses.
        /// </summary>
        public override void Complete()
        {
            try
            {
                this.instruction = this.instruction.Trim(' ');
                int end = this.instruction.IndexOf(' ');
                bool singleWord = end == -1;
                if (singleWord)
                {
                    end = this.instruction.Length;
                }

                string name = this.instruction.Substring(0, end);
                // Enum.Parse also accepts numeric strings, so a number parses even if no member
                // has that value; an empty or unknown word throws, which leaves the type Unknown
                // and the instruction trimmed but whole.
                this.fieldType = (SautinSoft.Document.FieldType)System.Enum.Parse(typeof(SautinSoft.Document.FieldType), name, true);
                this.instruction = this.instruction.Remove(0, name.Length);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Replaces any kind 3 part in the shared acul collection, without touching kind 4 parts.
    /// </summary>
    private sealed class CellEdgeDestination : ContentDestination
    {
        public CellEdgeDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            ParserState state = this.owner.CurrentState();
            BodyPart part = state.acul[(FooterKind)3];
            bool hasPart = part != null;
            if (hasPart)
            {
                state.acul.Remove(part);
            }

            part = new BodyPart(this.owner.document, (FooterKind)3);
            state.acul.Add(part);
            IEnumerable<ChainNode> nodes = this.alln();
            foreach (ChainNode node in nodes)
            {
                part.akez().Add(node);
            }
        }
    }

    /// <summary>
    /// Replaces any kind 1 part in the shared acul collection with a new one holding this
    /// destination's nodes.
    /// </summary>
    private sealed class RowDestination : ContentDestination
    {
        public RowDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            ParserState state = this.owner.CurrentState();
            BodyPart part = state.acul[(FooterKind)1];
            bool hasPart = part != null;
            if (hasPart)
            {
                state.acul.Remove(part);
            }

            part = new BodyPart(this.owner.document, (FooterKind)1);
            state.acul.Add(part);
            IEnumerable<ChainNode> nodes = this.alln();
            foreach (ChainNode node in nodes)
            {
                part.akez().Add(node);
            }
        }
    }

    /// <summary>
    /// Reads one level of a list override: a level number, an optional start value gated by a flag
    /// keyword, and a level from a BorderDestination child.
    /// </summary>
    private sealed class ShadingDestination : RtfDestination
    {
        public ListLevel level;

        public bool? startFlag;

        private int levelNumber;

        private bool hasStartAt;

        private int? startAt;

        public ShadingDestination(RtfImporter owner) : base(owner)
        {
            this.levelNumber = 0;
            this.hasStartAt = false;
            this.startAt = null;
            this.startFlag = null;
            this.level = null;
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            if (keyword == StringTable.GetString2(1267835569))
            {
                // Clamped to 1 through 9; a missing parameter gives 1.
                this.levelNumber = System.Math.Max(1, System.Math.Min(9, parameter.GetValueOrDefault(0)));
                return true;
            }
            else if (keyword == StringTable.GetString2(1267835544))
            {
                this.hasStartAt = true;
                return true;
            }
            else if (keyword == StringTable.GetString2(1267835383))
            {
                // The same key BorderDestination binds to SetStartAt.
                this.startAt = new System.Nullable<int>(parameter.GetValueOrDefault(0));
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        public override void OnChildComplete(RtfDestination child)
        {
            // A level child is used only after a level-number keyword, so a child arriving first
            // is ignored.
            bool isLevel = child is BorderDestination && this.levelNumber > 0;
            if (isLevel)
            {
                BorderDestination levelDestination = (BorderDestination)child;
                this.level = levelDestination.level;
                this.startFlag = levelDestination.restartAfterPrevious;
            }
        }

        /// <summary>
        /// Ensures a level exists, then applies the start value only when both the flag keyword and
        /// a start value appeared.
        /// </summary>
        public override void Complete()
        {
            bool noLevel = this.level == null;
            if (noLevel)
            {
                this.level = new ListLevel(0);
            }

            bool applyStart = this.hasStartAt && this.startAt.HasValue;
            if (applyStart)
            {
                this.level.aeed(this.startAt.Value);
            }
        }
    }

    /// <summary>
    /// A ContentDestination type for which ContentDestination has a child handler (abyd).
    /// </summary>
    private sealed class ParagraphBorderDestination : ContentDestination
    {
        public ParagraphBorderDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// A RevisionDateDestination type for which ContentDestination has a child handler (abyc).
    /// </summary>
    private sealed class TimestampDestination : RevisionDateDestination
    {
        public TimestampDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    private sealed class PictureDateDestination : DateTimeDestination
    {
        public PictureDateDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies text content nodes to a PictureGroupDestination.
    /// </summary>
    private sealed class PictureTextDestination : ContentDestination
    {
        public PictureTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the Title property.
    /// </summary>
    private sealed class TitleTextDestination : TextDestination
    {
        public TitleTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    private partial class TextDestination : RtfDestination
    {
        /// <summary>
        /// Builder for this destination's text, created per instance.
        /// </summary>
        private System.Text.StringBuilder text;

        public TextDestination(RtfImporter owner) : base(owner)
        {
            this.text = new System.Text.StringBuilder();
        }
    }

    /// <summary>
    /// Its text becomes the name of a BookmarkElement; ContentDestination has a child handler for
    /// it (abxx).
    /// </summary>
    private sealed class HyperlinkFieldDestination : TextDestination
    {
        public HyperlinkFieldDestination(RtfImporter owner) : base(owner)
        {
        }

        public BookmarkElement CreateBookmark()
        {
            BookmarkElement bookmark = new BookmarkElement(this.owner.document, this.aczk());
            return bookmark;
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the DateContentCreated
    /// property.
    /// </summary>
    private sealed class ContentCreatedDestination : DateTimeDestination
    {
        public ContentCreatedDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the description text of a ParagraphFormatDestination.
    /// </summary>
    private sealed class ContentTextDestination : TextDestination
    {
        public ContentTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Collects the field instruction text and remembers the formatting and note of the frame where
    /// text last arrived.
    /// </summary>
    private sealed class FieldInstructionDestination : TextDestination
    {
        private ViewSettings format;

        private NoteInfo note;

        public FieldInstructionDestination(RtfImporter owner) : base(owner)
        {
            this.format = new ViewSettings();
            this.note = null;
        }

        public ViewSettings GetFormat()
        {
            ViewSettings result = this.format;
            return result;
        }

        public NoteInfo GetNote()
        {
            NoteInfo result = this.note;
            return result;
        }

        /// <summary>
        /// Every run overwrites the captured format and note, so the last run's values are kept.
        /// </summary>
        public override void AppendText(byte[] data, int length)
        {
            base.AppendText(data, length);
            this.format = this.owner.CurrentState().acus(true);
            this.note = this.owner.CurrentState().note;
        }

        /// <summary>
        /// Form-field children are passed to the parent, the FieldCodeDestination, when one is set;
        /// other children go to the base handler.
        /// </summary>
        public override void OnChildComplete(RtfDestination child)
        {
            bool forwardToParent = child is ParagraphFormatDestination && this.parent != null;
            if (forwardToParent)
            {
                this.parent.OnChildComplete(child);
            }
            else
            {
                base.OnChildComplete(child);
            }
        }
    }

    /// <summary>
    /// Collects content for an AttributeNode with a target chosen by one keyword and the formatting
    /// captured at Commit.
    /// </summary>
    private sealed class TableOfContentsDestination : ContentDestination
    {
        private HyperlinkTarget target;

        private ViewSettings format;

        public TableOfContentsDestination(RtfImporter owner) : base(owner)
        {
            this.target = (HyperlinkTarget)0;
            this.format = new ViewSettings();
        }

        public AttributeNode CreateNode()
        {
            AttributeNode node = new AttributeNode(this.owner.document, this.target, this.alln());
            node.aahy(this.format);
            return node;
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            if (keyword == StringTable.GetString2(1268122196))
            {
                this.target = (HyperlinkTarget)1;
                return true;
            }

            return base.HandleKeyword(keyword, parameter);
        }

        /// <summary>
        /// Commit runs after the pop, so the format comes from the parent frame, unlike the picture
        /// and shape destinations that capture it in Complete.
        /// </summary>
        public override void Commit()
        {
            this.format = this.owner.CurrentState().acus(true);
            base.Commit();
        }
    }

    /// <summary>
    /// Replaces any kind 0 part in the shared acul collection, without touching kind 1 parts.
    /// </summary>
    private sealed class FrameDestination : ContentDestination
    {
        public FrameDestination(RtfImporter owner) : base(owner)
        {
        }

        public override void Commit()
        {
            ParserState state = this.owner.CurrentState();
            BodyPart part = state.acul[(FooterKind)0];
            bool hasPart = part != null;
            if (hasPart)
            {
                state.acul.Remove(part);
            }

            part = new BodyPart(this.owner.document, (FooterKind)0);
            state.acul.Add(part);
            IEnumerable<ChainNode> nodes = this.alln();
            foreach (ChainNode node in nodes)
            {
                part.akez().Add(node);
            }
        }
    }

    /// <summary>
    /// Reads one list definition into a nine-level template: a list id, levels from
    /// BorderDestination children in order, and a name from an InfoTextDestination child.
    /// </summary>
    private sealed class BookmarkDestination : RtfDestination
    {
        private int levelIndex;

        public int listId;

        public ListTemplate template;

        public BookmarkDestination(RtfImporter owner) : base(owner)
        {
            this.levelIndex = 0;
            this.listId = 0;
            this.template = new ListTemplate(StringTable.GetString2(1268122544));
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            bool isListId = keyword == StringTable.GetString2(1267835031);
            bool handled;
            if (isListId)
            {
                this.listId = parameter.GetValueOrDefault(0);
                handled = true;
            }
            else
            {
                handled = base.HandleKeyword(keyword, parameter);
            }

            return handled;
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isLevel = child is BorderDestination;
            if (isLevel)
            {
                BorderDestination levelDestination = (BorderDestination)child;
                ListLevel source = levelDestination.level;
                // Levels fill slots 0 to 8 in order; once levelIndex reaches 8 it stops advancing,
                // so a tenth level overwrites the ninth.
                ListLevel target = this.template.GetLevels()[this.levelIndex];
                target.aeec(source.aeec().aibk());
                bool hasRestart = levelDestination.restartAfterPrevious.HasValue;
                if (hasRestart)
                {
                    // A restart value of true gives the level its own index, false gives 0.
                    target.aeec(levelDestination.restartAfterPrevious.Value ? this.levelIndex : 0);
                }

                target.aeec(source.aluw().alcc());
                target.aeec(source.alux().ajmt());
                bool hasStyle = levelDestination.styleLink != null;
                if (hasStyle)
                {
                    // The template level is linked to the paragraph style the level named, so
                    // later lookups can go from style to level.
                    this.owner.levelStyles[levelDestination.styleLink] = target;
                }

                bool canAdvance = this.levelIndex < 8;
                if (canAdvance)
                {
                    ++this.levelIndex;
                }
            }
            else
            {
                bool isName = child is InfoTextDestination;
                if (isName)
                {
                    // Semicolons and spaces are trimmed at both ends; a blank name keeps the
                    // template's initial one.
                    string name = ((InfoTextDestination)child).aczk().Trim(';', ' ');
                    bool hasName = !string.IsNullOrWhiteSpace(name);
                    if (hasName)
                    {
                        this.template.SetName(name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the Manager property.
    /// </summary>
    private sealed class LastSavedByDestination : TextDestination
    {
        public LastSavedByDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Recognised by type in DocumentInfoDestination and written to the LastSavedBy property.
    /// </summary>
    private sealed class LastSavedByTextDestination : TextDestination
    {
        public LastSavedByTextDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the name to CustomPropertyDestination.
    /// </summary>
    private sealed class PropertyNameDestination : TextDestination
    {
        public PropertyNameDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Supplies the name to ObjectDataDestination.
    /// </summary>
    private sealed class PropertyValueDestination : TextDestination
    {
        public PropertyValueDestination(RtfImporter owner) : base(owner)
        {
        }
    }

    /// <summary>
    /// Reads one custom document property: a name child, a type keyword and a value child, parsed
    /// by type into the document's custom property table.
    /// </summary>
    private sealed class CustomPropertyDestination : RtfDestination
    {
        private string name;

        private int valueType;

        public CustomPropertyDestination(RtfImporter owner) : base(owner)
        {
            // Type 30 (text) applies when no type keyword appears.
            this.valueType = 30;
            this.name = string.Empty;
        }

        public override void Commit()
        {
        }

        public override bool HandleKeyword(string keyword, int? parameter)
        {
            bool isType = keyword == StringTable.GetString2(1268124706);
            bool handled;
            if (isType)
            {
                this.valueType = parameter.GetValueOrDefault(0);
                handled = true;
            }
            else
            {
                handled = base.HandleKeyword(keyword, parameter);
            }

            return handled;
        }

        public override void OnChildComplete(RtfDestination child)
        {
            bool isName = child is PropertyNameDestination;
            if (isName)
            {
                this.name = ((TextDestination)child).aczk();
            }
            else
            {
                // The value is used only after a non-blank name; a value child arriving first is
                // dropped.
                bool isValue = child is NumericTextDestination && !string.IsNullOrWhiteSpace(this.name);
                if (isValue)
                {
                    string text = ((TextDestination)child).aczk();
                    // Type 3 stores an int, 5 a double, 64 a DateTime, 11 a bool (any non-zero
                    // integer is true) and 30 non-blank text; other types and values that fail to
                    // parse are skipped. The number and date parses use the current culture.
                    switch (this.valueType)
                    {
                        case 3:
                            int integer;
                            bool isInteger = System.Int32.TryParse(text, out integer);
                            if (isInteger)
                            {
                                this.abvb().alqo().ajmf()[this.name] = integer;
                            }

                            break;
                        case 5:
                            double number;
                            bool isNumber = System.Double.TryParse(text, out number);
                            if (isNumber)
                            {
                                this.abvb().alqo().ajmf()[this.name] = number;
                            }

                            break;
                        case 64:
                            System.DateTime date;
                            bool isDate = System.DateTime.TryParse(text, out date);
                            if (isDate)
                            {
                                this.abvb().alqo().ajmf()[this.name] = date;
                            }

                            break;
                        case 11:
                            int flag;
                            bool isFlag = System.Int32.TryParse(text, out flag);
                            if (isFlag)
                            {
                                bool value = flag != 0;
                                this.abvb().alqo().ajmf()[this.name] = value;
                            }

                            break;
                        case 30:
                            bool hasText = !string.IsNullOrWhiteSpace(text);
                            if (hasText)
                            {
                                this.abvb().alqo().ajmf()[this.name] = text;
                            }

                            break;
                    }
                }
            }
        }
    }
}
