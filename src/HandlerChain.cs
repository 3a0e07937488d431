using System;
using System.Collections.Generic;

/// <summary>
/// Parses an Office Drawing record stream that comes in pieces (the bodies of a sheet's MSODRAWING
/// records and their continuations, fed in order), and tells its handlers of each record: its
/// start (the handler may ask to skip it, and a skipped record reaches no other handler, nor do
/// the records of a skipped container), an atom's body once it is whole, the end of every record
/// not skipped (the flag marks a container), and the completion of an outermost container. A
/// record, or a header, that a piece cuts off is finished with the next piece.
/// </summary>
internal sealed class HandlerChain
{
    private sealed class Open
    {
        public RecordReader2 Header;
        public long Left;
    }

    private CancellableStateHandler started;

    private ItemAddedHandler read;

    private ItemStateHandler ended;

    private CompletionHandler completed;

    private readonly List<Open> open = new List<Open>();

    private byte[] pending = new byte[0];

    private RecordReader2 atom;

    private long skipping;

    public void abhj(CancellableStateHandler handler)
    {
        started += handler;
    }

    public void abhj(ItemAddedHandler handler)
    {
        read += handler;
    }

    public void abhj(ItemStateHandler handler)
    {
        ended += handler;
    }

    public void abhj(CompletionHandler handler)
    {
        completed += handler;
    }

    /// <summary>Parses every record body of writer.</summary>
    public void abhj(RecordWriter writer)
    {
        abhj(writer, 0);
    }

    /// <summary>Parses the record bodies of writer from entry index on.</summary>
    public void abhj(RecordWriter writer, int index)
    {
        for (int i = index; i < writer.hrm(); i++)
        {
            Feed(writer[i].ToArray());
        }
    }

    private void Feed(byte[] piece)
    {
        byte[] data = new byte[pending.Length + piece.Length];
        Buffer.BlockCopy(pending, 0, data, 0, pending.Length);
        Buffer.BlockCopy(piece, 0, data, pending.Length, piece.Length);
        int position = 0;
        while (true)
        {
            int available = data.Length - position;
            if (skipping > 0)
            {
                int count = (int)Math.Min(skipping, available);
                if (count == 0)
                {
                    break;
                }
                skipping -= count;
                position += count;
                Consume(count);
                CloseFinished();
                continue;
            }
            if (atom != null)
            {
                if (available < atom.GetLength())
                {
                    break;
                }
                int length = (int)atom.GetLength();
                RecordBuilder body = new RecordBuilder(length);
                for (int i = 0; i < length; i++)
                {
                    body.aehp(data[position + i]);
                }
                position += length;
                RecordReader2 header = atom;
                atom = null;
                Consume(length);
                read?.Invoke(header, body);
                ended?.Invoke(header, false);
                CloseFinished();
                continue;
            }
            if (available < RecordReader2.Size)
            {
                break;
            }
            RecordReader2 next = RecordReader2.Read(data, position);
            position += RecordReader2.Size;
            Consume(RecordReader2.Size);
            bool skip = false;
            started?.Invoke(next, next.IsContainer(), ref skip);
            if (skip)
            {
                skipping = next.GetLength();
                CloseFinished();
            }
            else if (next.IsContainer())
            {
                Open container = new Open();
                container.Header = next;
                container.Left = next.GetLength();
                open.Add(container);
                CloseFinished();
            }
            else
            {
                atom = next;
            }
        }
        pending = new byte[data.Length - position];
        Buffer.BlockCopy(data, position, pending, 0, pending.Length);
    }

    /// <summary>The bytes count of every open container.</summary>
    private void Consume(int count)
    {
        foreach (Open container in open)
        {
            container.Left -= count;
        }
    }

    /// <summary>Ends the containers whose bytes are all read, innermost first.</summary>
    private void CloseFinished()
    {
        while (open.Count > 0 && open[open.Count - 1].Left <= 0 && atom == null && skipping == 0)
        {
            RecordReader2 header = open[open.Count - 1].Header;
            open.RemoveAt(open.Count - 1);
            ended?.Invoke(header, true);
            if (open.Count == 0)
            {
                completed?.Invoke();
            }
        }
    }
}
