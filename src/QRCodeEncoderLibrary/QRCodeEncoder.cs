using System;

namespace QRCodeEncoderLibrary
{
    #region enums

    /// <summary>
    /// Four-bit mode indicators written before each data segment in the QR bit stream.
    /// </summary>
    internal enum EncodingMode
    {
        Terminator = 0x0,    // 0000b as per Table 2 of ISO/IEC 18004 : 2000 (E)
        Numeric = 0x1,
        AlphaNumeric = 0x2,
        Append = 0x3,
        Byte = 0x4,
        FNC1First = 0x5,
        Unknown6 = 0x6,
        ECI = 0x7,
        Kanji = 0x8,
        FNC1Second = 0x9,
        Unknown10 = 0xa,
        Unknown11 = 0xb,
        Unknown12 = 0xc,
        Unknown13 = 0xd,
        Unknown14 = 0xe,
        Unknown15 = 0xf,
    }

    /// <summary>
    /// QR error correction levels in increasing order of recoverable damage: L lowest, H highest.
    /// </summary>
    public enum ErrorCorrection
    {
        L, M, Q, H
    } // as per table 22 Error Correction Code Words and Block Information

    #endregion
}
