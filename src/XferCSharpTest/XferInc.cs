using System;
using System.Runtime.InteropServices;

namespace XferCSharpTest
{
    #region Refister - FPGA - PMOD

    /// <summary>
    /// Values are byte offsets into the FPGA register space, not running indices, so the gaps
    /// (12-19, 24-27, 32-35, 64-83, 88-91) are part of the map. A member added without an explicit
    /// value would get the previous value plus one, e.g. 93 after frame_line.
    /// </summary>
    enum CAM_REG_FPGA
    {
        /// <summary>
        /// 4 byte version, is_110-300-x-z-V3.0.bit
        /// </summary>
        version = 0,
        /// <summary>
        /// 1 byte exposure line nunmber
        /// </summary>
        expo = 4,
        /// <summary>
        /// 8 byte in 7.3 format
        /// </summary>
        maxlfreq = 8,
        /// <summary>
        /// 3 digit PGA index 0-511, 4-10
        /// </summary>
        gain = 20,
        /// <summary>
        /// bitFPGA -->bit4.external trigger 
        /// False-internal,bit3-1 have no use
        /// </summary>
        trigger = 28,
        /// <summary>
        /// 4 byte in an unsigned mode
        /// </summary>
        depth = 36,
        /// <summary>
        /// 0-30 the 30*Largest_DN/128.should be adjusted by analog gain index.
        /// </summary>
        damp = 40,
        /// <summary>
        /// 1-bit NUC function on FPGA on/off. defult=on
        /// </summary>
        nuc = 44,
        /// <summary>
        /// 1-bit BPC function on FPGA on/off. defult=on
        /// </summary>
        bpc = 48,
        /// <summary>
        /// 1-bit gamma function on FPGA on/off. defult=off
        /// </summary>
        gamma = 52,
        /// <summary>
        /// in 10.8 format 4 byte
        /// </summary>
        dnmax = 56,
        /// <summary>
        /// 4 byte offset, do not need,not used
        /// </summary>
        offset = 60,
        /// <summary>
        /// 1 byte testmode index
        /// </summary>
        testimg = 84,
        /// <summary>
        /// 4 byte line number of a frame. 
        /// for test unnecessary
        /// </summary>
        frame_line = 92,
    }
    #endregion
    /// <summary>
    /// Field order and types define the layout the native library reads. A struct defaults to
    /// sequential layout, so reordering, removing or retyping a field moves every later offset. The
    /// IntPtr fields are pointer-sized, so the struct is larger in a 64-bit process than in a
    /// 32-bit one. The volatile on variable covers only the array reference, not its 8 elements.
    /// </summary>
    public struct XferInitParam_T
    {
        /// <summary>
        /// ByValArray is copied inline as exactly 64 bytes. An array whose length differs from
        /// SizeConst makes marshalling throw. No string conversion is done here, so text goes in as
        /// raw bytes in whatever encoding the caller chose.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] xLogFile;
        /// <summary> 
        /// Maximum timeout for register r/w operation
        /// </summary>
        public int rdreg_timeout_ms;
        /// <summary> 
        /// Maximum timeout for flash removal
        /// </summary>
        public int erase_flash_timeout_ms;
        /// <summary> 
        /// Register r/w grouping
        /// </summary>
        public int regop_group_nr;
        /// <summary> 
        /// Reduced ratio for logging
        /// </summary>
        public int logdivbyte;
        /// <summary> 
        /// Host IP address string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] hip;
        /// <summary> 
        /// Device IP addresses string
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] dip;
        /// <summary> 
        /// Stream port on device
        /// </summary>
        public UInt16 streamport;
        /// <summary> 
        /// Control port on device
        /// </summary>
        public UInt16 controlport;
        /// <summary> 
        /// Core number on host(4 bytes)
        /// </summary>
        public int core;
        /// <summary> 
        /// Rows of frame buffer(8 bytes)
        /// </summary>
        public int nrfb;
        /// <summary> 
        /// Maximum line number of a frame
        /// </summary>
        public int maxline;
        /// <summary> 
        /// Received packet size	
        /// </summary>
        public int pktsize;
        /// <summary> 
        /// Notice host with normal/fail ending
        /// </summary>
        public IntPtr jobfinish;
        /// <summary> 
        /// Notice host with stage information
        /// </summary>
        public IntPtr stage;
        /// <summary> 
        /// Host information
        /// </summary>
        public IntPtr user;
        /// <summary> 
        /// Variable for status exchange across devices
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public volatile Int32[] variable;
        /// <summary>
        /// Inline block of exactly 256 bytes, and the last field, so its size sets the tail of the
        /// struct. The same length rule as xLogFile applies.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] downloadroot;
    };
    /// <summary>
    /// Fixed-size block of 32+32+48+48 = 160 bytes, then two UInt16 at offsets 160 and 162, for 164
    /// bytes with no padding. The U2 attribute matches the default for UInt16.
    /// </summary>
    struct camparam_T
    {
        /// <summary>
        /// 32 byte camera current ip
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] ip;
        /// <summary>
        /// 32 byte camera current submask
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] mask;
        /// <summary>
        /// 48 byte model name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] model;
        /// <summary>
        /// 48 byte user model name
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] umodel;
        /// <summary>
        /// 2 byte factory serial number
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 serial;
        /// <summary>
        /// 2 byte user serial number
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 userial;
    };
    /// <summary>
    /// Nine UInt16 fields take 18 bytes. Default alignment then adds 2 padding bytes, so
    /// bpc_load_byte starts at offset 20 and the struct is 20 + 4*4 = 36 bytes.
    /// </summary>
    struct devInfo_T
    {
        /// <summary>
        /// 320*256, 384*288, 384*288 +!
        /// </summary>
        public UInt16 model;
        /// <summary>
        /// 320, 384, 384, 384,
        /// </summary>
        public UInt16 width;
        /// <summary>
        /// 4
        /// </summary>
        public UInt16 gain_num;  	
        /// <summary>
        /// 1
        /// </summary>
        public UInt16 nuc_num;
        /// <summary>
        /// in ns
        /// </summary>
        public UInt16 adcDelay;
        /// <summary>
        /// 200hz(30,-200)40(20,-40),80(30,-80),140(30,-100)
        /// </summary>
        public UInt16 freqMax;
        /// <summary>
        /// default: 10
        /// </summary>
        public UInt16 freqMin;
        /// <summary>
        /// 3
        /// </summary>
        public UInt16 expoMin;
        /// <summary>
        /// 200hz(699 1298 6995 13298)
        /// </summary>
        public UInt16 expoMax;
        /// <summary>
        /// BPC number in byte
        /// </summary>
        public UInt32 bpc_load_byte;
        /// <summary>
        /// NUC number in byte
        /// </summary>
        public UInt32 nuc_load_byte;
        /// <summary>
        /// BPC sector number
        /// </summary>
        public UInt32 bpc_sect_num;
        /// <summary>
        /// NUC sector number
        /// </summary>
        public UInt32 nuc_sect_num;
    };
}
