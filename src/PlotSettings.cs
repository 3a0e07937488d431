/*
 * Holds PDF export settings: encryption and signature settings objects created once in the
 * constructor, a conformance mode, four flags, padding, divisions, a weights array, build options,
 * an angle and a picture compression value. The constructor sets its defaults through the setters,
 * so their clamping applies. SetPadding and SetDivisions each reset weights, so weights must be
 * set after those two. CreateNode returns a new PdfWriter, and IsAdvancedMode reports whether the
 * mode is one of the PDF/A levels.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed partial class PlotSettings : ExportOptions
{
  private EncryptionSettings renderer;
  private SignatureSettings tuner;
  private PdfConformance mode;
  private bool enabled;
  private bool showGrid;
  private bool locked;
  private bool readOnly;
  private int padding;
  private int divisions;
  private int[] weights;
  private BuildOptions options;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int angle;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private PlotSettings.PictureCompression layout;

  /// <summary>
  /// After construction, weights is an empty array rather than null, divisions is int.MaxValue,
  /// angle is 90 and the grid is shown.
  /// </summary>
  public PlotSettings()
  {
    this.renderer = new EncryptionSettings();
    this.tuner = new SignatureSettings();
    this.SetEnabled(false);
    this.SetMode(PdfConformance.None);
    this.SetShowGrid(true);
    this.SetLocked(false);
    this.SetReadOnly(false);
    this.SetPadding(0);
    this.SetDivisions(int.MaxValue);
    this.SetAngle(90);
    this.SetLayout(PlotSettings.PictureCompression.IT00);
    this.SetOptions(new BuildOptions());
  }

  [SpecialName]
  internal override DocumentWriterBase CreateNode()
  {
    DocumentWriterBase writer = (DocumentWriterBase) new PdfWriter();
    return writer;
  }

  /// <summary>
  /// True only for the eight PDF/A modes listed (1a, 1b, 2a, 2b, 2u, 3a, 3b, 3u); None and any
  /// other value give false.
  /// </summary>
  internal bool IsAdvancedMode()
  {
    bool rotated = this.mode == PdfConformance.PdfA1a || this.mode == PdfConformance.PdfA1b || this.mode == PdfConformance.PdfA2a || this.mode == PdfConformance.PdfA2b || this.mode == PdfConformance.PdfA2u || this.mode == PdfConformance.PdfA3a || this.mode == PdfConformance.PdfA3b || this.mode == PdfConformance.PdfA3u;
    bool result;
    if (rotated)
    {
      result = true;
    }
    else
    {
      result = false;
    }
    return result;
  }

  [SpecialName]
  public override string Label()
  {
    // Label text is looked up in StringTable by numeric key rather than stored inline.
    return StringTable.GetString2(1268128978);
  }

  public EncryptionSettings Renderer()
  {
    EncryptionSettings value = this.renderer;
    return value;
  }

  public SignatureSettings Tuner()
  {
    SignatureSettings value = this.tuner;
    return value;
  }

  public PdfConformance Mode()
  {
    PdfConformance value = this.mode;
    return value;
  }

  public void SetMode(PdfConformance value)
  {
    this.mode = value;
  }

  public bool IsEnabled()
  {
    bool value = this.enabled;
    return value;
  }

  public void SetEnabled(bool value)
  {
    this.enabled = value;
  }

  public bool ShowGrid()
  {
    bool value = this.showGrid;
    return value;
  }

  public void SetShowGrid(bool value)
  {
    this.showGrid = value;
  }

  public bool IsLocked()
  {
    bool value = this.locked;
    return value;
  }

  public void SetLocked(bool value)
  {
    this.locked = value;
  }

  public bool IsReadOnly()
  {
    bool value = this.readOnly;
    return value;
  }

  public void SetReadOnly(bool value)
  {
    this.readOnly = value;
  }

  public int Padding()
  {
    int value = this.padding;
    return value;
  }

  /// <summary>
  /// Negative values become 0, so -5 stores 0; every call also discards the current weights.
  /// </summary>
  public void SetPadding(int value)
  {
    this.padding = value < 0 ? 0 : value;
    this.SetWeights((int[]) null);
  }

  public int Divisions()
  {
    int value = this.divisions;
    return value;
  }

  /// <summary>
  /// Values below 1 become 1, so 0 or -3 store 1; weights are discarded, as in SetPadding.
  /// </summary>
  public void SetDivisions(int value)
  {
    this.divisions = value < 1 ? 1 : value;
    this.SetWeights((int[]) null);
  }

  public int[] Weights()
  {
    int[] value = this.weights;
    return value;
  }

  /// <summary>
  /// Null is stored as an empty array. Every entry is checked before assignment, so a negative one
  /// throws IndexOutOfRangeException and leaves the previous weights in place. A valid array is
  /// kept by reference, not copied.
  /// </summary>
  public void SetWeights(int[] value)
  {
    bool isNull = value == null;
    if (isNull)
    {
      value = new int[0];
    }
    int index = 0;
    while (index < value.Length)
    {
      bool negative = value[index] < 0;
      if (negative)
      {
        throw new IndexOutOfRangeException();
      }
      ++index;
    }
    this.weights = value;
  }

  public BuildOptions Options()
  {
    return this.options;
  }

  public void SetOptions(BuildOptions value)
  {
    this.options = value;
  }

  public int Angle()
  {
    return this.angle;
  }

  public void SetAngle(int value)
  {
    this.angle = value;
  }

  public PlotSettings.PictureCompression Layout()
  {
    return this.layout;
  }

  public void SetLayout(PlotSettings.PictureCompression value)
  {
    this.layout = value;
  }
}
