using System;

/// <summary>
/// Thrown where a JPEG 2000 file's colour description (its JP2 header boxes) cannot be used.
/// </summary>
internal sealed class MatrixException : Exception
{
    public MatrixException(string message)
        : base(message)
    {
    }
}
