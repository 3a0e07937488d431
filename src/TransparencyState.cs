/// <summary>
/// Writes the state as one numbered dictionary object through the PdfWriter. A fixed entry comes
/// first, then one entry each for FillAlpha and StrokeAlpha, written only when set. Each alpha is
/// divided by 255, so 51 is written as 0.2.
/// </summary>
internal sealed class TransparencyState : GraphicsState {
    public TransparencyState(int capacity) : base(capacity) {
    }

    public override void WriteTo(PdfWriter stream) {
        stream.BeginObject(GetObjectNumber());
        stream.BeginDictionary();
        stream.WriteLine(StringTable.GetString2(1268131649));
        bool flag = FillAlpha.HasValue;
        if (flag) {
            stream.WriteLine(string.Format(StringTable.GetString2(1268131626), PdfWriter.FormatShortReal((double)FillAlpha.Value / 255.0)));
        }
        bool flag2 = StrokeAlpha.HasValue;
        if (flag2) {
            stream.WriteLine(string.Format(StringTable.GetString2(1268131620), PdfWriter.FormatShortReal((double)StrokeAlpha.Value / 255.0)));
        }
        stream.EndDictionary();
        stream.EndObject();
    }
    public int? FillAlpha;
    public int? StrokeAlpha;
}
