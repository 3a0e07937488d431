/// <summary>
/// A setter contract: orientation, page order and first page number are typed, and the other
/// setters are overloaded on double, string, bool, int, an int pair or four ints. IsEnabled and
/// IsVisible read state back.
/// </summary>
internal interface PrintSettingsBase
{
    void SetValue(PaperOrientation orientation);
    void SetValue(PrintScaling scaling);
    void SetValue(FirstPageNumber firstPage);
    void SetValue(double value);
    void SetRange(double value);
    void SetOffset(double value);
    void SetAlignment(double value);
    void SetMargin(double value);
    void SetEnabled(double value);
    void SetValue(string value);
    void SetRange(string value);
    void SetOffset(string value);
    void SetAlignment(string value);
    void SetMargin(string value);
    void SetEnabled(string value);
    void SetValue(bool value);
    void SetRange(bool value);
    void SetValue(int value);
    void SetRange(int value);
    void SetOffset(int value);
    void SetOffset(bool value);
    void SetAlignment(bool value);
    void SetMargin(bool value);
    void SetHeader(string value);
    void SetLabel(string value);
    void SetText(string value);
    void SetAlignment(int value);
    void SetValue(int first, int second);
    void SetMargin(int value);
    void SetRange(int first, int second);
    /// <summary>
    /// The four values come in left, top, right, bottom order.
    /// </summary>
    void SetValue(int left, int top, int right, int bottom);
    void SetEnabled(bool value);
    bool IsEnabled();
    void SetHeader(bool value);
    bool IsVisible();
    void SetLabel(bool value);
}
