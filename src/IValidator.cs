/// <summary>
/// Checks an array of ValidationItem values and returns a bool.
/// </summary>
internal interface IValidator
{
    bool Validate(ValidationItem[] items);
}
