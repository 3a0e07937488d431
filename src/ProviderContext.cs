/// <summary>
/// Settings every workbook shares (ListSeparatorConfig.GetCurrent()): the character that separates
/// the references of a list in a defined name's text, as in print titles "$1:$2,$A:$B".
/// </summary>
internal sealed class ProviderContext
{
    private char listSeparator = ',';

    public char GetListSeparator()
    {
        return listSeparator;
    }

    public void SetListSeparator(char separator)
    {
        listSeparator = separator;
    }
}
