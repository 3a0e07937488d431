/*
 * Models a sequence of a tag, an optional name, algorithm parameters and a byte payload. It is
 * either built directly or parsed from an ArgumentList through FromObject or FromSource.
 * ToAsn1Object writes the fields back in the order the parser reads them.
 */
using System;

internal sealed class SchemaDescriptor : Expression
{
    public SchemaDescriptor(int tag, string name, AlgorithmParameters schema, byte[] payload)
    {
        this.Tag = new TypeTag2(tag);
        // The name is kept only when tag is 2; for any other tag it is dropped and the encoding
        // has three elements.
        bool flag = tag == 2;
        if (flag)
        {
            this.Name = new Expression2(name);
        }
        this.Schema = schema;
        this.Payload = new ByteBlock(payload);
    }
    private SchemaDescriptor(ArgumentList arguments)
    {
        // Only three or four elements are accepted. With four, the second is the name and the rest
        // shift by one, so Schema is read from index 2 and Payload from 3, against 1 and 2 with
        // three.
        bool flag = arguments.GetCount() > 4 || arguments.GetCount() < 3;
        if (flag)
        {
            throw new ArgumentException("seq.Count: " + arguments.GetCount().ToString());
        }
        this.Tag = TypeTag2.afvc(arguments[0]);
        int num = 0;
        bool flag2 = arguments.GetCount() == 4;
        if (flag2)
        {
            this.Name = Expression2.GetInstance(arguments[1]);
            num++;
        }
        this.Schema = AlgorithmParameters.GetInstance(arguments[1 + num]);
        this.Payload = ByteBlock.GetInstance(arguments[2 + num]);
    }
    public static SchemaDescriptor FromObject(object obj)
    {
        // Null comes back as null and an existing SchemaDescriptor is returned unchanged. Only an
        // ArgumentList is parsed; anything else throws with its type name.
        bool flag = obj == null || obj is SchemaDescriptor;
        SchemaDescriptor result;
        if (flag)
        {
            result = (SchemaDescriptor)obj;
        }
        else
        {
            bool flag2 = obj is ArgumentList;
            if (flag2)
            {
                result = new SchemaDescriptor((ArgumentList)obj);
            }
            else
            {
                throw new ArgumentException("obj: " + obj.GetType().Name, "obj");
            }
        }
        return result;
    }
    public static SchemaDescriptor FromSource(ExternalRef source, bool explicitly)
    {
        // The source is first turned into an ArgumentList using the given explicitly flag, then
        // parsed as in FromObject.
        SchemaDescriptor result = SchemaDescriptor.FromObject(ArgumentList.GetInstance(source, explicitly));
        return result;
    }
    public TypeTag2 GetTag()
    {
        return this.Tag;
    }
    public Expression2 GetName()
    {
        return this.Name;
    }
    public AlgorithmParameters GetSchema()
    {
        return this.Schema;
    }
    public ByteBlock GetPayload()
    {
        return this.Payload;
    }
    public override Node2 ToAsn1Object()
    {
        NodeCollection2 nodes = new NodeCollection2(new Expression[]
        {
            this.Tag
        });
        bool flag = this.Name != null;
        if (flag)
        {
            nodes.Add(new Expression[]
            {
                this.Name
            });
        }
        nodes.Add(new Expression[]
        {
            this.Schema,
            this.Payload
        });
        Node2 result = new NodeWrapper(nodes);
        return result;
    }
    internal readonly TypeTag2 Tag;
    internal readonly Expression2 Name;
    internal readonly AlgorithmParameters Schema;
    internal readonly ByteBlock Payload;
}
