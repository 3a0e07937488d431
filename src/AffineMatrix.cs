using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// A PDF transformation matrix [a b c d e f], kept as the 3×3 matrix
/// [a b 0; c d 0; e f 1] that a row vector (x y 1) is multiplied by.
/// </summary>
internal sealed class AffineMatrix
{
    private readonly float[] values;

    public AffineMatrix() : this(1, 0, 0, 1, 0, 0)
    {
    }

    public AffineMatrix(float a, float b, float c, float d, float e, float f)
    {
        values = new float[] { a, b, 0, c, d, 0, e, f, 1 };
    }

    /// <summary>The entry at row index / 3, column index % 3.</summary>
    public float this[int index]
    {
        get { return values[index]; }
    }

    /// <summary>
    /// This matrix followed by other: a point is mapped by this matrix first.
    /// </summary>
    public AffineMatrix Multiply(AffineMatrix other)
    {
        float[] m = values, n = other.values;
        return new AffineMatrix(
            m[0] * n[0] + m[1] * n[3], m[0] * n[1] + m[1] * n[4],
            m[3] * n[0] + m[4] * n[3], m[3] * n[1] + m[4] * n[4],
            m[6] * n[0] + m[7] * n[3] + n[6], m[6] * n[1] + m[7] * n[4] + n[7]);
    }

    /// <summary>How much the matrix stretches the x axis.</summary>
    public float pqd()
    {
        return (float)Math.Sqrt(values[0] * values[0] + values[1] * values[1]);
    }

    /// <summary>How much the matrix stretches the y axis.</summary>
    public float pqe()
    {
        return (float)Math.Sqrt(values[3] * values[3] + values[4] * values[4]);
    }

    public PointF Transform(float x, float y)
    {
        return new PointF(x * values[0] + y * values[3] + values[6], x * values[1] + y * values[4] + values[7]);
    }

    /// <summary>The row vector (x y w) times the matrix.</summary>
    public HomogeneousVector TransformVector(HomogeneousVector v)
    {
        return new HomogeneousVector(v[0] * values[0] + v[1] * values[3] + v[2] * values[6], v[0] * values[1] + v[1] * values[4] + v[2] * values[7], v[2]);
    }

    public System.Drawing.Drawing2D.Matrix ToMatrix()
    {
        return new System.Drawing.Drawing2D.Matrix(values[0], values[1], values[3], values[4], values[6], values[7]);
    }
}
