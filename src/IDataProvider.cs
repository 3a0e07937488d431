/// <summary>
/// Contract exposing a DataSource2 through GetSource.
/// </summary>
internal interface IDataProvider
{
    DataSource2 GetSource();
}
