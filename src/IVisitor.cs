/// <summary>
/// Takes one OutputFile through Accept and returns nothing.
/// </summary>
internal interface IVisitor
{
    void Accept(OutputFile file);
}
