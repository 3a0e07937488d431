/*
 * Turns RTF-style text and an optional postscript into output through RtfDocument, and builds
 * combined RTF text from a page and a header/footer buffer. SaveDocument, ProcessTextFile,
 * ProcessFileToFile, TransformText and RenderText return numeric status codes or strings and
 * differ mainly in font mode and error handling. BuildDocument and RenderDocumentText share one
 * sequence: parse both sources into separate font, colour and group lists, merge those lists, then
 * emit the tables, the format spec and the page. ConvertRtfTokens then rewrites numbered control
 * words in the header/footer text through the merged lists, so it must run after the merge.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

internal sealed partial class RtfConverter
{
  #region PDFLibGlue membmer functions

  /// <summary>
  /// Returns the folder for a path or URL: empty for null or empty input, GetUrlDirectory's result
  /// for input that starts with a string-table prefix (compared after ToLower), and otherwise the
  /// path itself or its parent.
  /// </summary>
  private string ResolveDirectory(string fileOrFolder)
  {
    string path;

    if (string.IsNullOrEmpty(fileOrFolder))
    {
      path = string.Empty;
    }
    else if (fileOrFolder.ToLower().StartsWith(StringTable.GetString2(1267843278)))
    {
      path = GetUrlDirectory(fileOrFolder);
    }
    else
    {
      // File.GetAttributes throws for a path that does not exist, and nothing here catches it, so
      // the exception reaches the caller.
      FileAttributes attr = System.IO.File.GetAttributes(fileOrFolder);

      if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
      {
        path = fileOrFolder;	// fileOrFolder is a folder
      }
      else
      {
        // For a file such as C:\a\b.rtf this yields C:\a.
        path = System.IO.Path.GetDirectoryName(fileOrFolder);
      }

    }

    return path;
  }

  /// <summary>
  /// Passes the header/footer buffer and page number straight to page.wsx and adds no logic of its
  /// own.
  /// </summary>
  private void AppendPart(TextBuffer2 page, TextBuffer2 hdrFtr, int pageno)
  {
    page.wsx(hdrFtr, pageno);
  }

  /// <summary>
  /// Returns 0 on success and 3 if anything throws, including the RtfDocument constructor; the
  /// value returned by doc.abqq is not used.
  /// </summary>
  public int SaveDocument(string infn, string outfn, string postscript)
  {
    try
    {
      RtfDocument doc = new RtfDocument(infn, outfn);

      // The response setting picks free fonts when ngh() is true and core fonts otherwise; the
      // same choice appears in RenderText.
      if (GetResponseSettings().ngh())
      {
        doc.alkv().abqt(RtfDocument.ConversionOptions.ConversionMode.UseFreeFonts);
      }
      else
      {
        doc.alkv().abqt(RtfDocument.ConversionOptions.ConversionMode.UseCoreFonts);
      }

      doc.abqq(postscript);

      return 0;
    }
    catch
    {
      return 3;
    }
  }

  /// <summary>
  /// Status codes: 4 if the binding file cannot be read, otherwise whatever ProcessFileToFile
  /// returns. The binding file's whole text becomes the postscript argument.
  /// </summary>
  public int ProcessTextFile(string inputFileName, string outputFileName, string bindingFileName, string errorFileName)
  {

    string postscript = string.Empty;
    int errorGen;

    try
    {
      postscript = File.ReadAllText(bindingFileName);
    }
    catch
    {
      errorGen = 4;
      return errorGen;
    }

    errorGen = ProcessFileToFile(inputFileName, outputFileName, postscript, errorFileName);

    return errorGen;

  }

  /// <summary>
  /// Each stage has its own code: 1 if reading the input fails, 3 if TransformText throws, 2 if
  /// writing fails, and 0 on success. A later stage runs only after the earlier one succeeds.
  /// </summary>
  public int ProcessFileToFile(string inputFileName, string outputFileName, string postscript, string errorFileName)
  {

    string inputFile = string.Empty;

    int errorGen;

    try
    {

      FileInfo fileInfo;

      // OpenText reads the file as UTF-8, and the whole content is held in memory as one string.
      fileInfo = new FileInfo(inputFileName);

      using (StreamReader reader = fileInfo.OpenText())
      {
        inputFile = reader.ReadToEnd();
      }
    }
    catch
    {
      errorGen = 1;
      return errorGen;
    }

    try
    {
      // inputFile is overwritten with the transformed text, so the raw input is no longer
      // available after this step.
      inputFile = TransformText(inputFile, outputFileName, postscript);
    }
    catch
    {
      errorGen = 3;
      return errorGen;
    }

    try
    {
      // The transformed text is written to errorFileName; outputFileName is only passed to
      // TransformText.
      File.WriteAllText(errorFileName, inputFile);
    }
    catch
    {
      errorGen = 2;
      return errorGen;
    }

    errorGen = 0;
    return errorGen;
  }

  /// <summary>
  /// Unlike RenderText, it does not set a font mode and lets exceptions from the first load and
  /// from abqq reach the caller.
  /// </summary>
  public string TransformText(string infn, string outfn, string postscript)
  {

    int p;
    RtfDocument doc = new RtfDocument();

    if (!string.IsNullOrEmpty(infn))
    {
      doc.abqq().ucu(infn);
    }

    // If abqr().ucu accepts the postscript, postscript is set to null so abqq below receives null.
    // If ucu throws, the exception is swallowed and the original postscript is passed to abqq
    // instead.
    if (!string.IsNullOrEmpty(postscript))
    {
      try
      {
        doc.abqr().ucu(postscript);
        postscript = null;
      }
      catch { }
    }

    StringBuilder pdfbuf = doc.abqq(outfn, postscript);

    byte[] pdfbytes = new byte[pdfbuf.Length];

    for (p = 0; p < pdfbuf.Length; p++)
    {

        // The cast keeps only the low 8 bits of each char, so each char becomes exactly one byte;
        // a char of 0x0141 becomes 0x41.
        pdfbytes[p] = (byte)pdfbuf[p];

    }

    // The bytes are decoded as UTF-8, so a run such as 0xC3 0xA9 becomes one character, and any
    // byte sequence that is not valid UTF-8 decodes to replacement characters.
    string encodedString = Encoding.UTF8.GetString(pdfbytes);

    return encodedString;
  }

  /// <summary>
  /// Creates a Document2 and adds one FileInputStep for the input to the step list returned by
  /// ajty; the returned object has that single step.
  /// </summary>
  private Document2 BuildPipeline(string input)
  {
    Document2 obj = new Document2();
    StepList builder = obj.ajty();
    builder.pir(new FileInputStep(input));
    return obj;
  }

  /// <summary>
  /// The header/footer arrives as a string, and the converted header/footer replaces every
  /// occurrence of placeholder in the assembled output rather than being appended.
  /// RenderDocumentText appends it at the end instead.
  /// </summary>
  private TextBuffer2 BuildDocument(TextBuffer2 page, string placeholder, string hdrFtr)
  {
    TextBuffer2 result = new TextBuffer2();

    // Page and header/footer get separate lists, so ParseGroup fills each side on its own before
    // AssignIndexes and MergeColorTable combine them.
    ArrayList fonts = new ArrayList();
    ArrayList hfFonts = new ArrayList();
    ArrayList colourspaces = new ArrayList();
    ArrayList hfColourspaces = new ArrayList();
    ArrayList groups = new ArrayList();
    ArrayList hfGroups = new ArrayList();
    ArrayList answer = new ArrayList();
    ArrayList colournames = new ArrayList();

    //String declarations
    TextBuffer2 pg;
    TextBuffer2 hf;
    TextBuffer2 hfSource;
    FormatState fstyle;
    FormatState fstyleHF;

    //New object declarations
    pg = new TextBuffer2();
    hf = new TextBuffer2();
    fstyle = new FormatState();
    fstyleHF = new FormatState();
    hfSource = new TextBuffer2();
    hfSource.wsw(hdrFtr);

    // The output starts with a fixed string-table header plus Caption; the same closing string is
    // appended last.
    result.wsw(StringTable.GetString2(1267843167) + Caption);
    pg.wsw(this.ParseGroup(page, fonts, colourspaces, groups, fstyle));
    hf.wsw(this.ParseGroup(hfSource, hfFonts, hfColourspaces, hfGroups, fstyleHF));
    // AssignIndexes and MergeColorTable receive the lists only after both ParseGroup calls, so
    // they see the entries from both sources. answer and colournames are the combined results used
    // for the tables below.
    this.AssignIndexes(fonts, hfFonts, answer);
    this.MergeColorTable(colourspaces, hfColourspaces, colournames);
    result.wsw(this.BuildListTable(answer));
    result.wsw(this.BuildColorTable(colournames));
    result.wsw(this.BuildFormatSpec(fstyle));
    result.wsw(pg);
    // This runs after AssignIndexes and MergeColorTable, which were given hfFonts and
    // hfColourspaces, so the lookups use those lists as they stand after the merge.
    TextBuffer2 hfConverted = this.ConvertRtfTokens(hf, hfFonts, hfColourspaces);
    // ReplaceAll's return value is ignored; the replacement is done in place on result.
    this.ReplaceAll(result, placeholder, hfConverted);
    result.wsw(StringTable.GetString2(1267915277));
    TextBuffer2 type1 = result;
    return type1;
  }

  /// <summary>
  /// Any exception, including one from the second ucu call, makes the whole method return null.
  /// TransformText, by contrast, swallows a failed postscript load.
  /// </summary>
  public string RenderText(string htmltopdf, string special)
  {

    try
    {
      RtfDocument doc = new RtfDocument();

      if (GetResponseSettings().ngh())
      {
        doc.alkv().abqt(RtfDocument.ConversionOptions.ConversionMode.UseFreeFonts);
      }
      else
      {
        doc.alkv().abqt(RtfDocument.ConversionOptions.ConversionMode.UseCoreFonts);
      }

      if (!string.IsNullOrEmpty(htmltopdf))
      {
        doc.abqq().ucu(htmltopdf);
      }

      if (!string.IsNullOrEmpty(special))
      {
        doc.abqr().ucu(special);
      }

      // Both arguments are null here, so no output name or postscript reaches abqq.
      StringBuilder pdfbuf = doc.abqq(null, null);
      byte[] pdfbytes = new byte[pdfbuf.Length];
      for (int p = 0; p < pdfbuf.Length; ++p)
      {

          pdfbytes[p] = (byte)pdfbuf[p];

      }

      string encodedString = Encoding.UTF8.GetString(pdfbytes);

      return encodedString;
    }
    catch
    {
      return null;
    }

  }

  /// <summary>
  /// Same table-building sequence as BuildDocument, but here the header/footer is already a buffer,
  /// the page passes through ConvertPlainMarkers, and the converted header/footer is appended after
  /// the page. The result is returned as the string from akkw().
  /// </summary>
  private string RenderDocumentText(TextBuffer2 page, TextBuffer2 hdrFtr, int pageno)
  {
    TextBuffer2 result = new TextBuffer2();

    ArrayList fonts = new ArrayList();
    ArrayList hfFonts = new ArrayList();
    ArrayList colourspaces = new ArrayList();
    ArrayList hfColourspaces = new ArrayList();
    ArrayList groups = new ArrayList();
    ArrayList hfGroups = new ArrayList();
    ArrayList answer = new ArrayList();
    ArrayList colournames = new ArrayList();
    //
    //String declarations
    TextBuffer2 hf;
    TextBuffer2 pg;
    FormatState fstyle;
    FormatState fstyleHF;
    //New object declarations
    hf = new TextBuffer2();
    pg = new TextBuffer2();
    fstyle = new FormatState();
    fstyleHF = new FormatState();
    result.wsw(StringTable.GetString2(1267843167) + Caption);
    pg.wsw(this.ParseGroup(page, fonts, colourspaces, groups, fstyle));
    hf.wsw(this.ParseGroup(hdrFtr, hfFonts, hfColourspaces, hfGroups, fstyleHF));
    this.AssignIndexes(fonts, hfFonts, answer);
    this.MergeColorTable(colourspaces, hfColourspaces, colournames);
    result.wsw(this.BuildListTable(answer));
    result.wsw(this.BuildColorTable(colournames));
    result.wsw(this.BuildFormatSpec(fstyle));
    TextBuffer2 pg2 = new TextBuffer2();
    // On the page side each \plain becomes the fixed value 0. In the header/footer,
    // ConvertRtfTokens instead looks up the value for entry 0 in hfFonts.
    pg2.wsw(this.ConvertPlainMarkers(pg));
    result.wsw(pg2);
    // Two optional strings go between the page and the header/footer: one when OptionsReader.ngh()
    // is true, one when the header/footer format state has tpr set.
    if (OptionsReader.ngh()) result.wsw(StringTable.GetString2(1267843146) + Caption);
    if (fstyleHF.tpr) result.wsw(StringTable.GetString2(1267843124) + Caption);

    result.wsw(this.ConvertRtfTokens(hf, hfFonts, hfColourspaces));
    result.wsw(StringTable.GetString2(1267915277));
    string resultString = result.akkw();
    return resultString;
  }

  /// <summary>
  /// Always returns 0 because result is never changed. Each pass takes the position wsx returns for
  /// header from pos and calls wsw(pos, header.Length) and wsx(replacement, pos). It then moves pos
  /// past the inserted length, so text inside the inserted replacement is not scanned again.
  /// </summary>
  private int ReplaceAll(TextBuffer2 page, string header, TextBuffer2 replacement)
  {
    int result;
    result = 0;
    int pos;
    pos = 0;
    while (true)
    {
      // A negative position ends the loop; that is the only exit.
      pos = page.wsx(pos, header);
      if (pos < 0)
        break;
      page.wsw(pos, header.Length);
      page.wsx(replacement, pos);
      pos += replacement.wsu;
    }
    int value = result;
    return value;
  }

  /// <summary>
  /// Copies toProcess one character at a time, except at a backslash that starts one of the listed
  /// control words followed by a character IsDelimiter accepts. Such a word is replaced by a
  /// string-table prefix plus a value looked up from its number: \f through fonts, every other word
  /// through colours, and \plain through fonts entry 0.
  /// </summary>
  private TextBuffer2 ConvertRtfTokens(TextBuffer2 toProcess, ArrayList fonts, ArrayList colours)
  {
    int pos;
    int r2;
    bool cond;

    TextBuffer2 page = new TextBuffer2();

    for (pos = 0; pos < toProcess.wsu; ++pos)
    {
      // The tests read up to 12 characters past pos, because a control word is matched by
      // comparing each of its characters one by one.
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'f' && IsDelimiter(toProcess.wst[pos + 2]);
      if (cond)
      {
        // pos moves to the first character after \f, ReadNumber reads from there and advances pos
        // by reference, and the loop's ++pos then steps past what it consumed. For "\f2", r2 comes
        // from the "2" and is mapped through FindEntryValue; a number with no entry maps to 0.
        pos += 2;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267857707) + this.FindEntryValue(fonts, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'p' && toProcess.wst[pos + 2] == 'l' && toProcess.wst[pos + 3] == 'a' && toProcess.wst[pos + 4] == 'i' && toProcess.wst[pos + 5] == 'n' && IsDelimiter(toProcess.wst[pos + 6]);
      if (cond)
      {
        // pos lands on the final 'n', so the loop's ++pos moves to the delimiter, which is then
        // copied as an ordinary character. No number is read for \plain.
        pos += 5;
        page.wsw(StringTable.GetString2(1267843099) + this.FindEntryValue(fonts, 0) + Caption);
        continue;
      }
      // All the colour words below follow the same pattern: skip the word's length, read the
      // number, then emit a prefix and the value FindStyleValue finds in colours. For "\cf3", pos
      // += 3 points at "3".
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'f' && IsDelimiter(toProcess.wst[pos + 3]);
      if (cond)
      {
        pos += 3;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267857664) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 't' && toProcess.wst[pos + 2] == 's' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'e' && toProcess.wst[pos + 5] == 'l' && toProcess.wst[pos + 6] == 'l' && toProcess.wst[pos + 7] == 'c' && toProcess.wst[pos + 8] == 'b' && toProcess.wst[pos + 9] == 'p' && toProcess.wst[pos + 10] == 'a' && toProcess.wst[pos + 11] == 't' && IsDelimiter(toProcess.wst[pos + 12]);
      if (cond)
      {
        pos += 12;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843092) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'p' && toProcess.wst[pos + 2] == 'n' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'f' && IsDelimiter(toProcess.wst[pos + 5]);
      if (cond)
      {
        pos += 5;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843577) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'b' && toProcess.wst[pos + 2] == 'r' && toProcess.wst[pos + 3] == 'd' && toProcess.wst[pos + 4] == 'r' && toProcess.wst[pos + 5] == 'c' && toProcess.wst[pos + 6] == 'f' && IsDelimiter(toProcess.wst[pos + 7]);
      if (cond)
      {
        pos += 7;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267854850) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'f' && toProcess.wst[pos + 3] == 'p' && toProcess.wst[pos + 4] == 'a' && toProcess.wst[pos + 5] == 't' && IsDelimiter(toProcess.wst[pos + 6]);
      if (cond)
      {
        pos += 6;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843573) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'b' && toProcess.wst[pos + 3] == 'p' && toProcess.wst[pos + 4] == 'a' && toProcess.wst[pos + 5] == 't' && IsDelimiter(toProcess.wst[pos + 6]);
      if (cond)
      {
        pos += 6;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267858139) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 't' && toProcess.wst[pos + 2] == 'r' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'b' && toProcess.wst[pos + 5] == 'p' && toProcess.wst[pos + 6] == 'a' && toProcess.wst[pos + 7] == 't' && IsDelimiter(toProcess.wst[pos + 8]);
      if (cond)
      {
        pos += 8;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843552) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 't' && toProcess.wst[pos + 2] == 'r' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'f' && toProcess.wst[pos + 5] == 'p' && toProcess.wst[pos + 6] == 'a' && toProcess.wst[pos + 7] == 't' && IsDelimiter(toProcess.wst[pos + 8]);
      if (cond)
      {
        pos += 8;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843537) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'l' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'f' && toProcess.wst[pos + 5] == 'p' && toProcess.wst[pos + 6] == 'a' && toProcess.wst[pos + 7] == 't' && IsDelimiter(toProcess.wst[pos + 8]);
      if (cond)
      {
        pos += 8;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843522) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'l' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'f' && toProcess.wst[pos + 5] == 'p' && toProcess.wst[pos + 6] == 'a' && toProcess.wst[pos + 7] == 't' && toProcess.wst[pos + 8] == 'r' && toProcess.wst[pos + 9] == 'a' && toProcess.wst[pos + 10] == 'w' && IsDelimiter(toProcess.wst[pos + 11]);
      if (cond)
      {
        pos += 11;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843507) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'l' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'b' && toProcess.wst[pos + 5] == 'p' && toProcess.wst[pos + 6] == 'a' && toProcess.wst[pos + 7] == 't' && IsDelimiter(toProcess.wst[pos + 8]);
      if (cond)
      {
        pos += 8;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267853418) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'l' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'b' && toProcess.wst[pos + 5] == 'p' && toProcess.wst[pos + 6] == 'a' && toProcess.wst[pos + 7] == 't' && toProcess.wst[pos + 8] == 'r' && toProcess.wst[pos + 9] == 'a' && toProcess.wst[pos + 10] == 'w' && IsDelimiter(toProcess.wst[pos + 11]);
      if (cond)
      {
        pos += 11;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843489) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'b' && IsDelimiter(toProcess.wst[pos + 3]);
      if (cond)
      {
        pos += 3;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267858157) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'u' && toProcess.wst[pos + 2] == 'l' && toProcess.wst[pos + 3] == 'c' && IsDelimiter(toProcess.wst[pos + 4]);
      if (cond)
      {
        pos += 4;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843479) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'h' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'f' && toProcess.wst[pos + 5] == 'p' && toProcess.wst[pos + 6] == 'a' && toProcess.wst[pos + 7] == 't' && IsDelimiter(toProcess.wst[pos + 8]);
      if (cond)
      {
        pos += 8;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843468) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'c' && toProcess.wst[pos + 2] == 'h' && toProcess.wst[pos + 3] == 'c' && toProcess.wst[pos + 4] == 'b' && toProcess.wst[pos + 5] == 'p' && toProcess.wst[pos + 6] == 'a' && toProcess.wst[pos + 7] == 't' && IsDelimiter(toProcess.wst[pos + 8]);
      if (cond)
      {
        pos += 8;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843453) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'a' && toProcess.wst[pos + 2] == 'c' && toProcess.wst[pos + 3] == 'f' && IsDelimiter(toProcess.wst[pos + 4]);
      if (cond)
      {
        pos += 4;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267843438) + this.FindStyleValue(colours, r2));
        continue;
      }
      cond = toProcess.wst[pos] == '\\' && toProcess.wst[pos + 1] == 'h' && toProcess.wst[pos + 2] == 'i' && toProcess.wst[pos + 3] == 'g' && toProcess.wst[pos + 4] == 'h' && toProcess.wst[pos + 5] == 'l' && toProcess.wst[pos + 6] == 'i' && toProcess.wst[pos + 7] == 'g' && toProcess.wst[pos + 8] == 'h' && toProcess.wst[pos + 9] == 't' && IsDelimiter(toProcess.wst[pos + 10]);
      if (cond)
      {
        pos += 10;
        r2 = this.ReadNumber(toProcess.wst, ref pos);
        page.wsw(StringTable.GetString2(1267858174) + this.FindStyleValue(colours, r2));
        continue;
      }
      // A character that starts none of the listed words, including a backslash before an unlisted
      // word, is copied unchanged.
      page.wsw(toProcess.wst[pos]);
    }
    TextBuffer2 result = page;
    return result;
  }


  /// <summary>
  /// Handles only \plain. Each match is replaced by a string-table prefix, the number 0 and
  /// Caption, and the delimiter that follows is kept. Everything else is copied character by
  /// character.
  /// </summary>
  private TextBuffer2 ConvertPlainMarkers(TextBuffer2 toProcess)
  {
    int p;

    TextBuffer2 page = new TextBuffer2();

    for (p = 0; p < toProcess.wsu; ++p)
    {
      if (toProcess.wst[p] == '\\' && toProcess.wst[p + 1] == 'p' && toProcess.wst[p + 2] == 'l' && toProcess.wst[p + 3] == 'a' && toProcess.wst[p + 4] == 'i' && toProcess.wst[p + 5] == 'n' && IsDelimiter(toProcess.wst[p + 6]))
      {
        // As in ConvertRtfTokens, pos stops on the final 'n' so the next iteration copies the
        // delimiter.
        p += 5;
        int u = 0;
        page.wsw(StringTable.GetString2(1267843099) + u + Caption);
      }
      else
      {
        page.wsw(toProcess.wst[p]);
      }

    }

    TextBuffer2 result = page;
    return result;
  }


  /// <summary>
  /// Linear search of a list of GroupEntry items: returns kpr of the first entry whose kpq equals
  /// fnt, or 0 when none matches or the list is empty. The cast throws if the list holds other
  /// types.
  /// </summary>
  private int FindEntryValue(ArrayList colours, int fnt)
  {
    int result;
    for (int p = 0; p < colours.Count; ++p)
      {
      bool cond = ((GroupEntry)colours[p]).kpq == fnt;
      if (cond)
      {
        result = ((GroupEntry)colours[p]).kpr;
        return result;
      }
    }
    // 0 is returned both for a miss and for a real match whose kpr is 0; callers cannot tell these
    // apart.
    result = 0;
    return result;
  }

  /// <summary>
  /// Same search over ColorEntry2 items: matches hkf and returns hkg of the first hit, or 0 on a
  /// miss.
  /// </summary>
  private int FindStyleValue(ArrayList fonts, int fnt)
  {
    int result;
    for (int p = 0; p < fonts.Count; ++p)
      {
      bool cond = ((ColorEntry2)fonts[p]).hkf == fnt;
      if (cond)
      {
        result = ((ColorEntry2)fonts[p]).hkg;
        return result;
      }
    }
    result = 0;
    return result;
  }

  /// <summary>
  /// Writes an opening string, then for each GroupEntry a prefix with its kpq number, the text of
  /// kps, and the shared closing string. The whole table ends with the same closing string, so an
  /// empty list yields only the opening and one closer.
  /// </summary>
  private TextBuffer2 BuildListTable(ArrayList colourspaces)
  {
    TextBuffer2 sb = new TextBuffer2();

    sb.wsw(StringTable.GetString2(1267850864));

    for (int i = 0; i < colourspaces.Count; i++)
    {
      sb.wsw(StringTable.GetString2(1267857805) + ((GroupEntry)colourspaces[i]).kpq.ToString());
      sb.wsw(((GroupEntry)colourspaces[i]).kps.akkw());
      sb.wsw(StringTable.GetString2(1267915277));
    }

    sb.wsw(StringTable.GetString2(1267915277));

    TextBuffer2 obj = sb;
    return obj;
  }

  /// <summary>
  /// Emits six numeric fields in a fixed order (tpl, tpm, tpn, tpp, tpo, tpq), each after its own
  /// string-table label. A field is written as its number when it is positive and as a fixed
  /// fallback string when it is zero or negative: tpl = 720 writes "720", tpl = 0 writes the
  /// fallback.
  /// </summary>
  private TextBuffer2 BuildFormatSpec(FormatState fStyle)
  {
    TextBuffer2 sb = new TextBuffer2();

    sb.wsw(StringTable.GetString2(1267847974));

    if (fStyle.tpl > 0)
    {
      sb.wsw(fStyle.tpl.ToString());
    }
    else
    {
      sb.wsw(StringTable.GetString2(1267843419));
    }

    sb.wsw(StringTable.GetString2(1267847952));

    if (fStyle.tpm > 0)
    {
      sb.wsw(fStyle.tpm.ToString());
    }
    else
    {
      sb.wsw(StringTable.GetString2(1267843415));
    }

    // When tpr is set, an extra string is written between the tpm and tpn fields.
    if (fStyle.tpr)
      sb.wsw(StringTable.GetString2(1267843395));

    sb.wsw(StringTable.GetString2(1267847938));

    if (fStyle.tpn > 0)
    {
      sb.wsw(fStyle.tpn.ToString());
    }
    else
    {
      // tpn, tpp and tpq share this same fallback string, while tpl, tpm and tpo each have their
      // own.
      sb.wsw(StringTable.GetString2(1267843378));
    }

    sb.wsw(StringTable.GetString2(1267850493));

    if (fStyle.tpp > 0)
    {
      sb.wsw(fStyle.tpp.ToString());
    }
    else
    {
      sb.wsw(StringTable.GetString2(1267843378));
    }

    sb.wsw(StringTable.GetString2(1267850472));

    if (fStyle.tpo > 0)
    {
      sb.wsw(fStyle.tpo.ToString());
    }
    else
    {
      sb.wsw(StringTable.GetString2(1267843368));
    }

    sb.wsw(StringTable.GetString2(1267850459));

    if (fStyle.tpq > 0)
    {
      sb.wsw(fStyle.tpq.ToString());
    }
    else
    {
      sb.wsw(StringTable.GetString2(1267843378));
    }

    sb.wsw(StringTable.GetString2(1267850454) + Caption);

    TextBuffer2 result = sb;
    return result;
  }



  /// <summary>
  /// Writes R, G and B of each ColorEntry2's hkh, each after its own prefix, and ends each entry
  /// with a separator string.
  /// </summary>
  private TextBuffer2 BuildColorTable(ArrayList colours)
  {
    TextBuffer2 sb = new TextBuffer2();

    sb.wsw(StringTable.GetString2(1267843366));
    // The loop starts at 1, so entry 0 is never written; a list of three colours produces two
    // entries, and a list of zero or one produces only the opening and closing strings.
    for (int i = 1; i < colours.Count; i++)
    {
      sb.wsw(StringTable.GetString2(1267844669) + ((ColorEntry2)colours[i]).hkh.R.ToString());
      sb.wsw(StringTable.GetString2(1267844650) + ((ColorEntry2)colours[i]).hkh.G.ToString());
      sb.wsw(StringTable.GetString2(1267844645) + ((ColorEntry2)colours[i]).hkh.B.ToString());
      sb.wsw(StringTable.GetString2(1267943136));
    }


    sb.wsw(StringTable.GetString2(1267915277));
    TextBuffer2 obj = sb;
    return obj;
  }

  #endregion
}
