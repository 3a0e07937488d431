/*
 * Turns a byte stream of brace-delimited groups and backslash control words into a Document2 tree,
 * and Load requires the first control word to be the Rtf option. ReadToken is the one tokenizer.
 * It writes the shared fields tokenKind, currentOption and tokenValue, and every other reader
 * inspects those fields after calling it; UnreadToken makes the next ReadToken hand back the same
 * token. Load creates the CommandSink, which holds the formatting-state stack. It then calls
 * ReadContent in a loop, and ReadContent pulls text chunks from ReadElement and nests them into
 * trees. ReadElement passes destination groups to ReadDestination, which dispatches to the table,
 * list, picture, shape, object, info and field readers, and several of these recurse back into
 * ReadContent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

/// <summary>
/// All readers in this class move the same input position and share the token fields below, so a
/// helper reader called between tokenizer calls changes what the caller sees next.
/// </summary>
internal sealed class MarkupReader {
        /// <summary>
        /// Byte source for every read; its Unread lets the tokenizer return a byte that belongs to
        /// the next token.
        /// </summary>
        private InputSource input;
        /// <summary>
        /// When true, the next ReadToken returns the current token fields without consuming input;
        /// this gives one token of lookahead, and setting it again before a read has no further
        /// effect.
        /// </summary>
        private bool pushedBack;
        /// <summary>
        /// Kind of the most recent token; control words that are not in the registry leave it at
        /// None, so loops that test for Control, Text or Hex pass over them.
        /// </summary>
        private TokenKind3 tokenKind;
        /// <summary>
        /// Registry option matched by the last token; it is null for plain text, end of input and
        /// unknown control words, which is why many checks compare it before looking at tokenKind.
        /// </summary>
        private ConfigOption currentOption;
        /// <summary>
        /// Numeric parameter of a control word, character code of a text token or byte value of a
        /// hex token; brace tokens do not reset it.
        /// </summary>
        private int tokenValue;
        /// <summary>
        /// Created only in Load, so every method that touches it depends on Load having started the
        /// parse.
        /// </summary>
        private CommandSink sink;
        /// <summary>
        /// Element most recently returned by ReadElement, including null at the end; the tree
        /// builders read it after each ReadElement call instead of using the return value.
        /// </summary>
        private GroupElement lastElement;

        /*----------------------------------------------------------------------
         * 构造和解构函数
         *----------------------------------------------------------------------*/
        public MarkupReader(Stream stream) {
                // Both constructors start with no pending token, so the first ReadToken consumes
                // input.
                input = new InputSource(stream);
                tokenKind = TokenKind3.EndOfFile;
                pushedBack = false;
                lastElement = null;
        }

        public MarkupReader(byte[] data) {
                input = new InputSource(data);
                tokenKind = TokenKind3.EndOfFile;
                pushedBack = false;
                lastElement = null;
        }

        /*----------------------------------------------------------------------
         * 静态方法
         *----------------------------------------------------------------------*/

        /// <summary>
        /// 判断是否是英文
        /// </summary>
        static bool IsLetter(int c) {
                // Accepts only ASCII a-z (97..122) and A-Z (65..90); any other byte, including a
                // digit or space, ends a control word name.
                return (c >= 97 && c <= 122) || (c >= 65 && c <= 90);
        }

        /// <summary>
        /// 判断是否是数字
        /// </summary>
        static bool IsDigit(int c) {
                // ASCII '0' (48) through '9' (57).
                return (c >= 48) && (c <= 57);
        }

        /// <summary>
        /// 判断是否是十六进制字符
        /// </summary>
        static bool IsHexDigit(int c) {
                // Digits plus a-f and A-F, the characters HexValue can convert.
                return IsDigit(c) || (c >= 97 && c <= 102) || (c >= 65 && c <= 70);
        }

        /// <summary>
        /// 转换为16进制
        /// </summary>
        static int HexValue(int c) {
                // Maps one hex character to its value, e.g. 'B' (66) gives 66-65+10 = 11 and 'b'
                // (98) gives 98-97+10 = 11.
                if ((c >= 48) && (c <= 57)) {
                        return c - 48;
                } else if ((c >= 65) && (c <= 70)) {
                        return c - 65 + 10;
                } else if ((c >= 97) && (c <= 102)) {
                        return c - 97 + 10;
                }

                // Any non-hex byte, including -1 at end of input, counts as 0, so a malformed hex
                // escape still yields a number.
                return 0;
        }

        /*----------------------------------------------------------------------
         * 公共方法
         *----------------------------------------------------------------------*/
        /// <summary>
        /// 后退
        /// </summary>
        public void UnreadToken() {
                // Nothing is restored here; the next ReadToken just skips reading and reports the
                // fields as they stand, so no other read may change them in between.
                pushedBack = true;
        }

        /*----------------------------------------------------------------------
         * 基础方法
         *----------------------------------------------------------------------*/
        #region 基础读取方法

        /*
         * 读取最基本的字节数据
         */
        private int ReadRawByte() {
                // Callers treat -1 as end of input, as the -1 case in ReadToken shows.
                return input.ReadByte();
        }


        /*
         * 读取最基本的字节数据, 并忽略回车空格
         */
        private int ReadByteSkippingNewlines() {
                // Used only at token starts, so a line break can never become a text character;
                // spaces are kept because they are significant text.
                int want_to_read;

                // 尝试读取不是换行符的字节
                do {
                        want_to_read = ReadRawByte();
                } while (want_to_read == 0x0a || want_to_read == 0x0d);

                // May return -1, which ReadToken turns into EndOfFile.
                return want_to_read;
        }

        /*
         * 读取16进制
         */
        public byte[] ReadHexBytes() {
                // 打开一个MemoryStream
                MemoryStream ms = new MemoryStream();

                // 是否是高字节, 十六进制字符串串是从高字节开始
                bool which_byte = true;

                // 保存字节
                byte the_byte = 0;

                // Goes through the tokenizer, so line breaks inside the hex run are dropped and
                // any brace or control word ends it.
                this.ReadToken();

                // Only Text tokens continue the run; a hex escape token or any control token stops
                // it. Non-hex text characters such as spaces are passed over without changing
                // which nibble comes next.
                while (tokenKind == TokenKind3.Text) {
                        if (IsHexDigit(tokenValue)) {
                                // High nibble first: for "4f", '4' sets the_byte to 0x40, then 'f'
                                // adds 15 and 0x4F is written. A final unpaired digit stays in
                                // the_byte and is not written.
                                if (which_byte) {
                                        the_byte = (byte)(HexValue(tokenValue) << 4);
                                } else {
                                        the_byte += (byte)HexValue(tokenValue);
                                        ms.WriteByte(the_byte);
                                        the_byte = 0;
                                }

                                which_byte = !which_byte;
                        }

                        this.ReadToken();
                }

                // The token that ended the run, usually the closing brace, is left for the
                // caller's depth counting.
                this.UnreadToken();

                // 返回读取的内容
                return ms.ToArray();
        }

        /// <summary>
        /// Reads count raw bytes directly from input, ignoring the tokenizer and any pushed-back
        /// token; SkipGroup uses it to pass over a binary payload whose length came from the
        /// control word parameter.
        /// </summary>
        public byte[] ReadBytes(int count) {
                // A negative count makes the array allocation throw OverflowException.
                byte[] buffer = new byte[count];
                input.Read(buffer);
                return buffer;
        }

        /// <summary>
        /// 读取字母数据
        /// </summary>
        public string ReadText() {
                // Collects consecutive text and hex tokens as characters; hex bytes are cast
                // straight to char and are not decoded through a charset.
                StringBuilder name_builder = new StringBuilder();

                // SkipSpaces leaves the first non-space token current, so the loop begins with it
                // instead of reading again.
                this.SkipSpaces();

                // Spaces after the first character are kept; the loop stops at the first control,
                // brace or end token.
                while (tokenKind == TokenKind3.Text || tokenKind == TokenKind3.Hex) {
                        name_builder.Append((char)tokenValue);
                        this.ReadToken();
                }

                // Returning the stopping token lets the caller count its brace; without this a
                // closing brace would be lost and the caller's depth would never reach zero.
                this.UnreadToken();

                return name_builder.ToString();
        }

        /// <summary>
        /// Same collection rule as ReadText, except that it also stops at the stop character.
        /// </summary>
        public string ReadUntilChar(char stop) {
                StringBuilder value_builder = new StringBuilder();

                this.SkipSpaces();

                while (tokenKind == TokenKind3.Text || tokenKind == TokenKind3.Hex) {
                        // The stop character is not consumed: it is pushed back below, so
                        // ReadColorTable sees the ';' on its next read and commits the entry.
                        if ((ushort)tokenValue == (ushort)stop) {
                                break;
                        }

                        value_builder.Append((char)tokenValue);
                        this.ReadToken();
                }

                this.UnreadToken();

                return value_builder.ToString();
        }

        /// <summary>
        /// 此处读取一行文本
        /// </summary>
        public string ReadQuotedText() {
                // Works on raw bytes rather than tokens, so backslashes and line breaks are taken
                // literally.
                StringBuilder name_builder = new StringBuilder();

                int want_to_read;

                // A pending pushed-back token is used up here as the first character, so it is not
                // reported again.
                if (pushedBack) {
                        name_builder.Append((char)tokenValue);
                        pushedBack = false;
                }

                do {
                        want_to_read = ReadRawByte();
                        // Ends at end of input, at a '}' that goes back to the input for the next
                        // ReadToken, or after a '"' that is included in the result.
                        if (want_to_read == -1 || want_to_read == '}') {
                                if (want_to_read != -1) {
                                        input.Unread((byte)want_to_read);
                                }
                                break;
                        }

                        name_builder.Append((char)want_to_read);
                } while (want_to_read != '"');

                return name_builder.ToString();
        }

        /// <summary>
        /// 尝试读取arg数据
        /// </summary>
        string ReadGroupText() {
                // Called right after a control word inside a group whose '{' was already consumed;
                // the counter starting at 1 stands for that group.
                StringBuilder value_builder = new StringBuilder();

                int begin_end_counter = 1;

                // Text and hex bytes from every nesting level are concatenated and all other
                // control words are dropped, e.g. "{\leveltext ab{\x}c;}" yields "abc;".
                while (begin_end_counter > 0) {
                        this.ReadToken();
                        if (tokenKind == TokenKind3.EndOfFile) {
                                // Input ending before the group closes is an error, not a short
                                // result.
                                throw new EndOfStreamException();
                        }

                        if (currentOption == ConfigOption.OpenGroup) {
                                ++begin_end_counter;
                        } else if (currentOption == ConfigOption.CloseGroup) {
                                --begin_end_counter;
                        } else if (tokenKind == TokenKind3.Text || tokenKind == TokenKind3.Hex) {
                                value_builder.Append((char)tokenValue);
                        }
                }

                // The group's closing brace is handed back, so ReadListLevel's own loop sees it,
                // lowers its depth and calls EndGroup.
                this.UnreadToken();

                return value_builder.ToString();
        }

        /// <summary>
        /// 将数据理解为 Int32
        /// </summary>
        public bool TryReadInteger(out int result) {
                // Text tokens before the number are consumed and lost, while a control or brace
                // token stops the search and is pushed back.
                StringBuilder number_builder = new StringBuilder();

                // Skips separators such as spaces or ';' until a digit or minus sign appears.
                do {
                        this.ReadToken();
                } while (tokenKind == TokenKind3.Text && !IsDigit(tokenValue) && tokenValue != '-');

                // Gathers digits and minus signs, e.g. " -12;" collects "-12" and pushes back ';'.
                // "1-2" is also collected, but Int32.TryParse rejects it and result becomes 0.
                while (tokenKind == TokenKind3.Text && (IsDigit(tokenValue) || tokenValue == '-')) {
                        number_builder.Append((char)tokenValue);
                        this.ReadToken();
                }

                this.UnreadToken();

                // Nothing numeric before a control or brace token: result is 0 and the token stays
                // pending for the caller.
                if (number_builder.Length == 0) {
                        result = 0;
                        return false;
                }

                return Int32.TryParse(number_builder.ToString(), out result);
        }

        /// <summary>
        /// 向后撤退一个字节
        /// </summary>
        public void PushChar(int c) {
                // Returns a byte to the input below the token layer; pushedBack is left alone, so
                // a pending token still comes first.
                input.Unread(c);
        }

        /// <summary>
        /// 忽略所有的空格
        /// </summary>
        public void SkipSpaces() {
                // Ends with the first non-space token as the current token, not pushed back;
                // callers read the fields directly or call UnreadToken themselves.
                do {
                        this.ReadToken();
                } while (tokenKind == TokenKind3.Text && tokenValue == ' ');
        }

        /*
         * 忽略一个属性
         */
        void SkipGroup() {
                // Expects the group's '{' to be already consumed; the counter of 1 stands for it,
                // and the method returns after consuming the matching '}'.
                int bracket_counter = 1;

                while (bracket_counter > 0) {
                        // ReadControl discards text tokens, so only braces and control words are
                        // seen here.
                        this.ReadControl();

                        // A group left unclosed at end of input raises EndOfStreamException.
                        if (tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        // Binary payload bytes are read raw so that brace bytes inside them are
                        // not counted, e.g. a bin control word with parameter 4 skips exactly four
                        // bytes.
                        if (currentOption == ConfigOption.Bin) {
                                this.ReadBytes(tokenValue);
                        } else if (currentOption == ConfigOption.OpenGroup) {
                                ++bracket_counter;
                        } else if (currentOption == ConfigOption.CloseGroup) {
                                --bracket_counter;
                        }
                }
        }

        /// <summary>
        /// 装入当前字符属性
        /// </summary>
        void FlushText(GroupElement element, StringBuilder text) {
                // The element always takes the current character format, even when no text is
                // pending.
                element.Format().Assign(sink.Character());

                // Moving the buffered text out and clearing the builder means each run is added
                // once and tagged with the format that was active while it was collected.
                if (text.Length > 0) {
                        string value = text.ToString();
                        text.Remove(0, text.Length);

                        element.AddText(value, sink.Character());
                }
        }

        /// <summary>
        /// 读取直到遇到控制标记或者结尾
        /// </summary>
        private TokenKind3 ReadControl() {
                // A pushed-back token is returned first; text tokens and unknown control words
                // (kind None) are skipped.
                do {
                        tokenKind = this.ReadToken();
                } while (tokenKind != TokenKind3.Control && tokenKind != TokenKind3.EndOfFile);

                return tokenKind;
        }

        /// <summary>
        /// 跳入下一个tag类型
        /// </summary>
        private TokenKind3 ReadToken() {
                // A pending token is returned as is, and no input is consumed.
                if (pushedBack) {
                        pushedBack = false;
                        return tokenKind;
                }

                // Line breaks between tokens are dropped, but a single space after a control word
                // is still consumed as its delimiter further down.
                int will_read = this.ReadByteSkippingNewlines();

                // Reset for every new token, so text and end tokens carry a null option and old
                // option values never linger.
                currentOption = null;
                tokenKind = TokenKind3.None;

                switch (will_read) {
                        case -1:
                                tokenKind = TokenKind3.EndOfFile;
                                break;
                        case '{':
                                tokenKind = TokenKind3.Control;
                                currentOption = ConfigOption.OpenGroup;
                                break;
                        case '}':
                                tokenKind = TokenKind3.Control;
                                currentOption = ConfigOption.CloseGroup;
                                break;
                        // After a backslash the next raw byte decides between a lettered control
                        // word and a one-character control symbol.
                        case '\\':
                                {
                                        will_read = ReadRawByte();

                                        // Control word: letters are gathered until the first
                                        // non-letter byte, which may start a parameter.
                                        if (IsLetter(will_read))
                                        {
                                                StringBuilder bar_builder = new StringBuilder();

                                                while (IsLetter(will_read))
                                                {
                                                        bar_builder.Append((char)will_read);
                                                        will_read = ReadRawByte();
                                                }

                                                string bar_text = bar_builder.ToString();

                                                // A name missing from the registry leaves
                                                // currentOption null and tokenKind None, so the word
                                                // is ignored by the loops that follow.
                                                if (ConfigOption.Registry.ContainsKey(bar_text))
                                                {
                                                        currentOption = ConfigOption.Registry[bar_text];
                                                }

                                                // Optional signed decimal parameter, e.g. "li-360"
                                                // gives sign -1 and digits 360, so tokenValue is
                                                // -360. A lone '-' with no digits gives 0.
                                                if (IsDigit(will_read) || will_read == '-')
                                                {
                                                        int sign = 1;
                                                        if (will_read == '-')
                                                        {
                                                                sign = -1;
                                                                will_read = ReadRawByte();
                                                        }
                                                        tokenValue = 0;
                                                        while (IsDigit(will_read))
                                                        {
                                                                tokenValue = tokenValue * 10 + (will_read - 48);
                                                                will_read = ReadRawByte();
                                                        }
                                                        tokenValue = tokenValue * sign;
                                                }
                                                else
                                                {
                                                        // No parameter: flag options get 1, other known
                                                        // options their registry default, and unknown words
                                                        // 1.
                                                        if (currentOption != null)
                                                        {
                                                                if (currentOption.GetValueKind() == OptionKind.Flag)
                                                                {
                                                                        tokenValue = 1;
                                                                }
                                                                else
                                                                {
                                                                        tokenValue = currentOption.GetDefaultValue();
                                                                }
                                                        }
                                                        else
                                                        {
                                                                tokenValue = 1;
                                                        }
                                                }

                                                // A space delimiter belongs to the control word and
                                                // is consumed; any other byte goes back to the input
                                                // to begin the next token.
                                                if (will_read != ' ' && will_read != -1)
                                                {
                                                        input.Unread((byte)will_read);
                                                }

                                                if (currentOption != null)
                                                {
                                                        // Symbol-category words stand for a single character
                                                        // and become Text tokens whose value is the registry
                                                        // default.
                                                        if (currentOption.GetCategory() == DataType.Symbol)
                                                        {
                                                                tokenKind = TokenKind3.Text;
                                                                tokenValue = currentOption.GetDefaultValue();
                                                        }
                                                        else if (currentOption == ConfigOption.Unicode)
                                                        {
                                                                int temp = tokenValue;
                                                                for (int i = 1; i-- > 0; ) ReadToken();
                                                                tokenKind = TokenKind3.Text;
                                                                // Negative parameters are shifted into the unsigned
                                                                // 16-bit range, e.g. -1 becomes 65535 and -3913
                                                                // becomes 61623.
                                                                if (temp < 0) temp += 65536;
                                                                tokenValue = temp;
                                                        }
                                                        else
                                                        {
                                                                tokenKind = TokenKind3.Control;
                                                        }
                                                }
                                        }
                                        else
                                        {
                                                // Control symbols: '*' marks an ignorable group and
                                                // "'hh" is a hex byte, e.g. 'e9' gives 14*16+9 =
                                                // 233. '~' becomes a space, and any other byte, such
                                                // as an escaped brace or backslash, becomes literal
                                                // text and does not change depth.
                                                switch (will_read)
                                                {
                                                        case '*':
                                                                tokenKind = TokenKind3.Control;
                                                                currentOption = ConfigOption.Ignorable;
                                                                break;
                                                        case '\'':
                                                                tokenKind = TokenKind3.Hex;
                                                                tokenValue = HexValue(ReadRawByte()) * 16 + HexValue(ReadRawByte());
                                                                break;
                                                        case '~':
                                                                tokenKind = TokenKind3.Text;
                                                                tokenValue = 32;
                                                                break;
                                                        default:
                                                                {
                                                                        tokenKind = TokenKind3.Text;
                                                                        tokenValue = will_read;
                                                                        break;
                                                                }
                                                }
                                        }
                                        break;
                                }
                        default:
                                {
                                        tokenKind = TokenKind3.Text;
                                        tokenValue = will_read;
                                        break;
                                }
                }

                return tokenKind;
        }

        #endregion

        /*----------------------------------------------------------------------
         * 高级方法
         *----------------------------------------------------------------------*/
        #region 高级读取方法

        /*
         * 读取一段文本
         */
        private GroupElement ReadElement() {
                // Collects one chunk of text and embedded content until a break word, the close of
                // the outermost open group, or end of input. It returns null at end of input, for
                // the two empty-paragraph markers, or when the closing group added nothing; the
                // result is also stored in lastElement.
                GroupElement element = new GroupElement();
                StringBuilder text = new StringBuilder();

                while (true)
                {
                        this.ReadToken();

                        // End of input is accepted only while the current destination is Rtf;
                        // inside any other destination it throws.
                        if (tokenKind == TokenKind3.EndOfFile) {
                                if (sink.States().CurrentDestination() != ConfigOption.Rtf) {
                                        throw new EndOfStreamException();
                                }
                                // Finishes the previous element's format, then unwinds every open
                                // group so that the state stack ends closed and Load's loop stops.
                                lastElement?.Format().Assign(sink.Character());
                                while (!sink.States().IsClosed()) {
                                        sink.EndGroup();
                                        sink.States().Leave();
                                }
                                lastElement = null;
                                return null;
                        }

                        if (tokenKind == TokenKind3.Control) {
                                // After a brace, one token is peeked to tell a destination group
                                // from an ordinary group.
                                if (currentOption == ConfigOption.OpenGroup) {
                                        this.ReadToken();
                                        // A '*' followed by an unknown control word (null option)
                                        // means the whole group is skipped.
                                        if (currentOption == ConfigOption.Ignorable) {
                                                this.ReadToken();
                                                if (currentOption == null) {
                                                        this.SkipGroup();
                                                        continue;
                                                }
                                        }

                                        // The kind check comes first because text tokens carry a
                                        // null option. An ignored-category destination is skipped;
                                        // otherwise pending text is flushed so it keeps the
                                        // formatting that was active before the group.
                                        if (tokenKind == TokenKind3.Control && currentOption.GetValueKind() == OptionKind.Destination) {
                                                if (currentOption.GetCategory() == DataType.Ignored) {
                                                        this.SkipGroup();
                                                } else {
                                                        FlushText(element, text);
                                                        ReadDestination(currentOption, element);
                                                }
                                        } else {
                                                // Ordinary group: the peeked token goes back so it
                                                // is processed normally, and the state stack is
                                                // entered and pushed for the matching brace.
                                                this.UnreadToken();

                                                sink.States().Enter();
                                                sink.PushState();
                                        }
                                } else if (currentOption == ConfigOption.CloseGroup) {
                                        // Text is flushed before Leave so it keeps the inner
                                        // group's formatting.
                                        FlushText(element, text);
                                        sink.States().Leave();

                                        // Closed means the group that this ReadContent pass began
                                        // under has ended. EndGroup is not called for it here; the
                                        // caller, such as ReadDestination, calls it after
                                        // ReadContent returns.
                                        if (sink.States().IsClosed()) {
                                                if (element.Count() == 0) {
                                                        element = null;
                                                } else {
                                                        element.Break = ChunkBreak.GroupEnd;
                                                }
                                                break;
                                        }

                                        sink.EndGroup();
                                } else if (currentOption.GetCategory() == DataType.Break) {
                                        // Empty-paragraph markers produce null, and the local text
                                        // buffer is dropped along with the element.
                                        if (currentOption == ConfigOption.EmptyParagraph || currentOption == ConfigOption.NestedEmpty) {
                                                element = null;
                                        } else {
                                                FlushText(element, text);

                                                // The break word is recorded on the chunk; other
                                                // break words in this category leave Break
                                                // unchanged.
                                                if (currentOption == ConfigOption.PageBreak) {
                                                        element.Break = ChunkBreak.PageBreak;
                                                } else if (currentOption == ConfigOption.Paragraph) {
                                                        element.Break = ChunkBreak.Paragraph;
                                                } else if (currentOption == ConfigOption.Row) {
                                                        element.Break = ChunkBreak.Row;
                                                } else if (currentOption == ConfigOption.Cell) {
                                                        element.Break = ChunkBreak.Cell;
                                                } else if (currentOption == ConfigOption.SectionBreak) {
                                                        element.Break = ChunkBreak.SectionBreak;
                                                }
                                        }

                                        break;
                                } else if (currentOption.GetCategory() == DataType.Special) {
                                        if (currentOption == ConfigOption.Tab) {
                                                text.Append('\t');
                                        } else if (currentOption == ConfigOption.Line) {
                                                text.Append('\r');
                                                text.Append('\n');
                                        }
                                } else {
                                        // Character-formatting words flush first, so earlier text
                                        // keeps the old format; other words change sink state
                                        // without splitting the text.
                                        if (currentOption.GetCategory() == DataType.Character) {
                                                FlushText(element, text);
                                        }

                                        sink.Apply(currentOption, tokenValue);
                                }
                        } else if (tokenKind == TokenKind3.Text) {
                                // Unicode escapes and symbols arrive here as Text tokens, already
                                // converted to a 16-bit code.
                                text.Append((char)tokenValue);
                        } else if (tokenKind == TokenKind3.Hex) {
                                String char_v = String.Empty;
                                // The charset of the current character format is used, falling
                                // back to the document default.
                                ColorEntry charset = sink.Character().Charset() != null ? sink.Character().Charset() : sink.Document().DefaultCharset();

                                // Double-byte charsets peek at the next token: two hex bytes in a
                                // row are decoded together as one character, and otherwise the
                                // single byte is decoded and the peeked token is pushed back.
                                if (!charset.IsDoubleByte()) {
                                        char_v = charset.Decode((byte)this.tokenValue);
                                }
                                else {

                                        int prev_char = tokenValue;
                                        ReadToken();

                                        if (tokenKind != TokenKind3.Hex) {
                                                char_v = charset.Decode((byte)prev_char);
                                                UnreadToken();
                                        }
                                        else {
                                                char_v = charset.Decode((byte)prev_char, (byte)tokenValue);
                                        }
                                }

                                text.Append(char_v);
                        }
                }

                // currentOption still holds the break word that ended the loop, so the
                // paragraph-end flag follows the word that ended the chunk.
                if (element != null) {
                        element.ParagraphInfo().CopyFrom(sink.Paragraph());

                        if (currentOption == ConfigOption.Paragraph || currentOption == ConfigOption.NestedParagraph) {
                                // 如果出现段落标记, 那么当前文本块设置为段落结尾.
                                element.ParagraphInfo().EndsParagraph = true;
                        }
                }

                // lastElement is updated on every non-end return, including a null result.
                return lastElement = element;
        }

        /*
         * 读取一个对象
         */
        private EmbeddedObject ReadObjectData() {
                // Called after the object data destination word; the counter of 1 stands for that
                // group. Text and hex bytes are collected as characters, and a nested binary
                // destination's hex becomes the payload.
                int counter = 1;

                StringBuilder rtf_builder = new StringBuilder();
                byte[] image_bytes = null;

                while (counter > 0) {
                        this.ReadToken();

                        if (tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        } else if (currentOption == ConfigOption.OpenGroup) {
                                this.ReadToken();
                                // '*' followed by an unknown control word: the whole group is
                                // skipped.
                                if (currentOption == ConfigOption.Ignorable) {
                                        this.ReadToken();
                                        if (currentOption == null) {
                                                this.SkipGroup();
                                                continue;
                                        }
                                }

                                if ((tokenKind == TokenKind3.Control) && (currentOption.GetValueKind() == OptionKind.Destination)) {
                                        if (currentOption.GetCategory() == DataType.Ignored) {
                                                this.SkipGroup();
                                                continue;
                                        }

                                        // ReadHexBytes stops at the nested group's '}' and pushes
                                        // it back; the increment makes that brace balance.
                                        if (currentOption == ConfigOption.ObjectBinary) {
                                                ++counter;

                                                image_bytes = ReadHexBytes();
                                                continue;
                                        }
                                }

                                // Any other nested group is counted, and its first token is
                                // processed by the next iteration.
                                this.UnreadToken();
                                ++counter;
                        } else if (currentOption == ConfigOption.CloseGroup) {
                                --counter;
                        } else if (tokenKind == TokenKind3.Control) {
                                // Control words inside the data change the sink's formatting
                                // state.
                                sink.Apply(currentOption, tokenValue);
                        } else if (tokenKind == TokenKind3.Text || tokenKind == TokenKind3.Hex) {
                                rtf_builder.Append((char)tokenValue);
                        }
                }

                EmbeddedObject memory_picture_data = null;
                // Leading spaces and line breaks are trimmed, then the text is matched
                // case-insensitively against a series of prefixes from StringTable. The first
                // match picks the object class and format, and a fixed number of leading
                // characters is cut off to form the constructor argument.
                String rtf_text = rtf_builder.ToString().TrimStart(new char[] { ' ', '\n', '\r' });

                if (rtf_text.StartsWith(StringTable.GetString2(1267846910), StringComparison.OrdinalIgnoreCase)) {
                        memory_picture_data = new SpecialObject(rtf_text.Substring(9));
                } else if (rtf_text.StartsWith(StringTable.GetString2(1267846894), StringComparison.OrdinalIgnoreCase)) {
                        memory_picture_data = new EmbeddedObject(ObjectFormat.Chart, rtf_text.Substring(14));
                } else if (rtf_text.StartsWith(StringTable.GetString2(1267846865), StringComparison.OrdinalIgnoreCase)) {
                        memory_picture_data = new LinkedObject(rtf_text.Substring(6));
                } else if (rtf_text.StartsWith(StringTable.GetString2(1267846860), StringComparison.OrdinalIgnoreCase)) {
                        memory_picture_data = new EmbeddedObject(ObjectFormat.Text, rtf_text.Substring(5), false);
                } else if (rtf_text.StartsWith(StringTable.GetString2(1267846840), StringComparison.OrdinalIgnoreCase)) {
                        memory_picture_data = new EmbeddedObject(ObjectFormat.Image, rtf_text.Substring(7));
                } else if (rtf_text.StartsWith(StringTable.GetString2(1267846826), StringComparison.OrdinalIgnoreCase)) {
                        memory_picture_data = new EmbeddedObject(ObjectFormat.Sound, rtf_text.Substring(4));
                } else if (rtf_text.StartsWith(StringTable.GetString2(1267846823), StringComparison.OrdinalIgnoreCase)) {
                        memory_picture_data = new EmbeddedObject(ObjectFormat.Video, rtf_text.Substring(8));
                } else if (rtf_text.StartsWith(StringTable.GetString2(1267846800), StringComparison.OrdinalIgnoreCase)) {
                        memory_picture_data = new EmbeddedObject(ObjectFormat.Sheet, rtf_text.Substring(3));
                }

                // No prefix matched: null is returned and the collected payload is discarded;
                // ReadObject then marks the object as failed.
                if (memory_picture_data != null) {
                        memory_picture_data.SetData(image_bytes);
                }

                return memory_picture_data;
        }

        /*
         * 尝试读取一个对象
         */
        private EmbeddedObject ReadObject() {
                // Walks an object group, with counter 1 standing for it. Mode words at the top
                // level set how the object is held, and depth-2 destinations supply the data and
                // the result content.
                EmbeddedObject result = null;
                bool failed = false;

                ObjectMode mode = ObjectMode.None;

                int counter = 1;

                while (counter > 0)
                {
                        this.ReadToken();
                        if (tokenKind == TokenKind3.EndOfFile)
                        {
                                throw new EndOfStreamException();
                        }

                        if (currentOption == ConfigOption.OpenGroup)
                        {
                                ++counter;
                        }
                        else if (currentOption == ConfigOption.CloseGroup)
                        {
                                --counter;
                        }
                        else
                        {
                                // After a failed data read, control words are ignored but braces
                                // are still counted, so the rest of the group is consumed.
                                if (failed)
                                {
                                        continue;
                                }

                                if (counter == 1)
                                {
                                        // The mode is taken from the matched option's default
                                        // value, and only at the object's own level.
                                        if (currentOption == ConfigOption.ObjectEmbed || currentOption == ConfigOption.ObjectLink || currentOption == ConfigOption.ObjectAutoLink || currentOption == ConfigOption.ObjectSubscribe)
                                        {
                                                mode = (ObjectMode)currentOption.GetDefaultValue();
                                                continue;
                                        }
                                }

                                if (counter == 2)
                                {
                                        // Skipping '*' lets the destination word after it be
                                        // examined on the next iteration.
                                        if (currentOption == ConfigOption.Ignorable)
                                        {
                                                continue;
                                        }

                                        // Only the first data group is parsed; ReadObjectData
                                        // consumes through its closing brace, so the decrement
                                        // cancels the increment made for its '{'.
                                        if (currentOption == ConfigOption.ObjectData && result == null)
                                        {
                                                result = ReadObjectData();
                                                if (result != null)
                                                {
                                                        result.Mode = mode;
                                                        result.Format().Assign(sink.Character());
                                                }
                                                else
                                                {
                                                        failed = true;
                                                }
                                                --counter;
                                        }
                                        else if (currentOption == ConfigOption.ObjectResult && result != null)
                                        {
                                                sink.BeginGroup(ConfigOption.ObjectResult);
                                                ReadContent(result.Result());
                                                // ReadContent also stops at a section break; ending
                                                // that way, rather than by closing the group, is
                                                // treated as truncated input.
                                                if (!sink.States().IsClosed())
                                                {
                                                        throw new EndOfStreamException();
                                                }

                                                sink.EndGroup();
                                                --counter;
                                        }
                                }
                        }
                }

                return result;
        }
        #endregion

        #region 解析文档相关结构
        #region 分析文档结构
        /*
         * 忽略色彩表中的扩展数据
         */
        void ReadColorExtension(ColorEntry entry) {
                // The entry argument is not used; the extension group is consumed without changing
                // the table.
                SkipGroup();
        }

        /*
         * 分析color对象
         */
        void ReadColorTable() {
                // Clears the color list and rebuilds it. Control words build up a pending entry,
                // each ';' commits it and starts a fresh one with index -1, and only entries whose
                // Index() rose above -1 are added.
                int depth = 1;

                ColorEntry temp_color_entry = new ColorEntry(-1);
                sink.Document().Colors().Clear();

                while (depth > 0)
                {
                        this.ReadToken();
                        if (tokenKind == TokenKind3.EndOfFile)
                        {
                                throw new EndOfStreamException();
                        }

                        if (currentOption == ConfigOption.OpenGroup)
                        {
                                // A '*' group is consumed by ReadColorExtension or SkipGroup
                                // through its '}', so depth is not raised for it.
                                this.ReadToken();
                                if (currentOption == ConfigOption.Ignorable)
                                {
                                        this.ReadToken();
                                        if (currentOption == ConfigOption.ColorExtension)
                                        {
                                                this.ReadColorExtension(temp_color_entry);
                                        }
                                        else
                                        {
                                                this.SkipGroup();
                                        }
                                }
                                else
                                {
                                        // Any other nested group is counted, and its first token
                                        // is processed next.
                                        ++depth;
                                        this.UnreadToken();
                                }
                        }
                        else if (currentOption == ConfigOption.CloseGroup)
                        {
                                --depth;
                        }
                        else if (tokenKind == TokenKind3.Text)
                        {
                                if ((ushort)tokenValue == 0x3b)
                                {
                                        if (temp_color_entry.Index() > -1)
                                        {
                                                sink.Document().Colors().Add(temp_color_entry);
                                        }
                                        temp_color_entry = new ColorEntry(-1);
                                }
                                else
                                {
                                        // Other text is a color name: the character goes back so
                                        // ReadUntilChar includes it, and the ';' it stops at
                                        // commits the entry on the next iteration.
                                        this.UnreadToken();
                                        temp_color_entry.Name = this.ReadUntilChar((char)0x3b).Trim(new char[] { ' ' });
                                }
                        }
                        else if (tokenKind == TokenKind3.Control)
                        {
                                temp_color_entry.Apply(currentOption, tokenValue);
                        }
                }

                // 最后添加色彩对象
                if (temp_color_entry.Index() > -1)
                {
                        this.sink.Document().Colors().Add(temp_color_entry);
                }

                // An empty table gets a default entry so later lookups have at least one.
                if (sink.Document().Colors().Count() == 0)
                {
                        sink.Document().Colors().AddDefault();
                }
        }

        /*
         * 分析背景色彩表
         */
        void ReadBackgroundTable() {
                // Component values carry over between entries, so each ';' uses the most recent
                // red, green and blue words. The first entry is always black, because the values
                // are reset to 0 while the list is empty.
                int depth = 1;
                int red = 0, green = 0, blue = 0;

                sink.Document().Backgrounds().Clear();

                while (depth > 0) {
                        this.ReadToken();
                        if (tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (currentOption == ConfigOption.OpenGroup) {
                                ++depth;
                        } else if (currentOption == ConfigOption.CloseGroup) {
                                --depth;
                        } else if (tokenKind == TokenKind3.Text && tokenValue == 0x3b) {
                                if (sink.Document().Backgrounds().Count() == 0) {
                                        red = green = blue = 0;
                                }

                                // Color.FromArgb throws ArgumentException for a component outside
                                // 0..255.
                                Color3 background = new Color3(sink.Document().Backgrounds().Count(), Color.FromArgb(red, green, blue));
                                this.sink.Document().Backgrounds().Add(background);
                        } else if (currentOption == ConfigOption.Red) {
                                red = tokenValue;
                        } else if (currentOption == ConfigOption.Green) {
                                green = tokenValue;
                        } else if (currentOption == ConfigOption.Blue) {
                                blue = tokenValue;
                        }
                }

                if (this.sink.Document().Backgrounds().Count() == 0) {
                        this.sink.Document().Backgrounds().AddDefault();
                }
        }
        #endregion

        #region 分析"一块"内容
        /*
         * 分析属性表
         */
        void ReadProperties(ArrayValue properties)
        {
                // Reads name/value pairs into the array. A name that is not in FieldIndex.ByName
                // clears property, so the value that follows is skipped.
                int depth = 1;
                FieldIndex property = null;

                while (depth > 0) {
                        this.ReadToken();

                        if (tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (currentOption == ConfigOption.OpenGroup) {
                                ++depth;
                        } else if (currentOption == ConfigOption.CloseGroup) {
                                --depth;
                        } else if (currentOption == ConfigOption.PropertyName) {
                                String property_name = this.ReadText();

                                if (FieldIndex.ByName.ContainsKey(property_name)) {
                                        property = FieldIndex.ByName[property_name];
                                } else {
                                        property = null;
                                }
                        } else if (currentOption == ConfigOption.PropertyValue) {
                                // SkipGroup consumes through the value group's '}', so depth is
                                // lowered by hand to cancel the increment made for its '{'.
                                if (property == null) {
                                        this.SkipGroup();
                                        --depth;
                                        continue;
                                }

                                PropertyType type = property.GetPropertyType();
                                switch (type) {
                                        case PropertyType.Boolean:
                                        case PropertyType.Integer:
                                        case PropertyType.Fixed:
                                        case PropertyType.Color: {
                                                        // On failure value is 0, because both TryReadInteger
                                                        // paths set the out value; the group's '}' stays
                                                        // pending for the loop.
                                                        this.TryReadInteger(out int value);
                                                        properties[property].SetValue(value);

                                                        continue;
                                                }
                                        case PropertyType.IntArray: {
                                                        int index_count;
                                                        int[] index_array = null;


                                                        index_count = 0;
                                                        // Two integers are read into the same variable, so
                                                        // the second one becomes the count. Example
                                                        // "2;3;10;20;30" gives count 3 and values [10, 20,
                                                        // 30].
                                                        this.TryReadInteger(out index_count);
                                                        this.TryReadInteger(out index_count);
                                                        // A count of 0 or less stores null; fewer numbers
                                                        // than the count stop early when TryReadInteger hits
                                                        // the closing brace.
                                                        if (index_count > 0) {
                                                                List<int> values = new List<int>();
                                                                while (this.TryReadInteger(out int value)) {
                                                                        values.Add(value);
                                                                        if (values.Count >= index_count) {
                                                                                break;
                                                                        }
                                                                }
                                                                index_array = values.ToArray();
                                                        }

                                                        properties[property].SetValue(index_array);

                                                        continue;
                                                }
                                        case PropertyType.Text: {
                                                        properties[property].SetValue(this.ReadText());
                                                        continue;
                                                }
                                        case PropertyType.PointArray: {
                                                        System.Drawing.Point[] index_array = null;
                                                        int index_count;

                                                        index_count = 0;
                                                        // Same count rule as the integer array, for example
                                                        // "2;2;5;6;7;8" gives points (5,6) and (7,8).
                                                        this.TryReadInteger(out index_count);
                                                        this.TryReadInteger(out index_count);
                                                        if (index_count > 0) {
                                                                List<System.Drawing.Point> points = new List<System.Drawing.Point>();

                                                                int y;
                                                                // If x is read but y is not, that x is dropped with
                                                                // the loop.
                                                                while (this.TryReadInteger(out int x) && this.TryReadInteger(out y)) {
                                                                        points.Add(new System.Drawing.Point(x, y));

                                                                        if (points.Count >= index_count) {
                                                                                break;
                                                                        }
                                                                }
                                                                index_array = points.ToArray();
                                                        }

                                                        properties[property].SetValue(index_array);

                                                        continue;
                                                }
                                        // A picture value leaves the switch to reach the group
                                        // handling below; other types fall to default, and their
                                        // tokens are processed by the outer loop.
                                        case PropertyType.Picture:
                                                break;
                                        default:
                                                continue;
                                }

                                // ReadControl skips any text before the value's nested group.
                                this.ReadControl();
                                if (currentOption == ConfigOption.OpenGroup) {
                                        this.ReadControl();

                                        if (currentOption == ConfigOption.Picture) {
                                                // ReadPicture treats the brace read above as its
                                                // open group and consumes through the matching '}'.
                                                properties[property].SetValue(this.ReadPicture());
                                        } else {
                                                // The control word goes back so SkipGroup's first
                                                // ReadControl sees it; SkipGroup then consumes the
                                                // group opened above.
                                                this.UnreadToken();
                                                this.SkipGroup();        // 忽略其他标记
                                        }
                                } else {
                                        // A non-brace token, such as the value group's own '}',
                                        // goes back so the loop's depth counting sees it.
                                        this.UnreadToken();
                                }
                        }
                }
        }

        /*
         * 解析图片
         */
        Blob ReadPicture() {
                // Walks a picture group, with counter 1 standing for it. Top-level control words
                // set attributes, top-level text is the hex payload, and nested groups supply the
                // UID and shape properties.
                Blob picture = new Blob();

                int counter = 1;
                while (counter > 0) {
                        this.ReadToken();

                        if (tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        } else if (currentOption == ConfigOption.OpenGroup) {
                                ++counter;
                        } else if (currentOption == ConfigOption.CloseGroup) {
                                --counter;
                        } else if (counter == 1) {
                                if (tokenKind == TokenKind3.Control) {
                                        picture.Apply(currentOption, tokenValue);
                                } else if (tokenKind == TokenKind3.Text) {
                                        // The first hex character goes back so ReadHexBytes
                                        // includes it in the payload.
                                        this.UnreadToken();
                                        picture.Data = this.ReadHexBytes();
                                }
                        } else if (counter == 2 && currentOption == ConfigOption.Ignorable) {
                                // Inside a '*' group only BlipUid is walked token by token, and
                                // nothing in it is stored; any other such group is skipped whole,
                                // and its '}' is balanced by hand.
                                this.ReadControl();
                                if (currentOption != ConfigOption.BlipUid) {
                                        this.UnreadToken();
                                        this.SkipGroup();
                                        --counter;
                                }
                        } else if (counter == 3 && currentOption == ConfigOption.ShapeProperty) {
                                // ReadProperties consumes through the property group's '}', so the
                                // counter is lowered to match.
                                ReadProperties(picture.Properties());
                                --counter;
                        }
                }

                return picture;
        }

        /*
         * 分析图形布局
         */
        void ReadLayout(ElementLayout layout) {
                // Walks a shape or shape-group body recursively, with counter 1 standing for its
                // group. Top-level control words go to ApplyField; nested groups carry child
                // shapes, shape text and properties.
                int counter = 1;
                while (counter > 0) {
                        this.ReadToken();
                        if (tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (currentOption == ConfigOption.OpenGroup) {
                                ++counter;
                        } else if (currentOption == ConfigOption.CloseGroup) {
                                --counter;
                        } else if ((tokenKind == TokenKind3.Control && counter == 1)) {
                                layout.ApplyField(currentOption, tokenValue);
                        } else if (counter > 1) {
                                // Child shapes are accepted only when the layout is a LayoutBlock;
                                // otherwise the child group is skipped and its brace balanced.
                                if (currentOption == ConfigOption.Shape) {
                                        if (!(layout is LayoutBlock)) {
                                                this.SkipGroup();
                                                --counter;
                                                continue;
                                        }

                                        sink.BeginGroup(currentOption);
                                        ElementLayout child = new ElementLayout(ElementKind4.Shape);
                                        // The recursive call consumes through the child's '}',
                                        // which is why the counter drops right after.
                                        this.ReadLayout(child);
                                        ((LayoutBlock)layout).AttachChild(child);
                                        sink.EndGroup();

                                        --counter;
                                        continue;
                                } else if (currentOption == ConfigOption.ShapeGroup) {
                                        if (!(layout is LayoutBlock)) {
                                                this.SkipGroup();
                                                --counter;
                                                continue;
                                        }

                                        sink.BeginGroup(currentOption);
                                        LayoutBlock child = new LayoutBlock();
                                        this.ReadLayout(child);
                                        ((LayoutBlock)layout).AttachChild(child);
                                        this.sink.EndGroup();
                                        --counter;
                                }

                                // At depth 2 a '*' group is kept only when its word has the Shape
                                // category. Shape text is parsed as full content into the
                                // children, and other control words become layout fields.
                                if (counter == 2) {
                                        if (currentOption == ConfigOption.Ignorable) {
                                                this.ReadControl();

                                                if (currentOption == null || currentOption.GetCategory() != DataType.Shape) {
                                                        // 忽略这个Tag.
                                                        this.UnreadToken();
                                                        this.SkipGroup();
                                                        --counter;
                                                        continue;
                                                }
                                        }

                                        if (tokenKind == TokenKind3.Control) {
                                                if (currentOption == ConfigOption.ShapeText) {
                                                        sink.BeginGroup(ConfigOption.ShapeText);
                                                        ReadContent(layout.GetChildren());
                                                        // ReadContent can also stop at a section break, so a
                                                        // group that is still open here is treated as
                                                        // truncated input.
                                                        if (!sink.States().IsClosed()) {
                                                                throw new EndOfStreamException();
                                                        }

                                                        sink.EndGroup();
                                                        --counter;
                                                } else {
                                                        layout.ApplyField(currentOption, tokenValue);
                                                }
                                        }
                                } else {
                                        if (counter == 3) {
                                                // At depth 3, property groups fill the layout's
                                                // property table and shape text fills its children;
                                                // each reader consumes its closing brace.
                                                if (currentOption == ConfigOption.ShapeProperty) {
                                                        ReadProperties(layout.GetProperties());
                                                        --counter;
                                                } else if (currentOption == ConfigOption.ShapeText) {
                                                        sink.BeginGroup(ConfigOption.ShapeText);
                                                        ReadContent(layout.GetChildren());
                                                        if (!sink.States().IsClosed()) {
                                                                throw new EndOfStreamException();
                                                        }

                                                        sink.EndGroup();
                                                        --counter;
                                                }
                                        }
                                }
                        }
                } // while

                // The kind comes from the ShapeType property after all properties are read,
                // replacing the kind chosen at construction.
                layout.Kind = (ElementKind4)layout.GetProperties()[FieldIndex.ShapeType].IntValue();

                // Children are sorted once, after every child has been attached.
                if (layout is LayoutBlock block) {
                        block.SortChildren();
                }
        }

        /*
         * 解析文档信息
         */
        private void ReadInfo() {
                // Loops until the sink's state stack closes. Each group that brings Depth() to 2
                // becomes one info item, which takes a snapshot of the formatting when that group
                // closes.
                sink.Document().Infos().Clear();
                Hyperlink information_item_view = null;

                while (!sink.States().IsClosed()) {
                        this.ReadToken();

                        if (tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (currentOption == ConfigOption.OpenGroup) {
                                sink.States().Enter();
                                sink.PushState();

                                // Groups deeper than 2 do not start new items; their control words
                                // still go to the open item.
                                if (sink.States().Depth() == 2) {
                                        information_item_view = new Hyperlink();
                                }

                                continue;
                        }

                        if (currentOption == ConfigOption.CloseGroup) {
                                // Clearing the item after it is added keeps later control words
                                // and text from landing on an item that is already committed.
                                if (sink.States().Depth() == 2 && information_item_view != null) {
                                        information_item_view.Format().Assign(sink.Character());
                                        information_item_view.Paragraph().CopyFrom(sink.Paragraph());
                                        information_item_view.Section().CopyFrom(sink.Section());
                                        information_item_view.Properties().CopyFrom(sink.Properties());

                                        sink.Document().Infos().Add(information_item_view);

                                        // 防止作者信息被加到其他的地方去
                                        information_item_view = null;
                                }

                                sink.States().Leave();
                                // No EndGroup when leaving reaches depth 0; the enclosing
                                // ReadDestination calls it.
                                if (sink.States().Depth() > 0) {
                                        this.sink.EndGroup();
                                }

                                continue;
                        }

                        if (tokenKind == TokenKind3.Control) {
                                // Info-category words and the listed language, font, charset and
                                // Unicode-skip words go to the open item; all others change sink
                                // state.
                                if (information_item_view != null && (currentOption.GetCategory() == DataType.Info || currentOption == ConfigOption.InfoLanguage || currentOption == ConfigOption.InfoFont || currentOption == ConfigOption.InfoCharset || currentOption == ConfigOption.InfoUnicodeSkip)) {
                                        information_item_view.Apply(currentOption, tokenValue);
                                } else {
                                        this.sink.Apply(currentOption, tokenValue);
                                }
                        } else if ((tokenKind == TokenKind3.Text || tokenKind == TokenKind3.Hex) && information_item_view != null && sink.States().Depth() == 2) {
                                // Text is taken only at item depth; the character goes back so
                                // ReadText includes it, and spaces and ';' are trimmed from both
                                // ends.
                                this.UnreadToken();
                                information_item_view.Text = this.ReadText().Trim(new char[] { ' ', ';' });
                        }
                }
        }

        /// <summary>
        /// Expects the level's '{' and its word to be already consumed. The BeginGroup here is
        /// balanced by the EndGroup for that final closing brace, and each nested brace pushes
        /// state on the way in and calls EndGroup on the way out.
        /// </summary>
        TextItem ReadListLevel() {
                int depth;
                TextItem level;

                level = new TextItem();

                this.sink.BeginGroup(ConfigOption.ListLevel);
                for (depth = 1; depth > 0;) {
                        this.ReadToken();

                        if (this.tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (this.currentOption == ConfigOption.OpenGroup) {
                                ++depth;
                                this.sink.PushState();
                        } else if (this.currentOption == ConfigOption.CloseGroup) {
                                --depth;
                                this.sink.EndGroup();
                        } else if (this.currentOption == ConfigOption.LevelText) {
                                string text;
                                int index;

                                // 读入第一段的文本
                                text = this.ReadGroupText();

                                // 下面剪切掉文本
                                index = text.IndexOf(';');
                                // Only the text before the first ';' is kept, e.g. "ab;cd" becomes
                                // "ab".
                                if (index > -1) {
                                        text = text.Substring(0, index);
                                }

                                level.SetText(text.Trim(new char[] { ' ' }));
                        } else if (this.currentOption == ConfigOption.LevelNumbers) {
                                string text;
                                int index;

                                // 读入第一段的文本
                                text = this.ReadGroupText();

                                // 下面剪切掉文本
                                index = text.IndexOf(';');
                                if (index > -1) {
                                        text = text.Substring(0, index);
                                }

                                level.SetNumbers(text.Trim(new char[] { ' ' }));
                        } else if (this.tokenKind == TokenKind3.Control) {
                                // Other control words go to the level together with the sink,
                                // which Apply may consult.
                                level.Apply(this.sink, this.currentOption, this.tokenValue);
                        }
                }

                return level;
        }

        /*
         * 解析列表覆盖
         */
        ItemList ReadListOverride() {
                // Walks one override group, with depth 1 standing for it. Level groups are read
                // whole, a name group supplies the name, and other tokens are applied to the
                // collection.
                ItemList collection;

                collection = new ItemList();

                int depth = 1;
                while (depth > 0) {
                        this.ReadToken();

                        if (this.tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        } else if (this.currentOption == ConfigOption.OpenGroup) {
                                this.ReadToken();

                                if (this.currentOption == ConfigOption.ListLevel) {
                                        // ReadListLevel consumes through the level's '}', so depth
                                        // is not raised.
                                        TextItem level = this.ReadListLevel();
                                        collection.Add(level);
                                } else {
                                        ++depth;

                                        // The name is read up to ';', which stays pending; the
                                        // depth already raised for this group is lowered by its
                                        // '}'.
                                        if (this.currentOption == ConfigOption.ListName) {
                                                string text = this.ReadUntilChar(';').Trim(new char[] { ' ' });
                                                collection.SetName(text);
                                        } else {
                                                this.UnreadToken();
                                        }
                                }
                        } else if (this.currentOption == ConfigOption.CloseGroup) {
                                --depth;
                        } else {
                                collection.Apply(this.currentOption, this.tokenValue);
                        }
                }

                return collection;
        }

        /*
         * 解析列表覆盖表
         */
        void ReadListOverrideTable() {
                // Clears the override list; '*' groups are skipped after reading the word that
                // follows the '*', and SkipGroup consumes their '}' so depth is unchanged.
                sink.Document().Overrides().Clear();

                int depth = 1;
                while (depth > 0) {
                        this.ReadToken();

                        if (this.tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (this.currentOption == ConfigOption.OpenGroup) {
                                this.ReadToken();

                                if (this.currentOption == ConfigOption.Ignorable) {
                                        this.ReadToken();
                                        this.SkipGroup();
                                } else if (this.currentOption == ConfigOption.ListOverride) {
                                        // ReadListOverride consumes through the override's '}', so
                                        // depth is not raised for it.
                                        ItemList list_override = this.ReadListOverride();
                                        this.sink.Document().Overrides().Add(list_override);
                                } else {
                                        depth++;
                                        this.UnreadToken();
                                }
                        } else if (this.currentOption == ConfigOption.CloseGroup) {
                                depth--;
                        }
                }
        }

        /*
         * 解析文档的列表定义
         */
        Item2 ReadList() {
                // Collects levels and applies other control words. A list whose Id was never set
                // returns null, and ReadListTable drops it.
                Item2 collection;

                collection = new Item2();

                int depth = 1;
                while (depth > 0) {
                        this.ReadToken();

                        if (this.tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (this.currentOption == ConfigOption.OpenGroup) {
                                this.ReadToken();

                                if (this.currentOption == ConfigOption.ListLevel) {
                                        TextItem level = this.ReadListLevel();
                                        if (level != null) {
                                                collection.Levels.Add(level);
                                        }
                                } else {
                                        ++depth;
                                        this.UnreadToken();
                                }

                        } else if (this.currentOption == ConfigOption.CloseGroup) {
                                --depth;
                        } else {
                                collection.Apply(this.sink, this.currentOption, this.tokenValue);
                        }
                }

                return collection.Id == null ? null : collection;
        }

        /*
         * 解析文档的列表表
         */
        void ReadListTable() {
                // index works as the brace depth of the table group, starting at 1 for the group
                // already opened.
                sink.Document().Lists().Clear();
                int index = 1;

                while (index > 0) {
                        this.ReadToken();

                        if (this.tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (this.currentOption == ConfigOption.OpenGroup) {
                                this.ReadToken();

                                if (this.currentOption == ConfigOption.List) {
                                        Item2 list_definition = this.ReadList();

                                        if (list_definition != null) {
                                                this.sink.Document().Lists().Add(list_definition);
                                        }
                                } else {
                                        index++;
                                        this.UnreadToken();
                                }
                        } else if (this.currentOption == ConfigOption.CloseGroup) {
                                index--;
                        }
                }
        }

        /*
         * 解析文字效果
         */
        void ReadEffects(TextEffects effects) {
                // Applies every control word at any nesting level to effects and concatenates all
                // text and hex bytes; the text is set once, after the group closes.
                int counter;
                StringBuilder text = new StringBuilder();

                counter = 1;
                while (counter > 0) {
                        this.ReadToken();

                        if (tokenKind == TokenKind3.EndOfFile) {
                                throw new EndOfStreamException();
                        }

                        if (currentOption == ConfigOption.OpenGroup) {
                                ++counter;
                        } else if (currentOption == ConfigOption.CloseGroup) {
                                --counter;
                        } else if (tokenKind == TokenKind3.Control) {
                                effects.Apply(currentOption, tokenValue);
                        } else if (tokenKind == TokenKind3.Text || tokenKind == TokenKind3.Hex) {
                                text.Append((char)tokenValue);
                        }
                }

                effects.SetText(text.ToString());
        }
        #endregion

        #region 间接通过block调用
        /*
         * 分析rtf的一个目标命令
         */
        void ReadDestination(ConfigOption destination, GroupElement element) {
                // Called after ReadElement has consumed '{' and the destination word, so each
                // reader starts inside one open group and must consume through its '}'. Most
                // branches bracket the reader with sink.BeginGroup and EndGroup, while pictures
                // and the color tables do not.
                if (destination == ConfigOption.Shape) {
                        sink.BeginGroup(destination);
                        // Embedded content starts with the paragraph-end flag cleared, as do
                        // object, field, footnote and effect groups.
                        this.sink.Paragraph().EndsParagraph = false;
                        ElementLayout shape = new ElementLayout(ElementKind4.Shape);
                        this.ReadLayout(shape);
                        this.sink.EndGroup();
                        element.Add(shape);
                } else if (destination == ConfigOption.ShapeGroup) {
                        this.sink.BeginGroup(destination);
                        LayoutBlock shape_group = new LayoutBlock();
                        this.ReadLayout(shape_group);
                        this.sink.EndGroup();
                        element.Add(shape_group);
                } else if (destination == ConfigOption.Picture) {
                        element.Add(ReadPicture());
                } else if (destination == ConfigOption.ColorTable) {
                        this.ReadColorTable();
                } else if (destination == ConfigOption.BackgroundTable) {
                        this.ReadBackgroundTable();
                } else if (destination == ConfigOption.Object) {
                        this.sink.BeginGroup(destination);
                        this.sink.Paragraph().EndsParagraph = false;
                        EmbeddedObject embedded = this.ReadObject();
                        this.sink.EndGroup();
                        element.Add(embedded);
                } else if (destination == ConfigOption.BorderTop || destination == ConfigOption.BorderLeft || destination == ConfigOption.BorderBottom || destination == ConfigOption.BorderRight || destination == ConfigOption.BorderBox || destination == ConfigOption.BorderBetween || destination == ConfigOption.BorderBar || destination == ConfigOption.BorderOuter) {
                        this.sink.BeginGroup(destination);
                        // The side used at construction is always Top; the side the result is
                        // stored under comes from the destination's default value, and values
                        // outside the listed cases store nothing.
                        BorderFormat2 area = new BorderFormat2(BorderSide.Top);
                        this.ReadContent(area);
                        this.sink.EndGroup();

                        switch ((BorderSide)destination.GetDefaultValue()) {
                                case BorderSide.Top:
                                        sink.Properties().SetTopBorder(area);
                                        break;
                                case BorderSide.Left:
                                        sink.Properties().SetLeftBorder(area);
                                        break;
                                case BorderSide.Bottom:
                                        sink.Properties().SetBottomBorder(area);
                                        break;
                                case BorderSide.Right:
                                        sink.Properties().SetRightBorder(area);
                                        break;
                                case BorderSide.Box:
                                        sink.Properties().SetBoxBorder(area);
                                        break;
                                case BorderSide.Between:
                                        sink.Properties().SetBetweenBorder(area);
                                        break;
                                case BorderSide.Bar:
                                        sink.Properties().SetBarBorder(area);
                                        break;
                                case BorderSide.Outer:
                                        sink.Properties().SetOuterBorder(area);
                                        break;
                        }
                } else if (destination == ConfigOption.Info) {
                        this.sink.BeginGroup(destination);
                        this.ReadInfo();
                        this.sink.EndGroup();
                } else if (destination == ConfigOption.Field) {
                        this.sink.BeginGroup(destination);

                        // The field state is reset first; the instruction and result destinations
                        // met while reading write into it, and the section read here receives the
                        // other content.
                        this.sink.Paragraph().Field().Reset();
                        ContentSection section = new ContentSection();
                        this.sink.Paragraph().EndsParagraph = false;
                        this.ReadContent(section);
                        // The paragraph state is captured before EndGroup; if it has no parent
                        // field, its field data is copied into the state that is current after
                        // EndGroup.
                        ParagraphState paragraph = this.sink.Paragraph();
                        this.sink.EndGroup();

                        if (paragraph.ParentField() == null) {
                                this.sink.Paragraph().Field().CopyFrom(paragraph.Field());
                        }
                } else if (destination == ConfigOption.FieldInstruction) {
                        // Instruction and result groups are read only directly inside a field;
                        // elsewhere they are skipped.
                        if (this.sink.States().CurrentDestination() != ConfigOption.Field) {
                                this.SkipGroup();
                        } else {
                                ContentSection section = this.sink.Paragraph().Field().Instruction();

                                this.sink.BeginGroup(destination);
                                this.ReadContent(section);
                                this.sink.EndGroup();
                        }
                } else if (destination == ConfigOption.FieldResult) {
                        if (this.sink.States().CurrentDestination() != ConfigOption.Field) {
                                this.SkipGroup();
                        } else {
                                ContentSection section = this.sink.Paragraph().Field().Result();

                                this.sink.BeginGroup(destination);
                                this.ReadContent(section);
                                this.sink.EndGroup();
                        }
                } else if (destination == ConfigOption.Footnote) {
                        this.sink.BeginGroup(destination);
                        this.sink.Paragraph().EndsParagraph = false;
                        this.ReadContent(element.Footnote);
                        this.sink.EndGroup();
                } else if (destination == ConfigOption.ListOverrideTable) {
                        this.sink.BeginGroup(destination);
                        this.ReadListOverrideTable();
                        this.sink.EndGroup();
                } else if (destination == ConfigOption.ListTable) {
                        this.sink.BeginGroup(destination);
                        this.ReadListTable();
                        this.sink.EndGroup();
                } else if (destination == ConfigOption.EffectStart || destination == ConfigOption.EffectEnd) {
                        TextEffects effects;

                        // With no effects on the character format, a new set is attached;
                        // otherwise the existing set is detached and that same object is filled.
                        if (this.sink.Character().Effects() == null) {
                                effects = new TextEffects();
                                this.sink.Character().Assign(effects);
                        } else {
                                effects = this.sink.Character().Effects();
                                this.sink.Character().Assign((TextEffects)null);
                        }

                        this.sink.BeginGroup(destination);
                        this.sink.Paragraph().EndsParagraph = false;
                        this.ReadEffects(effects);
                        this.sink.EndGroup();
                } else {
                        // Unhandled destinations are treated as ordinary groups, so their content
                        // is parsed by ReadElement's normal loop.
                        this.sink.States().Enter();
                        this.sink.PushState();
                }
        }
        #endregion
        #endregion


        /*
         * 解析文档的结构
         */
        private void ReadCollection(NodeCollection3 collection, int level) {
                // Requires lastElement to be non-null on entry. Elements with a deeper paragraph
                // level become a nested tree, and the collection ends at the paragraph word that
                // matches its level.
                do
                {
                        if (this.lastElement.ParagraphInfo().Level() > level)
                        {
                                collection.Add(this.ReadTree(level + 1));
                        }

                        // && binds tighter than ||: level 1 ends on Paragraph and deeper levels
                        // end on NestedParagraph, with currentOption still holding the word that
                        // ended lastElement.
                        if (level == 1 && this.currentOption == ConfigOption.Paragraph || level > 1 && this.currentOption == ConfigOption.NestedParagraph)
                        {
                                // An empty closing element is kept except when the collection
                                // belongs to a NodeTree.
                                if (this.lastElement.Count() != 0 || !(collection.Parent() is NodeTree))
                                {
                                        collection.Add(this.lastElement);
                                }

                                break;
                        }
                        else
                        {
                                collection.Add(this.lastElement);
                        }
                } while (this.ReadElement() != null);
        }

        /// <summary>
        /// Adds one collection per pass and ends only when ReadElement returns null, i.e. at end of
        /// input, an empty-paragraph marker or an empty closing group.
        /// </summary>
        private void ReadNodeList(NodeList list, int level) {
                while (true)
                {
                        NodeCollection3 collection = new NodeCollection3(list, list.Count());
                        list.Add(collection);

                        this.ReadCollection(collection, level);
                        if (this.ReadElement() == null)
                        {
                                break;
                        }
                }

                // An empty-paragraph marker at the matching level copies the section format;
                // otherwise one more collection is added first.
                if (level == 1 && this.currentOption == ConfigOption.EmptyParagraph || level > 1 && this.currentOption == ConfigOption.NestedEmpty)
                {
                        list.SectionFormat().CopyFrom(this.sink.Section()); // 如果是空白段落, 那么设置标记.
                }
                else
                {
                        NodeCollection3 paragraph = new NodeCollection3(list, 1);
                        list.Add(paragraph);
                        list.SectionFormat().CopyFrom(this.sink.Section());
                }
        }

        /// <summary>
        /// Reads node lists while the element after each list has a paragraph level at least this
        /// deep; a null element ends the tree.
        /// </summary>
        private NodeTree ReadTree(int level) {
                NodeTree tree = new NodeTree(level);

                do
                {
                        NodeList paragraph = new NodeList(tree, tree.Count());
                        tree.Add(paragraph);
                        this.ReadNodeList(paragraph, level);
                        this.ReadElement();
                } while (this.lastElement != null && this.lastElement.ParagraphInfo().Level() >= level);

                return tree;
        }

        /*
         * 把文档分析的结果保存到文档结构中去
         */
        void ReadContent(ElementBase2 content) {
                // The caller must have opened a sink group. The loop ends when that group closes
                // or at a section break, and null elements are not added.
                while (true)
                {
                        this.ReadElement();

                        if (this.lastElement != null)
                        {
                                // When an element starts a table and the state stack reports being
                                // in a table, a level-1 tree is read first; lastElement then holds
                                // the element that followed the tree.
                                if (this.lastElement.ParagraphInfo().IsTableStart() && this.sink.States().InTable())
                                {
                                        // 如果我们的文档结构是不完整的, 不足以存储一个段落. 那么我们需要防止创建无效内容的文档结构.
                                        NodeTree paragraph = this.ReadTree(1);
                                        content.Add(paragraph);
                                }

                                content.Add(this.lastElement);

                                // A row or cell word that ended the chunk is also added as a
                                // marker after the element.
                                if (this.currentOption == ConfigOption.Row || this.currentOption == ConfigOption.Cell)
                                {
                                        content.Add(this.currentOption);
                                }
                        }

                        if (this.sink.States().IsClosed() || this.currentOption == ConfigOption.SectionBreak)
                        {
                                break;
                        }
                }
        }

        /// <summary>
        /// Clears the document, then parses it one section at a time until the state stack closes.
        /// </summary>
        public void Load(Document2 document) {
                document.Clear();

                sink = new CommandSink(document);

                // The first control token is normally the opening brace and the second the first
                // control word; text before them is discarded.
                this.ReadControl();
                this.ReadControl();

                // A stream whose first control word is not the Rtf option is rejected with a
                // message from StringTable.
                if (this.currentOption != ConfigOption.Rtf)
                {
                        throw new Exception(StringTable.GetString2(1267835758));
                }

                sink.BeginGroup(ConfigOption.Rtf);
                // Document defaults are copied into the sink's properties before any content is
                // read.
                sink.Properties().SetCodePage(document.CodePage());
                sink.Properties().SetDefaultFont(document.DefaultFont());
                sink.Properties().SetDefaultLanguage(document.DefaultLanguage());
                sink.Properties().SetDefaultLanguageFe(document.DefaultLanguageFe());
                sink.Properties().SetDocumentLanguage(document.DocumentLanguage());
                sink.Properties().SetUserLanguage(document.UserLanguage());

                // 文档解析
                while (!sink.States().IsClosed())
                {
                        // Each ReadContent pass ends at a section break or when the document
                        // closes; the step takes a snapshot of the properties as they stand at
                        // that point.
                        StepList data = document.AddStep();
                        ReadContent(data);

                        data.Properties().CopyFrom(sink.Properties());
                }
        }
}
