/*
 * Keeps each named bookmark with its start element and end marker, which are set separately and
 * stay null until set. The collection holds bookmarks in a list in the order they were added and
 * looks them up by name without regard to case. Add does not reject a repeated name, so Find
 * returns the earliest match.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A named place of the document: where it starts and where it ends.
/// </summary>
internal sealed class Bookmark
{
    private readonly string name;
    private BookmarkElement start;
    private BookmarkEnd end;

    public Bookmark(string name)
    {
        this.name = name;
    }

    public string GetName()
    {
        return name;
    }

    public BookmarkElement ahmp()
    {
        return start;
    }

    public void SetStart(BookmarkElement value)
    {
        start = value;
    }

    public BookmarkEnd ahmq()
    {
        return end;
    }

    public void SetEnd(BookmarkEnd value)
    {
        end = value;
    }
}

/// <summary>
/// The bookmarks of a document, by name (names compare without case).
/// </summary>
internal sealed class BookmarkCollection : IEnumerable<Bookmark>
{
    private readonly List<Bookmark> bookmarks = new List<Bookmark>();

    public int Count
    {
        get { return bookmarks.Count; }
    }

    public Bookmark Find(string name)
    {
        // Scans in insertion order and returns the first ordinal, case-insensitive match, e.g.
        // "Intro" finds "INTRO"; null when none matches.
        return bookmarks.Find(item => string.Equals(item.GetName(), name, StringComparison.OrdinalIgnoreCase));
    }

    public void Add(Bookmark bookmark)
    {
        bookmarks.Add(bookmark);
    }

    public bool Remove(Bookmark bookmark)
    {
        // Bookmark does not override Equals, so this removes that same instance, not another one
        // with an equal name.
        return bookmarks.Remove(bookmark);
    }

    public IEnumerator<Bookmark> GetEnumerator()
    {
        return bookmarks.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
