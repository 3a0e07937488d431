/// <summary>
/// Exposes a string through a getter and setter method pair, each delegating to the inherited adyy.
/// </summary>
internal sealed class TextBinding : BindableValue {
    internal TextBinding(OwnerContext owner) : base(owner, BindingMode.Text) {
    }
    public string Text() {
        string value = adyy();
        return value;
    }
    public void Text(string value) {
        adyy(value);
    }
}
