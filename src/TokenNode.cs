/// <summary>
/// One token of a LinkedTokenList: its kind and text, linked to the tokens before and after it.
/// A new node links itself behind the node it is given.
/// </summary>
internal sealed class TokenNode
{
    private readonly TokenKind2 kind;
    private readonly string text;
    private TokenNode previous;
    private TokenNode next;

    public TokenNode(TokenKind2 kind, string text, TokenNode previous)
    {
        this.kind = kind;
        this.text = text;
        this.previous = previous;
        if (previous != null)
        {
            previous.next = this;
        }
    }

    /// <summary>The next token, or null at the end.</summary>
    public TokenNode aipm()
    {
        return next;
    }

    /// <summary>The previous token, or null at the start.</summary>
    public TokenNode naz()
    {
        return previous;
    }

    public TokenKind2 nay()
    {
        return kind;
    }

    public string aipl()
    {
        return text;
    }

    public override string ToString()
    {
        return string.Format("{{{0}, \"{1}\"}}", kind, text);
    }
}
