/// <summary>
/// Reads the children of one provider in order, keeping at most one fetched but unused child in
/// current so that a child peeked by one Take method is consumed by the next. The constructor takes
/// the first child as the initial count value. TakeEntry should come before TakeValue, and
/// TakeValue runs TakeEntry itself if it has not run yet.
/// </summary>
internal sealed class ChildReader
{
    private IChildProvider source;
    
    private CountValue initial;
    
    private IStreamProvider current;
    
    private bool entryTaken;
    
    public ChildReader(IChildProvider source)
    {
        this.source = source;
        initial = (CountValue)source.GetChild();
    }
    
    public CountValue Initial()
    {
        return initial;
    }
    
    public HeaderSignature TakeEntry()
    {
        entryTaken = true;
        if (current == null)
        {
            current = source.GetChild();
        }
        // Only a counted child whose count is zero is read as an entry; any other child stays in
        // current for the next Take call, and null is returned.
        if (current is ICounted && ((ICounted)current).GetCount() == 0)
        {
            IChildProvider entry = (IChildProvider)((ICounted)current).GetItem(16, false);
            current = null;
            return HeaderSignature.icz(entry.GetStreamSource());
        }
        return null;
    }
    
    public IParentProvider TakeValue()
    {
        if (!entryTaken)
        {
            TakeEntry();
        }
        if (current == null)
        {
            current = source.GetChild();
        }
        IParentProvider value = (IParentProvider)current;
        current = null;
        return value;
    }
    
    public Wrapper TakeWrapper()
    {
        if (current == null)
        {
            current = source.GetChild();
        }
        if (current != null)
        {
            IChildProvider provider = (IChildProvider)current;
            current = null;
            return new Wrapper(provider);
        }
        return null;
    }
    
    public IParentProvider TakeCurrent()
    {
        if (current == null)
        {
            current = source.GetChild();
        }
        if (current != null)
        {
            IStreamProvider taken = current;
            current = null;
            return (IParentProvider)((ICounted)taken).GetItem(17, false);
        }
        return null;
    }
}
