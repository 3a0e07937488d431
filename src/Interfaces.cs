/*
 * Visitor contract: accepts a Credential and maps an ElementNode2 to an ISigner.
 */
using System;
using System.Collections;

internal interface IDocumentVisitor
{
    void Visit(Credential credential);
    ISigner Translate(ElementNode2 element);
}
