/// <summary>
/// FindItems returns an array per key, so one key may match several items.
/// </summary>
internal interface ISectionsLookup : IRangeProvider {
    X509Attribute[] FindItems(string key);
    void AddItem(HashAlgorithm item);
    BigNumber GetSerialNumber();
    CertificateHolder GetHolder();
    SignerInfo GetIssuer();
    /// <summary>
    /// Whether the certificate is valid at that time.
    /// </summary>
    bool __n97a9a66c6c800dc7a8328827(System.DateTime time);
}
