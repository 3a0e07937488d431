/// <summary>
/// One built-in worksheet function of the function table: its name, its BIFF function index, the
/// class of its result (0 reference, 1 value, 2 array), its argument count (-1 for a variable
/// count), the default class of its arguments, its flag (volatile or reference-taking) and, for a
/// few, the class of each argument.
/// </summary>
internal sealed class NameEntry
{
    private readonly string name;
    private readonly int id;
    private readonly int resultClass;
    private readonly int argumentCount;
    private readonly int argumentClass;
    private readonly int flag;
    private readonly int[] argumentClasses;

    public NameEntry(string name, int id, int resultClass, int argumentCount, int argumentClass, int flag, int[] argumentClasses)
    {
        this.name = name;
        this.id = id;
        this.resultClass = resultClass;
        this.argumentCount = argumentCount;
        this.argumentClass = argumentClass;
        this.flag = flag;
        this.argumentClasses = argumentClasses;
    }

    public string GetName()
    {
        return name;
    }

    public int GetId()
    {
        return id;
    }

    /// <summary>
    /// The fixed argument count, or -1 when the count varies (stored with each call).
    /// </summary>
    public int ymo()
    {
        return argumentCount;
    }
}
