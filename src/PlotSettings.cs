using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed partial class PlotSettings : ExportOptions
{
  private pr renderer;
  private axa tuner;
  private cyt mode;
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
  private PlotSettings.daa layout;

  /// <summary>
  /// Defaults go through the setters, so padding and divisions are clamped and weights start as an
  /// empty array, not null.
  /// </summary>
  public PlotSettings()
  {
    this.renderer = new pr();
    this.tuner = new axa();
    this.SetEnabled(false);
    this.SetMode(cyt.XPAR24);
    this.SetShowGrid(true);
    this.SetLocked(false);
    this.SetReadOnly(false);
    this.SetPadding(0);
    this.SetDivisions(int.MaxValue);
    this.SetAngle(90);
    this.SetLayout(PlotSettings.daa.IT00);
    this.SetOptions(new BuildOptions());
  }

  [SpecialName]
  internal override DocumentWriterBase CreateNode()
  {
    DocumentWriterBase writer = (DocumentWriterBase) new PdfWriter();
    return writer;
  }

  /// <summary>
  /// True only for the eight rotcw270 modes. Every other mode, including the default XPAR24, gives
  /// false.
  /// </summary>
  internal bool IsAdvancedMode()
  {
    bool rotated = this.mode == cyt.rotcw270XPAR24Size || this.mode == cyt.rotcw270Span96Size || this.mode == cyt.rotcw270XPAR18Size || this.mode == cyt.rotcw270XPAR19Size || this.mode == cyt.rotcw270XPAR21Size || this.mode == cyt.rotcw270XPAR23Size || this.mode == cyt.rotcw270XPAR26Size || this.mode == cyt.rotcw270XPAR28Size;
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
    return StringTable.GetString2(1268128978);
  }

  public pr Renderer()
  {
    pr value = this.renderer;
    return value;
  }

  public axa Tuner()
  {
    axa value = this.tuner;
    return value;
  }

  public cyt Mode()
  {
    cyt value = this.mode;
    return value;
  }

  public void SetMode(cyt value)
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
  /// Negative padding becomes 0. Any change resets the weights to an empty array, so set weights
  /// after padding or divisions.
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
  /// Values below 1 become 1, so 0 or -5 store 1. Weights are reset here too.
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
  /// Null is stored as an empty array, so Weights never returns null. A negative entry throws
  /// IndexOutOfRangeException and keeps the previous weights. The array is kept by reference, not
  /// copied.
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

  public PlotSettings.daa Layout()
  {
    return this.layout;
  }

  public void SetLayout(PlotSettings.daa value)
  {
    this.layout = value;
  }
}
