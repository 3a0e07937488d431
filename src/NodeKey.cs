/// <summary>
/// Factory for Padding, Alignment2 and Direction2 objects.
/// </summary>
internal interface NodeKey {
    Padding CreateParagraph();
    Alignment2 CreateAlignment();
    Direction2 CreateList();
}
