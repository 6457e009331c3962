using System.Runtime.InteropServices;

namespace PumpControl
{
    /// <summary>A float and its two 16-bit register halves.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Float2ShortUnion
    {
        [FieldOffset(0)] public float f;
        [FieldOffset(0)] public short i1;
        [FieldOffset(2)] public short i2;
    }

    /// <summary>A 16-bit register and its two bytes.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct short2ByteUnion
    {
        [FieldOffset(0)] public short s;
        [FieldOffset(0)] public byte b1;
        [FieldOffset(1)] public byte b2;
    }

    /// <summary>A float and its four bytes.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Byte2FloatUnion
    {
        [FieldOffset(0)] public float f;
        [FieldOffset(0)] public byte b1;
        [FieldOffset(1)] public byte b2;
        [FieldOffset(2)] public byte b3;
        [FieldOffset(3)] public byte b4;
    }
}
