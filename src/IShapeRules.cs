/// <summary>
/// Marks a class that chooses by the wavelet filter types (Slot.W9X7, Slot.W5X3).
/// </summary>
internal interface IShapeRules
{
}
