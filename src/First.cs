/*
 * Stores a combo box's items plus a plain and an optional index, and answers the base class's raw
 * and display hooks from them. The raw value reads only the optional index, while the display
 * value falls back to the plain index. Out-of-range indices give null or an empty string rather
 * than throwing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Properties of a combo box: its items, the selected index and an optional override index.
/// </summary>
internal sealed class ComboBoxProperties : PropertyHolderBase
{
    private int index;
    private List<string> items;
    private int? optionalIndex;

    internal ComboBoxProperties(ElementWrapper element)
        : base(element)
    {
        items = new List<string>();
    }

    public int Index()
    {
        return index;
    }

    public void rxm(int value)
    {
        index = value;
    }

    public IList<string> ajit()
    {
        return items;
    }

    public int? OptionalIndex()
    {
        return optionalIndex;
    }

    public void rxm(int? value)
    {
        optionalIndex = value;
    }

    protected override object GetRawValueCore()
    {
        var result = GetSelectedItem();
        return result;
    }

    /// <summary>
    /// Example: with items ["a","b"], optional index null and index 1, this returns null while
    /// GetSelectedText returns "b".
    /// </summary>
    public string GetSelectedItem()
    {
        if (OptionalIndex().HasValue)
        {
            var selected = OptionalIndex().GetValueOrDefault();

            if (selected >= 0 && selected < items.Count)
            {
                return items[selected];
            }
        }

        return null;
    }

    protected override object GetDisplayValueCore()
    {
        var result = GetSelectedText();
        return result;
    }

    public string GetSelectedText()
    {
        if (OptionalIndex().HasValue)
        {
            var selected = OptionalIndex().GetValueOrDefault();

            if (selected >= 0 && selected < items.Count)
            {
                return items[selected];
            }
        }

        // Reached when the optional index is unset or out of range.
        if (Index() >= 0 && Index() < items.Count)
        {
            return items[Index()];
        }

        return string.Empty;
    }

    public override void Initialize()
    {
        // Clears only the override; index and items keep their values.
        optionalIndex = default(int?);
    }

    internal override void CopyFrom(PropertyHolderBase baseline)
    {
        base.CopyFrom(baseline);
        var properties = (ComboBoxProperties)(object)baseline;
        index = properties.index;
        // Appends, so any items already in this list stay ahead of the copied ones.
        items.AddRange(properties.items);
        optionalIndex = properties.optionalIndex;
    }
}

