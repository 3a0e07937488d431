/*
 * Keeps a name plus a list of Chunk pairs and moves them to and from a sequence of records. Parse
 * reads options from record 0, the name from record 1 and chunks from record 2, in 8-byte steps.
 * WriteChunks writes three records in the same order, padding the chunk list to at least two
 * entries. Chunk second values are adjusted on entry and mapped through the owner on output.
 * Editing the name through SetName keeps the last chunk's first value in step with the name
 * length.
 */
using System;
using System.Collections;

internal sealed class ChunkWriter
{
	private ChunkOwner owner;
	private ArrayList chunks;
	private ushort options;
	private ushort extraOptions;
	private string name = string.Empty;

	public ChunkWriter(ChunkOwner owner)
	{
		this.owner = owner;
		chunks = new ArrayList();
		// A value of 18 stays as the default options until Parse overwrites them.
		options = 18;
		extraOptions = 0;
	}

	/// <summary>
	/// Returns 0 when the name is empty; otherwise 8 bytes per chunk, counting at least two chunks.
	/// For example, 0 or 1 chunks give 16 and 3 chunks give 24. This also turns a null name into an
	/// empty string.
	/// </summary>
	public int ComputeSize()
	{
		if (name == null)
			name = string.Empty;

		if (name.Length == 0)
			return 0;

		int count = chunks.Count;
		if (count < 2)
			count = 2;
		return count * 8;
	}

	private void ResetChunks()
	{
		chunks = new ArrayList();
	}

	private void AddChunk(ushort first, ushort second)
	{
		// Values of 5 or more are stored one lower; for example, 7 is kept as 6. The stored value
		// is what gets passed to owner.AddReference and, on writing, to owner.MapIndex.
		if (second >= 5)
			second--;
		chunks.Add(new Chunk(first, second));
		owner.AddReference(second);
	}

	private void LoadChunks(RecordBuilder record)
	{
		ResetChunks();
		int length = (int)record.aehq();
		// Takes one pair for each full 8 bytes, read at offsets 0 and 2 of each step. A trailing
		// remainder shorter than 8 is ignored.
		for (int offset = 0; length - offset >= 8; offset += 8)
		{
			AddChunk(record.alwn(offset), record.alwn(offset + 2));
		}
	}

	/// <summary>
	/// Returns -1 when records is null or has at most one entry, and 1 otherwise. Record 2 is
	/// optional, so with only two records the existing chunk list is kept.
	/// </summary>
	public int Parse(RecordWriter records, bool decode)
	{
		int result = -1;
		if (records == null)
			return result;
		if (records.hrm() <= 1)
			return result;

		RecordBuilder record = records[0];
		options = record.alwn(0);
		extraOptions = record.alwn(2);

		record = records[1];
		if (decode)
			ChunkHelper.Decode(record);

		// The low bit of the first byte chooses between aehr and alwk for reading the name. The
		// name starts at offset 1 and runs for the rest of the record.
		if ((record.alwo(0) & 1) == 1)
			name = record.aehr(1u, record.aehq() - 1u);
		else
			name = record.alwk(1u, record.aehq() - 1u);

		if (records.hrm() >= 3)
			LoadChunks(records[2]);

		result = 1;
		return result;
	}

	protected void FinishChunk(RecordBuilder record, RecordWriter writer)
	{
		if (record.aehq() != 0u)
		{
			// Before handing the record on, stores its aehq() value minus 4 as a ushort at offset
			// 2. An empty record is skipped entirely.
			record.alwl((ushort)(record.aehq() - 4u), 2);
			writer.ahmm(record);
			record.alwb();
		}
	}

	public int WriteChunks(RecordBuilder record, RecordWriter writer, bool encode)
	{
		int count;
		int length = 18;
		int nameLength = name.Length;

		record.aehq(438);
		record.aehq(length);
		record.aehp(options);
		record.aehp(extraOptions);
		record.aehq(0);
		record.aehp(0);
		record.aehq(nameLength);
		// The size field comes from ComputeSize before any padding. This still matches the written
		// chunk count, because padding below brings the list to exactly the two-chunk minimum that
		// ComputeSize already counts.
		record.aehq(ComputeSize());
		record.aehp(0);
		FinishChunk(record, writer);

		if (nameLength > 0)
		{
			// Stores 5 plus two per character, and writes that value minus 4. For example, a
			// 3-character name gives 11 and writes 7.
			length = 5 + nameLength * 2;
			record.aehq(60);
			record.aehq(length - 4);
			record.aehp((byte)1);
			record.aehq(name);
			if (encode)
				ChunkHelper.Encode(record);
			FinishChunk(record, writer);

			length = ComputeSize() + 4;
			record.aehq(60);
			record.aehq(length - 4);

			count = chunks.Count;
			if (count < 1)
			{
				// Padding changes the chunk list permanently and registers the references with the
				// owner through AddChunk.
				AddChunk(0, 0);
				count++;
			}
			if (count < 2)
			{
				AddChunk((ushort)nameLength, 0);
				count++;
			}

			for (int i = 0; i < count; i++)
			{
				Chunk chunk = (Chunk)chunks[i];
				record.aehq(chunk.First());
				record.aehq(owner.MapIndex(chunk.Second()));
				record.aehp(0);
			}
			FinishChunk(record, writer);
		}
		return 1;
	}

	private void UpdateName(string value)
	{
		int count = chunks.Count;
		Chunk chunk;

		if (value == null)
			value = string.Empty;

		if (count < 2)
		{
			name = value;
		}
		else
		{
			chunk = (Chunk)chunks[count - 1];
			// When the new name extends the old one, only the last chunk's first value moves to
			// the new length.
			if (value.StartsWith(name))
			{
				chunk.First(value.Length);
				name = value;
			}
			else if (name.StartsWith(value))
			{
				// When the new name is a prefix of the old one, this finds the last chunk starting
				// below the new length and drops every chunk after the one that follows it. That
				// remaining tail chunk is then set to the new length. For example, with firsts 0,
				// 5, 10, 15 and a new length of 7, last is 1, index 3 is removed, and the result
				// is 0, 5, 7.
				int newLength = value.Length;
				int last = 0;
				for (int i = 0; i < count; i++)
				{
					chunk = (Chunk)chunks[i];
					if (chunk.First() < newLength)
						last = i;
					else
						break;
				}

				for (int j = count - 1; j > last + 1; j--)
				{
					chunks.RemoveAt(j);
				}

				count = chunks.Count;
				chunk = (Chunk)chunks[count - 1];
				chunk.First(newLength);
				name = value;
			}
			else
			{
				// When the names are unrelated, the list is rebuilt as the pairs (0, 0) and
				// (length, 0).
				int newLength = value.Length;
				ResetChunks();
				AddChunk(0, 0);
				AddChunk((ushort)newLength, 0);
				name = value;
			}
		}
	}

	public string GetName()
	{
		return name == null ? string.Empty : name;
	}

	public void SetName(string value)
	{
		UpdateName(value);
	}
}
