/*
 * Record sink that keeps the encryption context and scope given at construction and one stored
 * value, which starts null and is replaced by each Store call.
 */
using System.Security.Cryptography;
using System.Windows.Media.Effects;

internal sealed class Binding : IRecordSink
{
    private readonly EncryptionContext context;
    private readonly Scope scope;
    private object value = null;

    internal Binding(EncryptionContext context, Scope scope)
    {
        this.context = context;
        this.scope = scope;
    }

    public EncryptionContext GetContext()
    {
        return this.context;
    }

    public Scope GetScope()
    {
        return this.scope;
    }

    public object GetValue()
    {
        return this.value;
    }

    public void Store(object value)
    {
        this.value = value;
    }
}
