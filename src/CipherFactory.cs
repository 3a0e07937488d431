/*
 * Builds BlockCipher transforms for a record sink. The cipher id picks the adapter engine and key
 * size, and the mode id picks the object passed twice as mode arguments. Each call creates fresh
 * adapter and mode instances, so no state is shared between transforms. An unknown cipher id or
 * mode id throws UnsupportedCipherException with UnsupportedAlgorithm.
 */
using System.CodeDom.Compiler;

internal sealed class CipherFactory : IRecordFactory {

	public IImageTransform CreateRecord(IRecordSink sink, CipherId cipherId, ModeId mode) {
		CipherId id = cipherId;
		IImageTransform result;

		switch (id) {
			// Triple DES uses AltEngine adapters with keySize 24, while both AES cases use
			// RawEngine adapters with 16 or 32.
			case CipherId.TripleDes: {
				result = BuildCompactCipher(sink, 24, mode);
				return result;
			}
			case CipherId.Aes128: {
				result = BuildCipher(sink, 16, mode);
				return result;
			}
			case CipherId.Aes256: {
				result = BuildCipher(sink, 32, mode);
				return result;
			}
			default:
				throw new UnsupportedCipherException(ErrorCode.UnsupportedAlgorithm);
		}
	}

	protected IImageTransform BuildCipher(IRecordSink sink, int keySize, ModeId mode) {
		// Arguments are evaluated before construction, so an unsupported mode throws from
		// CreateMode before any BlockCipher exists.
		IImageTransform result = new BlockCipher(sink, CreateRawAdapter(), CreateRawAdapter(), CreateMode(mode), CreateMode(mode), keySize);
		return result;
	}

	protected IImageTransform BuildCompactCipher(IRecordSink sink, int keySize, ModeId mode) {
		IImageTransform result = new BlockCipher(sink, CreateAltAdapter(), CreateAltAdapter(), CreateMode(mode), CreateMode(mode), keySize);
		return result;
	}

	protected IDigestCalculator CreateRawAdapter() {
		IDigestCalculator result = new CipherAdapter(new RawEngine());
		return result;
	}

	protected IDigestCalculator CreateAltAdapter() {
		IDigestCalculator result = new CipherAdapter(new AltEngine());
		return result;
	}

	protected IByteSink CreateMode(ModeId mode) {
		ModeId selected = mode;
		IByteSink result;
		switch (selected) {
			case ModeId.Ecb:
				result = SystemDigest.Md5();
				return result;
			case ModeId.Cbc:
				result = SystemDigest.Sha1();
				return result;
			case ModeId.Cfb:
				result = SystemDigest.Sha256();
				return result;
			case ModeId.Ofb:
				result = SystemDigest.Sha384();
				return result;
			default:
				break;
		}
		throw new UnsupportedCipherException(ErrorCode.UnsupportedAlgorithm);
	}
}
