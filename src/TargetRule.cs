using System;

/// <summary>
/// A Target of the attribute certificates' target information (RFC 5755, 4.3.2): a target name
/// under [0], a target group under [1] or a target certificate under [2].
/// </summary>
internal sealed class TargetRule : Expression
{
	private readonly ExternalRef tagged;

	public readonly Element3 TargetName;

	private readonly Element3 targetGroup;

	private TargetRule(ExternalRef tagged)
	{
		this.tagged = tagged;
		switch (tagged.GetTagNo())
		{
		case 0:
			TargetName = Element3.fgw(tagged, true);
			break;
		case 1:
			targetGroup = Element3.fgw(tagged, true);
			break;
		case 2:
			break;
		default:
			throw new ArgumentException("unknown tag: " + tagged.GetTagNo());
		}
	}

	public static TargetRule GetInstance(object obj)
	{
		if (obj == null || obj is TargetRule)
		{
			return (TargetRule)obj;
		}
		return new TargetRule(ExternalRef.GetInstance(obj));
	}

	/// <summary>
	/// The target group, or null.
	/// </summary>
	public Element3 __n4dcb5213b4cd9c3de2be8733()
	{
		return targetGroup;
	}

	public override Node2 ToAsn1Object()
	{
		return tagged;
	}
}
