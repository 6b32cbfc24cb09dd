namespace Almevan.Shared
{
    public enum EndOfLineDelimiterType
    {
        R,
        N,
        RN,
        NR,
        UseOriginal,
        CARRIAGE_RETURN,
        CR,
        CarriageReturn,
        Cr,
        CrLf,
        Default,
        DoubleCarriageReturn,
        LF,
        None,
        SegmentDelimiter
    }
}
