/*
 * Wraps the native Xfer.dll camera-transfer library through P/Invoke and adds helpers that read
 * and write single FPGA registers. Each public wrapper forwards its arguments to one cdecl export
 * and returns the native Int32 status code unchanged, without checking it. The IntPtr filled by
 * CreateXfer is the handle passed as the first argument to every other call except getXferVersion.
 * The register helpers sit on ReadXfer and WriteXfer, choosing the address from CAM_REG_FPGA and
 * the space from FPGA_REG_SPACE.
 */
using System;
using System.Runtime.InteropServices;

namespace XferCSharpTest
{
    class XferHelper
    {
        /// <summary>
        /// Values passed as the spaceType byte to the memory calls to select the register space: 0
        /// here, and 1 for FPGA_REG_SPACE. They are mutable statics, so assigning either one
        /// changes which space every later call using it targets.
        /// </summary>
        public static byte MCU_REG_SPACE = 0;
        public static byte FPGA_REG_SPACE = 1;
        #region "load Xfer DLL"

        /// <summary>
        /// All imports use Cdecl and an Int32 status return, so each export's stack handling and
        /// result must match these signatures exactly.
        /// </summary>
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 xferEnumberate(IntPtr xfer, IntPtr ipList, out Int32 camNum);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 newXferObject(out IntPtr xfer);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 initXferObject(IntPtr xfer, IntPtr initParam);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 connectXfer(IntPtr xfer);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 xferStartCapture(IntPtr xfer, Int32 frameCount);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 xferStopCapture(IntPtr xfer);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern IntPtr dllversion();

        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 xferPutBuff(IntPtr xfer, ref embed_T buff);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 xferReadMemory(IntPtr xfer, Int32 addr, Int32 len, byte spaceType, out int buf);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 xferWriteMemory(IntPtr xfer, Int32 addr, Int32 len, byte spaceType, ref int buf);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 disconnectXfer(IntPtr xfer);
        [DllImport("Xfer.dll", CallingConvention = CallingConvention.Cdecl)]
        static private extern Int32 xferDestroy(IntPtr xfer);
        #endregion

        #region "wrapoer"
        /// <summary>
        /// Forwards ipList as a raw pointer; the caller supplies and owns that memory, and camNum
        /// comes back from the native call.
        /// </summary>
        public static Int32 GetCamList(IntPtr xfer, IntPtr ipList,out Int32 camNum)
        {
            return xferEnumberate(xfer, ipList, out camNum);
        }
        /// <summary>
        /// The handle comes back through out; it stays valid until passed to DeleteXfer.
        /// </summary>
        public static Int32 CreateXfer(out IntPtr xfer)
        {
            return newXferObject(out xfer);
        }
        public static Int32 InitXfer(IntPtr xfer, IntPtr initParam)
        {
            return initXferObject(xfer, initParam);
        }
        public static Int32 ConnectXfer(IntPtr xfer)
        {
            return connectXfer(xfer);
        }
        public static Int32 StartCapture(IntPtr xfer, Int32 frameCount)
        {
            return xferStartCapture(xfer, frameCount);
        }
        public static Int32 StopCapture(IntPtr xfer)
        {
            return xferStopCapture(xfer);
        }
        /// <summary>
        /// Returns the raw native pointer unchanged; the caller must marshal whatever it points to.
        /// </summary>
        public static IntPtr getXferVersion()
        {
            return dllversion();
        }
        public static Int32 putBuff(IntPtr xfer, ref embed_T buff)
        {
           return xferPutBuff(xfer, ref buff);
        }
        /// <summary>
        /// len is a byte count passed through unchanged, and buf is the one Int32 the native side
        /// fills.
        /// </summary>
        public static Int32 ReadXfer(IntPtr xfer, Int32 addr, Int32 len, byte spaceType,out Int32 buf)
        {
           return xferReadMemory(xfer, addr, len, spaceType, out buf);
        }
        public static Int32 WriteXfer(IntPtr xfer, Int32 addr, Int32 len, byte spaceType, ref Int32 buf)
        {
            return xferWriteMemory(xfer, addr, len, spaceType, ref buf);
        }
        public static Int32 DisconXfer(IntPtr xfer)
        {
            return disconnectXfer(xfer);
        }
        public static Int32 DeleteXfer(IntPtr xfer)
        {
            return xferDestroy(xfer);
        }
        #endregion
        #region"xfer test"        
        /// <summary>
        /// Each helper below reads or writes 4 bytes, the size of the one Int32 buf, at the
        /// CAM_REG_FPGA address cast to Int32 in FPGA space. For example, ReadExpo calls ReadXfer
        /// with (Int32)CAM_REG_FPGA.expo, 4 and FPGA_REG_SPACE (1).
        /// </summary>
        public static Int32 ReadTriggerMode(IntPtr xfer, out Int32 buf)
        {
            return ReadXfer(xfer, (Int32)CAM_REG_FPGA.trigger, 4, FPGA_REG_SPACE, out buf);
        }
        public static Int32 WriteTriggerMode(IntPtr xfer,ref Int32 buf)
        {
            return WriteXfer(xfer, (Int32)CAM_REG_FPGA.trigger, 4, FPGA_REG_SPACE,ref buf);
        }
        public static Int32 ReadDeepth(IntPtr xfer, out int buf)
        {
            return ReadXfer(xfer, (Int32)CAM_REG_FPGA.depth, 4, FPGA_REG_SPACE, out buf);
        }
        public static Int32 WriteDeepth(IntPtr xfer, ref Int32 buf)
        {
            return WriteXfer(xfer, (Int32)CAM_REG_FPGA.depth, 4, FPGA_REG_SPACE, ref buf);
        }
        public static Int32 ReadLineOut(IntPtr xfer, out int buf)
        {
            return ReadXfer(xfer, (Int32)CAM_REG_FPGA.frame_line, 4, FPGA_REG_SPACE, out buf);
        }
        public static Int32 WriteLineOut(IntPtr xfer, ref Int32 buf)
        {
            return WriteXfer(xfer, (Int32)CAM_REG_FPGA.frame_line, 4, FPGA_REG_SPACE, ref buf);
        }
        public static Int32 ReadFreq(IntPtr xfer, out int buf)
        {
            return ReadXfer(xfer, (Int32)CAM_REG_FPGA.maxlfreq, 4, FPGA_REG_SPACE, out buf);
        }
        public static Int32 WriteFreq(IntPtr xfer, ref Int32 buf)
        {
            return WriteXfer(xfer, (Int32)CAM_REG_FPGA.maxlfreq, 4, FPGA_REG_SPACE, ref buf);
        }
        public static Int32 ReadExpo(IntPtr xfer, out int buf)
        {
            return ReadXfer(xfer, (Int32)CAM_REG_FPGA.expo, 4, FPGA_REG_SPACE, out buf);
        }
        public static Int32 WriteExpo(IntPtr xfer, ref Int32 buf)
        {
            return WriteXfer(xfer, (Int32)CAM_REG_FPGA.expo, 4, FPGA_REG_SPACE, ref buf);
        }
        #endregion
    }
}
