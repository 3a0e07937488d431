/// <summary>
/// Wraps a fixed array of properties and answers lookups by key with a linear scan, where Find
/// returns the first match in array order or null. The typed getters build on Find: each casts the
/// match to one concrete property class and returns its value. When the key is absent they fall
/// back to 0, null or false, except GetDate, which throws. FindAll and GetPresentKeys scan twice,
/// counting matches first so the result array is sized exactly.
/// </summary>
internal sealed class PropertyBag
{
    /// <summary>
    /// Stored as passed rather than copied, and GetItems hands out this same array, so changes made
    /// through either reference show here.
    /// </summary>
    private readonly Property[] properties;
    internal PropertyBag(Property[] items)
    {
        properties = items;
    }

    public Property Find(PropertyKey key)
    {
        for (int index = 0; index < properties.Length; index++)
        {
            // When keys repeat, only the earliest entry is returned here, while FindAll returns
            // every match.
            if (properties[index].GetKey() == key)
                return properties[index];
        }
        return null;
    }

    public bool Contains(PropertyKey key)
    {
        return Find(key) != null;
    }

    public Property[] FindAll(PropertyKey key)
    {
        int count = 0;
        for (int index = 0; index < properties.Length; index++)
        {
            if (properties[index].GetKey() == key)
                count++;
        }
        // For example, three entries of which two match give count 2, and the second pass fills
        // positions 0 and 1 in the original order.
        Property[] array = new Property[count];
        int position = 0;
        for (int index = 0; index < properties.Length; index++)
        {
            if (properties[index].GetKey() == key)
                array[position++] = properties[index];
        }
        return array;
    }

    public ElementProperty[] GetAllTyped()
    {
        Property[] found = FindAll(PropertyKey.Element);
        ElementProperty[] array = new ElementProperty[found.Length];
        for (int index = 0; index < found.Length; index++)
        {
            // The cast throws InvalidCastException if an entry keyed Element is not an
            // ElementProperty.
            array[index] = (ElementProperty)found[index];
        }
        return array;
    }

    public long GetLongProperty()
    {
        Property found = Find(PropertyKey.Timestamp);
        // A missing timestamp reads as 0, so callers cannot tell it apart from a stored zero.
        long value = found == null ? 0 : ((TimestampProperty)found).GetValue();
        return value;
    }

    public bool HasDate()
    {
        bool present = Find(PropertyKey.Date) != null;
        return present;
    }

    public System.DateTime GetDate()
    {
        Property found = Find(PropertyKey.Date);
        // Unlike the numeric getters, absence is an error here, and HasDate lets callers check
        // first.
        if (found == null)
            throw new MissingPropertyException(StringTable.GetString2(1267756249));
        System.DateTime value = ((DateProperty)found).GetValue();
        return value;
    }

    public long GetCounter()
    {
        Property found = Find(PropertyKey.Counter);
        long value = found == null ? 0 : ((CounterProperty)found).GetValue();
        return value;
    }

    public long GetDuration()
    {
        Property found = Find(PropertyKey.Duration);
        long value = found == null ? 0 : ((DurationProperty)found).GetValue();
        return value;
    }

    public int[] GetRangeValues()
    {
        Property found = Find(PropertyKey.RangeValues);
        // An absent array comes back as null rather than empty, so callers must check for null.
        int[] array = found == null ? null : ((IntArrayProperty)found).GetValues();
        return array;
    }

    public int[] GetIndexValues()
    {
        Property found = Find(PropertyKey.IndexValues);
        int[] values = found == null ? null : ((IntArrayProperty)found).GetValues();
        return values;
    }

    public int[] GetOffsets()
    {
        Property found = Find(PropertyKey.Offsets);
        int[] values = found == null ? null : ((IntArrayProperty)found).GetValues();
        return values;
    }

    public int GetInt()
    {
        Property found = Find(PropertyKey.Int);
        int value = found == null ? 0 : ((Int32Property)found).GetValue();
        return value;
    }

    public string GetString()
    {
        Property found = Find(PropertyKey.svn);
        string text = found == null ? null : ((StringProperty)found).ToLatin1String();
        return text;
    }

    public bool GetFlag()
    {
        Property found = Find(PropertyKey.Flag);
        // The short-circuit && skips the cast when the flag is absent, which yields false.
        bool value = found != null && ((FlagProperty)found).GetValue();
        return value;
    }

    public PropertyKey[] GetPresentKeys()
    {
        int count = 0;
        for (int index = 0; index < properties.Length; index++)
        {
            // This counts entries that report IsPresent, not distinct keys, so a key can appear
            // more than once in the result.
            if (properties[index].IsPresent())
                count++;
        }
        PropertyKey[] array = new PropertyKey[count];
        count = 0;
        for (int index = 0; index < properties.Length; index++)
        {
            if (properties[index].IsPresent())
                array[count++] = properties[index].GetKey();
        }
        return array;
    }

    /// <summary>
    /// Count and Length both report the raw array length, including entries that are not present.
    /// </summary>
    public int Count()
    {
        int count = properties.Length;
        return count;
    }

    public int Length()
    {
        return properties.Length;
    }

    internal Property[] GetItems()
    {
        return properties;
    }
}
