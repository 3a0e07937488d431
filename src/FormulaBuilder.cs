/// <summary>
/// Collects NodeWrapper entries in insertion order. Each Add method wraps an Expression2 alone,
/// together with a CountValue built from an int, or together with an Expression token. GetTokens
/// returns the live collection itself rather than a snapshot.
/// </summary>
internal sealed class FormulaBuilder
{
	private readonly NodeCollection2 tokens = new NodeCollection2();

	public void AddText(Expression2 text)
	{
		tokens.Add(new NodeWrapper(text));
	}

	public void AddTextAndNumber(Expression2 text, int value)
	{
		tokens.Add(new NodeWrapper(text, new CountValue(value)));
	}

	public void AddTextAndToken(Expression2 text, Expression token)
	{
		tokens.Add(new NodeWrapper(text, token));
	}

	public NodeCollection2 GetTokens()
	{
		return tokens;
	}
}
