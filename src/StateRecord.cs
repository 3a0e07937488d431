/*
 * Holds three flags, a level and an eight-element signed-byte buffer.
 */
using System;

internal sealed class StateRecord
{
    public bool IsActive;

    public int Level;

    public bool IsLocked;

    public bool IsPending;

    public sbyte[] Buffer = new sbyte[8];
}
