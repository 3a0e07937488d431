/*
 * Holds the character formatting of a text run, reads it from option and value pairs in
 * ApplyToken, and writes it back as a list of differences in WriteTo. ApplyToken tests one
 * ConfigOption at a time and changes one attribute per call. The headingLevel field keeps a
 * selector between calls, and that selector decides which script font a later qcr value fills.
 * WriteTo compares this format with the running state returned by current.akve(). It appends an
 * option to the StringBuilder for each attribute that differs, then copies itself into that state
 * so the next call compares against it. Reset supplies the defaults, and Style converts four
 * attributes to and from System.Drawing.FontStyle.
 */
using System;
using System.Drawing;
using System.Text;
/// <summary>
/// It overrides WriteTo from FormatBase2. Its fields are private and are reached through the paired
/// accessor methods, or directly by ApplyToken, CopyFrom and WriteTo inside this class.
/// </summary>
internal sealed class CharacterFormat : FormatBase2
{
  /// <summary>
  /// Reset sets this flag to true and the constructor sets it back to false, so a new instance
  /// reports false until Reset runs again. ApplyToken's reset option sets it to true, and CopyFrom
  /// leaves it alone.
  /// </summary>
  private bool isReset;
  private bool isBold;
  private bool isSmallCaps;
  /// <summary>
  /// Null means no color. ApplyToken stores null for a color index of 0, and WriteTo writes 0 for
  /// null, so 0 and null stand for each other in both directions.
  /// </summary>
  private Color3 foreColor;
  private Color3 highlightColor;
  /// <summary>
  /// Reset sets this to 100. ApplyToken stores it as received and WriteTo writes it back the same
  /// way.
  /// </summary>
  private int scale;
  private int offset;
  /// <summary>
  /// This is the general font. Calling Font(val) also overwrites the ASCII, East Asian and
  /// complex-script fonts declared below.
  /// </summary>
  private ColorEntry font;
  /// <summary>
  /// Reset sets this to 24. It is stored exactly as ApplyToken receives it, with no unit conversion
  /// in this class.
  /// </summary>
  private int fontSize;
  private bool isItalic;
  private bool isHidden;
  private bool isOutline;
  private bool isStrikeout;
  private bool isEmboss;
  /// <summary>
  /// Style() treats every kind other than None as underlined, while WriteTo gives each kind its own
  /// option.
  /// </summary>
  private UnderlineKind underlineStyle;
  private Color3 underlineColor;
  /// <summary>
  /// This value is signed. ApplyToken stores qaw and qcp values negated, and WriteTo chooses qaw or
  /// qcb from the sign.
  /// </summary>
  private int shift;
  private bool noProof;
  /// <summary>
  /// ApplyToken sets Normal, Superscript or Subscript here. WriteTo writes qbd for any value that
  /// is not one of the two scripts.
  /// </summary>
  private TextDirection direction;
  private bool isComplexScript;
  private bool isRightToLeft;
  private LanguageId language;
  /// <summary>
  /// No accessor exposes this field. Order-2 options in ApplyToken set it, and while it holds
  /// Level3 to Level5 it chooses which script font a qcr value fills. Reset sets it to None and
  /// CopyFrom copies it.
  /// </summary>
  private HeadingLevel headingLevel;
  /// <summary>
  /// In WriteTo a null script font is written as the xth() of current.akvj().ajtt(), so null does
  /// not mean that nothing is written.
  /// </summary>
  private ColorEntry asciiFont;
  private ColorEntry eastAsiaFont;
  private ColorEntry complexFont;
  /// <summary>
  /// WriteTo writes these effects by calling methods on the TextEffects objects themselves.
  /// </summary>
  private TextEffects effects;
  /// <summary>
  /// WriteTo writes the hyperlink every time it is non-null, not only when it has changed.
  /// </summary>
  private Hyperlink hyperlink;
  /// <summary>
  /// Reset fills every default but also raises isReset, so the flag is cleared afterwards. If the
  /// two steps were swapped, a new format would report true.
  /// </summary>
  internal CharacterFormat()
  {
    this.Reset();
    this.isReset = false;
  }
  /// <summary>
  /// Each attribute has an overloaded pair of methods. The form with no parameters returns the
  /// field, and the one-argument form stores the value with no range check or conversion.
  /// </summary>
  public bool IsBold()
  {
    bool result = this.isBold;
    return result;
  }
  public void IsBold(bool val)
  {
    this.isBold = val;
  }
  public bool IsSmallCaps()
  {
    bool result = this.isSmallCaps;
    return result;
  }
  public void IsSmallCaps(bool val)
  {
    this.isSmallCaps = val;
  }
  public Color3 ForeColor()
  {
    Color3 result = this.foreColor;
    return result;
  }
  public void ForeColor(Color3 val)
  {
    this.foreColor = val;
  }
  public Color3 HighlightColor()
  {
    Color3 result = this.highlightColor;
    return result;
  }
  public void HighlightColor(Color3 val)
  {
    this.highlightColor = val;
  }
  public int Scale()
  {
    int result = this.scale;
    return result;
  }
  public void Scale(int val)
  {
    this.scale = val;
  }
  public int Offset()
  {
    int result = this.offset;
    return result;
  }
  public void Offset(int val)
  {
    this.offset = val;
  }
  public ColorEntry Font()
  {
    ColorEntry result = this.font;
    return result;
  }
  /// <summary>
  /// The chained assignment gives the general, ASCII, East Asian and complex-script fonts the same
  /// entry. To make one script font differ, call its own setter after this one. WriteTo depends on
  /// this when it updates the fonts of the previous state.
  /// </summary>
  public void Font(ColorEntry val)
  {
    this.font = (this.asciiFont = (this.eastAsiaFont = (this.complexFont = val)));
  }
  public int FontSize()
  {
    int result = this.fontSize;
    return result;
  }
  public void FontSize(int val)
  {
    this.fontSize = val;
  }
  public bool IsItalic()
  {
    bool result = this.isItalic;
    return result;
  }
  public void IsItalic(bool val)
  {
    this.isItalic = val;
  }
  public bool IsOutline()
  {
    bool result = this.isOutline;
    return result;
  }
  public void IsOutline(bool val)
  {
    this.isOutline = val;
  }
  public bool IsStrikeout()
  {
    bool result = this.isStrikeout;
    return result;
  }
  public void IsStrikeout(bool val)
  {
    this.isStrikeout = val;
  }
  public TextDirection Direction()
  {
    TextDirection result = this.direction;
    return result;
  }
  public void Direction(TextDirection val)
  {
    this.direction = val;
  }
  public bool IsEmboss()
  {
    bool result = this.isEmboss;
    return result;
  }
  public void IsEmboss(bool val)
  {
    this.isEmboss = val;
  }
  public UnderlineKind UnderlineStyle()
  {
    UnderlineKind result = this.underlineStyle;
    return result;
  }
  public void UnderlineStyle(UnderlineKind val)
  {
    this.underlineStyle = val;
  }
  public Color3 UnderlineColor()
  {
    Color3 result = this.underlineColor;
    return result;
  }
  public void UnderlineColor(Color3 val)
  {
    this.underlineColor = val;
  }
  public int Shift()
  {
    int result = this.shift;
    return result;
  }
  /// <summary>
  /// Pass a negative number for one direction and a positive number for the other. Zero makes
  /// WriteTo write only the instruction that turns the old shift off.
  /// </summary>
  public void Shift(int val)
  {
    this.shift = val;
  }
  public LanguageId Language()
  {
    LanguageId result = this.language;
    return result;
  }
  public void Language(LanguageId val)
  {
    this.language = val;
  }
  public ColorEntry AsciiFont()
  {
    ColorEntry result = this.asciiFont;
    return result;
  }
  public void AsciiFont(ColorEntry val)
  {
    this.asciiFont = val;
  }
  public ColorEntry EastAsiaFont()
  {
    ColorEntry result = this.eastAsiaFont;
    return result;
  }
  public void EastAsiaFont(ColorEntry val)
  {
    this.eastAsiaFont = val;
  }
  public ColorEntry ComplexFont()
  {
    ColorEntry result = this.complexFont;
    return result;
  }
  public void ComplexFont(ColorEntry val)
  {
    this.complexFont = val;
  }
  public Hyperlink Hyperlink()
  {
    Hyperlink result = this.hyperlink;
    return result;
  }
  public void Hyperlink(Hyperlink val)
  {
    this.hyperlink = val;
  }
  /// <summary>
  /// This is internal, so only code in the same assembly can read or change the flag that Reset
  /// raises.
  /// </summary>
  internal bool IsReset()
  {
    bool result = this.isReset;
    return result;
  }
  internal void IsReset(bool val)
  {
    this.isReset = val;
  }
  public bool NoProof()
  {
    bool result = this.noProof;
    return result;
  }
  public void NoProof(bool val)
  {
    this.noProof = val;
  }
  /// <summary>
  /// Builds the flags from four attributes. Bold replaces Regular and the others are OR-ed in, so
  /// bold with a Double underline gives Bold | Underline. Small caps, outline, emboss and the exact
  /// underline kind are not represented.
  /// </summary>
  public FontStyle Style()
  {
    FontStyle fontStyle = FontStyle.Regular;
    bool bold = this.IsBold();
    if (bold)
    {
      fontStyle = FontStyle.Bold;
    }
    bool italic = this.IsItalic();
    if (italic)
    {
      fontStyle |= FontStyle.Italic;
    }
    bool strikeout = this.IsStrikeout();
    if (strikeout)
    {
      fontStyle |= FontStyle.Strikeout;
    }
    // Every underline kind other than None becomes the single Underline flag.
    bool underline = this.UnderlineStyle() != UnderlineKind.None;
    if (underline)
    {
      fontStyle |= FontStyle.Underline;
    }
    FontStyle result = fontStyle;
    return result;
  }
  /// <summary>
  /// Overwrites all four attributes and clears each one whose flag is absent. Only Single can come
  /// back from the Underline flag, so Style(Style()) on a Wave underline leaves Single.
  /// </summary>
  public void Style(FontStyle val)
  {
    this.IsBold((val & FontStyle.Bold) == FontStyle.Bold);
    this.IsItalic((val & FontStyle.Italic) == FontStyle.Italic);
    this.IsStrikeout((val & FontStyle.Strikeout) == FontStyle.Strikeout);
    bool underline = (val & FontStyle.Underline) == FontStyle.Underline;
    if (underline)
    {
      this.UnderlineStyle(UnderlineKind.Single);
    }
    else
    {
      this.UnderlineStyle(UnderlineKind.None);
    }
  }
  public bool IsComplexScript()
  {
    bool result = this.isComplexScript;
    return result;
  }
  public void IsComplexScript(bool val)
  {
    this.isComplexScript = val;
  }
  public bool IsRightToLeft()
  {
    bool result = this.isRightToLeft;
    return result;
  }
  public void IsRightToLeft(bool val)
  {
    this.isRightToLeft = val;
  }
  public TextEffects Effects()
  {
    TextEffects result = this.effects;
    return result;
  }
  public void Effects(TextEffects val)
  {
    this.effects = val;
  }
  /// <summary>
  /// Sets scale 100, font size 24, direction Normal, language Default, no underline, heading level
  /// None, and null for every font, color, effects and hyperlink. It raises isReset last.
  /// </summary>
  public void Reset()
  {
    this.isBold = false;
    this.isSmallCaps = false;
    this.scale = 100;
    this.offset = 0;
    this.fontSize = 24;
    this.isItalic = false;
    this.isOutline = false;
    this.isStrikeout = false;
    this.underlineStyle = UnderlineKind.None;
    this.shift = 0;
    this.noProof = false;
    this.direction = TextDirection.Normal;
    this.isEmboss = false;
    // One chained statement clears the general font and all three script fonts together.
    this.font = (this.asciiFont = (this.eastAsiaFont = (this.complexFont = null)));
    this.foreColor = null;
    this.highlightColor = null;
    this.underlineColor = null;
    this.isComplexScript = false;
    this.isRightToLeft = false;
    this.language = LanguageId.Default;
    this.headingLevel = HeadingLevel.None;
    this.effects = null;
    this.hyperlink = null;
    this.isReset = true;
  }
  /// <summary>
  /// A null argument leaves this format unchanged. Otherwise every attribute is copied, including
  /// headingLevel but not isReset. The color, font, effects and hyperlink objects are shared with
  /// val, not cloned.
  /// </summary>
  public void CopyFrom(CharacterFormat val)
  {
    bool isNull = val == null;
    if (!isNull)
    {
      this.isBold = val.isBold;
      this.isSmallCaps = val.isSmallCaps;
      this.foreColor = val.foreColor;
      this.highlightColor = val.highlightColor;
      this.underlineColor = val.underlineColor;
      this.scale = val.scale;
      this.offset = val.offset;
      // The font is assigned directly rather than through Font(val), so the script fonts copied
      // below keep val's own values and are not overwritten with the general font.
      this.font = val.font;
      this.fontSize = val.fontSize;
      this.isItalic = val.isItalic;
      this.isOutline = val.isOutline;
      this.isStrikeout = val.isStrikeout;
      this.isEmboss = val.isEmboss;
      this.direction = val.direction;
      this.underlineStyle = val.underlineStyle;
      this.shift = val.shift;
      this.noProof = val.noProof;
      this.isComplexScript = val.isComplexScript;
      this.isRightToLeft = val.isRightToLeft;
      this.language = val.language;
      this.asciiFont = val.asciiFont;
      this.eastAsiaFont = val.eastAsiaFont;
      this.complexFont = val.complexFont;
      this.headingLevel = val.headingLevel;
      this.effects = val.effects;
      this.hyperlink = val.hyperlink;
    }
  }
  /// <summary>
  /// Returns true only when obj is this same instance, so two separate formats with identical
  /// attributes compare as unequal. WriteTo calls this, so its early exit happens only when
  /// current.akve() returns this object.
  /// </summary>
  public override bool Equals(object obj)
  {
    bool isSame = obj == this;
    bool result;
    if (isSame)
    {
      result = true;
    }
    else
    {
      result = false;
    }
    return result;
  }
  /// <summary>
  /// Applies one option and value pair. The option is tested against each known ConfigOption in
  /// turn, the first match changes its attribute, and the remaining tests are skipped. An option
  /// that matches nothing leaves the format unchanged. For flag options any nonzero value means on,
  /// so qar with 0 clears bold and qar with 1 or 5 sets it.
  /// </summary>
  internal void ApplyToken(CommandSink current, ConfigOption option, int value)
  {
    bool isResetToken = option == ConfigOption.qap;
    if (isResetToken)
    {
      // A full reset also sets headingLevel back to None, so any pending script font selector is
      // dropped.
      this.Reset();
    }
    else
    {
      bool isHyperlinkToken = option == ConfigOption.qaq;
      if (isHyperlinkToken)
      {
        // The value is passed to current.akvj().ajtp().kfr, and the object it returns becomes the
        // hyperlink.
        this.Hyperlink(current.akvj().ajtp().kfr(value));
      }
      else
      {
        bool isBoldToken = option == ConfigOption.qar;
        if (isBoldToken)
        {
          this.IsBold(value != 0);
        }
        else
        {
          bool isSmallCapsToken = option == ConfigOption.qas;
          if (isSmallCapsToken)
          {
            this.IsSmallCaps(value != 0);
          }
          else
          {
            // Three different options all set the fore color. A value of 0 stores null, and any
            // other value indexes current.akvj().ajto(), so 3 selects entry [3].
            bool isForeColorToken = option == ConfigOption.qat || option == ConfigOption.qbb || option == ConfigOption.qba;
            if (isForeColorToken)
            {
              this.foreColor = ((value != 0) ? current.akvj().ajto()[value] : null);
            }
            else
            {
              bool isHighlightToken = option == ConfigOption.qau;
              if (isHighlightToken)
              {
                this.highlightColor = ((value != 0) ? current.akvj().ajto()[value] : null);
              }
              else
              {
                bool isScaleToken = option == ConfigOption.qav;
                if (isScaleToken)
                {
                  this.Scale(value);
                }
                else
                {
                  bool isNegativeShiftToken = option == ConfigOption.qaw;
                  if (isNegativeShiftToken)
                  {
                    // qaw stores its value negated, so qaw 6 gives a shift of -6, while qcb 6
                    // below gives +6. WriteTo reverses this by choosing the option from the sign.
                    this.Shift(-value);
                  }
                  else
                  {
                    bool isShiftToken = option == ConfigOption.qcb;
                    if (isShiftToken)
                    {
                      this.Shift(value);
                    }
                    else
                    {
                      bool isOffsetToken = option == ConfigOption.qax;
                      if (isOffsetToken)
                      {
                        this.Offset(value);
                      }
                      else
                      {
                        bool isFontToken = option == ConfigOption.qay;
                        if (isFontToken)
                        {
                          // The font looked up by value replaces the general font and, through
                          // Font(val), all three script fonts as well.
                          this.Font(current.akvj().ajtn().unq(value));
                        }
                        else
                        {
                          bool isFontSizeToken = option == ConfigOption.qaz;
                          if (isFontSizeToken)
                          {
                            this.FontSize(value);
                          }
                          else
                          {
                            bool isItalicToken = option == ConfigOption.qbc;
                            if (isItalicToken)
                            {
                              this.IsItalic(value != 0);
                            }
                            else
                            {
                              bool isOutlineToken = option == ConfigOption.qbe;
                              if (isOutlineToken)
                              {
                                this.IsOutline(value != 0);
                              }
                              else
                              {
                                bool isStrikeoutToken = option == ConfigOption.qbf;
                                if (isStrikeoutToken)
                                {
                                  this.IsStrikeout(value != 0);
                                }
                                else
                                {
                                  bool isEmbossToken = option == ConfigOption.qcd;
                                  if (isEmbossToken)
                                  {
                                    this.IsEmboss(value != 0);
                                  }
                                  else
                                  {
                                    // The direction options ignore value completely, so qbg with a
                                    // value of 0 still selects Superscript.
                                    bool isSuperscriptToken = option == ConfigOption.qbg;
                                    if (isSuperscriptToken)
                                    {
                                      this.direction = TextDirection.Superscript;
                                    }
                                    else
                                    {
                                      bool isSubscriptToken = option == ConfigOption.qbh;
                                      if (isSubscriptToken)
                                      {
                                        this.direction = TextDirection.Subscript;
                                      }
                                      else
                                      {
                                        bool isNormalScriptToken = option == ConfigOption.qbd;
                                        if (isNormalScriptToken)
                                        {
                                          this.direction = TextDirection.Normal;
                                        }
                                        else
                                        {
                                          // Options whose GetOrder() is 1 form an underline group.
                                          // The kind comes from the option's GetDefaultValue cast
                                          // to UnderlineKind, not from value, and value only turns
                                          // it on or off.
                                          bool isUnderlineGroup = option.GetOrder() == 1;
                                          if (isUnderlineGroup)
                                          {
                                            bool isNoUnderlineToken = option == ConfigOption.qca;
                                            if (isNoUnderlineToken)
                                            {
                                              // qca always means no underline, whatever value it
                                              // carries.
                                              this.underlineStyle = UnderlineKind.None;
                                            }
                                            else
                                            {
                                              bool hasValue = value != 0;
                                              if (hasValue)
                                              {
                                                this.underlineStyle = (UnderlineKind)option.GetDefaultValue();
                                              }
                                              else
                                              {
                                                this.underlineStyle = UnderlineKind.None;
                                              }
                                            }
                                          }
                                          else
                                          {
                                            bool isNoProofToken = option == ConfigOption.qcc;
                                            if (isNoProofToken)
                                            {
                                              this.noProof = (value != 0);
                                            }
                                            else
                                            {
                                              bool isComplexScriptToken = option == ConfigOption.qce;
                                              if (isComplexScriptToken)
                                              {
                                                this.isComplexScript = (value != 0);
                                              }
                                              else
                                              {
                                                bool isRightToLeftToken = option == ConfigOption.qcf;
                                                if (isRightToLeftToken)
                                                {
                                                  this.isRightToLeft = (value != 0);
                                                }
                                                else
                                                {
                                                  // An order-2 option only stores a selector in
                                                  // headingLevel, taken from its default value. The
                                                  // selector stays until Reset or another order-2
                                                  // option replaces it.
                                                  bool isFontSelectorGroup = option.GetOrder() == 2;
                                                  if (isFontSelectorGroup)
                                                  {
                                                    this.headingLevel = (HeadingLevel)option.GetDefaultValue();
                                                  }
                                                  else
                                                  {
                                                    // The remaining options are recognized only while
                                                    // the selector is Level3 to Level5. With any other
                                                    // heading level they match nothing and are ignored,
                                                    // so an order-2 option must be applied before them.
                                                    bool isFontSelected = this.headingLevel >= HeadingLevel.Level3 && this.headingLevel <= HeadingLevel.Level5;
                                                    if (isFontSelected)
                                                    {
                                                      bool isSelectedFontToken = option == ConfigOption.qcr;
                                                      if (isSelectedFontToken)
                                                      {
                                                        // The entry is looked up once and stored only in the
                                                        // script font the selector picks: Level3 sets ASCII,
                                                        // Level4 sets East Asian and Level5 sets
                                                        // complex-script. Unlike the qay path, this leaves
                                                        // the general font unchanged.
                                                        ColorEntry fontEntry = current.akvj().ajtn().unq(value);
                                                        switch (this.headingLevel)
                                                        {
                                                          case HeadingLevel.Level3:
                                                            this.AsciiFont(fontEntry);
                                                            break;
                                                          case HeadingLevel.Level4:
                                                            this.EastAsiaFont(fontEntry);
                                                            break;
                                                          case HeadingLevel.Level5:
                                                            this.ComplexFont(fontEntry);
                                                            break;
                                                        }
                                                      }
                                                      else
                                                      {
                                                        // These alternate options change the same attributes
                                                        // as the options above and use the same conversions.
                                                        // For example, qcp 4 sets a shift of -4 exactly as
                                                        // qaw 4 does.
                                                        bool isAltBoldToken = option == ConfigOption.qcl;
                                                        if (isAltBoldToken)
                                                        {
                                                          this.IsBold(value != 0);
                                                        }
                                                        else
                                                        {
                                                          bool isAltSmallCapsToken = option == ConfigOption.qcm;
                                                          if (isAltSmallCapsToken)
                                                          {
                                                            this.IsSmallCaps(value != 0);
                                                          }
                                                          else
                                                          {
                                                            bool isAltHighlightToken = option == ConfigOption.qcn;
                                                            if (isAltHighlightToken)
                                                            {
                                                              // This follows the same rule as the fore color: 0
                                                              // gives null, and any other value indexes
                                                              // current.akvj().ajto().
                                                              this.HighlightColor((value != 0) ? current.akvj().ajto()[value] : null);
                                                            }
                                                            else
                                                            {
                                                              bool isAltNegativeShiftToken = option == ConfigOption.qcp;
                                                              if (isAltNegativeShiftToken)
                                                              {
                                                                this.Shift(-value);
                                                              }
                                                              else
                                                              {
                                                                bool isAltShiftToken = option == ConfigOption.qco;
                                                                if (isAltShiftToken)
                                                                {
                                                                  this.Shift(value);
                                                                }
                                                                else
                                                                {
                                                                  bool isAltOffsetToken = option == ConfigOption.qcq;
                                                                  if (isAltOffsetToken)
                                                                  {
                                                                    this.Offset(value);
                                                                  }
                                                                  else
                                                                  {
                                                                    bool isAltFontSizeToken = option == ConfigOption.qcs;
                                                                    if (isAltFontSizeToken)
                                                                    {
                                                                      this.FontSize(value);
                                                                    }
                                                                    else
                                                                    {
                                                                      bool isAltItalicToken = option == ConfigOption.qct;
                                                                      if (isAltItalicToken)
                                                                      {
                                                                        this.IsItalic(value != 0);
                                                                      }
                                                                      else
                                                                      {
                                                                        bool isAltOutlineToken = option == ConfigOption.qcw;
                                                                        if (isAltOutlineToken)
                                                                        {
                                                                          this.IsOutline(value != 0);
                                                                        }
                                                                        else
                                                                        {
                                                                          bool isAltEmbossToken = option == ConfigOption.qcx;
                                                                          if (isAltEmbossToken)
                                                                          {
                                                                            this.IsEmboss(value != 0);
                                                                          }
                                                                          else
                                                                          {
                                                                            bool isAltStrikeoutToken = option == ConfigOption.qcy;
                                                                            if (isAltStrikeoutToken)
                                                                            {
                                                                              this.IsStrikeout(value != 0);
                                                                            }
                                                                            else
                                                                            {
                                                                              // Order-3 options form a second underline group with
                                                                              // the same rules as the order-1 group. qdc means
                                                                              // none, and any other option gives its default kind
                                                                              // when value is nonzero.
                                                                              bool isAltUnderlineGroup = option.GetOrder() == 3;
                                                                              if (isAltUnderlineGroup)
                                                                              {
                                                                                bool isAltNoUnderlineToken = option == ConfigOption.qdc;
                                                                                if (isAltNoUnderlineToken)
                                                                                {
                                                                                  this.UnderlineStyle(UnderlineKind.None);
                                                                                }
                                                                                else
                                                                                {
                                                                                  bool hasAltValue = value != 0;
                                                                                  if (hasAltValue)
                                                                                  {
                                                                                    UnderlineKind kind = (UnderlineKind)option.GetDefaultValue();
                                                                                    this.UnderlineStyle(kind);
                                                                                  }
                                                                                  else
                                                                                  {
                                                                                    this.UnderlineStyle(UnderlineKind.None);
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
  /// Writes only what differs from the running state returned by current.akve(), always in the same
  /// attribute order. It then copies this format into that state, which is changed in place, so
  /// calls must be made in the order their output should appear.
  /// </summary>
  internal override void WriteTo(CommandSink current, StringBuilder writer)
  {
    CharacterFormat previous = current.akve();
    // Because Equals compares references, this skip happens only when this object is itself the
    // running state. Otherwise every attribute is compared.
    bool isSame = previous.Equals(this);
    if (!isSame)
    {
      bool hasHyperlink = this.Hyperlink() != null;
      if (hasHyperlink)
      {
        ConfigOption.qaq.AppendTo(writer, this.Hyperlink().ahja());
      }
      // Only the fact that the language changed is written. qcg is written when the new language
      // is Default and qch otherwise, and neither carries a value.
      bool languageChanged = this.Language() != previous.Language();
      if (languageChanged)
      {
        bool isDefaultLanguage = this.Language() == LanguageId.Default;
        if (isDefaultLanguage)
        {
          ConfigOption.qcg.AppendTo(writer);
        }
        else
        {
          ConfigOption.qch.AppendTo(writer);
        }
      }
      // Flag attributes use the bool overload of AppendTo and are written only when they differ
      // from the previous state.
      bool boldChanged = this.IsBold() != previous.IsBold();
      if (boldChanged)
      {
        ConfigOption.qar.AppendTo(writer, this.IsBold(), true);
      }
      bool italicChanged = this.IsItalic() != previous.IsItalic();
      if (italicChanged)
      {
        ConfigOption.qbc.AppendTo(writer, this.IsItalic(), true);
      }
      bool strikeoutChanged = this.IsStrikeout() != previous.IsStrikeout();
      if (strikeoutChanged)
      {
        ConfigOption.qbf.AppendTo(writer, this.IsStrikeout(), true);
      }
      bool underlineChanged = this.UnderlineStyle() != previous.UnderlineStyle();
      if (underlineChanged)
      {
        // If an underline was already on, an off instruction (qbj with 0) is written first.
        // Changing Double to Wave writes qbj 0 and then qbr, and changing to None writes only qbj
        // 0 because None has no case below.
        bool wasUnderlined = previous.UnderlineStyle() != UnderlineKind.None;
        if (wasUnderlined)
        {
          ConfigOption.qbj.AppendTo(writer, 0, true);
        }
        UnderlineKind underline = this.UnderlineStyle();
        // Each underline kind maps to exactly one option. A kind without a case writes nothing
        // after the optional off instruction.
        switch (underline)
        {
          case UnderlineKind.Single:
            {
              ConfigOption.qbj.AppendTo(writer);
            }
            break;
          case UnderlineKind.Words:
            {
              ConfigOption.qbk.AppendTo(writer);
            }
            break;
          case UnderlineKind.Double:
            {
              ConfigOption.qbl.AppendTo(writer);
            }
            break;
          case UnderlineKind.Dotted:
            {
              ConfigOption.qbm.AppendTo(writer);
            }
            break;
          case UnderlineKind.Thick:
            {
              ConfigOption.qbn.AppendTo(writer);
            }
            break;
          case UnderlineKind.Dash:
            {
              ConfigOption.qbo.AppendTo(writer);
            }
            break;
          case UnderlineKind.DotDash:
            {
              ConfigOption.qbp.AppendTo(writer);
            }
            break;
          case UnderlineKind.DotDotDash:
            {
              ConfigOption.qbq.AppendTo(writer);
            }
            break;
          case UnderlineKind.Wave:
            {
              ConfigOption.qbr.AppendTo(writer);
            }
            break;
          case UnderlineKind.DoubleWave:
            {
              ConfigOption.qbs.AppendTo(writer);
            }
            break;
          case UnderlineKind.HeavyWave:
            {
              ConfigOption.qbt.AppendTo(writer);
            }
            break;
          case UnderlineKind.LongDash:
            {
              ConfigOption.qbu.AppendTo(writer);
            }
            break;
          case UnderlineKind.ThickDash:
            {
              ConfigOption.qbv.AppendTo(writer);
            }
            break;
          case UnderlineKind.ThickDotDash:
            {
              ConfigOption.qbw.AppendTo(writer);
            }
            break;
          case UnderlineKind.ThickDotDotDash:
            {
              ConfigOption.qbx.AppendTo(writer);
            }
            break;
          case UnderlineKind.ThickLongDash:
            {
              ConfigOption.qby.AppendTo(writer);
            }
            break;
          case UnderlineKind.ThickDotted:
            {
              ConfigOption.qbz.AppendTo(writer);
            }
            break;
        }
      }
      bool smallCapsChanged = this.IsSmallCaps() != previous.IsSmallCaps();
      if (smallCapsChanged)
      {
        ConfigOption.qas.AppendTo(writer, this.IsSmallCaps(), true);
      }
      // Changes are detected with !=. A null color is written as 0, which is the value ApplyToken
      // turns back into null.
      bool foreColorChanged = this.ForeColor() != previous.ForeColor();
      if (foreColorChanged)
      {
        bool hasForeColor = this.ForeColor() != null;
        if (hasForeColor)
        {
          ConfigOption.qbb.AppendTo(writer, this.ForeColor().aaoe(), true);
        }
        else
        {
          ConfigOption.qbb.AppendTo(writer, 0, true);
        }
      }
      bool highlightChanged = this.HighlightColor() != previous.HighlightColor();
      if (highlightChanged)
      {
        bool hasHighlight = this.HighlightColor() != null;
        if (hasHighlight)
        {
          ConfigOption.qau.AppendTo(writer, this.HighlightColor().aaoe(), true);
        }
        else
        {
          ConfigOption.qau.AppendTo(writer, 0, true);
        }
      }
      bool scaleChanged = this.Scale() != previous.Scale();
      if (scaleChanged)
      {
        ConfigOption.qav.AppendTo(writer, this.scale, true);
      }
      bool offsetChanged = this.Offset() != previous.Offset();
      if (offsetChanged)
      {
        ConfigOption.qax.AppendTo(writer, this.Offset(), true);
      }
      // A null general font is still written, using the xth() of current.akvj().ajtt() instead of
      // leaving the option out.
      bool fontChanged = this.Font() != previous.Font();
      if (fontChanged)
      {
        bool hasFont = this.Font() != null;
        if (hasFont)
        {
          ConfigOption.qay.AppendTo(writer, this.Font().xth(), true);
        }
        else
        {
          ConfigOption.qay.AppendTo(writer, current.akvj().ajtt().xth(), true);
        }
        // Font(val) on the previous state also sets its three script fonts to this.Font(), so the
        // script font comparisons below are made against this general font. If the general and
        // ASCII fonts are both F, no qci is written.
        previous.Font(this.Font());
      }
      bool fontSizeChanged = this.FontSize() != previous.FontSize();
      if (fontSizeChanged)
      {
        ConfigOption.qaz.AppendTo(writer, this.FontSize(), true);
      }
      bool outlineChanged = this.IsOutline() != previous.IsOutline();
      if (outlineChanged)
      {
        ConfigOption.qbe.AppendTo(writer, this.IsOutline(), true);
      }
      // Subscript and Superscript have their own options, and every other direction writes qbd.
      bool directionChanged = this.Direction() != previous.Direction();
      if (directionChanged)
      {
        TextDirection textDirection = this.Direction();
        switch (textDirection)
        {
          case TextDirection.Subscript:
            {
              ConfigOption.qbh.AppendTo(writer);
            }
            break;
          case TextDirection.Superscript:
            {
              ConfigOption.qbg.AppendTo(writer);
            }
            break;
          default:
            {
              ConfigOption.qbd.AppendTo(writer);
            }
            break;
        }
      }
      bool shiftChanged = this.Shift() != previous.Shift();
      if (shiftChanged)
      {
        // The old shift is turned off first: qaw 0 if it was negative, qcb 0 if it was positive,
        // and nothing if it was zero.
        bool wasNegative = previous.Shift() < 0;
        if (wasNegative)
        {
          ConfigOption.qaw.AppendTo(writer, 0, true);
        }
        else
        {
          bool wasPositive = previous.Shift() > 0;
          if (wasPositive)
          {
            ConfigOption.qcb.AppendTo(writer, 0, true);
          }
        }
        // The new magnitude is then written with the option that matches its sign. Changing from
        // -6 to 3 writes qaw 0 and then qcb 3, and a new value of 0 writes nothing more.
        bool isNegative = this.Shift() < 0;
        if (isNegative)
        {
          ConfigOption.qaw.AppendTo(writer, -this.Shift(), true);
        }
        else
        {
          bool isPositive = this.Shift() > 0;
          if (isPositive)
          {
            ConfigOption.qcb.AppendTo(writer, this.Shift(), true);
          }
        }
      }
      bool noProofChanged = this.NoProof() != previous.NoProof();
      if (noProofChanged)
      {
        ConfigOption.qcc.AppendTo(writer, this.NoProof(), true);
      }
      bool embossChanged = this.IsEmboss() != previous.IsEmboss();
      if (embossChanged)
      {
        ConfigOption.qcd.AppendTo(writer, this.IsEmboss(), true);
      }
      // Each script font writes its own leading option (qci, qcj or qck) and then qcr with the
      // font's xth(). A null font uses the xth() of current.akvj().ajtt().
      bool asciiFontChanged = this.AsciiFont() != previous.AsciiFont();
      if (asciiFontChanged)
      {
        ConfigOption.qci.AppendTo(writer);
        bool hasAsciiFont = this.AsciiFont() != null;
        if (hasAsciiFont)
        {
          ConfigOption.qcr.AppendTo(writer, this.AsciiFont().xth(), true);
        }
        else
        {
          ConfigOption.qcr.AppendTo(writer, current.akvj().ajtt().xth(), true);
        }
      }
      bool eastAsiaFontChanged = this.EastAsiaFont() != previous.EastAsiaFont();
      if (eastAsiaFontChanged)
      {
        ConfigOption.qcj.AppendTo(writer);
        bool hasEastAsiaFont = this.EastAsiaFont() != null;
        if (hasEastAsiaFont)
        {
          ConfigOption.qcr.AppendTo(writer, this.EastAsiaFont().xth(), true);
        }
        else
        {
          ConfigOption.qcr.AppendTo(writer, current.akvj().ajtt().xth(), true);
        }
      }
      bool complexFontChanged = this.ComplexFont() != previous.ComplexFont();
      if (complexFontChanged)
      {
        ConfigOption.qck.AppendTo(writer);
        bool hasComplexFont = this.ComplexFont() != null;
        if (hasComplexFont)
        {
          ConfigOption.qcr.AppendTo(writer, this.ComplexFont().xth(), true);
        }
        else
        {
          ConfigOption.qcr.AppendTo(writer, current.akvj().ajtt().xth(), true);
        }
      }
      bool effectsChanged = this.Effects() != previous.Effects();
      if (effectsChanged)
      {
        // When this format has no effects, the previous effects object's tpz is called with false.
        // Otherwise this format's effects write themselves through WriteTo.
        bool hasNoEffects = this.Effects() == null;
        if (hasNoEffects)
        {
          previous.Effects().tpz(current, writer, false);
        }
        else
        {
          this.Effects().WriteTo(current, writer);
        }
      }
      // Brings the running state up to date and shares this format's objects with it. Without this
      // step every later call would write the same differences again.
      previous.CopyFrom(this);
    }
  }
}
