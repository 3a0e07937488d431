using System;

/// <summary>
/// Thrown where a certificate or revocation-list store holds what it must not.
/// </summary>
internal sealed class bwl : Exception
{
	public bwl(string message) : base(message)
	{
	}
}
