/// <summary>
/// The comparison a criteria (as in SUMIF, COUNTIF or a database function) asks for; None matches
/// every value.
/// </summary>
internal enum CriteriaOperator
{
    None,
    Equal,
    NotEqual,
    Less,
    Greater,
    LessOrEqual,
    GreaterOrEqual,
}
