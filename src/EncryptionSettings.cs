/// <summary>
/// How a PDF file is protected: its passwords (no user password: not encrypted), the cipher and
/// what a reader may do with it (the permission bits of the standard security handler).
/// </summary>
internal sealed class EncryptionSettings
{
    /// <summary>Every permission: print, modify, copy, annotate, fill in, extract, assemble, print well.</summary>
    public const int AllPermissions = -4;

    /// <summary>The permission bit that allows copying text.</summary>
    public const int CopyPermission = 16;

    private string userPassword;
    private string ownerPassword;
    private EncryptionAlgorithm algorithm = EncryptionAlgorithm.Aes;
    private int permissions = AllPermissions;

    public string GetUserPassword()
    {
        return userPassword;
    }

    public void SetUserPassword(string value)
    {
        userPassword = value;
    }

    public string GetOwnerPassword()
    {
        return ownerPassword;
    }

    public void SetOwnerPassword(string value)
    {
        ownerPassword = value;
    }

    public EncryptionAlgorithm GetAlgorithm()
    {
        return algorithm;
    }

    public void SetAlgorithm(EncryptionAlgorithm value)
    {
        algorithm = value;
    }

    /// <summary>The permission bits (the P entry).</summary>
    public int GetPermissions()
    {
        return permissions;
    }

    public void SetPermissions(int value)
    {
        permissions = value;
    }
}
