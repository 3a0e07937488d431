/// <summary>
/// Text field with getters and setters for name, value and format, whose text can be set from a
/// string or a ChildList.
/// </summary>
internal interface ITextField {
    void SetText(string text);
    string GetName();
    void SetName(string name);
    string GetValue();
    void SetValue(string value);
    string GetFormat();
    void SetFormat(string format);
    void SetTextFrom(ChildList children);
}
