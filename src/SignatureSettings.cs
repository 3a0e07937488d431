using System.Security.Cryptography.X509Certificates;

/// <summary>
/// How a PDF file is signed: whether it is, with which certificate (and its private key), why and
/// where, and, for a visible signature, the picture shown and the element it is shown over.
/// </summary>
internal sealed class SignatureSettings
{
    private bool enabled;
    private X509Certificate2 certificate;
    private string reason;
    private string location;
    private TreeNode node;
    private ShapeBase2 shape;

    public bool IsEnabled()
    {
        return enabled && certificate != null;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public X509Certificate2 GetCertificate()
    {
        return certificate;
    }

    public void SetCertificate(X509Certificate2 value)
    {
        certificate = value;
    }

    public string GetReason()
    {
        return reason;
    }

    public void SetReason(string value)
    {
        reason = value;
    }

    public string GetLocation()
    {
        return location;
    }

    public void SetLocation(string value)
    {
        location = value;
    }

    /// <summary>The element a visible signature is shown over, or null for an invisible one.</summary>
    public TreeNode GetNode()
    {
        return node;
    }

    public void SetNode(TreeNode value)
    {
        node = value;
    }

    /// <summary>The picture of a visible signature, or null.</summary>
    public ShapeBase2 GetShape()
    {
        return shape;
    }

    public void SetShape(ShapeBase2 value)
    {
        shape = value;
    }
}
