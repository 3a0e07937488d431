/*
 * Builds a SignatureContainer around a SignatureBlob whose identifier is a FixedRecord for the
 * given id. A null source produces a blob with no parameters. A ContentWrapper source produces a
 * SignerHandle tagged with FormulaConstants.Book over the wrapper's mne() data. Any other source
 * type throws.
 */
using System;

internal sealed class QueryBuilder
{
    public QueryBuilder()
    {
    }

    public SignatureContainer CreateQuery(int id, object source)
    {
        bool noSource = source == null;
        SignatureContainer query;
        if (noSource) {
            query = new SignatureContainer(new SignatureBlob(new FixedRecord(id), null));
        } else {
            bool isWrapper = source is ContentWrapper;
            if (isWrapper) {
                ContentWrapper wrapper = (ContentWrapper)source;
                ByteSource data;
                SignerHandle signer;
                try {
                    // If reading the wrapper's data fails, the cause is rethrown as the inner
                    // exception of an AppFailureException.
                    data = new CellRefHandle(wrapper.mne());
                } catch (Exception ex) {
                    throw new AppFailureException(StringTable.GetString2(1267735247), ex);
                }

                signer = new SignerHandle(FormulaConstants.Book, data);
                query = new SignatureContainer(new SignatureBlob(new FixedRecord(id), signer));
            } else {
                throw new AppFailureException(StringTable.GetString2(1267735220));
            }
        }

        return query;
    }
}
