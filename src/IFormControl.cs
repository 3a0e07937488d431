/// <summary>
/// Form control contract: sets a tag and an enabled state, and gets or sets code.
/// </summary>
internal interface IFormControl {
    void SetTag(string tag);
    string GetCode();
    void SetCode(string code);
    void SetEnabled(bool enabled);
}
