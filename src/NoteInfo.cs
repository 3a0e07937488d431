using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A tracked change on a paragraph or an inline: what was done (inserted, deleted, moved), by whom
/// and when.
/// </summary>
internal sealed class NoteInfo
{
    private readonly RevisionKind kind;
    private readonly string author;
    private readonly DateTime? date;

    public NoteInfo(RevisionKind kind, string author, DateTime? date)
    {
        this.kind = kind;
        this.author = author;
        this.date = date;
    }

    public RevisionKind GetKind()
    {
        return kind;
    }

    public string GetAuthor()
    {
        return author;
    }

    public DateTime? GetDate()
    {
        return date;
    }

    public NoteInfo ahxa()
    {
        return new NoteInfo(kind, author, date);
    }
}

/// <summary>
/// The tracked changes of a document: each change is entered when its node goes into the
/// document and taken out when the node leaves it.
/// </summary>
internal sealed class NoteRegistry : IEnumerable<NoteInfo>
{
    private readonly List<NoteInfo> notes = new List<NoteInfo>();

    public int Count
    {
        get { return notes.Count; }
    }

    internal void mmq(NoteInfo note)
    {
        if (!notes.Contains(note))
            notes.Add(note);
    }

    internal void mmr(NoteInfo note)
    {
        notes.Remove(note);
    }

    public IEnumerator<NoteInfo> GetEnumerator()
    {
        return notes.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
