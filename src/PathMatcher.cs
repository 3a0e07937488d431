/*
 * Mirrors a named storage tree in two passes. Resolve walks the existing storage and records a
 * matcher for each child entry, and Finish later opens the storage again and replays those
 * matchers. Both return 1 to continue and -1 when the named storage is missing, and both stop at
 * the first child result other than 1, passing it up.
 */
using System.Collections;

internal sealed class PathMatcher : EntryMatcher
{
    private ArrayList children;

    public PathMatcher(string name)
        : base(name)
    {
        this.children = new ArrayList();
    }

    public override int Resolve(StorageNode parent)
    {
        int result = 1;
        StorageNode storage = parent.FindStorage(this.Name);
        if (storage != null)
        {
            FileEntry[] entries = storage.GetEntries();
            if (entries != null)
            {
                for (int i = 0; i < entries.Length; i++)
                {
                    FileEntry entry = entries[i];
                    EntryMatcher matcher = null;
                    // Flag 1 entries become nested path matchers and flag 2 entries become stream
                    // matchers carrying the size; other entries are skipped and leave result at 1.
                    if (entry.GetFlags() == 1)
                    {
                        matcher = new PathMatcher(entry.GetName());
                    }
                    else if (entry.GetFlags() == 2)
                    {
                        matcher = new StreamMatcher(entry.GetName(), entry.GetSize());
                    }

                    if (matcher != null)
                    {
                        // Children accumulate, so calling Resolve twice makes Finish replay each
                        // child twice.
                        this.children.Add(matcher);
                        result = matcher.Resolve(storage);
                    }

                    if (result != 1)
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            result = -1;
        }

        return result;
    }

    public override int Finish(StorageNode parent)
    {
        int result = 1;
        StorageNode storage = parent.OpenStorage(this.Name);
        if (storage != null)
        {
            for (int i = 0; i < this.children.Count; i++)
            {
                result = ((EntryMatcher)this.children[i]).Finish(storage);
                if (result != 1)
                {
                    break;
                }
            }

            storage.Close();
        }
        else
        {
            result = -1;
        }

        return result;
    }
}
