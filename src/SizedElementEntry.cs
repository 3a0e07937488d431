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
    /// A configured length of zero means the default's size is used instead.
    /// </summary>
    static internal int ComputeElementSize(ConfigSource handler) {
        int realKeyLength = handler.GetLength() != 0 ? handler.GetLength() : handler.GetDefault().GetSize();
        return realKeyLength;
    }
}
