/// <summary>
/// Holds tokens as a linked chain of TokenNode objects with a cursor. Tokens are only appended at
/// the tail. The cursor starts at the first appended node and moves with MoveNext and MovePrevious,
/// and GetKind, GetText and the indexer all read relative to it.
/// </summary>
internal sealed class LinkedTokenList
{
    public LinkedTokenList()
    {
        this.count = 0;
        this.head = null;
        this.tail = null;
        this.current = null;
    }
    public bool IsEnd()
    {
        bool result = this.current == null;
        return result;
    }
    public int GetCount()
    {
        int result = this.count;
        return result;
    }
    /// <summary>
    /// Once aipm yields null, the cursor is at the end: IsEnd is true and both moves do nothing
    /// until Reset.
    /// </summary>
    public void MoveNext()
    {
        bool flag = this.current != null;
        if (flag)
        {
            this.current = this.current.aipm();
        }
    }
    public void MovePrevious()
    {
        bool flag = this.current != null;
        if (flag)
        {
            this.current = this.current.naz();
        }
    }
    /// <summary>
    /// On an empty list, Reset leaves the cursor null.
    /// </summary>
    public void Reset()
    {
        bool flag = this.head != null;
        if (flag)
        {
            this.current = this.head;
        }
    }
    public TokenKind2 GetKind()
    {
        bool flag = this.IsEnd();
        TokenKind2 result;
        if (flag)
        {
            result = TokenKind2.LT_NONE;
        }
        else
        {
            result = this.current.nay();
        }
        return result;
    }
    public string GetText()
    {
        bool flag = this.IsEnd();
        string result;
        if (flag)
        {
            result = string.Empty;
        }
        else
        {
            result = this.current.aipl();
        }
        return result;
    }
    /// <summary>
    /// Only the first append places the cursor; appending after the cursor has run off the end does
    /// not bring it back.
    /// </summary>
    public void AppendToken(TokenKind2 kind, string text)
    {
        TokenNode node = new TokenNode(kind, text, this.tail);
        bool flag = this.head == null;
        if (flag)
        {
            this.head = node;
            this.current = node;
        }
        this.tail = node;
        this.count++;
    }
    public TokenNode this[int offset]
    {
        get
        {
            return this.GetRelative(offset);
        }
    }
    /// <summary>
    /// Walks forward for positive offsets and backward for negative ones. Falling off either end
    /// returns null, as with offset 3 when only one node follows the cursor.
    /// </summary>
    private TokenNode GetRelative(int offset)
    {
        TokenNode node = this.current;
        while (offset != 0 && node != null)
        {
            bool flag = offset > 0;
            if (flag)
            {
                node = node.aipm();
                offset--;
            }
            else
            {
                node = node.naz();
                offset++;
            }
        }
        TokenNode result = node;
        return result;
    }
    public override string ToString()
    {
        TokenNode node = this.head;
        string text = string.Empty;
        string text2 = string.Empty;
        while (node != null)
        {
            text = text + text2 + node.ToString();
            text2 = ", ";
            node = node.aipm();
        }
        // The result is the node strings joined by ", " and followed by " }", as in "A, B }".
        string result = string.Format("{0} }}", text);
        return result;
    }
    private TokenNode head;
    private TokenNode tail;
    private TokenNode current;
    private int count;
}
