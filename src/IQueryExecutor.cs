/*
 * Prepares a DocumentModel and runs PropertyResolver lookups on a FormatBase with an argument
 * array.
 */
using System;

internal interface IQueryExecutor
{
    DocumentModel Prepare();
    T1 Execute<T1>(FormatBase format, PropertyResolver<T1> resolver, Object[] arguments);
    /// <summary>
    /// A call whose resolver is a PropertyResolver of bool? binds to this overload, because
    /// overload resolution prefers the non-generic match.
    /// </summary>
    Nullable<bool> Execute(FormatBase format, PropertyResolver<Nullable<bool>> resolver, Object[] arguments);
}
