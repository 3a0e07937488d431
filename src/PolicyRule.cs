using System;

/// <summary>
/// A date and time held as an object, so that a criterion can be left unset (null).
/// </summary>
internal sealed class PolicyRule
{
	private readonly DateTime value;

	public PolicyRule(DateTime value)
	{
		this.value = value;
	}

	/// <summary>
	/// The date and time.
	/// </summary>
	public DateTime sqc()
	{
		return value;
	}

	public override string ToString()
	{
		return value.ToString();
	}
}
