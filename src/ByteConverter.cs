using System;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// Support helpers of the ported image code: text bytes, a plain string tokenizer, a stream
/// tokenizer for numbers and words, file opening by access mode, and a worker thread base.
/// </summary>
internal static class ByteConverter
{
    /// <summary>
    /// The UTF-8 bytes of the text (ASCII text gives one byte a character).
    /// </summary>
    public static byte[] ToBytes(string text)
    {
        return Encoding.UTF8.GetBytes(text);
    }

    /// <summary>
    /// Splits a string into tokens at white space.
    /// </summary>
    internal sealed class TextReader
    {
        private readonly string[] tokens;
        private int position;

        public TextReader(string source)
        {
            tokens = source.Split(new[] { ' ', '\t', '\n', '\r', '\f' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>True while tokens are left.</summary>
        public bool ajff()
        {
            return position < tokens.Length;
        }

        /// <summary>The next token.</summary>
        public string rdb()
        {
            if (position >= tokens.Length)
            {
                throw new InvalidOperationException();
            }
            return tokens[position++];
        }
    }

    /// <summary>
    /// Reads a text as a stream of tokens: numbers (ren = -2, value in rel), words (ren = -3,
    /// text in sval), line ends (ren = 10, where significant), the end (ren = -1), and any other
    /// character as itself. White space separates tokens; '/' starts a comment to the line end;
    /// '"' and '\'' quote strings (ren = the quote, text in sval).
    /// </summary>
    internal sealed class StreamTokenizer
    {
        public const int TT_EOF = -1;
        public const int TT_EOL = 10;
        public const int TT_NUMBER = -2;
        public const int TT_WORD = -3;

        private readonly System.IO.TextReader reader;
        private bool eolIsSignificant;
        private int peek = -2;

        /// <summary>The kind of the last token read.</summary>
        public int ren = -4;

        /// <summary>The value of the last number read.</summary>
        public double rel;

        /// <summary>The text of the last word or quoted string read.</summary>
        public string sval;

        public StreamTokenizer(System.IO.TextReader reader)
        {
            this.reader = reader;
        }

        /// <summary>Sets whether line ends are returned as tokens.</summary>
        public void __nfabe36fe42aef97b0adc3a53(bool significant)
        {
            eolIsSignificant = significant;
        }

        private int Read()
        {
            if (peek != -2)
            {
                int c = peek;
                peek = -2;
                return c;
            }
            return reader.Read();
        }

        private int Peek()
        {
            if (peek == -2)
            {
                peek = reader.Read();
            }
            return peek;
        }

        private static bool IsWordChar(int c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= 0xA0 && c <= 0xFF);
        }

        /// <summary>Reads the next token and returns its kind (also left in ren).</summary>
        public int __n48b2b81617e97bded5ab66f3()
        {
            sval = null;
            int c = Read();
            for (;;)
            {
                if (c == -1)
                {
                    return ren = TT_EOF;
                }
                if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && Peek() == '\n')
                    {
                        Read();
                    }
                    if (eolIsSignificant)
                    {
                        return ren = TT_EOL;
                    }
                    c = Read();
                    continue;
                }
                if (c <= ' ')
                {
                    c = Read();
                    continue;
                }
                if (c == '/')
                {
                    while (c != -1 && c != '\n' && c != '\r')
                    {
                        c = Read();
                    }
                    continue;
                }
                break;
            }
            if ((c >= '0' && c <= '9') || c == '.' || c == '-')
            {
                bool negative = false;
                if (c == '-')
                {
                    int next = Peek();
                    if (!(next >= '0' && next <= '9') && next != '.')
                    {
                        return ren = '-';
                    }
                    negative = true;
                    c = Read();
                }
                double value = 0;
                int decimals = 0;
                bool seenPoint = false;
                for (;;)
                {
                    if (c == '.' && !seenPoint)
                    {
                        seenPoint = true;
                    }
                    else if (c >= '0' && c <= '9')
                    {
                        value = value * 10 + (c - '0');
                        if (seenPoint)
                        {
                            decimals++;
                        }
                    }
                    else
                    {
                        break;
                    }
                    int next = Peek();
                    if (!((next >= '0' && next <= '9') || (next == '.' && !seenPoint)))
                    {
                        break;
                    }
                    c = Read();
                }
                rel = (negative ? -value : value) / Math.Pow(10, decimals);
                return ren = TT_NUMBER;
            }
            if (IsWordChar(c))
            {
                StringBuilder word = new StringBuilder();
                word.Append((char)c);
                for (;;)
                {
                    int next = Peek();
                    if (!(IsWordChar(next) || (next >= '0' && next <= '9') || next == '.' || next == '-'))
                    {
                        break;
                    }
                    word.Append((char)Read());
                }
                sval = word.ToString();
                return ren = TT_WORD;
            }
            if (c == '"' || c == '\'')
            {
                StringBuilder text = new StringBuilder();
                int quote = c;
                while ((c = Read()) != -1 && c != quote && c != '\n' && c != '\r')
                {
                    text.Append((char)c);
                }
                sval = text.ToString();
                return ren = quote;
            }
            return ren = c;
        }
    }

    /// <summary>
    /// Opens files by an access mode: a mode with 'w' ("rw") reads and writes, creating the file
    /// where it is missing; any other ("r") reads an existing file.
    /// </summary>
    internal static class FileOpener
    {
        public static FileStream rdq(string path, string mode)
        {
            if (mode.IndexOf('w') >= 0)
            {
                return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
            return new FileStream(path, FileMode.Open, FileAccess.Read);
        }

        public static FileStream rdq(FileInfo file, string mode)
        {
            return rdq(file.FullName, mode);
        }
    }

    /// <summary>
    /// A named background thread that runs the subclass's Run once started.
    /// </summary>
    internal abstract class Worker
    {
        private readonly Thread thread;

        protected Worker(string name)
        {
            thread = new Thread(Run);
            thread.Name = name;
            thread.IsBackground = true;
        }

        protected abstract void Run();

        public void Start()
        {
            thread.Start();
        }
    }
}
