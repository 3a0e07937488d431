/*
 * Parses a header record by reading three numeric fields at fixed offsets past the record start,
 * after the base constructor has run.
 */
using System;
using System.CodeDom.Compiler;

internal sealed class HeaderRecord : RecordBase {

	public long TimeStamp;
	public long Flags;
	public long Version;

	protected internal HeaderRecord(int type, byte[] data, int offset, int length) : base(type, data, offset, length) {
		// The fields are read at offset+8, +12 and +16, four bytes apart.
		Version = ByteReader.aixk(data, offset + 8);
		Flags = ByteReader.aixk(data, offset + 12);
		TimeStamp = ByteReader.aixk(data, offset + 16);
	}

	public override string ToString() {
		// Prints TimeStamp, Flags and Version, the reverse of the order in which they are read.
		string text = StringTable.GetString2(1267861625) + base.ToString() + StringTable.GetString2(1267861842) + TimeStamp.ToString() + StringTable.GetString2(1267882140) + Flags.ToString() + StringTable.GetString2(1267882140) + Version.ToString() + StringTable.GetString2(1267865902);
		return text;
	}
}
