using System;
using System.Runtime.InteropServices;

namespace XferCSharpTest
{
    /// <summary>
    /// Embedded map with key data in frame buffer
    /// Help user fetch the real key information safely
    /// In the follow order
    /// </summary>
    public struct embed_T
    {
        /// <summary>
        /// pointer to frame buffer safe image start address
        /// </summary>
        public IntPtr bf;
        /// <summary>
        /// safe total frame counter, for core/ICS library
        /// </summary>
        public uint framecounter;
        /// <summary>
        /// lost packet accumulated counter, for core/ICS library
        /// </summary>
        public uint lostcounter;
        /// <summary>
        /// New from v1.1, safe frame index for current frame(old odd-even index unsafe)
        /// </summary>
        public UInt16 frameID;
        /// <summary>
        /// frameID, lostpkt, width and height are four UInt16 packed into 8 bytes. Keep all four,
        /// or width and everything after it shifts. In a 64-bit process bf takes 8 bytes, this
        /// block sits at offsets 16-23, and alignment adds 2 bytes after result so len lands at 36,
        /// for a 64-byte struct. With a 4-byte bf every offset drops by 4 and the total is 60.
        /// </summary>
        public UInt16 lostpkt;
        /// <summary>
        /// safe frame width for current frame
        /// </summary>
        public UInt16 width;
        /// <summary>
        /// safe frame height for current frame
        /// </summary>
        public UInt16 height;
        /// <summary>
        /// New with v1.5 for temprature control
        /// low 16bit -> set temprature in 1/2048 step(e.g. 25/2048)
        /// bit 18:0 -> no cooling system on/off special operation
        /// bit 19:1 -> close cooling when transfer
        /// bit 20:2 -> open cooling when transfer
        /// bit 21~31 -> current temprature x 2048, read from IR
        /// </summary>
        public uint param1;
        /// <summary>
        /// New with v1.5 for temprature control
        /// reserved
        /// </summary>
        public uint direction;
        /// <summary>
        /// Job Index, used for reverse job validation @ 20170920
        /// </summary>
        public byte job;
        /// <summary>
        /// Result from device
        /// </summary>
        public byte result;
        /// <summary>
        /// return length for multi-byte field read_field*
        /// </summary>
        public uint len;
        /// <summary>
        /// return address offset for multi-byte field read_field*
        /// </summary>
        public uint addr;
        /// <summary>
        /// MAX DN of image in frame
        /// </summary>
        public UInt16 maxv;
        /// <summary>
        /// MIN DN of image in frame
        /// </summary>
        public UInt16 minv;

        /// <summary>
        /// variance of uniformity in frame
        /// </summary>
        public Single var;
        /// <summary>
        /// standard variance
        /// radom noise = 5 x var
        /// </summary>
        public Single stdvar;
        /// <summary>
        /// DN of image in frame
        /// </summary>
        public Single average;
        /// <summary>
        /// firame/sec
        /// </summary>
        public Single fps;
    };

}
