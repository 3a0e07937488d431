/// <summary>
/// Holds one lookup result (a container, start and end offsets, flags, a path and a key), set once
/// by the constructor and only read back through getters.
/// </summary>
sealed class LookupResult
{
private Document3 container;
private int startOffset;
private int endOffset;
private string key;
private string path;
private int flags;
/// <summary>
/// Path and key are both strings and come after flags here, so a caller who swaps them gets no
/// compile error.
/// </summary>
internal LookupResult(Document3 container, int startOffset, int endOffset, int flags, string path, string key)
{
this.container = container;
this.startOffset = startOffset;
this.endOffset = endOffset;
this.flags = flags;
this.path = path;
this.key = key;
}
public Document3 GetContainer()
{
Document3 result = container;
return result;
}
public int GetStartOffset()
{
int result = startOffset;
return result;
}
public int GetEndOffset()
{
int result = endOffset;
return result;
}
public string GetKey()
{
string result = key;
return result;
}
public string GetPath()
{
string result = path;
return result;
}
public int GetFlags()
{
int result = flags;
return result;
}
}
