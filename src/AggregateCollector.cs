using System.Collections.Generic;

/// <summary>
/// The record selection of the database functions (DSUM and its kin): the arguments are a
/// database range whose first row holds the field names, the field (a 1-based column number or a
/// field name) and a criteria range whose first row names fields. Each later criteria row is a set
/// of conditions that must all hold; a record is selected when some row holds for it.
/// </summary>
internal sealed class AggregateCollector
{
    private readonly ExpressionEvaluator evaluator;

    private ArgumentRange database;

    private int field;

    private bool[] selected = new bool[0];

    public AggregateCollector(ExpressionEvaluator evaluator)
    {
        this.evaluator = evaluator;
    }

    /// <summary>
    /// Evaluates the three arguments of node and selects the records.
    /// </summary>
    public EvalResult jey(FormulaNode node, int sheet, int row, int column)
    {
        if (node.ajzf() != 3)
        {
            return EvalResult.ValueError;
        }
        object value;
        EvalResult status = evaluator.afws(sheet, node[1], row, column, out value, ArgumentKind.Reference);
        if (status != EvalResult.Success)
        {
            return status;
        }
        database = value as ArgumentRange;
        if (database == null || database.xys() < 1)
        {
            return EvalResult.ValueError;
        }
        status = evaluator.afws(sheet, node[2], row, column, out value, ArgumentKind.Value);
        if (status != EvalResult.Success)
        {
            return status;
        }
        if (ExpressionEvaluator.afwu(value))
        {
            field = FindField(value);
        }
        else
        {
            status = evaluator.afws(ref value, ArgumentKind.Number);
            if (status != EvalResult.Success || value == null)
            {
                return EvalResult.ValueError;
            }
            field = (int)(double)value - 1;
        }
        if (field < 0 || field >= database.xyt())
        {
            return EvalResult.ValueError;
        }
        status = evaluator.afws(sheet, node[3], row, column, out value, ArgumentKind.Reference);
        if (status != EvalResult.Success)
        {
            return status;
        }
        ArgumentRange criteria = value as ArgumentRange;
        if (criteria == null)
        {
            return EvalResult.ValueError;
        }
        List<List<ComparisonFilter>> rows = ReadCriteria(criteria);
        selected = new bool[database.xys() - 1];
        for (int i = 0; i < selected.Length; i++)
        {
            selected[i] = rows.Count == 0;
            foreach (List<ComparisonFilter> filters in rows)
            {
                if (filters != null && Matches(i, filters))
                {
                    selected[i] = true;
                    break;
                }
            }
        }
        return EvalResult.Success;
    }

    /// <summary>The number of records (the database rows after the names).</summary>
    public int jey()
    {
        return selected.Length;
    }

    public bool jey(int record)
    {
        return selected[record];
    }

    /// <summary>The field value of a record.</summary>
    public EvalResult jey(int record, out object value)
    {
        return database.xys(record + 1, field, 0, out value);
    }

    private int FindField(object name)
    {
        for (int c = 0; c < database.xyt(); c++)
        {
            object header;
            if (database.xys(0, c, 0, out header) == EvalResult.Success && ExpressionEvaluator.afwu(header) && evaluator.afws(header, name) == 0)
            {
                return c;
            }
        }
        return -1;
    }

    /// <summary>
    /// One list of conditions per criteria row; null for a row with a condition on a field the
    /// database lacks, which then selects nothing.
    /// </summary>
    private List<List<ComparisonFilter>> ReadCriteria(ArgumentRange criteria)
    {
        List<List<ComparisonFilter>> rows = new List<List<ComparisonFilter>>();
        for (int r = 1; r < criteria.xys(); r++)
        {
            List<ComparisonFilter> filters = new List<ComparisonFilter>();
            for (int c = 0; c < criteria.xyt(); c++)
            {
                object condition;
                if (criteria.xys(r, c, 0, out condition) != EvalResult.Success || condition == null)
                {
                    continue;
                }
                object header;
                int column = -1;
                if (criteria.xys(0, c, 0, out header) == EvalResult.Success && header != null)
                {
                    column = FindField(header);
                }
                if (column < 0)
                {
                    filters = null;
                    break;
                }
                filters.Add(new ComparisonFilter(evaluator, column, condition));
            }
            rows.Add(filters);
        }
        return rows;
    }

    private bool Matches(int record, List<ComparisonFilter> filters)
    {
        foreach (ComparisonFilter filter in filters)
        {
            object value;
            if (database.xys(record + 1, filter.GetPosition(), 0, out value) != EvalResult.Success || !filter.Matches(value))
            {
                return false;
            }
        }
        return true;
    }
}
