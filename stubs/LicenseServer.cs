/// <summary>
/// Stand-in for the licence server that registration asks. It is not rebuilt: it refuses every
/// registration, so the trial stays in force.
/// </summary>
internal static class LicenseServer
{
    public static bool Activate(string email, string key, string machineHash)
    {
        return false;
    }
}
