using System;

/// <summary>
/// What the content laid out so far holds (ArrangeContext.Flags).
/// </summary>
[Flags]
internal enum LayoutFlags2
{
    None = 0,
    /// <summary>A page count or page reference field: the line is laid out again when painted.</summary>
    PageDependent = 1,
    /// <summary>A sequence (caption numbering) field.</summary>
    HasSequenceFields = 2,
    /// <summary>Layout is inside a list label.</summary>
    InListLabel = 4,
}
