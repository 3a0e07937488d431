using System;

/// <summary>
/// A worksheet as its collection hands it out: its tab position and name, visibility and
/// selection.
/// </summary>
internal interface IPropertyBag
{
    int GetPosition();
    /// <summary>Renames the sheet.</summary>
    void SetText(String text);
    void SetVisible(bool value);
    void SetHidden(bool value);
    void SetSelected(bool value);
    bool IsSelected();
}
