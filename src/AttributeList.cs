internal sealed partial class AttributeList : System.Collections.Generic.IList<AttributeNode2>, System.Collections.Generic.ICollection<AttributeNode2>, System.Collections.Generic.IEnumerable<AttributeNode2>, System.Collections.IEnumerable {
    /// <summary>
    /// Maps each amfa() key to one node; when several nodes share a key, the entry holds the one
    /// stored most recently.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, AttributeNode2> eqy;
    /// <summary>
    /// Holds every node in insertion order, duplicates included; Count, positional access,
    /// Contains, CopyTo and enumeration all read only this list.
    /// </summary>
    private readonly System.Collections.Generic.List<AttributeNode2> era;
    /// <summary>
    /// Owner node: each added node gets it in afti, and the mutating methods set its lzn and lzy
    /// flags to true after each change.
    /// </summary>
    private readonly NavigableNode eqz;
    internal AttributeList(NavigableNode owner) {
        eqy = new System.Collections.Generic.Dictionary<string, AttributeNode2>();
        era = new System.Collections.Generic.List<AttributeNode2>();
        eqz = owner;
    }
    public AttributeNode2 this[string name] {
        get {
            if (name == null) {
                throw new System.ArgumentNullException(StringTable.GetString2(1268185440));
            }
            // Lowercases the requested name before probing the dictionary, so a node is found only
            // when its amfa() key is stored in lowercase; a missing key returns null instead of
            // throwing.
            AttributeNode2 node = eqy.ContainsKey(name.ToLower()) ? eqy[name.ToLower()] : null;
            return node;
        }
        set {
            AddElement(value);
        }
    }
    public AttributeNode2 this[int index] {
        get {
            return era[index];
        }
        set {
            // The old node's key is dropped before the new key is stored, so the dictionary
            // follows the replacement; an index outside the list throws at era[index] before
            // anything changes.
            eqy.Remove(era[index].amfa());
            eqy[value.amfa()] = value;
            value.afti = eqz;
            era[index] = value;
            eqz.lzn = true;
            eqz.lzy = true;
        }
    }
    public int Count {
        get {
            return era.Count;
        }
    }
    public bool IsReadOnly {
        get {
            return false;
        }
    }
    public void Add(AttributeNode2 node) {
        AddElement(node);
    }
    void System.Collections.Generic.ICollection<AttributeNode2>.Clear() {
        era.Clear();
    }
    public bool Contains(AttributeNode2 node) {
        return era.Contains(node);
    }
    public void CopyTo(AttributeNode2[] array, int arrayIndex) {
        era.CopyTo(array, arrayIndex);
    }
    System.Collections.Generic.IEnumerator<AttributeNode2> System.Collections.Generic.IEnumerable<AttributeNode2>.GetEnumerator() {
        return era.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return era.GetEnumerator();
    }
    public int IndexOf(AttributeNode2 node) {
        return era.IndexOf(node);
    }
    public void Insert(int index, AttributeNode2 node) {
        if (node == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(1268185437));
        }
        // Same bookkeeping as AddElement, but the caller chooses the list position; index 0 puts
        // the node first, which InsertFirst relies on.
        eqy[node.amfa()] = node;
        node.afti = eqz;
        era.Insert(index, node);
        eqz.lzn = true;
        eqz.lzy = true;
    }
    bool System.Collections.Generic.ICollection<AttributeNode2>.Remove(AttributeNode2 node) {
        return era.Remove(node);
    }
    public void RemoveAt(int index) {
        AttributeNode2 node = era[index];
        eqy.Remove(node.amfa());
        era.RemoveAt(index);
        eqz.lzn = true;
        eqz.lzy = true;
    }
    public void AddNamedElement(string name, string value) {
        CreateElement(name, value);
    }
    public AttributeNode2 AddElement(AttributeNode2 node) {
        if (node == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(1268185418));
        }
        // The dictionary entry is overwritten while the list grows, so adding two nodes with the
        // same key keeps both in the list but only the second in the dictionary.
        eqy[node.amfa()] = node;
        node.afti = eqz;
        era.Add(node);
        eqz.lzn = true;
        eqz.lzy = true;
        return node;
    }
    public AttributeNode2 AddFromTemplate(string name) {
        // Both factory methods build the node through the owner's mac object and then pass it to
        // AddElement, so the node is attached and the owner's flags are set.
        AttributeNode2 node = eqz.mac.ajej(name);
        return AddElement(node);
    }
    public AttributeNode2 CreateElement(string name, string value) {
        AttributeNode2 node = eqz.mac.rcn(name, value);
        return AddElement(node);
    }
    public bool ContainsName(string name) {
        for (int i = 0; i < era.Count; i++) {
            // Linear scan with a lowercased name; with a null name this throws
            // NullReferenceException when the list is not empty, and returns false when it is
            // empty.
            if (era[i].amfa().Equals(name.ToLower())) {
                return true;
            }
        }
        return false;
    }
    public AttributeNode2 InsertFirst(AttributeNode2 node) {
        Insert(0, node);
        return node;
    }
    public void RemoveElement(AttributeNode2 node) {
        if (node == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(1268185415));
        }
        // Matches by reference rather than Equals, and throws IndexOutOfRangeException when the
        // node is not in the list.
        int index = IndexOfElement(node);
        if (index == -1) {
            throw new System.IndexOutOfRangeException();
        }
        RemoveAt(index);
    }
    public void RemoveByName(string name) {
        if (name == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(1268185404));
        }
        string key = name.ToLower();
        int i = 0;
        // i advances only when nothing is removed, because RemoveAt shifts later nodes down; for
        // keys [a, b, a] and name "A", the first a goes at i = 0, b moves i to 1, and the last a
        // goes there, leaving [b].
        while (i < era.Count) {
            AttributeNode2 node = era[i];
            if (node.amfa() == key) {
                RemoveAt(i);
            } else {
                i++;
            }
        }
    }
    /// <summary>
    /// Unlike ClearIndex, this also sets the owner's lzn and lzy flags.
    /// </summary>
    public void Reset() {
        eqy.Clear();
        era.Clear();
        eqz.lzn = true;
        eqz.lzy = true;
    }
    /// <summary>
    /// Because this is an iterator, none of the body runs until enumeration starts, so a null name
    /// throws only on the first MoveNext rather than at the call.
    /// </summary>
    public System.Collections.Generic.IEnumerable<AttributeNode2> EnumerateByName(string name) {
        string key = name.ToLower();
        for (int i = 0; i < era.Count; i++) {
            if (era[i].amfa().Equals(key)) {
                yield return era[i];
            }
        }
    }
    public void MarkAllDirty() {
        foreach (AttributeNode2 node in era) {
            // Calls amff on each node in list order; the owner's flags are not touched.
            node.amff();
        }
    }
    /// <summary>
    /// Empties both stores but leaves the owner's flags as they are.
    /// </summary>
    internal void ClearIndex() {
        eqy.Clear();
        era.Clear();
    }
    internal int IndexOfElement(AttributeNode2 node) {
        if (node == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(1268185385));
        }
        for (int i = 0; i < era.Count; i++) {
            // Uses reference identity, so an equal but distinct node is not found; IndexOf differs
            // because it uses the list's equality comparison.
            if (object.ReferenceEquals(era[i], node)) {
                return i;
            }
        }
        return -1;
    }
    internal int IndexOfName(string name) {
        if (name == null) {
            throw new System.ArgumentNullException(StringTable.GetString2(1268185382));
        }
        string key = name.ToLower();
        for (int i = 0; i < era.Count; i++) {
            if (era[i].amfa() == key) {
                return i;
            }
        }
        return -1;
    }
}
