/*
 * Holds a 2D affine transform as six doubles (m11, m12, m21, m22, offsetX, offsetY) and maps a
 * point by x' = x*m11 + y*m21 + offsetX, y' = x*m12 + y*m22 + offsetY. Rotate, Translate and Scale
 * each build a small matrix and pass it to Multiply with append false. That puts the new step
 * before the existing transform when points are mapped. Multiply overwrites the elements in place,
 * so instances are mutable and Clone is needed for an independent copy.
 */
using System;

internal sealed class Matrix2D : IEquatable<Matrix2D>
{
    /// <summary>
    /// Always six entries; indices 4 and 5 hold the translation.
    /// </summary>
    private double[] elements;

    public Matrix2D()
        : this(1d, 0d, 0d, 1d, 0d, 0d)
    {
    }

    public Matrix2D(double m11, double m12, double m21, double m22, double offsetX, double offsetY)
        : base()
    {
        this.elements = new double[] { m11, m12, m21, m22, offsetX, offsetY };
    }

    public Matrix2D(double offsetX, double offsetY)
        : this(1d, 0d, 0d, 1d, offsetX, offsetY)
    {
    }

    public bool IsIdentity()
    {
        return this.elements[0] == 1d && this.elements[1] == 0d && this.elements[2] == 0d
            && this.elements[3] == 1d && this.elements[4] == 0d && this.elements[5] == 0d;
    }

    public double OffsetX()
    {
        return this.elements[4];
    }

    public double OffsetY()
    {
        return this.elements[5];
    }

    /// <summary>
    /// Valid indices are 0 to 5; any other index makes the array access throw.
    /// </summary>
    public double this[int index]
    {
        get
        {
            return this.elements[index];
        }
    }

    /// <summary>
    /// append true computes this × other, so other's step is applied after this one; false computes
    /// other × this. For example, with this = scale(2,2) and other = translate(1,0), appending maps
    /// (1,0) to (3,0), while prepending maps it to (4,0).
    /// </summary>
    public void Multiply(Matrix2D other, bool append)
    {
        double[] left;
        double[] right;
        if (append)
        {
            left = this.elements;
            right = other.elements;
        }
        else
        {
            left = other.elements;
            right = this.elements;
        }

        // All six results go into locals before anything is written, because left or right is
        // this.elements and early writes would corrupt later terms.
        double m11 = (left[0] * right[0]) + (left[1] * right[2]);
        double m12 = (left[0] * right[1]) + (left[1] * right[3]);
        double m21 = (left[2] * right[0]) + (left[3] * right[2]);
        double m22 = (left[2] * right[1]) + (left[3] * right[3]);
        double dx = ((left[4] * right[0]) + (left[5] * right[2])) + right[4];
        double dy = ((left[4] * right[1]) + (left[5] * right[3])) + right[5];
        this.elements[0] = m11;
        this.elements[1] = m12;
        this.elements[2] = m21;
        this.elements[3] = m22;
        this.elements[4] = dx;
        this.elements[5] = dy;
    }

    public void Rotate(double angle)
    {
        // The angle is in degrees; zero and NaN leave the matrix unchanged.
        if (angle == 0d || double.IsNaN(angle))
        {
            return;
        }

        // For 90 degrees, cos is about 0 and sin is 1, so the rotation matrix maps (1,0) to about
        // (0,1).
        double cos = Math.Cos((angle * 3.141592653589793) / 180d);
        double sin = Math.Sin((angle * 3.141592653589793) / 180d);
        this.Multiply(new Matrix2D(cos, sin, -sin, cos, 0d, 0d), false);
    }

    public void RotateAround(double angle, Point3 center)
    {
        // Each call prepends, so points are moved by -center first, then rotated, then moved back,
        // turning around center.
        this.Translate(center.GetX(), center.GetY());
        this.Rotate(angle);
        this.Translate(-center.GetX(), -center.GetY());
    }

    public void Translate(double offsetX, double offsetY)
    {
        this.Multiply(new Matrix2D(offsetX, offsetY), false);
    }

    public void Scale(double scaleX, double scaleY)
    {
        this.Multiply(new Matrix2D(scaleX, 0d, 0d, scaleY, 0d, 0d), false);
    }

    public Point3 Transform(Point3 point)
    {
        return new Point3(
            ((point.GetX() * this.elements[0]) + (point.GetY() * this.elements[2])) + this.elements[4],
            ((point.GetX() * this.elements[1]) + (point.GetY() * this.elements[3])) + this.elements[5]);
    }

    public Point3[] TransformAll(Point3[] points)
    {
        Point3[] result = new Point3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            result[i] = this.Transform(points[i]);
        }

        return result;
    }

    public Matrix2D Clone()
    {
        return new Matrix2D(this.elements[0], this.elements[1], this.elements[2], this.elements[3], this.elements[4], this.elements[5]);
    }

    public override int GetHashCode()
    {
        int hash = 1;
        for (int i = 0; i < 6; i++)
        {
            // Folds all six element hashes in order with a factor of 31.
            hash = (31 * hash) + this.elements[i].GetHashCode();
        }

        return hash;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is Matrix2D))
        {
            return false;
        }

        // The reference check lets a matrix equal itself even when it holds NaN, which == below
        // would reject.
        if ((object)this == obj)
        {
            return true;
        }

        Matrix2D other = (Matrix2D)obj;
        for (int i = 0; i < 6; i++)
        {
            if (!(this[i] == other[i]))
            {
                return false;
            }
        }

        return true;
    }

    public bool Equals(Matrix2D other)
    {
        // A null or non-Matrix2D argument yields false through the is test in the override.
        return ((object)this).Equals((object)other);
    }

    public override string ToString()
    {
        // Elements are joined with this separator using the default ToString of each double.
        string separator = StringTable.GetString2(1267884061);
        return this.elements[0].ToString() + separator + this.elements[1].ToString() + separator
            + this.elements[2].ToString() + separator + this.elements[3].ToString() + separator
            + this.elements[4].ToString() + separator + this.elements[5].ToString();
    }
}
