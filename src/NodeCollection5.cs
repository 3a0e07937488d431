/// <summary>
/// Wraps an X509Attribute. It is built either from an existing expression through aamv, or from a
/// name plus one value or a value collection; the name becomes an Expression2 and the values go
/// into a SetWrapper. Name returns the attribute's id, Children copies the annotation's elements
/// into a new array on every call, and ToAsn1Object delegates to the attribute.
/// </summary>
internal sealed class NodeCollection5 : Expression
{
    private readonly X509Attribute inner;

    internal NodeCollection5(Expression expression)
    {
        inner = X509Attribute.aamv(expression);
    }

    public NodeCollection5(string name, Expression value)
    {
        inner = new X509Attribute(new Expression2(name), new SetWrapper(value));
    }

    public NodeCollection5(string name, NodeCollection2 values)
    {
        inner = new X509Attribute(new Expression2(name), new SetWrapper(values));
    }

    public string Name()
    {
        string name = inner.aamv().GetId();
        return name;
    }

    public Expression[] Children()
    {
        Annotation annotation = inner.alcx();
        Expression[] children = new Expression[annotation.ElementCount()];
        for (int i = 0; i != annotation.ElementCount(); i++) {
            children[i] = annotation[i];
        }

        return children;
    }

    public override Node2 ToAsn1Object()
    {
        Node2 node = inner.ToAsn1Object();
        return node;
    }
}
