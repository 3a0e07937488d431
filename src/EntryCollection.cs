/*
 * Keeps at most one ChartSeries per SeriesKind in a dictionary, and passes the collection's query
 * executor to each series it stores or creates through tui. The indexer creates and stores a
 * series the first time a kind is read, so reading a missing kind never fails. Add replaces any
 * stored series of the same kind, and enumeration yields the stored series.
 */
using System;
using System.Collections.Generic;
using System.Collections;

internal sealed class EntryCollection : IEnumerable<ChartSeries>, IEnumerable
{
    private IQueryExecutor executor;
	private Dictionary<SeriesKind, ChartSeries> entries;
	internal EntryCollection(IQueryExecutor queryExecutor)
	{
		this.executor = queryExecutor;
		this.entries = new Dictionary<SeriesKind, ChartSeries>();
	}
    public ChartSeries this[SeriesKind kind]
    {
        get
        {
            // A missing kind is created here instead of throwing KeyNotFoundException, so reading
            // this[kind] on an empty collection adds an entry and makes Contains(kind) true
            // afterwards.
            bool flag = !this.Contains(kind);
            ChartSeries result;
            if (flag)
            {
                ChartSeries series = new ChartSeries(kind);
                series.tui(this.executor);
                this.entries[kind] = series;
                result = series;
            }
            else
            {
                result = this.entries[kind];
            }
            return result;
        }
    }
    internal void Add(ChartSeries series)
    {
        // The key comes from the series itself, so adding a second series of the same kind
        // overwrites the first without error.
        series.tui(this.executor);
        this.entries[series.GetKind()] = series;
    }
    public void Clear()
    {
        this.entries.Clear();
    }
    public bool Contains(SeriesKind kind)
    {
        bool flag = this.entries.ContainsKey(kind);
        return flag;
    }
    public bool Remove(SeriesKind kind)
    {
        // Checking first lets the result report whether anything was removed; a missing kind
        // returns false and leaves the collection unchanged.
        bool flag = this.Contains(kind);
        bool result;
        if (flag)
        {
            this.entries.Remove(kind);
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.entries.Values.GetEnumerator();
    }
    public IEnumerator<ChartSeries> GetEnumerator()
    {
        return this.entries.Values.GetEnumerator();
    }
}
