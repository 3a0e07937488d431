/*
 * Reads runs of packets from a PictureSettings input, peeking NextTag before each ReadPacket so
 * that reading stops at the first packet of another kind and leaves it unread. ReadAttributes
 * takes each user id or user attribute, then its optional trust packet through ReadTrustAnchor and
 * its signature run through ReadSignatures. The ids, trusts and signatures lists stay parallel, so
 * the same index in each belongs to one packet.
 */
using System.Collections;
using System.IO;

internal abstract class AttributeParser : ItemListBase
{
    internal AttributeParser()
    {
    }

    /// <summary>
    /// Returns null when the next packet is not a trust packet, so callers store null for a missing
    /// trust.
    /// </summary>
    internal static TrustRecord ReadTrustAnchor(PictureSettings input)
    {
        return input.NextTag() == HashingConstants.Trust ? (TrustRecord)input.ReadPacket() : null;
    }

    internal static IList ReadSignatures(PictureSettings input)
    {
        try
        {
            IList signatures = Platform.CreateArrayList();
            while (input.NextTag() == HashingConstants.Signature)
            {
                SignatureRecord signature = (SignatureRecord)input.ReadPacket();
                TrustRecord trust = ReadTrustAnchor(input);
                signatures.Add(new Phrase(signature, trust));
            }
            return signatures;
        }
        catch (MissingPropertyException e)
        {
            // Rewraps the error so callers see only IOException, with the original kept as the
            // inner exception.
            throw new IOException(StringTable.GetString2(1267754209) + e.Message, e);
        }
    }

    internal static void ReadAttributes(PictureSettings input, out IList ids, out IList trusts, out IList signatures)
    {
        ids = Platform.CreateArrayList();
        trusts = Platform.CreateArrayList();
        signatures = Platform.CreateArrayList();
        while (input.NextTag() == HashingConstants.UserId || input.NextTag() == HashingConstants.UserAttribute)
        {
            Element2 packet = input.ReadPacket();
            // Text ids are stored as strings and attributes as UserAttributeVector, so ids holds
            // both types.
            if (packet is TextBlob)
            {
                TextBlob userId = (TextBlob)packet;
                ids.Add(userId.Text());
            }
            else
            {
                UserAttributeRecord attribute = (UserAttributeRecord)packet;
                ids.Add(new UserAttributeVector(attribute.GetSubpackets()));
            }
            trusts.Add(ReadTrustAnchor(input));
            signatures.Add(ReadSignatures(input));
        }
    }
}
