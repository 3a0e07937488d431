/*
 * Serializable TokenBase subtype offering only a parameterless and a message constructor.
 */
using System;

[Serializable]
internal sealed class NamedToken : TokenBase
{
	public NamedToken()
	{
	}

	public NamedToken(string message)
		: base(message)
	{
	}
}
