/*
 * Declares P/Invoke entry points into a native dylib for a decoder, an encoder and a WebM file
 * writer. Each Create function returns an opaque IntPtr handle that the other functions of its
 * group take first and its Destroy function releases, so a handle must not be used after Destroy.
 * The encoder returns its output through the FrameCallback given at creation.
 */
using System;using System.Collections.Generic;using System.IO;using System.Linq;using System.Runtime.InteropServices;using System.Text;using System.Threading.Tasks;

namespace Vpx
{
    public static class VpxNative
    {
        [DllImport("libvpxcpp.dylib", EntryPoint = "DecoderCreate")]
        internal static extern IntPtr DecoderCreate();

        [DllImport("libvpxcpp.dylib", EntryPoint = "DecoderDecode")]
        internal static extern bool DecoderDecode(IntPtr decoder, byte[] data, int length);

        [DllImport("libvpxcpp.dylib", EntryPoint = "DecoderDecodeNext")]
        internal static extern IntPtr DecoderDecodeNext(IntPtr decoder, out int width, out int height);

        [DllImport("libvpxcpp.dylib", EntryPoint = "DecoderDestroy")]
        internal static extern void DecoderDestroy(IntPtr decoder);

        /// <summary>
        /// The delegate passed here must stay referenced on the managed side for as long as native
        /// code may call it, because the marshaled function pointer does not keep it alive.
        /// </summary>
        [DllImport("libvpxcpp.dylib", EntryPoint = "EncoderCreate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern IntPtr EncoderCreate(int width, int height, int bitrate, int frameRate, FrameCallback callback);

        [DllImport("libvpxcpp.dylib", EntryPoint = "EncoderEncode", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int EncoderEncode(IntPtr encoder, byte[] image, int width, int height, long timestamp, bool forceKeyFrame, bool flush, int deadline);

        [DllImport("libvpxcpp.dylib", EntryPoint = "EncoderDestroy")]
        internal static extern void EncoderDestroy(IntPtr encoder);

        [DllImport("libvpxcpp.dylib", EntryPoint = "WebMWriterCreate", CharSet = CharSet.Ansi)]
        public static extern IntPtr WebMWriterCreate(string fileName, int width, int height, int frameRate, int bitrate);

        [DllImport("libvpxcpp.dylib", EntryPoint = "WebMWriterDestroy")]
        public static extern void WebMWriterDestroy(IntPtr writer);

        [DllImport("libvpxcpp.dylib", EntryPoint = "WebMWriterAddFrame")]
        public static extern void WebMWriterAddFrame(IntPtr writer, byte[] data, int length, bool isKeyFrame, long timestamp);

        /// <summary>
        /// SizeParamIndex = 1 makes the marshaller copy length bytes from the native pointer into a
        /// new managed array on each call.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void FrameCallback([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] data, int length, bool isKeyFrame, long timestamp, bool isLast);
    }
}
