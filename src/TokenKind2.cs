/*
 * Kinds of token a TokenNode carries, stored in one byte. LT_NONE is zero, so the default value of
 * this type means no kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal enum TokenKind2 : byte
{
    LT_NONE = 0,
    LT_IDENT = 1,
    LT_NUMBER = 2,
    LT_STRING = 3,
    LT_LBR = 4,
    LT_RBR = 5,
    LT_LISTSEP = 6,
    LT_PLUS = 7,
    LT_MINUS = 8,
    LT_MUL = 9,
    LT_DIV = 10,
    LT_RANGE = 11,
    LT_CONCAT = 12,
    LT_EQ = 13,
    LT_NE = 14,
    LT_GT = 15,
    LT_LT = 16,
    LT_GE = 17,
    LT_LE = 18,
    LT_POWER = 19,
    LT_PERCENT = 20,
    LT_3DRANGE = 21,
}
