/*
 * Holds the common settings of an element-bound item: four flags (enabled, locked, hidden,
 * read-only), five text fields, and the owner passed to the constructor. Every string setter,
 * including mtx, turns null into an empty string, so the text getters never return null.
 * Subclasses must implement Initialize and may override the two Core hooks, which GetRawValue,
 * GetDisplayValue and ToString go through. CopyFrom moves settings from another holder through the
 * same setters.
 */
using System;

internal abstract class PropertyHolderBase
{
    private bool enabled;
    private bool locked;
    private string label;
    private string description;
    /// <summary>
    /// Assigned only in the constructor and readonly, so GetOwner keeps returning the reference
    /// given at construction.
    /// </summary>
    private readonly ElementWrapper owner;
    private string title;
    private bool hidden;
    private bool readOnly;
    private string caption;
    private string tooltip;

    public abstract void Initialize();

    /// <summary>
    /// The five strings start empty rather than null; the flags keep their default of false.
    /// </summary>
    internal PropertyHolderBase(ElementWrapper element)
    {
        owner = element;
        label = string.Empty;
        description = string.Empty;
        title = string.Empty;
        caption = string.Empty;
        tooltip = string.Empty;
    }

    public bool GetEnabled()
    {
        bool value = enabled;
        return value;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool GetLocked()
    {
        bool value = locked;
        return value;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public string GetLabel()
    {
        string value = label;
        return value;
    }

    /// <summary>Sets the form field's name.</summary>
    public void mtx(string value)
    {
        // Stores the value in label, the field GetLabel returns and CopyFrom reads.
        label = value == null ? string.Empty : value;
    }

    public string GetDescription()
    {
        string value = description;
        return value;
    }

    public void SetDescription(string value)
    {
        description = value == null ? string.Empty : value;
    }

    public ElementWrapper GetOwner()
    {
        ElementWrapper value = owner;
        return value;
    }

    public string GetTitle()
    {
        string value = title;
        return value;
    }

    public void SetTitle(string value)
    {
        title = value == null ? string.Empty : value;
    }

    public bool GetHidden()
    {
        bool value = hidden;
        return value;
    }

    public void SetHidden(bool value)
    {
        hidden = value;
    }

    public bool GetReadOnly()
    {
        bool value = readOnly;
        return value;
    }

    public void SetReadOnly(bool value)
    {
        readOnly = value;
    }

    public string GetCaption()
    {
        string value = caption;
        return value;
    }

    public void SetCaption(string value)
    {
        caption = value == null ? string.Empty : value;
    }

    public string GetTooltip()
    {
        string value = tooltip;
        return value;
    }

    public void SetTooltip(string value)
    {
        tooltip = value == null ? string.Empty : value;
    }

    /// <summary>
    /// Base returns null; subclasses override to supply the value GetRawValue hands back.
    /// </summary>
    protected virtual object GetRawValueCore()
    {
        return null;
    }

    public object GetRawValue()
    {
        object value = GetRawValueCore();
        return value;
    }

    protected virtual object GetDisplayValueCore()
    {
        return null;
    }

    public object GetDisplayValue()
    {
        object value = GetDisplayValueCore();
        return value;
    }

    /// <summary>
    /// Sealed, so every subclass's text comes from GetDisplayValueCore: a display value of 42 gives
    /// "42", and null gives an empty string.
    /// </summary>
    public sealed override string ToString()
    {
        object value = GetDisplayValue();
        bool hasValue = value != null;
        string text;
        if (hasValue)
        {
            text = value.ToString();
        }
        else
        {
            text = string.Empty;
        }

        return text;
    }

    /// <summary>
    /// Copies through the setters so null handling still applies; owner is not copied, and a null
    /// source throws NullReferenceException on the first getter call.
    /// </summary>
    internal virtual void CopyFrom(PropertyHolderBase source)
    {
        SetEnabled(source.GetEnabled());
        SetLocked(source.GetLocked());
        mtx(source.GetLabel());
        SetDescription(source.GetDescription());
        SetTitle(source.GetTitle());
        SetHidden(source.GetHidden());
        SetReadOnly(source.GetReadOnly());
        SetCaption(source.GetCaption());
        SetTooltip(source.GetTooltip());
        SetReadOnly(source.GetReadOnly());
    }
}
