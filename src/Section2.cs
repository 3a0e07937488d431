/// <summary>
/// The domain parameters of an elliptic-curve key: the curve, its base point G, the order n of G
/// and the cofactor h.
/// </summary>
internal sealed class Section2
{
	private readonly KeySource curve;

	private readonly LayoutResult g;

	private readonly BigNumber n;

	private readonly BigNumber h;

	public Section2(KeySource curve, LayoutResult g, BigNumber n) : this(curve, g, n, BigNumber.One)
	{
	}

	public Section2(KeySource curve, LayoutResult g, BigNumber n, BigNumber h)
	{
		if (curve == null || g == null || n == null || h == null)
		{
			throw new System.ArgumentNullException(curve == null ? "curve" : g == null ? "g" : n == null ? "n" : "h");
		}
		this.curve = curve;
		this.g = g;
		this.n = n;
		this.h = h;
	}

	public KeySource GetCurve()
	{
		return curve;
	}

	/// <summary>
	/// The base point G.
	/// </summary>
	public LayoutResult alpo()
	{
		return g;
	}

	/// <summary>
	/// The order n of G.
	/// </summary>
	public BigNumber alpp()
	{
		return n;
	}

	/// <summary>
	/// The cofactor h.
	/// </summary>
	public BigNumber adlb()
	{
		return h;
	}

	public override bool Equals(object obj)
	{
		Section2 other = obj as Section2;
		return other != null && curve.Equals(other.curve) && g.Equals(other.g) && n.Equals(other.n) && h.Equals(other.h);
	}

	public override int GetHashCode()
	{
		return curve.GetHashCode() ^ g.GetHashCode() ^ n.GetHashCode() ^ h.GetHashCode();
	}
}
