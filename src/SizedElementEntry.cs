internal sealed class SizedElementEntry : ElementEntryBase {
    readonly ConfigSource myHandler;

    public SizedElementEntry(EncryptionContext aESKey, ConfigSource handler) : base(aESKey, ComputeElementSize(handler)) {
        myHandler = handler;
    }

    public ConfigSource GetElement() {
        ConfigSource ret_val = myHandler;
        return ret_val;
    }

    /// <summary>
    /// A fixed private-value length of zero means the prime's bit length is used instead.
    /// </summary>
    static internal int ComputeElementSize(ConfigSource handler) {
        int realKeyLength = handler.GetPrivateValueLength() != 0 ? handler.GetPrivateValueLength() : handler.GetPrime().BitLength();
        return realKeyLength;
    }
}
