/// <summary>
/// The borders of a cell format: left (toi), right (toj), top (tok) and bottom (tol).
/// </summary>
internal struct ResidualSet
{
    internal BorderLine toi;
    internal BorderLine toj;
    internal BorderLine tok;
    internal BorderLine tol;
}
