using System.Runtime.InteropServices;

namespace Process
{
    /// <summary>A float and its two 16-bit words.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Float2ShortUnion
    {
        [FieldOffset(0)] public float f;
        [FieldOffset(0)] public ushort i1;
        [FieldOffset(2)] public ushort i2;
    }

    /// <summary>A float and its four bytes.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Float2ByteUnion
    {
        [FieldOffset(0)] public float f;
        [FieldOffset(0)] public byte b1;
        [FieldOffset(1)] public byte b2;
        [FieldOffset(2)] public byte b3;
        [FieldOffset(3)] public byte b4;
    }
}
