/// <summary>
/// Wraps a fixed array of Phrase items. The array constructor stores a shallow clone, so later
/// changes to the caller's array slots do not reach it, and the single-item constructor builds a
/// one-element array. Length and Count both return its size, and IsEmpty is true at zero.
/// </summary>
internal sealed class PhraseCollection : ItemListBase
{
    private Phrase[] phrases;
    public PhraseCollection(Phrase[] cubes)
    {
        this.phrases = (Phrase[])cubes.Clone();
    }
    public PhraseCollection(Phrase cube)
    {
        this.phrases = new Phrase[]
        {
            cube
        };
    }
    public Phrase this[int index]
    {
        get
        {
            Phrase result = this.phrases[index];
            return result;
        }
    }
    public Phrase GetItem(int index)
    {
        Phrase result = this[index];
        return result;
    }
    public int Length()
    {
        int result = this.phrases.Length;
        return result;
    }
    public int Count()
    {
        int result = this.phrases.Length;
        return result;
    }
    public bool IsEmpty()
    {
        bool result = this.phrases.Length == 0;
        return result;
    }
}
