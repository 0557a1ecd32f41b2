/*
 * Declares structs and callback delegate types for passing data to and from a native library. Each
 * struct sets every field's byte offset explicitly, so its memory image matches the native layout.
 * Each delegate uses the Cdecl convention. Nothing here runs code: other parts of the partial DX
 * class hand these values to native calls, so changing a field's type, order or offset changes
 * what the native side reads.
 */
using System.Runtime.InteropServices;

namespace DxLibDLL
{
    public static partial class DX
    {
        /// <summary>
        /// Sixteen bytes holding two coordinates, a color and a pal value, each a 4-byte int with
        /// no padding between them.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct POINTDATA
        {
            [FieldOffset(0)]
            public int x;
            [FieldOffset(4)]
            public int y;
            [FieldOffset(8)]
            public int color;
            [FieldOffset(12)]
            public int pal;
        }

        /// <summary>
        /// Four ints at offsets 0, 4, 8 and 12 form a 16-byte rectangle given by its four edges.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct RECT
        {
            [FieldOffset(0)]
            public int left;
            [FieldOffset(4)]
            public int top;
            [FieldOffset(8)]
            public int right;
            [FieldOffset(12)]
            public int bottom;
        }

        /// <summary>
        /// Native code calls this through a Cdecl function pointer. A delegate instance handed to
        /// native code must stay referenced from managed code for as long as native code may call
        /// it, because the pointer alone does not keep the delegate from being collected.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetMenuItemSelectCallBackFunctionCallback(string ItemName, int ItemID);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetRestoreGraphCallbackCallback();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetRestoreShredPointCallback();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void SetWindowMenuCallback(ushort ID);

        /// <summary>
        /// Eight bytes: two floats at offsets 0 and 4.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct UV
        {
            [FieldOffset(0)]
            public float u;
            [FieldOffset(4)]
            public float v;
        }

        /// <summary>
        /// Twelve bytes of three floats; the vertex structs below embed it at offset 0, which is
        /// why their next field starts at 12.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VECTOR
        {
            [FieldOffset(0)]
            public float x;
            [FieldOffset(4)]
            public float y;
            [FieldOffset(8)]
            public float z;
        }

        /// <summary>
        /// Twenty bytes: position and texture coordinates as floats, then the color as four single
        /// bytes in b, g, r, a order at offsets 16 to 19.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX
        {
            [FieldOffset(0)]
            public float x;
            [FieldOffset(4)]
            public float y;
            [FieldOffset(8)]
            public float u;
            [FieldOffset(12)]
            public float v;
            [FieldOffset(16)]
            public byte b;
            [FieldOffset(17)]
            public byte g;
            [FieldOffset(18)]
            public byte r;
            [FieldOffset(19)]
            public byte a;
        }

        /// <summary>
        /// The offsets assume COLOR_U8 takes exactly four bytes, since dif at 16 is followed by u
        /// at 20; the struct totals 28 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX2D
        {
            [FieldOffset(0)]
            public VECTOR pos;
            [FieldOffset(12)]
            public float rhw;
            [FieldOffset(16)]
            public COLOR_U8 dif;
            [FieldOffset(20)]
            public float u;
            [FieldOffset(24)]
            public float v;
        }

        /// <summary>
        /// Like VERTEX2D, but a second color sits at 20 and a second coordinate pair su, sv at 32
        /// and 36, giving 40 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX2DSHADER
        {
            [FieldOffset(0)]
            public VECTOR pos;
            [FieldOffset(12)]
            public float rhw;
            [FieldOffset(16)]
            public COLOR_U8 dif;
            [FieldOffset(20)]
            public COLOR_U8 spc;
            [FieldOffset(24)]
            public float u;
            [FieldOffset(28)]
            public float v;
            [FieldOffset(32)]
            public float su;
            [FieldOffset(36)]
            public float sv;
        }

        /// <summary>
        /// Forty-eight bytes: position and normal take 24, two four-byte colors follow, then two
        /// coordinate pairs.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX3D
        {
            [FieldOffset(0)]
            public VECTOR pos;
            [FieldOffset(12)]
            public VECTOR norm;
            [FieldOffset(24)]
            public COLOR_U8 dif;
            [FieldOffset(28)]
            public COLOR_U8 spc;
            [FieldOffset(32)]
            public float u;
            [FieldOffset(36)]
            public float v;
            [FieldOffset(40)]
            public float su;
            [FieldOffset(44)]
            public float sv;
        }

        /// <summary>
        /// Same fields and offsets as VERTEX3D, so the two have identical memory images.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX3DSHADER
        {
            [FieldOffset(0)]
            public VECTOR pos;
            [FieldOffset(12)]
            public VECTOR norm;
            [FieldOffset(24)]
            public COLOR_U8 dif;
            [FieldOffset(28)]
            public COLOR_U8 spc;
            [FieldOffset(32)]
            public float u;
            [FieldOffset(36)]
            public float v;
            [FieldOffset(40)]
            public float su;
            [FieldOffset(44)]
            public float sv;
        }

        /// <summary>
        /// Same layout as VERTEX2D, except that the color at 16 is a plain int instead of a
        /// COLOR_U8.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX_2D
        {
            [FieldOffset(0)]
            public VECTOR pos;
            [FieldOffset(12)]
            public float rhw;
            [FieldOffset(16)]
            public int color;
            [FieldOffset(20)]
            public float u;
            [FieldOffset(24)]
            public float v;
        }

        /// <summary>
        /// Twenty-four bytes: a position, the color as b, g, r, a bytes at offsets 12 to 15, then
        /// one texture coordinate pair.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX_3D
        {
            [FieldOffset(0)]
            public VECTOR pos;
            [FieldOffset(12)]
            public byte b;
            [FieldOffset(13)]
            public byte g;
            [FieldOffset(14)]
            public byte r;
            [FieldOffset(15)]
            public byte a;
            [FieldOffset(16)]
            public float u;
            [FieldOffset(20)]
            public float v;
        }

        /// <summary>
        /// Matches the first 20 bytes of VERTEX_2D, without the texture coordinates.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX_NOTEX_2D
        {
            [FieldOffset(0)]
            public VECTOR pos;
            [FieldOffset(12)]
            public float rhw;
            [FieldOffset(16)]
            public int color;
        }

        /// <summary>
        /// Sixteen bytes: a position followed by a b, g, r, a byte color, matching VERTEX_3D
        /// without u and v.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct VERTEX_NOTEX_3D
        {
            [FieldOffset(0)]
            public VECTOR pos;
            [FieldOffset(12)]
            public byte b;
            [FieldOffset(13)]
            public byte g;
            [FieldOffset(14)]
            public byte r;
            [FieldOffset(15)]
            public byte a;
        }
    }
}
