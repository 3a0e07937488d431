/*
 * Converts between typed values and XML attribute text, using registries keyed by the exact Type
 * of T. The static constructor fills four dictionaries: parse and format delegates for single
 * attribute values, and read and write delegates for whole elements. Every public generic method
 * looks up typeof(T) in one of them and throws NotImplementedException when nothing is registered.
 * Most enum converters compare the input with StringTable entries and fall back to a fixed member
 * or to null. Several entries are shared across enums, so the same text can decode to different
 * members depending on T, and the element writers build on WriteAttribute so nested values use the
 * same formatters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

internal static partial class ValueConverters
{
  /// <summary>
  /// Parse delegates keyed by target type; each value is a ParseDelegate&lt;T&gt; for its key type
  /// T, which the lookups rely on when they cast back with as.
  /// </summary>
  private static Dictionary<Type, Delegate> parsers;
  /// <summary>
  /// Format delegates keyed by source type, each a FormatDelegate&lt;T&gt;; a type registered with
  /// a null formatter has no entry here, so formatting it throws.
  /// </summary>
  private static Dictionary<Type, Delegate> formatters;
  /// <summary>
  /// Element readers, each an ElementReadDelegate&lt;T&gt;; a type can have a writer and no reader,
  /// as Alignment4 does.
  /// </summary>
  private static Dictionary<Type, Delegate> elementReaders;
  /// <summary>
  /// Element writers, each an ElementWriteDelegate&lt;T&gt;, used by WriteElement and
  /// AddElementChild.
  /// </summary>
  private static Dictionary<Type, Delegate> elementWriters;

  /// <summary>
  /// Runs once, before the class is first used; the dictionaries must exist before the Register
  /// calls fill them. A duplicate key in either registration method makes Dictionary.Add throw
  /// here, and the class then fails with TypeInitializationException on every later access.
  /// </summary>
  static ValueConverters()
  {
    formatters = new Dictionary<Type, Delegate>();
    parsers = new Dictionary<Type, Delegate>();
    elementWriters = new Dictionary<Type, Delegate>();
    elementReaders = new Dictionary<Type, Delegate>();
    RegisterValueConverters();
    RegisterElementConverters();
  }

  /// <summary>
  /// Registers one type's value converters; a null argument leaves that direction unregistered
  /// instead of storing null. T and T? are separate keys, so bool and bool? each need their own
  /// call.
  /// </summary>
  private static void Register<T>(ParseDelegate<T> parser, FormatDelegate<T> formatter)
  {
    if (parser != null)
    {
      parsers.Add(typeof(T), parser);
    }
    if (formatter != null)
    {
      formatters.Add(typeof(T), formatter);
    }
  }

  /// <summary>
  /// Element counterpart of Register; passing null skips the reader or the writer.
  /// </summary>
  private static void RegisterElement<T>(ElementReadDelegate<T> reader, ElementWriteDelegate<T> writer)
  {
    if (reader != null)
    {
      elementReaders.Add(typeof(T), reader);
    }
    if (writer != null)
    {
      elementWriters.Add(typeof(T), writer);
    }
  }

  /// <summary>
  /// Reads a length with an optional unit suffix. Blank input gives 0. Input longer than two
  /// characters is checked against a set of suffixes, and on a match the last two characters are
  /// cut off and the rest is parsed with the invariant culture and NumberStyles.Any. Text with no
  /// known suffix is parsed as a bare number, and text that fails gives 0.
  /// </summary>
  public static double ParseLength(string val)
  {
    if (string.IsNullOrWhiteSpace(val))
    {
      return 0.0;
    }
    double temp = 0.0;
    // A string of exactly two characters skips the suffix checks even if it equals a suffix, and
    // is parsed whole, so it gives 0 unless it is a number.
    if (val.Length > 2)
    {
      // This suffix returns the number unchanged, without UnitConverter.adwy, so it is taken as
      // already being in the result unit.
      if (val.EndsWith(StringTable.GetString2(1267769293)))
      {
        // The TryParse result is not checked; on failure TryParse sets temp to 0, so a bad number
        // with a known suffix gives 0 and does not fall through to the bare parse.
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        return temp;
      }
      else if (val.EndsWith(StringTable.GetString2(1267767990)))
      {
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        // The parsed number and the matching UnitKind go to UnitConverter.adwy, whose result is
        // returned; the branches that follow differ only in suffix and UnitKind.
        return UnitConverter.adwy(temp, UnitKind.Millimeter);
      }
      else if (val.EndsWith(StringTable.GetString2(1267767981)))
      {
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        return UnitConverter.adwy(temp, UnitKind.Centimeter);
      }
      else if (val.EndsWith(StringTable.GetString2(1267945516)))
      {
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        return UnitConverter.adwy(temp, UnitKind.Pixel);
      }
      else if (val.EndsWith(StringTable.GetString2(1267767972)))
      {
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        // This suffix and the next one both map to UnitKind.Inch, so two spellings give the same
        // result.
        return UnitConverter.adwy(temp, UnitKind.Inch);
      }
      else if (val.EndsWith(StringTable.GetString2(1267767955)))
      {
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        return UnitConverter.adwy(temp, UnitKind.Inch);
      }
      else if (val.EndsWith(StringTable.GetString2(1267767946)))
      {
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        return UnitConverter.adwy(temp, UnitKind.Didot);
      }
      else if (val.EndsWith(StringTable.GetString2(1267767937)))
      {
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        return UnitConverter.adwy(temp, UnitKind.Twip);
      }
      else if (val.EndsWith(StringTable.GetString2(1267767928)))
      {
        double.TryParse(val.Substring(0, val.Length - 2), NumberStyles.Any, CultureInfo.InvariantCulture, out temp);
        // This suffix divides by 65536 instead of calling the converter; for example, 131072 with
        // it gives 2.0, and 32768 gives 0.5.
        return temp / 65536.0;
      }
    }
    // Fallback for text with no known suffix; NumberStyles.Any accepts signs, thousands
    // separators, exponents and currency symbols under the invariant culture.
    if (double.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out temp))
    {
      return temp;
    }
    return 0.0;
  }

  /// <summary>
  /// Parses hexadecimal text, so "1A" gives 26; null, empty or invalid text gives 0.
  /// NumberStyles.HexNumber rejects a 0x prefix, and eight digits with the top bit set come back
  /// negative, as "FFFFFFFF" gives -1.
  /// </summary>
  public static int ParseHexInt(string val)
  {
    if (string.IsNullOrEmpty(val))
    {
      return 0;
    }
    int temp;
    if (int.TryParse(val, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out temp))
    {
      return temp;
    }
    return 0;
  }

  /// <summary>
  /// Passes the text through unchanged, so a null input stays null; paired with FormatString in the
  /// string entry.
  /// </summary>
  private static string ParseString(string val)
  {
    return val;
  }

  /// <summary>
  /// Maps null to an empty string, so WriteAttribute never hands null to SetAttributeValue, which
  /// would remove the attribute instead of writing it.
  /// </summary>
  private static string FormatString(string val)
  {
    return val == null ? string.Empty : val;
  }

  /// <summary>
  /// Three table entries count as true; any other text, including null, gives false, so an unknown
  /// spelling silently reads as false.
  /// </summary>
  private static bool ParseBool(string val)
  {
    return val == StringTable.GetString2(1267943416) || val == StringTable.GetString2(1267910910) || val == StringTable.GetString2(1267866497);
  }

  /// <summary>
  /// Writes the first true spelling, or a false spelling that ParseNullableBool accepts, so a value
  /// read back through the nullable parser keeps its meaning.
  /// </summary>
  private static string Format(bool val)
  {
    return val ? StringTable.GetString2(1267943416) : StringTable.GetString2(1267860166);
  }

  /// <summary>
  /// Unlike ParseBool, this accepts three spellings each for true and false and returns null for
  /// anything else, so unknown text stays distinct from false.
  /// </summary>
  private static bool? ParseNullableBool(string val)
  {
    if (val == StringTable.GetString2(1267943416) || val == StringTable.GetString2(1267910910) || val == StringTable.GetString2(1267866497))
    {
      return true;
    }
    else if (val == StringTable.GetString2(1267860166) || val == StringTable.GetString2(1267910880) || val == StringTable.GetString2(1267866415))
    {
      return false;
    }
    return null;
  }

  /// <summary>
  /// Null is written as false, so a null read back through ParseNullableBool becomes false rather
  /// than null.
  /// </summary>
  private static string Format(bool? val)
  {
    return val.GetValueOrDefault(false) ? StringTable.GetString2(1267943416) : StringTable.GetString2(1267860166);
  }

  /// <summary>
  /// Uses the TryParse overload with no culture or style; null, non-numeric or out-of-range text
  /// such as "2147483648" gives 0.
  /// </summary>
  private static int ParseInt(string val)
  {
    int temp;
    if (!int.TryParse(val, out temp))
    {
      return 0;
    }
    return temp;
  }

  /// <summary>
  /// ToString with no format argument follows the current culture.
  /// </summary>
  private static string Format(int val)
  {
    return val.ToString();
  }

  /// <summary>
  /// Like ParseInt, but failure gives null, so "abc" reads as null while "0" reads as 0.
  /// </summary>
  private static int? ParseNullableInt(string val)
  {
    int temp;
    if (!int.TryParse(val, out temp))
    {
      return null;
    }
    return temp;
  }

  /// <summary>
  /// A null value is written with the same table entry that the bool formatters use for false, not
  /// as an empty string.
  /// </summary>
  private static string Format(int? val)
  {
    if (val.HasValue)
    {
      return val.ToString();
    }
    return StringTable.GetString2(1267860166);
  }

  /// <summary>
  /// ParseInt for 64-bit values; failure, including text beyond the long range, gives 0.
  /// </summary>
  private static long ParseLong(string val)
  {
    long temp;
    if (!long.TryParse(val, out temp))
    {
      return 0L;
    }
    return temp;
  }

  private static string Format(long val)
  {
    return val.ToString();
  }

  /// <summary>
  /// Failure gives null instead of 0.
  /// </summary>
  private static long? ParseNullableLong(string val)
  {
    long temp;
    if (!long.TryParse(val, out temp))
    {
      return null;
    }
    return temp;
  }

  /// <summary>
  /// Null is written with the same entry as false in Format(bool).
  /// </summary>
  private static string Format(long? val)
  {
    if (val.HasValue)
    {
      return val.ToString();
    }
    return StringTable.GetString2(1267860166);
  }

  /// <summary>
  /// Relies on MeasureValue's explicit conversion from string; the result always has a value when
  /// that conversion returns, and any error handling belongs to that conversion.
  /// </summary>
  private static MeasureValue? ParseMeasure(string val)
  {
    return (MeasureValue)val;
  }

  /// <summary>
  /// A null measure is written as a MeasureValue of 0.0, through that type's explicit conversion to
  /// string.
  /// </summary>
  private static string Format(MeasureValue? val)
  {
    return (string)val.GetValueOrDefault(new MeasureValue(0.0));
  }

  /// <summary>
  /// Same pattern as ParseMeasure, using FractionValue's conversion from string.
  /// </summary>
  private static FractionValue? ParseFraction(string val)
  {
    return (FractionValue)val;
  }

  /// <summary>
  /// Null is written as a FractionValue of 0.0.
  /// </summary>
  private static string Format(FractionValue? val)
  {
    return (string)val.GetValueOrDefault(new FractionValue(0.0));
  }

  /// <summary>
  /// Two spellings map to Center, two to Right and one to Left; anything else, including null,
  /// gives None.
  /// </summary>
  private static Alignment3 ParseAlignment3(string str)
  {
    if (str == StringTable.GetString2(1267767927) || str == StringTable.GetString2(1267767916))
    {
      return Alignment3.Center;
    }
    if (str == StringTable.GetString2(1267767891))
    {
      return Alignment3.Left;
    }
    if (str == StringTable.GetString2(1267767886) || str == StringTable.GetString2(1267767876))
    {
      return Alignment3.Right;
    }
    return Alignment3.None;
  }

  /// <summary>
  /// Writes the first accepted Center spelling and the second accepted Right spelling. None, and
  /// any unlisted value, get an entry that ParseAlignment3 does not check, which parses back to
  /// None, so every member round-trips.
  /// </summary>
  private static string Format(Alignment3 val)
  {
    switch (val)
    {
      case Alignment3.Center:
        return StringTable.GetString2(1267767927);
      case Alignment3.Left:
        return StringTable.GetString2(1267767891);
      case Alignment3.Right:
        return StringTable.GetString2(1267767876);
    }
    return StringTable.GetString2(1267767856);
  }

  /// <summary>
  /// Parsing rests on VerticalAlignment's explicit conversion from string, and formatting rests on
  /// its ToString.
  /// </summary>
  private static VerticalAlignment ParseVerticalAlignment(string blendMode)
  {
    return (VerticalAlignment)blendMode;
  }

  private static string Format(VerticalAlignment val)
  {
    return val.ToString();
  }

  /// <summary>
  /// Each of 27 table entries maps to one member by exact, case-sensitive comparison; unmatched
  /// text gives null rather than a default.
  /// </summary>
  private static DashStyle3? ParseDashStyle3(string pattern)
  {
    if (pattern == StringTable.GetString2(1267907856))
    {
      return DashStyle3.None;
    }
    if (pattern == StringTable.GetString2(1267767853))
    {
      return DashStyle3.Double;
    }
    if (pattern == StringTable.GetString2(1267767832))
    {
      return DashStyle3.Dashed;
    }
    if (pattern == StringTable.GetString2(1267767819))
    {
      return DashStyle3.Triple;
    }
    if (pattern == StringTable.GetString2(1267767814))
    {
      return DashStyle3.Single;
    }
    if (pattern == StringTable.GetString2(1267768305))
    {
      return DashStyle3.Thick;
    }
    if (pattern == StringTable.GetString2(1267768300))
    {
      return DashStyle3.DotDash;
    }
    if (pattern == StringTable.GetString2(1267768286))
    {
      return DashStyle3.DotDotDash;
    }
    if (pattern == StringTable.GetString2(1267768269))
    {
      return DashStyle3.Wave;
    }
    if (pattern == StringTable.GetString2(1267768250))
    {
      return DashStyle3.DoubleWave;
    }
    if (pattern == StringTable.GetString2(1267768233))
    {
      return DashStyle3.DashDotStroked;
    }
    if (pattern == StringTable.GetString2(1267768220))
    {
      return DashStyle3.DashSmallGap;
    }
    if (pattern == StringTable.GetString2(1267768193))
    {
      return DashStyle3.Inset;
    }
    if (pattern == StringTable.GetString2(1267768189))
    {
      return DashStyle3.Outset;
    }
    if (pattern == StringTable.GetString2(1267768168))
    {
      return DashStyle3.Dotted;
    }
    if (pattern == StringTable.GetString2(1267768164))
    {
      return DashStyle3.ThickThinLargeGap;
    }
    if (pattern == StringTable.GetString2(1267768140))
    {
      return DashStyle3.ThickThinMediumGap;
    }
    if (pattern == StringTable.GetString2(1267768107))
    {
      return DashStyle3.ThickThinSmallGap;
    }
    if (pattern == StringTable.GetString2(1267768083))
    {
      return DashStyle3.ThinThickLargeGap;
    }
    if (pattern == StringTable.GetString2(1267762427))
    {
      return DashStyle3.ThinThickMediumGap;
    }
    if (pattern == StringTable.GetString2(1267762402))
    {
      return DashStyle3.ThinThickSmallGap;
    }
    if (pattern == StringTable.GetString2(1267762378))
    {
      return DashStyle3.ThinThickThinLargeGap;
    }
    if (pattern == StringTable.GetString2(1267762358))
    {
      return DashStyle3.ThinThickThinMediumGap;
    }
    if (pattern == StringTable.GetString2(1267762321))
    {
      return DashStyle3.ThinThickThinSmallGap;
    }
    if (pattern == StringTable.GetString2(1267762301))
    {
      return DashStyle3.ThreeDEmboss;
    }
    if (pattern == StringTable.GetString2(1267762274))
    {
      return DashStyle3.ThreeDEngrave;
    }
    if (pattern == StringTable.GetString2(1267762262))
    {
      return DashStyle3.Nil;
    }
    return null;
  }

  /// <summary>
  /// Null is treated as Nil. Nil has no case of its own and reaches the final return, whose entry
  /// ParseDashStyle3 maps back to Nil, so every listed member round-trips.
  /// </summary>
  private static string Format(DashStyle3? val)
  {
    switch (val.GetValueOrDefault(DashStyle3.Nil))
    {
      case DashStyle3.Double:
        return StringTable.GetString2(1267767853);
      case DashStyle3.Dashed:
        return StringTable.GetString2(1267767832);
      case DashStyle3.Triple:
        return StringTable.GetString2(1267767819);
      case DashStyle3.Single:
        return StringTable.GetString2(1267767814);
      case DashStyle3.Thick:
        return StringTable.GetString2(1267768305);
      case DashStyle3.DotDash:
        return StringTable.GetString2(1267768300);
      case DashStyle3.DotDotDash:
        return StringTable.GetString2(1267768286);
      case DashStyle3.Wave:
        return StringTable.GetString2(1267768269);
      case DashStyle3.DoubleWave:
        return StringTable.GetString2(1267768250);
      case DashStyle3.DashDotStroked:
        return StringTable.GetString2(1267768233);
      case DashStyle3.DashSmallGap:
        return StringTable.GetString2(1267768220);
      case DashStyle3.Inset:
        return StringTable.GetString2(1267768193);
      case DashStyle3.Outset:
        return StringTable.GetString2(1267768189);
      case DashStyle3.Dotted:
        return StringTable.GetString2(1267768168);
      case DashStyle3.ThickThinLargeGap:
        return StringTable.GetString2(1267768164);
      case DashStyle3.ThickThinMediumGap:
        return StringTable.GetString2(1267768140);
      case DashStyle3.ThickThinSmallGap:
        return StringTable.GetString2(1267768107);
      case DashStyle3.ThinThickLargeGap:
        return StringTable.GetString2(1267768083);
      case DashStyle3.ThinThickMediumGap:
        return StringTable.GetString2(1267762427);
      case DashStyle3.ThinThickSmallGap:
        return StringTable.GetString2(1267762402);
      case DashStyle3.ThinThickThinLargeGap:
        return StringTable.GetString2(1267762378);
      case DashStyle3.ThinThickThinMediumGap:
        return StringTable.GetString2(1267762358);
      case DashStyle3.ThinThickThinSmallGap:
        return StringTable.GetString2(1267762321);
      case DashStyle3.ThreeDEmboss:
        return StringTable.GetString2(1267762301);
      case DashStyle3.ThreeDEngrave:
        return StringTable.GetString2(1267762274);
      case DashStyle3.None:
        return StringTable.GetString2(1267907856);
    }
    return StringTable.GetString2(1267762262);
  }

  /// <summary>
  /// Only the normal spelling is checked; any other text, including null, reads as Upper.
  /// </summary>
  private static TextCase ParseTextCase(string val)
  {
    if (val == StringTable.GetString2(1267762252))
    {
      return TextCase.Normal;
    }
    return TextCase.Upper;
  }

  /// <summary>
  /// Every member other than Normal is written with the upper spelling.
  /// </summary>
  private static string Format(TextCase val)
  {
    if (val == TextCase.Normal)
    {
      return StringTable.GetString2(1267762252);
    }
    return StringTable.GetString2(1267762236);
  }

  /// <summary>
  /// Unlike ParseTextCase, text matching neither spelling gives null.
  /// </summary>
  private static TextCase? ParseNullableTextCase(string val)
  {
    if (val == StringTable.GetString2(1267762252))
    {
      return TextCase.Normal;
    }
    if (val == StringTable.GetString2(1267762236))
    {
      return TextCase.Upper;
    }
    return null;
  }

  /// <summary>
  /// GetValueOrDefault turns null into default(TextCase), the member with numeric value 0, so null
  /// gets the normal spelling only if that member is Normal.
  /// </summary>
  private static string Format(TextCase? val)
  {
    if (val.GetValueOrDefault() == TextCase.Normal)
    {
      return StringTable.GetString2(1267762252);
    }
    return StringTable.GetString2(1267762236);
  }

  /// <summary>
  /// Never returns null; anything other than the exact and at-least spellings becomes Auto.
  /// </summary>
  private static Alignment? ParseAlignment(string val)
  {
    if (val == StringTable.GetString2(1267762210))
    {
      return Alignment.Exact;
    }
    if (val == StringTable.GetString2(1267762204))
    {
      return Alignment.AtLeast;
    }
    return Alignment.Auto;
  }

  /// <summary>
  /// Auto and null are written with the entry that ParseColor and ParseAnchorRelation also read as
  /// their auto spelling.
  /// </summary>
  private static string Format(Alignment? val)
  {
    switch (val.GetValueOrDefault(Alignment.Auto))
    {
      case Alignment.Exact:
        return StringTable.GetString2(1267762210);
      case Alignment.AtLeast:
        return StringTable.GetString2(1267762204);
    }
    return StringTable.GetString2(1267762184);
  }

  /// <summary>
  /// Five spellings are recognised; unknown text and null become Default.
  /// </summary>
  private static RubyAlign? ParseRubyAlign(string val)
  {
    if (val == StringTable.GetString2(1267762181))
    {
      return RubyAlign.Center;
    }
    if (val == StringTable.GetString2(1267762675))
    {
      return RubyAlign.DistributeLetter;
    }
    if (val == StringTable.GetString2(1267762666))
    {
      return RubyAlign.DistributeSpace;
    }
    if (val == StringTable.GetString2(1267762656))
    {
      return RubyAlign.Left;
    }
    if (val == StringTable.GetString2(1267762655))
    {
      return RubyAlign.Right;
    }
    return RubyAlign.Default;
  }

  /// <summary>
  /// Default is written with an entry that ParseRubyAlign does not check, so it reads back as
  /// Default.
  /// </summary>
  private static string Format(RubyAlign? val)
  {
    switch (val.GetValueOrDefault(RubyAlign.Default))
    {
      case RubyAlign.Center:
        return StringTable.GetString2(1267762181);
      case RubyAlign.DistributeLetter:
        return StringTable.GetString2(1267762675);
      case RubyAlign.DistributeSpace:
        return StringTable.GetString2(1267762666);
      case RubyAlign.Left:
        return StringTable.GetString2(1267762656);
      case RubyAlign.Right:
        return StringTable.GetString2(1267762655);
    }
    return StringTable.GetString2(1267762645);
  }

  /// <summary>
  /// Shares its Center and Left spellings with ParseAlignment3, so the same attribute text can feed
  /// either type; other text becomes Default.
  /// </summary>
  private static JustifyRule ParseJustifyRule(string val)
  {
    if (val == StringTable.GetString2(1267767927))
    {
      return JustifyRule.Center;
    }
    if (val == StringTable.GetString2(1267762636))
    {
      return JustifyRule.Both;
    }
    if (val == StringTable.GetString2(1267767891))
    {
      return JustifyRule.Left;
    }
    return JustifyRule.Default;
  }

  /// <summary>
  /// Default is written with the same entry that the LineRule formatter uses for its default.
  /// </summary>
  private static string Format(JustifyRule val)
  {
    switch (val)
    {
      case JustifyRule.Center:
        return StringTable.GetString2(1267767927);
      case JustifyRule.Both:
        return StringTable.GetString2(1267762636);
      case JustifyRule.Left:
        return StringTable.GetString2(1267767891);
    }
    return StringTable.GetString2(1267762623);
  }

  /// <summary>
  /// Clear has two spellings, one of them the entry that Format(Alignment3) writes for None, and
  /// Right has two; unmatched text gives Unknown rather than null.
  /// </summary>
  private static BreakKind? ParseBreakKind(string str)
  {
    if (str == StringTable.GetString2(1267767856) || str == StringTable.GetString2(1267762613))
    {
      return BreakKind.Clear;
    }
    if (str == StringTable.GetString2(1267767891))
    {
      return BreakKind.Left;
    }
    if (str == StringTable.GetString2(1267767876) || str == StringTable.GetString2(1267767886))
    {
      return BreakKind.Right;
    }
    if (str == StringTable.GetString2(1267762593))
    {
      return BreakKind.Center;
    }
    if (str == StringTable.GetString2(1267762579))
    {
      return BreakKind.Decimal;
    }
    if (str == StringTable.GetString2(1267762569))
    {
      return BreakKind.Bar;
    }
    return BreakKind.Unknown;
  }

  /// <summary>
  /// Right uses the same entry as Format(Alignment3). Unknown and null get their own entry, which
  /// reads back as Unknown.
  /// </summary>
  private static string Format(BreakKind? val)
  {
    switch (val.GetValueOrDefault(BreakKind.Unknown))
    {
      case BreakKind.Clear:
        return StringTable.GetString2(1267767856);
      case BreakKind.Left:
        return StringTable.GetString2(1267767891);
      case BreakKind.Right:
        return StringTable.GetString2(1267767876);
      case BreakKind.Center:
        return StringTable.GetString2(1267762593);
      case BreakKind.Decimal:
        return StringTable.GetString2(1267762579);
      case BreakKind.Bar:
        return StringTable.GetString2(1267762569);
    }
    return StringTable.GetString2(1267762567);
  }

  /// <summary>
  /// Unmatched text gives null; the None spelling is the shared entry that many formatters here
  /// write for none or absent values.
  /// </summary>
  private static LeaderKind? ParseLeaderKind(string unit)
  {
    if (unit == StringTable.GetString2(1267907856))
    {
      return LeaderKind.None;
    }
    if (unit == StringTable.GetString2(1267762547))
    {
      return LeaderKind.Dot;
    }
    if (unit == StringTable.GetString2(1267762537))
    {
      return LeaderKind.Hyphen;
    }
    if (unit == StringTable.GetString2(1267762532))
    {
      return LeaderKind.Underscore;
    }
    return null;
  }

  /// <summary>
  /// Null and None are both written with the none spelling, which parses back to None, not null.
  /// </summary>
  private static string Format(LeaderKind? val)
  {
    switch (val.GetValueOrDefault(LeaderKind.None))
    {
      case LeaderKind.Dot:
        return StringTable.GetString2(1267762547);
      case LeaderKind.Hyphen:
        return StringTable.GetString2(1267762537);
      case LeaderKind.Underscore:
        return StringTable.GetString2(1267762532);
    }
    return StringTable.GetString2(1267907856);
  }

  /// <summary>
  /// Tried in order: the auto spelling, then hexadecimal, then a named colour. Text that parses as
  /// hex is taken as hex even if NamedColors would also know it, and text matching none of the
  /// three gives null.
  /// </summary>
  private static Color2? ParseColor(string val)
  {
    if (val == StringTable.GetString2(1267762184))
    {
      return Color2.Auto;
    }
    int n;
    if (int.TryParse(val, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n))
    {
      // -16777216 is 0xFF000000 as a 32-bit int, so for n up to 0xFFFFFF the sum sets bits 24 to
      // 31 above the parsed bits; for example, "00FF00" parses to 65280, which becomes -16711936.
      return new Color2(-16777216 + n);
    }
    if (NamedColors.IsKnown(val))
    {
      return NamedColors.Parse(val);
    }
    return null;
  }

  /// <summary>
  /// Empty colours, auto colours and null get the auto spelling. Otherwise only GetRed, GetGreen
  /// and GetBlue are packed into one integer, so red 255, green 128 and blue 0 give 16744448, which
  /// is formatted with a format string from the table.
  /// </summary>
  private static string Format(Color2? val)
  {
    Color2 color = val.GetValueOrDefault(Color2.Empty);
    if (color.IsEmpty() || color.IsAuto())
    {
      return StringTable.GetString2(1267762184);
    }
    else
    {
      int n = (color.GetRed() << 16) + (color.GetGreen() << 8) + color.GetBlue();
      return n.ToString(StringTable.GetString2(1267762507));
    }
  }

  /// <summary>
  /// The percent and twip spellings are recognised; everything else becomes Auto.
  /// </summary>
  private static DimensionUnit? ParseDimensionUnit(string val)
  {
    if (val == StringTable.GetString2(1267762498))
    {
      return DimensionUnit.Percent;
    }
    if (val == StringTable.GetString2(1267762488))
    {
      return DimensionUnit.Twip;
    }
    return DimensionUnit.Auto;
  }

  /// <summary>
  /// Auto and null share the auto spelling that Format(Alignment?) also writes.
  /// </summary>
  private static string Format(DimensionUnit? val)
  {
    switch (val.GetValueOrDefault(DimensionUnit.Auto))
    {
      case DimensionUnit.Percent:
        return StringTable.GetString2(1267762498);
      case DimensionUnit.Twip:
        return StringTable.GetString2(1267762488);
    }
    return StringTable.GetString2(1267762184);
  }

  /// <summary>
  /// Two side spellings; other text gives None.
  /// </summary>
  private static LabelSide? ParseLabelSide(string val)
  {
    if (val == StringTable.GetString2(1267762486))
    {
      return LabelSide.Left;
    }
    if (val == StringTable.GetString2(1267762467))
    {
      return LabelSide.Right;
    }
    return LabelSide.None;
  }

  /// <summary>
  /// None is written with an entry that ParseLabelSide does not check, so it reads back as None.
  /// </summary>
  private static string Format(LabelSide? val)
  {
    switch (val.GetValueOrDefault(LabelSide.None))
    {
      case LabelSide.Left:
        return StringTable.GetString2(1267762486);
      case LabelSide.Right:
        return StringTable.GetString2(1267762467);
    }
    return StringTable.GetString2(1267762456);
  }

  /// <summary>
  /// Parses through ParseJustifyRule, but only Both and Left carry over; text that ParseJustifyRule
  /// reads as Center becomes CellAlignment.Default.
  /// </summary>
  private static CellAlignment ParseCellAlignment(string val)
  {
    switch (ParseJustifyRule(val))
    {
      case JustifyRule.Both:
        return CellAlignment.Both;
      case JustifyRule.Left:
        return CellAlignment.Left;
    }
    return CellAlignment.Default;
  }

  /// <summary>
  /// Maps back onto JustifyRule and reuses its formatter, so CellAlignment.Both is written with
  /// JustifyRule.Both's spelling, and every other value with JustifyRule's default entry.
  /// </summary>
  private static string Format(CellAlignment val)
  {
    JustifyRule rule;
    switch (val)
    {
      case CellAlignment.Both:
        rule = JustifyRule.Both;
        break;
      case CellAlignment.Left:
        rule = JustifyRule.Left;
        break;
      default:
        rule = JustifyRule.Default;
        break;
    }
    return Format(rule);
  }

  /// <summary>
  /// Uses the same three entries as Alignment? for exact, at-least and auto, but unmatched text
  /// gives null instead of Auto.
  /// </summary>
  private static AnchorRelation? ParseAnchorRelation(string unit)
  {
    if (unit == StringTable.GetString2(1267762210))
    {
      return AnchorRelation.Exact;
    }
    if (unit == StringTable.GetString2(1267762204))
    {
      return AnchorRelation.AtLeast;
    }
    if (unit == StringTable.GetString2(1267762184))
    {
      return AnchorRelation.Auto;
    }
    return null;
  }

  private static string Format(AnchorRelation? val)
  {
    switch (val.GetValueOrDefault(AnchorRelation.Auto))
    {
      case AnchorRelation.Exact:
        return StringTable.GetString2(1267762210);
      case AnchorRelation.AtLeast:
        return StringTable.GetString2(1267762204);
    }
    return StringTable.GetString2(1267762184);
  }

  /// <summary>
  /// Only the off spelling gives Off; anything else, including null or empty text, reads as On.
  /// </summary>
  private static OnOffValue ParseOnOff(string code)
  {
    if (code == StringTable.GetString2(1267762453))
    {
      return OnOffValue.Off;
    }
    return OnOffValue.On;
  }

  private static string Format(OnOffValue val)
  {
    if (val == OnOffValue.Off)
    {
      return StringTable.GetString2(1267762453);
    }
    return StringTable.GetString2(1267762433);
  }

  /// <summary>
  /// The inch and centimetre spellings are recognised and anything else becomes Millimeter. Format
  /// writes Millimeter with an entry this parser does not check, which still reads back as
  /// Millimeter.
  /// </summary>
  private static LengthUnit? ParseLengthUnit(string type)
  {
    if (type == StringTable.GetString2(1267762931))
    {
      return LengthUnit.Inch;
    }
    if (type == StringTable.GetString2(1267948299))
    {
      return LengthUnit.Centimeter;
    }
    return LengthUnit.Millimeter;
  }

  private static string Format(LengthUnit? val)
  {
    switch (val.GetValueOrDefault(LengthUnit.Millimeter))
    {
      case LengthUnit.Inch:
        return StringTable.GetString2(1267762931);
      case LengthUnit.Centimeter:
        return StringTable.GetString2(1267948299);
    }
    return StringTable.GetString2(1267861994);
  }

  /// <summary>
  /// Eight spellings; unmatched text falls back to Centimeter, the same member the centimetre
  /// spelling gives, so a misspelling cannot be told apart from an explicit centimetre value.
  /// </summary>
  private static UnitSymbol? ParseUnitSymbol(string unit)
  {
    if (unit == StringTable.GetString2(1267762931))
    {
      return UnitSymbol.Inch;
    }
    if (unit == StringTable.GetString2(1267948299))
    {
      return UnitSymbol.Centimeter;
    }
    if (unit == StringTable.GetString2(1267762926))
    {
      return UnitSymbol.Millimeter;
    }
    if (unit == StringTable.GetString2(1267762905))
    {
      return UnitSymbol.Point;
    }
    if (unit == StringTable.GetString2(1267762889))
    {
      return UnitSymbol.Pica;
    }
    if (unit == StringTable.GetString2(1267762872))
    {
      return UnitSymbol.Pixel;
    }
    if (unit == StringTable.GetString2(1267762862))
    {
      return UnitSymbol.Twip;
    }
    if (unit == StringTable.GetString2(1267762835))
    {
      return UnitSymbol.Emu;
    }
    return UnitSymbol.Centimeter;
  }

  /// <summary>
  /// Null becomes Centimeter; the final return covers enum values outside the listed cases.
  /// </summary>
  private static string Format(UnitSymbol? val)
  {
    switch (val.GetValueOrDefault(UnitSymbol.Centimeter))
    {
      case UnitSymbol.Inch:
        return StringTable.GetString2(1267762931);
      case UnitSymbol.Centimeter:
        return StringTable.GetString2(1267948299);
      case UnitSymbol.Millimeter:
        return StringTable.GetString2(1267762926);
      case UnitSymbol.Point:
        return StringTable.GetString2(1267762905);
      case UnitSymbol.Pica:
        return StringTable.GetString2(1267762889);
      case UnitSymbol.Pixel:
        return StringTable.GetString2(1267762872);
      case UnitSymbol.Twip:
        return StringTable.GetString2(1267762862);
      case UnitSymbol.Emu:
        return StringTable.GetString2(1267762835);
    }
    return StringTable.GetString2(1267948299);
  }

  /// <summary>
  /// Unknown text defaults to Inch here, unlike LengthUnit and UnitSymbol.
  /// </summary>
  private static SizeUnit? ParseSizeUnit(string val)
  {
    if (val == StringTable.GetString2(1267948299))
    {
      return SizeUnit.Centimeter;
    }
    if (val == StringTable.GetString2(1267861994))
    {
      return SizeUnit.Millimeter;
    }
    return SizeUnit.Inch;
  }

  private static string Format(SizeUnit? val)
  {
    switch (val.GetValueOrDefault(SizeUnit.Inch))
    {
      case SizeUnit.Centimeter:
        return StringTable.GetString2(1267948299);
      case SizeUnit.Millimeter:
        return StringTable.GetString2(1267861994);
    }
    return StringTable.GetString2(1267762931);
  }

  /// <summary>
  /// Shares the inch, centimetre, twip and emu entries with ParseUnitSymbol, but has its own
  /// entries for percent, Dxa, pixel and point; unknown text becomes Centimeter.
  /// </summary>
  private static UnitCode? ParseUnitCode(string unit)
  {
    if (unit == StringTable.GetString2(1267762931))
    {
      return UnitCode.Inch;
    }
    if (unit == StringTable.GetString2(1267948299))
    {
      return UnitCode.Centimeter;
    }
    if (unit == StringTable.GetString2(1267762823))
    {
      return UnitCode.Percent;
    }
    if (unit == StringTable.GetString2(1267762807))
    {
      return UnitCode.Dxa;
    }
    if (unit == StringTable.GetString2(1267762796))
    {
      return UnitCode.Pixel;
    }
    if (unit == StringTable.GetString2(1267762780))
    {
      return UnitCode.Point;
    }
    if (unit == StringTable.GetString2(1267762862))
    {
      return UnitCode.Twip;
    }
    if (unit == StringTable.GetString2(1267762835))
    {
      return UnitCode.Emu;
    }
    return UnitCode.Centimeter;
  }

  private static string Format(UnitCode? val)
  {
    switch (val.GetValueOrDefault(UnitCode.Centimeter))
    {
      case UnitCode.Inch:
        return StringTable.GetString2(1267762931);
      case UnitCode.Centimeter:
        return StringTable.GetString2(1267948299);
      case UnitCode.Percent:
        return StringTable.GetString2(1267762823);
      case UnitCode.Dxa:
        return StringTable.GetString2(1267762807);
      case UnitCode.Pixel:
        return StringTable.GetString2(1267762796);
      case UnitCode.Point:
        return StringTable.GetString2(1267762780);
      case UnitCode.Twip:
        return StringTable.GetString2(1267762862);
      case UnitCode.Emu:
        return StringTable.GetString2(1267762835);
    }
    return StringTable.GetString2(1267948299);
  }

  /// <summary>
  /// Left and Right use the same entries as Alignment3's Left and its second Right spelling;
  /// unknown text becomes None.
  /// </summary>
  private static LengthRule? ParseLengthRule(string type)
  {
    if (type == StringTable.GetString2(1267767891))
    {
      return LengthRule.Left;
    }
    if (type == StringTable.GetString2(1267762753))
    {
      return LengthRule.Inside;
    }
    if (type == StringTable.GetString2(1267762748))
    {
      return LengthRule.Outside;
    }
    if (type == StringTable.GetString2(1267767876))
    {
      return LengthRule.Right;
    }
    return LengthRule.None;
  }

  /// <summary>
  /// None is written with the entry that Format(Alignment3) uses for None.
  /// </summary>
  private static string Format(LengthRule? val)
  {
    switch (val.GetValueOrDefault(LengthRule.None))
    {
      case LengthRule.Left:
        return StringTable.GetString2(1267767891);
      case LengthRule.Inside:
        return StringTable.GetString2(1267762753);
      case LengthRule.Outside:
        return StringTable.GetString2(1267762748);
      case LengthRule.Right:
        return StringTable.GetString2(1267767876);
    }
    return StringTable.GetString2(1267767856);
  }

  /// <summary>
  /// Shares the Both and Left spellings with JustifyRule and the Inside and Outside spellings with
  /// LengthRule; anything else becomes Default.
  /// </summary>
  private static LineRule? ParseLineRule(string val)
  {
    if (val == StringTable.GetString2(1267762636))
    {
      return LineRule.Both;
    }
    if (val == StringTable.GetString2(1267767891))
    {
      return LineRule.Left;
    }
    if (val == StringTable.GetString2(1267762753))
    {
      return LineRule.Inside;
    }
    if (val == StringTable.GetString2(1267762748))
    {
      return LineRule.Outside;
    }
    return LineRule.Default;
  }

  private static string Format(LineRule? val)
  {
    switch (val.GetValueOrDefault(LineRule.Default))
    {
      case LineRule.Both:
        return StringTable.GetString2(1267762636);
      case LineRule.Left:
        return StringTable.GetString2(1267767891);
      case LineRule.Inside:
        return StringTable.GetString2(1267762753);
      case LineRule.Outside:
        return StringTable.GetString2(1267762748);
    }
    return StringTable.GetString2(1267762623);
  }

  /// <summary>
  /// Unmatched text is Other, and Format writes Other with a third entry, which reads back as
  /// Other.
  /// </summary>
  private static LineType ParseLineType(string type)
  {
    if (type == StringTable.GetString2(1267762734))
    {
      return LineType.Single;
    }
    if (type == StringTable.GetString2(1267762717))
    {
      return LineType.Double;
    }
    return LineType.Other;
  }

  private static string Format(LineType val)
  {
    switch (val)
    {
      case LineType.Single:
        return StringTable.GetString2(1267762734);
      case LineType.Double:
        return StringTable.GetString2(1267762717);
    }
    return StringTable.GetString2(1267762703);
  }

  /// <summary>
  /// Only the center spelling is checked; everything else, including the entry Format writes for
  /// Top, reads as Top.
  /// </summary>
  private static PageVerticalAlign ParsePageVerticalAlign(string code)
  {
    if (code == StringTable.GetString2(1267763198))
    {
      return PageVerticalAlign.Center;
    }
    return PageVerticalAlign.Top;
  }

  private static string Format(PageVerticalAlign val)
  {
    if (val == PageVerticalAlign.Center)
    {
      return StringTable.GetString2(1267763198);
    }
    return StringTable.GetString2(1267763182);
  }

  /// <summary>
  /// BulletKind.None uses the entry that ParseBreakKind reads as Center; unmatched text becomes
  /// Unknown.
  /// </summary>
  private static BulletKind ParseBulletKind(string type)
  {
    if (type == StringTable.GetString2(1267762593))
    {
      return BulletKind.None;
    }
    if (type == StringTable.GetString2(1267763167))
    {
      return BulletKind.Letter;
    }
    if (type == StringTable.GetString2(1267763146))
    {
      return BulletKind.Disc;
    }
    if (type == StringTable.GetString2(1267763129))
    {
      return BulletKind.Square;
    }
    if (type == StringTable.GetString2(1267763119))
    {
      return BulletKind.Circle;
    }
    if (type == StringTable.GetString2(1267763102))
    {
      return BulletKind.Dash;
    }
    if (type == StringTable.GetString2(1267763084))
    {
      return BulletKind.Arrow;
    }
    if (type == StringTable.GetString2(1267763070))
    {
      return BulletKind.Check;
    }
    if (type == StringTable.GetString2(1267763043))
    {
      return BulletKind.Star;
    }
    if (type == StringTable.GetString2(1267763025))
    {
      return BulletKind.Diamond;
    }
    if (type == StringTable.GetString2(1267763015))
    {
      return BulletKind.Number;
    }
    return BulletKind.Unknown;
  }

  /// <summary>
  /// Unknown is written with the shared none spelling, which this parser does not check, so it
  /// reads back as Unknown.
  /// </summary>
  private static string Format(BulletKind val)
  {
    switch (val)
    {
      case BulletKind.None:
        return StringTable.GetString2(1267762593);
      case BulletKind.Letter:
        return StringTable.GetString2(1267763167);
      case BulletKind.Disc:
        return StringTable.GetString2(1267763146);
      case BulletKind.Square:
        return StringTable.GetString2(1267763129);
      case BulletKind.Circle:
        return StringTable.GetString2(1267763119);
      case BulletKind.Dash:
        return StringTable.GetString2(1267763102);
      case BulletKind.Arrow:
        return StringTable.GetString2(1267763084);
      case BulletKind.Check:
        return StringTable.GetString2(1267763070);
      case BulletKind.Star:
        return StringTable.GetString2(1267763043);
      case BulletKind.Diamond:
        return StringTable.GetString2(1267763025);
      case BulletKind.Number:
        return StringTable.GetString2(1267763015);
    }
    return StringTable.GetString2(1267907856);
  }

  /// <summary>
  /// Same eleven spellings as ParseBulletKind, but unmatched text gives null.
  /// </summary>
  private static BulletKind? ParseNullableBulletKind(string val)
  {
    if (val == StringTable.GetString2(1267762593))
    {
      return BulletKind.None;
    }
    if (val == StringTable.GetString2(1267763167))
    {
      return BulletKind.Letter;
    }
    if (val == StringTable.GetString2(1267763146))
    {
      return BulletKind.Disc;
    }
    if (val == StringTable.GetString2(1267763129))
    {
      return BulletKind.Square;
    }
    if (val == StringTable.GetString2(1267763119))
    {
      return BulletKind.Circle;
    }
    if (val == StringTable.GetString2(1267763102))
    {
      return BulletKind.Dash;
    }
    if (val == StringTable.GetString2(1267763084))
    {
      return BulletKind.Arrow;
    }
    if (val == StringTable.GetString2(1267763070))
    {
      return BulletKind.Check;
    }
    if (val == StringTable.GetString2(1267763043))
    {
      return BulletKind.Star;
    }
    if (val == StringTable.GetString2(1267763025))
    {
      return BulletKind.Diamond;
    }
    if (val == StringTable.GetString2(1267763015))
    {
      return BulletKind.Number;
    }
    return null;
  }

  /// <summary>
  /// Null becomes Unknown and is written with the shared none spelling, which
  /// ParseNullableBulletKind turns back into null.
  /// </summary>
  private static string Format(BulletKind? val)
  {
    switch (val.GetValueOrDefault(BulletKind.Unknown))
    {
      case BulletKind.None:
        return StringTable.GetString2(1267762593);
      case BulletKind.Letter:
        return StringTable.GetString2(1267763167);
      case BulletKind.Disc:
        return StringTable.GetString2(1267763146);
      case BulletKind.Square:
        return StringTable.GetString2(1267763129);
      case BulletKind.Circle:
        return StringTable.GetString2(1267763119);
      case BulletKind.Dash:
        return StringTable.GetString2(1267763102);
      case BulletKind.Arrow:
        return StringTable.GetString2(1267763084);
      case BulletKind.Check:
        return StringTable.GetString2(1267763070);
      case BulletKind.Star:
        return StringTable.GetString2(1267763043);
      case BulletKind.Diamond:
        return StringTable.GetString2(1267763025);
      case BulletKind.Number:
        return StringTable.GetString2(1267763015);
    }
    return StringTable.GetString2(1267907856);
  }

  /// <summary>
  /// Character and Table reuse the entries that UnitSymbol reads as Point and UnitCode reads as
  /// Percent.
  /// </summary>
  private static TemplateKind? ParseTemplateKind(string val)
  {
    if (val == StringTable.GetString2(1267762905))
    {
      return TemplateKind.Character;
    }
    if (val == StringTable.GetString2(1267762823))
    {
      return TemplateKind.Table;
    }
    if (val == StringTable.GetString2(1267762993))
    {
      return TemplateKind.List;
    }
    if (val == StringTable.GetString2(1267942644))
    {
      return TemplateKind.Paragraph;
    }
    // Unrecognised text gives null. Format writes null as Paragraph.
    return null;
  }

  private static string Format(TemplateKind? val)
  {
    switch (val.GetValueOrDefault(TemplateKind.Paragraph))
    {
      case TemplateKind.Character:
        return StringTable.GetString2(1267762905);
      case TemplateKind.Table:
        return StringTable.GetString2(1267762823);
      case TemplateKind.List:
        return StringTable.GetString2(1267762993);
    }
    return StringTable.GetString2(1267942644);
  }

  /// <summary>
  /// Twelve spellings; unmatched text gives None.
  /// </summary>
  private static SeriesKind ParseSeriesKind(string type)
  {
    if (type == StringTable.GetString2(1267762977))
    {
      return SeriesKind.FirstRow;
    }
    if (type == StringTable.GetString2(1267762961))
    {
      return SeriesKind.LastRow;
    }
    if (type == StringTable.GetString2(1267762945))
    {
      return SeriesKind.FirstColumn;
    }
    if (type == StringTable.GetString2(1267761393))
    {
      return SeriesKind.LastColumn;
    }
    if (type == StringTable.GetString2(1267761377))
    {
      return SeriesKind.OddColumnBand;
    }
    if (type == StringTable.GetString2(1267761362))
    {
      return SeriesKind.EvenColumnBand;
    }
    if (type == StringTable.GetString2(1267761347))
    {
      return SeriesKind.OddRowBand;
    }
    if (type == StringTable.GetString2(1267761341))
    {
      return SeriesKind.EvenRowBand;
    }
    if (type == StringTable.GetString2(1267761327))
    {
      return SeriesKind.TopRightCell;
    }
    if (type == StringTable.GetString2(1267761306))
    {
      return SeriesKind.TopLeftCell;
    }
    if (type == StringTable.GetString2(1267761301))
    {
      return SeriesKind.BottomRightCell;
    }
    if (type == StringTable.GetString2(1267761280))
    {
      return SeriesKind.BottomLeftCell;
    }
    return SeriesKind.None;
  }

  /// <summary>
  /// None is written with its own entry, which reads back as None.
  /// </summary>
  private static string Format(SeriesKind val)
  {
    switch (val)
    {
      case SeriesKind.FirstRow:
        return StringTable.GetString2(1267762977);
      case SeriesKind.LastRow:
        return StringTable.GetString2(1267762961);
      case SeriesKind.FirstColumn:
        return StringTable.GetString2(1267762945);
      case SeriesKind.LastColumn:
        return StringTable.GetString2(1267761393);
      case SeriesKind.OddColumnBand:
        return StringTable.GetString2(1267761377);
      case SeriesKind.EvenColumnBand:
        return StringTable.GetString2(1267761362);
      case SeriesKind.OddRowBand:
        return StringTable.GetString2(1267761347);
      case SeriesKind.EvenRowBand:
        return StringTable.GetString2(1267761341);
      case SeriesKind.TopRightCell:
        return StringTable.GetString2(1267761327);
      case SeriesKind.TopLeftCell:
        return StringTable.GetString2(1267761306);
      case SeriesKind.BottomRightCell:
        return StringTable.GetString2(1267761301);
      case SeriesKind.BottomLeftCell:
        return StringTable.GetString2(1267761280);
    }
    return StringTable.GetString2(1267761267);
  }

  /// <summary>
  /// Hands the lookup to AlgorithmNameMap.FindKind; what unknown text gives depends on that map.
  /// </summary>
  private static FillOrigin? ParseFillOrigin(string type)
  {
    return AlgorithmNameMap.FindKind(type);
  }

  /// <summary>
  /// Null becomes FillOrigin.Default. If the map has no name for the value, Default's name is
  /// written instead, so an unnamed value is stored as Default.
  /// </summary>
  private static string Format(FillOrigin? val)
  {
    string result = AlgorithmNameMap.FindName(val.GetValueOrDefault(FillOrigin.Default));
    if (string.IsNullOrEmpty(result))
    {
      result = AlgorithmNameMap.FindName(FillOrigin.Default);
    }
    return result;
  }

  /// <summary>
  /// Several kinds accept two or three spellings; unmatched text gives None rather than null.
  /// </summary>
  private static ArrowStyle? ParseArrowStyle(string val)
  {
    if (val == StringTable.GetString2(1267761250))
    {
      return ArrowStyle.None;
    }
    if (val == StringTable.GetString2(1267762547) || val == StringTable.GetString2(1267761246))
    {
      return ArrowStyle.Triangle;
    }
    if (val == StringTable.GetString2(1267761225) || val == StringTable.GetString2(1267761222) || val == StringTable.GetString2(1267761201))
    {
      return ArrowStyle.Stealth;
    }
    if (val == StringTable.GetString2(1267761187) || val == StringTable.GetString2(1267761181) || val == StringTable.GetString2(1267761165))
    {
      return ArrowStyle.Diamond;
    }
    if (val == StringTable.GetString2(1267761660) || val == StringTable.GetString2(1267761633))
    {
      return ArrowStyle.Oval;
    }
    return ArrowStyle.None;
  }

  /// <summary>
  /// Each kind is written with the first spelling its parser checks, so alias input comes out
  /// normalised.
  /// </summary>
  private static string Format(ArrowStyle? val)
  {
    switch (val.GetValueOrDefault(ArrowStyle.None))
    {
      case ArrowStyle.Triangle:
        return StringTable.GetString2(1267762547);
      case ArrowStyle.Stealth:
        return StringTable.GetString2(1267761225);
      case ArrowStyle.Diamond:
        return StringTable.GetString2(1267761187);
      case ArrowStyle.Oval:
        return StringTable.GetString2(1267761660);
    }
    return StringTable.GetString2(1267761250);
  }

  /// <summary>
  /// The solid and dash spellings are recognised; anything else is Custom.
  /// </summary>
  private static Pen2? ParsePen(string info)
  {
    if (info == StringTable.GetString2(1267761621))
    {
      return Pen2.Solid;
    }
    if (info == StringTable.GetString2(1267761603))
    {
      return Pen2.Dash;
    }
    return Pen2.Custom;
  }

  private static string Format(Pen2? val)
  {
    switch (val.GetValueOrDefault(Pen2.Custom))
    {
      case Pen2.Solid:
        return StringTable.GetString2(1267761621);
      case Pen2.Dash:
        return StringTable.GetString2(1267761603);
    }
    return StringTable.GetString2(1267761594);
  }

  /// <summary>
  /// Four spellings; anything else is None.
  /// </summary>
  private static LineBreakKind? ParseLineBreakKind(string val)
  {
    if (val == StringTable.GetString2(1267767493))
    {
      return LineBreakKind.Page;
    }
    if (val == StringTable.GetString2(1267761591))
    {
      return LineBreakKind.Word;
    }
    if (val == StringTable.GetString2(1267761581))
    {
      return LineBreakKind.Char;
    }
    if (val == StringTable.GetString2(1267761562))
    {
      return LineBreakKind.Line;
    }
    return LineBreakKind.None;
  }

  /// <summary>
  /// None is written with an entry the parser does not check, so it reads back as None.
  /// </summary>
  private static string Format(LineBreakKind? val)
  {
    switch (val.GetValueOrDefault(LineBreakKind.None))
    {
      case LineBreakKind.Page:
        return StringTable.GetString2(1267767493);
      case LineBreakKind.Word:
        return StringTable.GetString2(1267761591);
      case LineBreakKind.Char:
        return StringTable.GetString2(1267761581);
      case LineBreakKind.Line:
        return StringTable.GetString2(1267761562);
    }
    return StringTable.GetString2(1267914206);
  }

  /// <summary>
  /// Only the yes spelling is recognised; any other text, including null, is No.
  /// </summary>
  private static YesNo? ParseYesNo(string code)
  {
    if (code == StringTable.GetString2(1267761559))
    {
      return YesNo.Yes;
    }
    return YesNo.No;
  }

  private static string Format(YesNo? val)
  {
    if (val.GetValueOrDefault(YesNo.No) == YesNo.Yes)
    {
      return StringTable.GetString2(1267761559);
    }
    return StringTable.GetString2(1267761548);
  }

  /// <summary>
  /// Yes shares its spelling with YesNo; unknown text gives No.
  /// </summary>
  private static YesNoPartial? ParseYesNoPartial(string type)
  {
    if (type == StringTable.GetString2(1267761559))
    {
      return YesNoPartial.Yes;
    }
    if (type == StringTable.GetString2(1267761533))
    {
      return YesNoPartial.Partial;
    }
    return YesNoPartial.No;
  }

  private static string Format(YesNoPartial? val)
  {
    switch (val.GetValueOrDefault(YesNoPartial.No))
    {
      case YesNoPartial.Yes:
        return StringTable.GetString2(1267761559);
      case YesNoPartial.Partial:
        return StringTable.GetString2(1267761533);
    }
    return StringTable.GetString2(1267761548);
  }

  /// <summary>
  /// Auto and Dot are recognised; any other text is None, which Format writes with a third entry.
  /// </summary>
  private static TabLeader ParseTabLeader(string blocks)
  {
    if (blocks == StringTable.GetString2(1267761518))
    {
      return TabLeader.Auto;
    }
    if (blocks == StringTable.GetString2(1267761508))
    {
      return TabLeader.Dot;
    }
    return TabLeader.None;
  }

  private static string Format(TabLeader val)
  {
    switch (val)
    {
      case TabLeader.Auto:
        return StringTable.GetString2(1267761518);
      case TabLeader.Dot:
        return StringTable.GetString2(1267761508);
    }
    return StringTable.GetString2(1267761488);
  }

  /// <summary>
  /// Right uses Alignment3's second Right spelling; unmatched text gives Default.
  /// </summary>
  private static Direction? ParseDirection(string str)
  {
    if (str == StringTable.GetString2(1267767886))
    {
      return Direction.Right;
    }
    if (str == StringTable.GetString2(1267761474))
    {
      return Direction.Down;
    }
    return Direction.Default;
  }

  private static string Format(Direction? val)
  {
    switch (val.GetValueOrDefault(Direction.Default))
    {
      case Direction.Right:
        return StringTable.GetString2(1267767886);
      case Direction.Down:
        return StringTable.GetString2(1267761474);
    }
    return StringTable.GetString2(1267761459);
  }

  /// <summary>
  /// Five spellings; unmatched text gives None.
  /// </summary>
  private static FieldFormat ParseFieldFormat(string val)
  {
    if (val == StringTable.GetString2(1267761455))
    {
      return FieldFormat.Upper;
    }
    if (val == StringTable.GetString2(1267761434))
    {
      return FieldFormat.Lower;
    }
    if (val == StringTable.GetString2(1267761431))
    {
      return FieldFormat.Caps;
    }
    if (val == StringTable.GetString2(1267761413))
    {
      return FieldFormat.FirstCap;
    }
    if (val == StringTable.GetString2(1267761899))
    {
      return FieldFormat.Number;
    }
    return FieldFormat.None;
  }

  private static string Format(FieldFormat val)
  {
    switch (val)
    {
      case FieldFormat.Upper:
        return StringTable.GetString2(1267761455);
      case FieldFormat.Lower:
        return StringTable.GetString2(1267761434);
      case FieldFormat.Caps:
        return StringTable.GetString2(1267761431);
      case FieldFormat.FirstCap:
        return StringTable.GetString2(1267761413);
      case FieldFormat.Number:
        return StringTable.GetString2(1267761899);
    }
    return StringTable.GetString2(1267761882);
  }

  /// <summary>
  /// The odd and even spellings are recognised; anything else is Both, written with the entry that
  /// ThemeKind's formatter also uses for its default.
  /// </summary>
  private static PageSide ParsePageSide(string val)
  {
    if (val == StringTable.GetString2(1267761876))
    {
      return PageSide.Odd;
    }
    if (val == StringTable.GetString2(1267761857))
    {
      return PageSide.Even;
    }
    return PageSide.Both;
  }

  private static string Format(PageSide val)
  {
    switch (val)
    {
      case PageSide.Odd:
        return StringTable.GetString2(1267761876);
      case PageSide.Even:
        return StringTable.GetString2(1267761857);
    }
    return StringTable.GetString2(1267761853);
  }

  /// <summary>
  /// Most kinds accept two or more spellings, several of them entries that ParseDashStyle3 reads as
  /// dash styles, so the same text means different things depending on T. Unmatched text gives
  /// Default.
  /// </summary>
  private static FontHint? ParseFontHint(string type)
  {
    if (type == StringTable.GetString2(1267767853))
    {
      return FontHint.Ascii;
    }
    if (type == StringTable.GetString2(1267767832))
    {
      return FontHint.HighAnsi;
    }
    if (type == StringTable.GetString2(1267767814) || type == StringTable.GetString2(1267761839))
    {
      return FontHint.EastAsia;
    }
    if (type == StringTable.GetString2(1267761225) || type == StringTable.GetString2(1267761821) || type == StringTable.GetString2(1267761795) || type == StringTable.GetString2(1267761788))
    {
      return FontHint.ComplexScript;
    }
    if (type == StringTable.GetString2(1267768300) || type == StringTable.GetString2(1267761760))
    {
      return FontHint.Symbol;
    }
    if (type == StringTable.GetString2(1267768286) || type == StringTable.GetString2(1267761749))
    {
      return FontHint.Major;
    }
    if (type == StringTable.GetString2(1267768269) || type == StringTable.GetString2(1267761727))
    {
      return FontHint.Minor;
    }
    if (type == StringTable.GetString2(1267761711))
    {
      return FontHint.Theme;
    }
    if (type == StringTable.GetString2(1267761694))
    {
      return FontHint.Other;
    }
    return FontHint.Default;
  }

  /// <summary>
  /// Each kind is written with its first accepted spelling. Default and null use the shared none
  /// spelling, which ParseFontHint does not check, so they read back as Default.
  /// </summary>
  private static string Format(FontHint? val)
  {
    switch (val.GetValueOrDefault(FontHint.Default))
    {
      case FontHint.Ascii:
        return StringTable.GetString2(1267767853);
      case FontHint.HighAnsi:
        return StringTable.GetString2(1267767832);
      case FontHint.EastAsia:
        return StringTable.GetString2(1267767814);
      case FontHint.ComplexScript:
        return StringTable.GetString2(1267761225);
      case FontHint.Symbol:
        return StringTable.GetString2(1267768300);
      case FontHint.Major:
        return StringTable.GetString2(1267768286);
      case FontHint.Minor:
        return StringTable.GetString2(1267768269);
      case FontHint.Theme:
        return StringTable.GetString2(1267761711);
      case FontHint.Other:
        return StringTable.GetString2(1267761694);
    }
    return StringTable.GetString2(1267907856);
  }

  /// <summary>
  /// Only one spelling is checked; any other text is Hidden.
  /// </summary>
  private static ShowState? ParseShowState(string code)
  {
    if (code == StringTable.GetString2(1267761674))
    {
      return ShowState.Shown;
    }
    return ShowState.Hidden;
  }

  private static string Format(ShowState? val)
  {
    if (val.GetValueOrDefault(ShowState.Hidden) == ShowState.Shown)
    {
      return StringTable.GetString2(1267761674);
    }
    return StringTable.GetString2(1267761668);
  }

  /// <summary>
  /// Page and Column reuse the entries that UnitSymbol reads as Millimeter and Centimeter; other
  /// text is None.
  /// </summary>
  private static BreakKind2? ParseBreakKind2(string type)
  {
    if (type == StringTable.GetString2(1267762926))
    {
      return BreakKind2.Page;
    }
    if (type == StringTable.GetString2(1267948299))
    {
      return BreakKind2.Column;
    }
    return BreakKind2.None;
  }

  private static string Format(BreakKind2? val)
  {
    switch (val.GetValueOrDefault(BreakKind2.None))
    {
      case BreakKind2.Page:
        return StringTable.GetString2(1267762926);
      case BreakKind2.Column:
        return StringTable.GetString2(1267948299);
    }
    return StringTable.GetString2(1267762165);
  }

  /// <summary>
  /// Eight spellings; anything else gives null. No formatter is registered for TextFlow?, so
  /// FormatValue and WriteAttribute throw NotImplementedException for it.
  /// </summary>
  private static TextFlow? ParseTextFlow(string val)
  {
    if (val == StringTable.GetString2(1267762138))
    {
      return TextFlow.LeftToRight;
    }
    if (val == StringTable.GetString2(1267762121))
    {
      return TextFlow.TopToBottom;
    }
    if (val == StringTable.GetString2(1267762105))
    {
      return TextFlow.BottomToTop;
    }
    if (val == StringTable.GetString2(1267762093))
    {
      return TextFlow.RightToLeft;
    }
    if (val == StringTable.GetString2(1267762076))
    {
      return TextFlow.Vertical;
    }
    if (val == StringTable.GetString2(1267762051))
    {
      return TextFlow.VerticalRotated;
    }
    if (val == StringTable.GetString2(1267762035))
    {
      return TextFlow.HorizontalRotated;
    }
    if (val == StringTable.GetString2(1267762023))
    {
      return TextFlow.Stacked;
    }
    return null;
  }

  /// <summary>
  /// Light, Medium, Dense and Dark each accept four spellings, and Darker and Darkest two;
  /// unmatched text gives None. Like TextFlow?, ShadingPattern? is registered with a null formatter
  /// and cannot be written through this class.
  /// </summary>
  private static ShadingPattern? ParseShadingPattern(string unit)
  {
    if (unit == StringTable.GetString2(1267762006))
    {
      return ShadingPattern.Solid;
    }
    if (unit == StringTable.GetString2(1267761984))
    {
      return ShadingPattern.Horizontal;
    }
    if (unit == StringTable.GetString2(1267761970))
    {
      return ShadingPattern.Vertical;
    }
    if (unit == StringTable.GetString2(1267761964))
    {
      return ShadingPattern.DiagonalDown;
    }
    if (unit == StringTable.GetString2(1267761950))
    {
      return ShadingPattern.DiagonalUp;
    }
    if (unit == StringTable.GetString2(1267761928))
    {
      return ShadingPattern.Cross;
    }
    if (unit == StringTable.GetString2(1267764474) || unit == StringTable.GetString2(1267764470) || unit == StringTable.GetString2(1267764460) || unit == StringTable.GetString2(1267764440))
    {
      return ShadingPattern.Light;
    }
    if (unit == StringTable.GetString2(1267764438) || unit == StringTable.GetString2(1267764418) || unit == StringTable.GetString2(1267764408) || unit == StringTable.GetString2(1267764404))
    {
      return ShadingPattern.Medium;
    }
    if (unit == StringTable.GetString2(1267764386) || unit == StringTable.GetString2(1267764381) || unit == StringTable.GetString2(1267764363) || unit == StringTable.GetString2(1267764345))
    {
      return ShadingPattern.Dense;
    }
    if (unit == StringTable.GetString2(1267764343) || unit == StringTable.GetString2(1267764322) || unit == StringTable.GetString2(1267764312) || unit == StringTable.GetString2(1267764302))
    {
      return ShadingPattern.Dark;
    }
    if (unit == StringTable.GetString2(1267764292) || unit == StringTable.GetString2(1267764268))
    {
      return ShadingPattern.Darker;
    }
    if (unit == StringTable.GetString2(1267764253) || unit == StringTable.GetString2(1267764237))
    {
      return ShadingPattern.Darkest;
    }
    return ShadingPattern.None;
  }

  /// <summary>
  /// Comma, dot, circle and the shared none spelling are recognised; other text gives null.
  /// </summary>
  private static Emphasis? ParseEmphasis(string val)
  {
    if (val == StringTable.GetString2(1267764729))
    {
      return Emphasis.Comma;
    }
    if (val == StringTable.GetString2(1267764715))
    {
      return Emphasis.Dot;
    }
    if (val == StringTable.GetString2(1267764708))
    {
      return Emphasis.Circle;
    }
    if (val == StringTable.GetString2(1267907856))
    {
      return Emphasis.None;
    }
    return null;
  }

  /// <summary>
  /// Null and None are written with the none spelling, which parses back to None.
  /// </summary>
  private static string Format(Emphasis? val)
  {
    switch (val.GetValueOrDefault(Emphasis.None))
    {
      case Emphasis.Comma:
        return StringTable.GetString2(1267764729);
      case Emphasis.Dot:
        return StringTable.GetString2(1267764715);
      case Emphasis.Circle:
        return StringTable.GetString2(1267764708);
    }
    return StringTable.GetString2(1267907856);
  }

  /// <summary>
  /// Three spellings; anything else gives null.
  /// </summary>
  private static RevisionView? ParseRevisionView(string val)
  {
    if (val == StringTable.GetString2(1267764694))
    {
      return RevisionView.Markup;
    }
    if (val == StringTable.GetString2(1267764668))
    {
      return RevisionView.Original;
    }
    if (val == StringTable.GetString2(1267764619))
    {
      return RevisionView.Final;
    }
    return null;
  }

  /// <summary>
  /// Null is written as Final.
  /// </summary>
  private static string Format(RevisionView? val)
  {
    switch (val.GetValueOrDefault(RevisionView.Final))
    {
      case RevisionView.Markup:
        return StringTable.GetString2(1267764694);
      case RevisionView.Original:
        return StringTable.GetString2(1267764668);
    }
    return StringTable.GetString2(1267764619);
  }

  /// <summary>
  /// Global uses the entry that the unit parsers read as Inch; other text gives null.
  /// </summary>
  private static ScopeKind? ParseScopeKind(string code)
  {
    if (code == StringTable.GetString2(1267764607))
    {
      return ScopeKind.Local;
    }
    if (code == StringTable.GetString2(1267762931))
    {
      return ScopeKind.Global;
    }
    return null;
  }

  /// <summary>
  /// Anything other than Local, including null, is written as Global.
  /// </summary>
  private static string Format(ScopeKind? val)
  {
    if (val.GetValueOrDefault(ScopeKind.Global) == ScopeKind.Local)
    {
      return StringTable.GetString2(1267764607);
    }
    return StringTable.GetString2(1267762931);
  }

  /// <summary>
  /// Left, None and Right use Alignment3's Left entry, the entry Format(Alignment3) writes for
  /// None, and the second Right spelling; other text gives null.
  /// </summary>
  private static SideKind? ParseSideKind(string val)
  {
    if (val == StringTable.GetString2(1267767891))
    {
      return SideKind.Left;
    }
    if (val == StringTable.GetString2(1267767856))
    {
      return SideKind.None;
    }
    if (val == StringTable.GetString2(1267767876))
    {
      return SideKind.Right;
    }
    return null;
  }

  private static string Format(SideKind? val)
  {
    switch (val.GetValueOrDefault(SideKind.None))
    {
      case SideKind.Left:
        return StringTable.GetString2(1267767891);
      case SideKind.Right:
        return StringTable.GetString2(1267767876);
    }
    return StringTable.GetString2(1267767856);
  }

  /// <summary>
  /// Four spellings; anything else gives null.
  /// </summary>
  private static WrapKind? ParseWrapKind(string val)
  {
    if (val == StringTable.GetString2(1267764586))
    {
      return WrapKind.Auto;
    }
    if (val == StringTable.GetString2(1267764570))
    {
      return WrapKind.Around;
    }
    if (val == StringTable.GetString2(1267767856))
    {
      return WrapKind.None;
    }
    if (val == StringTable.GetString2(1267767876))
    {
      return WrapKind.Right;
    }
    return null;
  }

  /// <summary>
  /// Null becomes Auto and is written with the auto spelling.
  /// </summary>
  private static string Format(WrapKind? val)
  {
    switch (val.GetValueOrDefault(WrapKind.Auto))
    {
      case WrapKind.Around:
        return StringTable.GetString2(1267764570);
      case WrapKind.None:
        return StringTable.GetString2(1267767856);
      case WrapKind.Right:
        return StringTable.GetString2(1267767876);
    }
    return StringTable.GetString2(1267764586);
  }

  /// <summary>
  /// Roman shares its entry with LineType.Single and SequenceKind.Continuous; unmatched text gives
  /// null.
  /// </summary>
  private static NumberKind? ParseNumberKind(string val)
  {
    if (val == StringTable.GetString2(1267764564))
    {
      return NumberKind.None;
    }
    if (val == StringTable.GetString2(1267764549))
    {
      return NumberKind.Decimal;
    }
    if (val == StringTable.GetString2(1267762734))
    {
      return NumberKind.Roman;
    }
    if (val == StringTable.GetString2(1267764532))
    {
      return NumberKind.Letter;
    }
    if (val == StringTable.GetString2(1267764517))
    {
      return NumberKind.Chicago;
    }
    return null;
  }

  /// <summary>
  /// Null and None share the entry that the parser reads as None.
  /// </summary>
  private static string Format(NumberKind? val)
  {
    switch (val.GetValueOrDefault(NumberKind.None))
    {
      case NumberKind.Roman:
        return StringTable.GetString2(1267762734);
      case NumberKind.Letter:
        return StringTable.GetString2(1267764532);
      case NumberKind.Chicago:
        return StringTable.GetString2(1267764517);
      case NumberKind.Decimal:
        return StringTable.GetString2(1267764549);
    }
    return StringTable.GetString2(1267764564);
  }

  /// <summary>
  /// Four spellings; anything else gives null, and ZoomKind.None has no spelling of its own.
  /// </summary>
  private static ZoomKind? ParseZoomKind(string val)
  {
    if (val == StringTable.GetString2(1267764503))
    {
      return ZoomKind.BestFit;
    }
    if (val == StringTable.GetString2(1267764480))
    {
      return ZoomKind.TextFit;
    }
    if (val == StringTable.GetString2(1267764988))
    {
      return ZoomKind.Custom;
    }
    if (val == StringTable.GetString2(1267764973))
    {
      return ZoomKind.FullPage;
    }
    return null;
  }

  /// <summary>
  /// Null and None are written with the shared none spelling, which ParseZoomKind does not check,
  /// so they read back as null.
  /// </summary>
  private static string Format(ZoomKind? val)
  {
    switch (val.GetValueOrDefault(ZoomKind.None))
    {
      case ZoomKind.BestFit:
        return StringTable.GetString2(1267764503);
      case ZoomKind.TextFit:
        return StringTable.GetString2(1267764480);
      case ZoomKind.Custom:
        return StringTable.GetString2(1267764988);
      case ZoomKind.FullPage:
        return StringTable.GetString2(1267764973);
    }
    return StringTable.GetString2(1267907856);
  }

  /// <summary>
  /// Four spellings; anything else gives null.
  /// </summary>
  private static ProtectionKind? ParseProtectionKind(string val)
  {
    if (val == StringTable.GetString2(1267764944))
    {
      return ProtectionKind.None;
    }
    if (val == StringTable.GetString2(1267764935))
    {
      return ProtectionKind.ReadOnly;
    }
    if (val == StringTable.GetString2(1267764917))
    {
      return ProtectionKind.Comments;
    }
    if (val == StringTable.GetString2(1267764903))
    {
      return ProtectionKind.Forms;
    }
    return null;
  }

  /// <summary>
  /// Null becomes None.
  /// </summary>
  private static string Format(ProtectionKind? val)
  {
    switch (val.GetValueOrDefault(ProtectionKind.None))
    {
      case ProtectionKind.ReadOnly:
        return StringTable.GetString2(1267764935);
      case ProtectionKind.Comments:
        return StringTable.GetString2(1267764917);
      case ProtectionKind.Forms:
        return StringTable.GetString2(1267764903);
    }
    return StringTable.GetString2(1267764944);
  }

  /// <summary>
  /// Continuous shares the entry that NumberKind reads as Roman; other text gives null.
  /// </summary>
  private static SequenceKind? ParseSequenceKind(string val)
  {
    if (val == StringTable.GetString2(1267762734))
    {
      return SequenceKind.Continuous;
    }
    if (val == StringTable.GetString2(1267764882))
    {
      return SequenceKind.Each;
    }
    if (val == StringTable.GetString2(1267764867))
    {
      return SequenceKind.Restart;
    }
    return null;
  }

  /// <summary>
  /// Null becomes Continuous.
  /// </summary>
  private static string Format(SequenceKind? val)
  {
    switch (val.GetValueOrDefault(SequenceKind.Continuous))
    {
      case SequenceKind.Each:
        return StringTable.GetString2(1267764882);
      case SequenceKind.Restart:
        return StringTable.GetString2(1267764867);
    }
    return StringTable.GetString2(1267762734);
  }

  /// <summary>
  /// Two spellings, with NextPage sharing the inch entry; other text gives null.
  /// </summary>
  private static SectionBreakType? ParseSectionBreakType(string val)
  {
    if (val == StringTable.GetString2(1267764860))
    {
      return SectionBreakType.Continuous;
    }
    if (val == StringTable.GetString2(1267762931))
    {
      return SectionBreakType.NextPage;
    }
    return null;
  }

  /// <summary>
  /// Null and None are written with the shared none spelling, which the parser does not check, so
  /// they read back as null.
  /// </summary>
  private static string Format(SectionBreakType? val)
  {
    switch (val.GetValueOrDefault(SectionBreakType.None))
    {
      case SectionBreakType.Continuous:
        return StringTable.GetString2(1267764860);
      case SectionBreakType.NextPage:
        return StringTable.GetString2(1267762931);
    }
    return StringTable.GetString2(1267907856);
  }

  /// <summary>
  /// Two spellings; anything else gives null.
  /// </summary>
  private static ThemeKind? ParseThemeKind(string val)
  {
    if (val == StringTable.GetString2(1267764841))
    {
      return ThemeKind.Major;
    }
    if (val == StringTable.GetString2(1267764832))
    {
      return ThemeKind.Minor;
    }
    return null;
  }

  /// <summary>
  /// Null and Default are written with the entry PageSide writes for Both; ParseThemeKind reads
  /// that entry back as null.
  /// </summary>
  private static string Format(ThemeKind? val)
  {
    switch (val.GetValueOrDefault(ThemeKind.Default))
    {
      case ThemeKind.Major:
        return StringTable.GetString2(1267764841);
      case ThemeKind.Minor:
        return StringTable.GetString2(1267764832);
    }
    return StringTable.GetString2(1267761853);
  }

  /// <summary>
  /// Five spellings, including the shared none spelling; other text gives null.
  /// </summary>
  private static ElementKind? ParseElementKind(string val)
  {
    if (val == StringTable.GetString2(1267907856))
    {
      return ElementKind.None;
    }
    if (val == StringTable.GetString2(1267764817))
    {
      return ElementKind.Table;
    }
    if (val == StringTable.GetString2(1267764812))
    {
      return ElementKind.Cell;
    }
    if (val == StringTable.GetString2(1267764787))
    {
      return ElementKind.Paragraph;
    }
    if (val == StringTable.GetString2(1267764781))
    {
      return ElementKind.Run;
    }
    return null;
  }

  /// <summary>
  /// Since None has its own case, the final return is reached only by ElementKind values that match
  /// none of the five cases.
  /// </summary>
  private static string Format(ElementKind? val)
  {
    switch (val.GetValueOrDefault(ElementKind.None))
    {
      case ElementKind.None:
        return StringTable.GetString2(1267907856);
      case ElementKind.Table:
        return StringTable.GetString2(1267764817);
      case ElementKind.Cell:
        return StringTable.GetString2(1267764812);
      case ElementKind.Paragraph:
        return StringTable.GetString2(1267764787);
      case ElementKind.Run:
        return StringTable.GetString2(1267764781);
    }
    return StringTable.GetString2(1267764755);
  }

  /// <summary>
  /// Six spellings, including none; other text gives null.
  /// </summary>
  private static DashStyle2? ParseDashStyle2(string val)
  {
    if (val == StringTable.GetString2(1267907856))
    {
      return DashStyle2.None;
    }
    if (val == StringTable.GetString2(1267764744))
    {
      return DashStyle2.Dot;
    }
    if (val == StringTable.GetString2(1267764740))
    {
      return DashStyle2.Dash;
    }
    if (val == StringTable.GetString2(1267765238))
    {
      return DashStyle2.DashDot;
    }
    if (val == StringTable.GetString2(1267765219))
    {
      return DashStyle2.LongDash;
    }
    if (val == StringTable.GetString2(1267765213))
    {
      return DashStyle2.LongDashDot;
    }
    return null;
  }

  /// <summary>
  /// Null and None are written with the none spelling.
  /// </summary>
  private static string Format(DashStyle2? val)
  {
    switch (val.GetValueOrDefault(DashStyle2.None))
    {
      case DashStyle2.Dot:
        return StringTable.GetString2(1267764744);
      case DashStyle2.Dash:
        return StringTable.GetString2(1267764740);
      case DashStyle2.DashDot:
        return StringTable.GetString2(1267765238);
      case DashStyle2.LongDash:
        return StringTable.GetString2(1267765219);
      case DashStyle2.LongDashDot:
        return StringTable.GetString2(1267765213);
    }
    return StringTable.GetString2(1267907856);
  }

  /// <summary>
  /// Three spellings; anything else gives null.
  /// </summary>
  private static Scale? ParseScale(string val)
  {
    if (val == StringTable.GetString2(1267765198))
    {
      return Scale.Full;
    }
    if (val == StringTable.GetString2(1267765189))
    {
      return Scale.Normal;
    }
    if (val == StringTable.GetString2(1267765171))
    {
      return Scale.None;
    }
    return null;
  }

  /// <summary>
  /// Null becomes Normal.
  /// </summary>
  private static string Format(Scale? val)
  {
    switch (val.GetValueOrDefault(Scale.Normal))
    {
      case Scale.Full:
        return StringTable.GetString2(1267765198);
      case Scale.None:
        return StringTable.GetString2(1267765171);
    }
    return StringTable.GetString2(1267765189);
  }

  /// <summary>
  /// One entry per type; every key must be distinct or Dictionary.Add throws during static
  /// initialisation. The compiler picks the Format overload for each T from the
  /// FormatDelegate&lt;T&gt; target type.
  /// </summary>
  private static void RegisterValueConverters()
  {
    Register<bool>(ParseBool, Format);
    Register<bool?>(ParseNullableBool, Format);
    Register<int>(ParseInt, Format);
    Register<int?>(ParseNullableInt, Format);
    Register<long>(ParseLong, Format);
    Register<long?>(ParseNullableLong, Format);
    Register<MeasureValue?>(ParseMeasure, Format);
    Register<FractionValue?>(ParseFraction, Format);
    Register<string>(ParseString, FormatString);
    Register<Alignment3>(ParseAlignment3, Format);
    Register<DashStyle3?>(ParseDashStyle3, Format);
    Register<VerticalAlignment>(ParseVerticalAlignment, Format);
    Register<TextCase>(ParseTextCase, Format);
    Register<TextCase?>(ParseNullableTextCase, Format);
    Register<Alignment?>(ParseAlignment, Format);
    Register<RubyAlign?>(ParseRubyAlign, Format);
    Register<JustifyRule>(ParseJustifyRule, Format);
    Register<BreakKind?>(ParseBreakKind, Format);
    Register<LeaderKind?>(ParseLeaderKind, Format);
    Register<Color2?>(ParseColor, Format);
    Register<DimensionUnit?>(ParseDimensionUnit, Format);
    Register<LabelSide?>(ParseLabelSide, Format);
    Register<CellAlignment>(ParseCellAlignment, Format);
    Register<AnchorRelation?>(ParseAnchorRelation, Format);
    Register<OnOffValue>(ParseOnOff, Format);
    Register<LengthUnit?>(ParseLengthUnit, Format);
    Register<UnitSymbol?>(ParseUnitSymbol, Format);
    Register<SizeUnit?>(ParseSizeUnit, Format);
    Register<UnitCode?>(ParseUnitCode, Format);
    Register<LengthRule?>(ParseLengthRule, Format);
    Register<LineRule?>(ParseLineRule, Format);
    Register<LineType>(ParseLineType, Format);
    Register<PageVerticalAlign>(ParsePageVerticalAlign, Format);
    Register<BulletKind>(ParseBulletKind, Format);
    Register<BulletKind?>(ParseNullableBulletKind, Format);
    Register<TemplateKind?>(ParseTemplateKind, Format);
    Register<SeriesKind>(ParseSeriesKind, Format);
    Register<FillOrigin?>(ParseFillOrigin, Format);
    Register<ArrowStyle?>(ParseArrowStyle, Format);
    Register<Pen2?>(ParsePen, Format);
    Register<LineBreakKind?>(ParseLineBreakKind, Format);
    Register<YesNo?>(ParseYesNo, Format);
    Register<YesNoPartial?>(ParseYesNoPartial, Format);
    Register<TabLeader>(ParseTabLeader, Format);
    Register<Direction?>(ParseDirection, Format);
    Register<FieldFormat>(ParseFieldFormat, Format);
    Register<PageSide>(ParsePageSide, Format);
    Register<FontHint?>(ParseFontHint, Format);
    Register<ShowState?>(ParseShowState, Format);
    Register<BreakKind2?>(ParseBreakKind2, Format);
    Register<ShadingPattern?>(ParseShadingPattern, null);
    Register<TextFlow?>(ParseTextFlow, null);
    Register<Emphasis?>(ParseEmphasis, Format);
    Register<RevisionView?>(ParseRevisionView, Format);
    Register<SideKind?>(ParseSideKind, Format);
    Register<ScopeKind?>(ParseScopeKind, Format);
    Register<WrapKind?>(ParseWrapKind, Format);
    Register<NumberKind?>(ParseNumberKind, Format);
    Register<ZoomKind?>(ParseZoomKind, Format);
    Register<ProtectionKind?>(ParseProtectionKind, Format);
    Register<SequenceKind?>(ParseSequenceKind, Format);
    Register<SectionBreakType?>(ParseSectionBreakType, Format);
    Register<ThemeKind?>(ParseThemeKind, Format);
    Register<ElementKind?>(ParseElementKind, Format);
    Register<DashStyle2?>(ParseDashStyle2, Format);
    Register<Scale?>(ParseScale, Format);
  }

  /// <summary>
  /// Writes a border: the style attribute always, and the size, space and colour attributes only
  /// when the style compares numerically greater than Nil.
  /// </summary>
  private static void WriteValue(XElement element, XNamespace ns, Alignment4 border)
  {
    WriteAttribute<DashStyle3?>(element, ns, StringTable.GetString2(1267767519), border.GetStyle());
    if (border.GetStyle() > DashStyle3.Nil)
    {
      // Styles numerically from None to Inset have their width multiplied by 8 before truncation,
      // and other styles write the truncated width; for example, width 0.75 gives 6 inside that
      // range and 0 outside it.
      int size = border.GetStyle() >= DashStyle3.None && border.GetStyle() <= DashStyle3.Inset ? (int)(border.GetWidth() * 8.0) : (int)border.GetWidth();
      WriteAttribute<int>(element, ns, StringTable.GetString2(1267765162), size);
      // The int cast truncates toward zero, so a space of 2.9 is written as 2.
      WriteAttribute<int>(element, ns, StringTable.GetString2(1267761508), (int)border.GetSpace());
      WriteAttribute<Color2?>(element, ns, StringTable.GetString2(1267765153), border.GetColor());
    }
  }

  /// <summary>
  /// Writes a tab stop's kind and leader, then its position, passed through
  /// UnitConverter.FromPoints with UnitKind.Twip and truncated to an int.
  /// </summary>
  private static void WriteValue(XElement element, XNamespace ns, Breakpoint tab)
  {
    WriteAttribute<BreakKind?>(element, ns, StringTable.GetString2(1267767519), tab.GetKind());
    WriteAttribute<LeaderKind?>(element, ns, StringTable.GetString2(1267765149), tab.GetLeader());
    WriteAttribute<int>(element, ns, StringTable.GetString2(1267765128), (int)UnitConverter.FromPoints(tab.GetPosition(), UnitKind.Twip));
  }

  /// <summary>
  /// The unit attribute is written first, then a value attribute whose scaling depends on that
  /// unit.
  /// </summary>
  private static void WriteValue(XElement element, XNamespace ns, CellSize size)
  {
    WriteAttribute<DimensionUnit?>(element, ns, StringTable.GetString2(1267729112), size.GetUnit());
    switch (size.GetUnit())
    {
      case DimensionUnit.Percent:
        // Percent values are stored times 50, so 20.0 becomes 1000, and 33.33 becomes 1666 after
        // truncation.
        WriteAttribute<int?>(element, ns, StringTable.GetString2(1267767509), (int)(size.GetValue() * 50.0));
        break;
      case DimensionUnit.Twip:
        WriteAttribute<int>(element, ns, StringTable.GetString2(1267767509), (int)UnitConverter.FromPoints(size.GetValue(), UnitKind.Twip));
        break;
      default:
        // Auto, and any other unit, write 0 whatever value is stored.
        WriteAttribute<int>(element, ns, StringTable.GetString2(1267767509), 0);
        break;
    }
  }

  /// <summary>
  /// For Auto only the rule attribute is written; otherwise the value goes into the default-named
  /// attribute, passed through FromPoints with UnitKind.Twip and truncated.
  /// </summary>
  private static void WriteValue(XElement element, XNamespace ns, LineSpacing spacing)
  {
    WriteAttribute<AnchorRelation?>(element, ns, StringTable.GetString2(1267765118), spacing.GetRule());
    if (spacing.GetRule() != AnchorRelation.Auto)
    {
      WriteDefaultAttribute<int>(element, ns, (int)UnitConverter.FromPoints(spacing.GetValue(), UnitKind.Twip));
    }
  }

  /// <summary>
  /// Each flag becomes one bool attribute, and the last two are inverted, so a clear NoRowBands
  /// flag is written as true; for example, HeaderRow | NoRowBands writes true, false, false, false,
  /// false, true.
  /// </summary>
  private static void WriteValue(XElement element, XNamespace ns, TableLookFlags look)
  {
    WriteAttribute<bool>(element, ns, StringTable.GetString2(1267765098), (look & TableLookFlags.HeaderRow) == TableLookFlags.HeaderRow);
    WriteAttribute<bool>(element, ns, StringTable.GetString2(1267761362), (look & TableLookFlags.FirstColumn) == TableLookFlags.FirstColumn);
    WriteAttribute<bool>(element, ns, StringTable.GetString2(1267765080), (look & TableLookFlags.TotalRow) == TableLookFlags.TotalRow);
    WriteAttribute<bool>(element, ns, StringTable.GetString2(1267761341), (look & TableLookFlags.LastColumn) == TableLookFlags.LastColumn);
    WriteAttribute<bool>(element, ns, StringTable.GetString2(1267765071), !((look & TableLookFlags.NoRowBands) == TableLookFlags.NoRowBands));
    WriteAttribute<bool>(element, ns, StringTable.GetString2(1267765049), !((look & TableLookFlags.NoColumnBands) == TableLookFlags.NoColumnBands));
  }

  /// <summary>
  /// Writes only the width, passed through FromPoints with UnitKind.Twip and truncated; the int
  /// widens to int?, so Format(int?) writes it.
  /// </summary>
  private static void WriteValue(XElement element, XNamespace ns, WidthValue width)
  {
    WriteAttribute<int?>(element, ns, StringTable.GetString2(1267767509), (int)UnitConverter.FromPoints(width.GetWidth(), UnitKind.Twip));
  }

  /// <summary>
  /// Alignment4 has only a writer, so ReadElement&lt;Alignment4&gt; throws NotImplementedException;
  /// each reader named here is registered under its own type.
  /// </summary>
  private static void RegisterElementConverters()
  {
    RegisterElement<Alignment4>(null, WriteValue);
    RegisterElement<Breakpoint>(ReadBreakpoint, WriteValue);
    RegisterElement<CellSize>(ReadCellSize, WriteValue);
    RegisterElement<LineSpacing>(ReadLineSpacing, WriteValue);
    RegisterElement<TableLookFlags>(ReadTableLook, WriteValue);
    RegisterElement<WidthValue>(ReadWidthValue, WriteValue);
  }

  /// <summary>
  /// Looks up the parser for the exact type T, with no fallback between T and T?, and throws
  /// NotImplementedException for an unregistered type. The as cast cannot fail for a registered T,
  /// because Register stores a ParseDelegate&lt;T&gt; under typeof(T).
  /// </summary>
  public static T ParseValue<T>(string val)
  {
    Delegate parser;
    if (!parsers.TryGetValue(typeof(T), out parser))
    {
      throw new NotImplementedException();
    }
    return (parser as ParseDelegate<T>)(val);
  }

  /// <summary>
  /// Formatter counterpart of ParseValue; a type registered with a null formatter, such as
  /// TextFlow?, throws here.
  /// </summary>
  public static string FormatValue<T>(T val)
  {
    Delegate formatter;
    if (!formatters.TryGetValue(typeof(T), out formatter))
    {
      throw new NotImplementedException();
    }
    return (formatter as FormatDelegate<T>)(val);
  }

  /// <summary>
  /// A missing attribute returns default(T) before the registry is checked, which can differ from
  /// what parsing gives. For TextCase, a missing attribute gives the member with value 0 while
  /// unknown text gives Upper, and an unregistered T throws only when the attribute exists.
  /// </summary>
  public static T ReadOptionalAttribute<T>(XElement element, XNamespace ns, string name)
  {
    XAttribute attribute = element.Attribute(XName.Get(name, ns.NamespaceName));
    if (attribute == null)
    {
      return default(T);
    }
    Delegate parser;
    if (!parsers.TryGetValue(typeof(T), out parser))
    {
      throw new NotImplementedException();
    }
    return (parser as ParseDelegate<T>)(attribute.Value);
  }

  /// <summary>
  /// ReadOptionalAttribute with an attribute name outside any namespace.
  /// </summary>
  public static T ReadOptionalAttributeNoNs<T>(XElement element, string name)
  {
    XAttribute attribute = element.Attribute(XName.Get(name));
    if (attribute == null)
    {
      return default(T);
    }
    Delegate parser;
    if (!parsers.TryGetValue(typeof(T), out parser))
    {
      throw new NotImplementedException();
    }
    return (parser as ParseDelegate<T>)(attribute.Value);
  }

  /// <summary>
  /// Reads the attribute with the fixed default name in ns, the name WriteDefaultAttribute writes;
  /// a missing attribute gives default(T).
  /// </summary>
  public static T ReadDefaultAttribute<T>(XElement element, XNamespace ns)
  {
    XAttribute attribute = element.Attribute(XName.Get(StringTable.GetString2(1267767519), ns.NamespaceName));
    if (attribute == null)
    {
      return default(T);
    }
    Delegate parser;
    if (!parsers.TryGetValue(typeof(T), out parser))
    {
      throw new NotImplementedException();
    }
    return (parser as ParseDelegate<T>)(attribute.Value);
  }

  /// <summary>
  /// The default-named attribute with no namespace, paired with WritePlainAttribute.
  /// </summary>
  public static T ReadPlainAttribute<T>(XElement element)
  {
    XAttribute attribute = element.Attribute(XName.Get(StringTable.GetString2(1267767519)));
    if (attribute == null)
    {
      return default(T);
    }
    Delegate parser;
    if (!parsers.TryGetValue(typeof(T), out parser))
    {
      throw new NotImplementedException();
    }
    return (parser as ParseDelegate<T>)(attribute.Value);
  }

  /// <summary>
  /// Looks up a whole-element reader; the delegate gets the element itself and reads whichever
  /// attributes it needs.
  /// </summary>
  public static T ReadElement<T>(XElement element, XNamespace ns)
  {
    Delegate reader;
    if (!elementReaders.TryGetValue(typeof(T), out reader))
    {
      throw new NotImplementedException();
    }
    return (reader as ElementReadDelegate<T>)(element, ns);
  }

  /// <summary>
  /// The formatter runs before the element is touched, so an unregistered type throws without
  /// changing it. SetAttributeValue replaces an existing attribute of the same name, and removes it
  /// if the formatter returns null.
  /// </summary>
  public static void WriteAttribute<T>(XElement element, XNamespace ns, string name, T val)
  {
    Delegate formatter;
    if (!formatters.TryGetValue(typeof(T), out formatter))
    {
      throw new NotImplementedException();
    }
    string text = (formatter as FormatDelegate<T>)(val);
    element.SetAttributeValue(XName.Get(name, ns.NamespaceName), text);
  }

  /// <summary>
  /// WriteAttribute with an attribute name outside any namespace.
  /// </summary>
  public static void WriteAttributeNoNs<T>(XElement element, string name, T val)
  {
    Delegate formatter;
    if (!formatters.TryGetValue(typeof(T), out formatter))
    {
      throw new NotImplementedException();
    }
    string text = (formatter as FormatDelegate<T>)(val);
    element.SetAttributeValue(XName.Get(name), text);
  }

  /// <summary>
  /// Writes to the fixed default attribute name that ReadDefaultAttribute reads.
  /// </summary>
  public static void WriteDefaultAttribute<T>(XElement element, XNamespace ns, T val)
  {
    WriteAttribute<T>(element, ns, StringTable.GetString2(1267767519), val);
  }

  /// <summary>
  /// No-namespace version, paired with ReadPlainAttribute.
  /// </summary>
  public static void WritePlainAttribute<T>(XElement element, T val)
  {
    WriteAttributeNoNs<T>(element, StringTable.GetString2(1267767519), val);
  }

  /// <summary>
  /// The writer adds attributes to the element passed in; it does not create a child.
  /// </summary>
  public static void WriteElement<T>(XElement element, XNamespace ns, T val)
  {
    Delegate writer;
    if (!elementWriters.TryGetValue(typeof(T), out writer))
    {
      throw new NotImplementedException();
    }
    (writer as ElementWriteDelegate<T>)(element, ns, val);
  }

  /// <summary>
  /// Builds the child and fills its attribute before adding it to parent, so a missing formatter
  /// throws before parent changes. The returned child lets callers add more attributes.
  /// </summary>
  public static XElement AddChildWithAttribute<T>(XElement parent, XNamespace ns, string elementName, string attributeName, T val)
  {
    XElement child = new XElement(XName.Get(elementName, ns.NamespaceName));
    WriteAttribute<T>(child, ns, attributeName, val);
    parent.Add(child);
    return child;
  }

  /// <summary>
  /// AddChildWithAttribute with element and attribute names outside any namespace.
  /// </summary>
  public static XElement AddChildNoNs<T>(XElement parent, string elementName, string attributeName, T val)
  {
    XElement child = new XElement(XName.Get(elementName));
    WriteAttributeNoNs<T>(child, attributeName, val);
    parent.Add(child);
    return child;
  }

  /// <summary>
  /// AddChildWithAttribute using the default attribute name.
  /// </summary>
  public static XElement AddDefaultChild<T>(XElement parent, XNamespace ns, string elementName, T val)
  {
    XElement child = new XElement(XName.Get(elementName, ns.NamespaceName));
    WriteAttribute<T>(child, ns, StringTable.GetString2(1267767519), val);
    parent.Add(child);
    return child;
  }

  /// <summary>
  /// A child with no namespace and the default attribute name.
  /// </summary>
  public static XElement AddPlainChild<T>(XElement parent, string elementName, T val)
  {
    XElement child = new XElement(XName.Get(elementName));
    WriteAttributeNoNs<T>(child, StringTable.GetString2(1267767519), val);
    parent.Add(child);
    return child;
  }

  /// <summary>
  /// Fills the child through the registered element writer, such as the border or tab writers
  /// above, before attaching it to parent.
  /// </summary>
  public static XElement AddElementChild<T>(XElement parent, XNamespace ns, string elementName, T val)
  {
    XElement child = new XElement(XName.Get(elementName, ns.NamespaceName));
    WriteElement<T>(child, ns, val);
    parent.Add(child);
    return child;
  }

  /// <summary>
  /// Delegate shapes held by the registries; each registry stores them as Delegate, and the generic
  /// methods cast back using T.
  /// </summary>
  private delegate T ParseDelegate<T>(string val);
  private delegate T ElementReadDelegate<T>(XElement element, XNamespace ns);
  private delegate string FormatDelegate<T>(T val);
  private delegate void ElementWriteDelegate<T>(XElement element, XNamespace ns, T val);
}
