/*
 * Drives a camera through a native transfer library. On load, InitCamera creates the transfer
 * object, takes the first listed camera's ip and registers two unmanaged callbacks. The buttons
 * then connect, start or stop grabbing, disconnect, release the object, and read or write
 * exposure, trigger mode, line frequency, output line count and bit depth. Each frame reaches
 * onCaptureImage, which turns its 16-bit samples into 8-bit gray by a bit shift or by Balance,
 * shows the result on the UI thread through Invoke, returns the frame buffer with putBuff and then
 * signals waitH. mCamStatus decides what the Start and Capture buttons may do, and ByteMove is
 * shared between the combo box and the callback under mutex.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
namespace grabTest
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set once per handled frame. autoActiveCap waits on it after each frame request; being
        /// auto-reset, each Set releases one wait.
        /// </summary>
        static readonly EventWaitHandle waitH = new AutoResetEvent(false);
        /// <summary>
        /// Handle to the native transfer object created in InitCamera and passed to every library
        /// call.
        /// </summary>
        static IntPtr mXferPtr;
        /// <summary>
        /// Connection state kept by the button handlers: NOLINK before a connect or after a
        /// disconnect, LINKED after a connect or a stop, and CAPTURE while grabbing.
        /// </summary>
        enum CamStatus
        {
            NOLINK = 0,
            LINKED,
            CAPTURE
        };
        CamStatus mCamStatus;
        /// <summary>
        /// The delegates are kept in static fields so the garbage collector does not reclaim them
        /// while native code holds the function pointers made from them.
        /// </summary>
        static stageHandler stage;
        static MsgHandler jobfinish;
        /// <summary>
        /// Frame callback signature whose pointer goes into initParam.stage. It receives the user
        /// value and the frame description by reference.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void stageHandler(IntPtr user, ref XferCSharpTest.embed_T emb);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void updateUIHandler(ref Bitmap img,ref XferCSharpTest.embed_T emb);
       
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void MsgHandler(IntPtr user, int jr);

        /// <summary>
        /// Guards ByteMove between the UI thread and the callback thread. It is created in
        /// InitCamera, so it stays null until that runs.
        /// </summary>
        Mutex mutex = null;
        /// <summary>
        /// Right shift applied to each 16-bit sample. It equals the comboBox1 index, 0 to 8; for
        /// example, index 2 ("3-10") shifts by 2.
        /// </summary>
        static int ByteMove = 0;// 按位移动
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Creates the transfer object, shows its version, lists cameras, builds the callbacks,
        /// then initializes the transfer. Any exception shows its message and makes the method
        /// return false.
        /// </summary>
        private bool InitCamera()
        {
            try
            {
                XferCSharpTest.XferHelper.CreateXfer(out mXferPtr);
                IntPtr ptr = XferCSharpTest.XferHelper.getXferVersion();
                LvVersion.Text = Marshal.PtrToStringAnsi(ptr);
                mutex = new Mutex();
                mCamStatus = CamStatus.NOLINK;

                XferCSharpTest.camparam_T camParam = new XferCSharpTest.camparam_T();
                // Room for 16 camparam_T entries. Only the first entry is read below, and then the
                // room is freed.
                IntPtr ptrCam = Marshal.AllocHGlobal(Marshal.SizeOf(camParam) * 16);
                int retNum = 0;
                // retNum receives how many camparam_T entries the library wrote into ptrCam.
                XferCSharpTest.XferHelper.GetCamList(mXferPtr, ptrCam, out retNum);
                // The first entry is read even when retNum is 0, but it is used only when retNum >
                // 0.
                camParam = (XferCSharpTest.camparam_T)Marshal.PtrToStructure(ptrCam, typeof(XferCSharpTest.camparam_T));
                Marshal.FreeHGlobal(ptrCam);
                stage = new stageHandler(onCaptureImage);
                jobfinish = new MsgHandler(onCaptureFinish);
                XferCSharpTest.XferInitParam_T initParam = new XferCSharpTest.XferInitParam_T();
                IntPtr ptrInit = Marshal.AllocHGlobal(Marshal.SizeOf(initParam));
                // initParam is filled only when at least one camera was found, and it always uses
                // the first camera's ip. Without a camera it goes in empty, so that InitXfer reads no
                // uninitialized memory.
                if (retNum > 0)
                {
                    initParam.dip = camParam.ip;
                    initParam.erase_flash_timeout_ms = 1000;	///擦除flash耗时
                    initParam.rdreg_timeout_ms = 100;			///读寄存器超时
                    initParam.regop_group_nr = 64;				///寄存器操作的组个数
                    initParam.logdivbyte = 32;					///日志横向合并的粒度
                    initParam.controlport = 0;					///相机的通信端口ip:port 为0 使用默认的
                    initParam.streamport = 0;					///相机的图像流端口ip:port 为0 自动分配
                    initParam.nrfb = 4;							///缓存的数量
                    initParam.maxline = 10000;					///最大行高
                    // This window's handle comes back as the user argument of both callbacks; the
                    // callbacks here do not read it.
                    initParam.user =  this.Handle;	
                    initParam.stage = Marshal.GetFunctionPointerForDelegate(stage);
                    initParam.jobfinish = Marshal.GetFunctionPointerForDelegate(jobfinish);
                    
                }
                Marshal.StructureToPtr( initParam, ptrInit, true);
               
                // The method reaches this return whenever no exception was thrown; the result
                // codes of the library calls are not inspected.
                XferCSharpTest.XferHelper.InitXfer(mXferPtr, ptrInit);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Job-finished callback whose pointer goes into initParam.jobfinish; it has no body.
        /// </summary>
        public void onCaptureFinish(IntPtr user, int jr ) { }
        /// <summary>
        /// Writes an 8-bit version of a width×height frame of shorts to outImgPtr, which needs room
        /// for width*height bytes. It first stretches min..max to 0..255, then equalizes the
        /// histogram through its cumulative distribution. It returns true on every path.
        /// </summary>
        public static bool Balance(int width, int height, IntPtr inImgPtr, IntPtr outImgPtr)
        {
            int nLength = width * height;
            short[] nData = new short[nLength];

            // 从内存复制数据
            Marshal.Copy(inImgPtr, nData, 0, nLength);

            // These start values are replaced by the first samples. The shorts are compared as
            // signed values.
            int Gmin = 65535;//图像最小值
            int Gmax = 0;    //图像最大值

            #region //灰度值遍历，找图像最小值、最大值
            for (int i = 0; i < nLength; i++)
            {
                if (nData[i] < Gmin)
                {
                    Gmin = nData[i];
                }
                if (nData[i] > Gmax)
                {
                    Gmax = nData[i];
                }
            }
            #endregion

            #region //空白图像的处理
            byte[] inByteImage = new byte[nLength];
            byte[] result = new byte[nLength];
            // For a flat image all pixels become Gmin >> 6 (4096 >> 6 = 64) and equalization is
            // skipped, so Gmax - Gmin is never used as a zero divisor.
            if (Gmax == Gmin)
            {

                byte gray = (byte)(Gmin >> 6);

                for (int i = 0; i < nLength; i++)
                {
                    inByteImage[i] = gray;
                }

            }
            else
            {
            #endregion
           
                for (int i = 0; i < nLength; i++)
                {
                    // Integer stretch: with Gmin=100 and Gmax=1100, a sample of 600 gives
                    // 500*255/1000 = 127. Gmin maps to 0 and Gmax to 255.
                    inByteImage[i] = (byte)(((nData[i] - Gmin) * 255) / (Gmax - Gmin));
                }

                int[] Hist = new int[256];

                #region  //统计直方图信息到Hist数组中
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        int index = inByteImage[width * j + i];
                        Hist[index]++;
                    }
                }
                #endregion

                #region //灰度级数的概率
                // After the second loop, dHist[k] is the share of pixels at level k or below, so
                // dHist[255] is 1 up to rounding.
                double[] dHist = new double[256];
                for (int i = 0; i < 256; i++)
                {
                    dHist[i] = Hist[i] * 1.0 / nLength;
                }

                for (int i = 1; i < 256; i++)
                {
                    dHist[i] += dHist[i - 1];
                }
                #endregion
                for (int i = 0; i < width; i++)
                {
                    for (int j = 0; j < height; j++)
                    {
                        int index = height * i + j;
                        byte mm = inByteImage[index];
                        // Pixels at 0 stay 0. Every other level maps to its cumulative share times
                        // 255, rounded by Convert.ToByte; a level with 40% of pixels at or below
                        // it becomes 102.
                        if (mm != 0) 
                        {
                            byte gray = Convert.ToByte(((dHist[mm]) * 255));
                            inByteImage[index] = gray;
                        }
                    }
                }
            }

            Marshal.Copy(inByteImage, 0, outImgPtr, nLength);
            return true;

        }
        /// <summary>
        /// Set by the checkbox on the UI thread and read by the callback thread, with no lock.
        /// </summary>
        bool isBlanceOn = false;
        /// <summary>
        /// Frame callback from the library. emb.bf holds width*height 16-bit samples. ByteMove is
        /// copied once under the mutex, so the whole frame uses one shift. The 8-bit result goes
        /// into bitmapBuffer, which is freed at the end.
        /// </summary>
        public void onCaptureImage(IntPtr user, ref XferCSharpTest.embed_T emb)
        {
            int width = emb.width;
            int height = emb.height;
            int nLength = emb.width * emb.height;
            mutex.WaitOne();
            int mByteMove = ByteMove;
            mutex.ReleaseMutex();

            IntPtr bitmapBuffer = Marshal.AllocHGlobal(nLength);
            short[] nData = new short[nLength];
            byte[] byteImage = new byte[nLength];
            
            if (isBlanceOn)
            {
                Balance(width, height, emb.bf, bitmapBuffer);
            }

            else 
            {
                // 从内存复制数据
                Marshal.Copy(emb.bf, nData, 0, nLength);

                    // 二进制shift到最大与最小之间，位移
                    for (int i = 0; i < nLength; i++)
                    {
                        // The byte cast keeps only the low 8 bits. For example, 1024 >> 2 = 256
                        // becomes 0.
                        byteImage[i] = (byte)(nData[i] >> mByteMove);
                    }
                Marshal.Copy(byteImage, 0, bitmapBuffer, nLength);
                
            }
            // A ref parameter cannot be captured in a lambda, so the lambda reads this copy
            // instead.
            XferCSharpTest.embed_T _emb = emb;

            try
            {
                // Invoke runs the lambda on the UI thread and blocks until it finishes, so
                // bitmapBuffer is still allocated while dst_8 wraps it.
                this.Invoke(new Action(() =>
                {
                
                    // The stride is given as width, one byte per pixel in each row.
                    Bitmap dst_8 = new Bitmap(width,
                                              height,
                                              width,
                                              PixelFormat.Format8bppIndexed,
                                              bitmapBuffer
                        );
                    ColorPalette pal = dst_8.Palette;
                    // Shifts 0 to 7 get a gray ramp palette. A shift of 8 ("False Color") keeps
                    // the default palette of an 8bpp indexed Bitmap.
                    if(mByteMove < 8)
                    {
                        for (int i = 0; i < pal.Entries.Length; i++)
                        {
                            pal.Entries[i] = Color.FromArgb(255, i, i, i);
                        }
                        dst_8.Palette = pal;
                    }
                    // Clone into another pixel format makes a separate copy, so the PictureBox does not
                    // point into bitmapBuffer once it is freed. dst_8 and the image shown before are
                    // released.
                    Image old = pictureBox1.Image;
                    pictureBox1.Image = dst_8.Clone(new Rectangle(0, 0, width, height), PixelFormat.Format32bppArgb);
                    dst_8.Dispose();
                    old?.Dispose();
                    this.Text = "FrameID:" + _emb.frameID
                        + " Fps:" + _emb.fps
                        + " Total packet loss:" + _emb.lostcounter;
                    direct.Text = "" + _emb.direction;
                }));
            }
            catch (InvalidOperationException)
            {
                // The window is closed, so the frame is not shown; its buffers still go back below.
            }
            // Invoke has returned or failed by now, so the UI no longer reads bitmapBuffer. Then the
            // frame buffer goes back to the library, and only after that is the next frame request
            // released.
            Marshal.FreeHGlobal(bitmapBuffer);
            // Hands the frame's buffer back to the library. It has to come after the Invoke,
            // because the frame data was read before it.
            XferCSharpTest.XferHelper.putBuff(mXferPtr,ref emb);
            waitH.Set();
        }
       
        /// <summary>
        /// Does the same display steps as the lambda in onCaptureImage. It touches controls, so it
        /// has to run on the UI thread. The caller keeps ownership of dst_8, because only a clone
        /// is shown.
        /// </summary>
        public void updateUI(ref Bitmap dst_8, ref XferCSharpTest.embed_T emb)
        {
            Image old = pictureBox1.Image;
            pictureBox1.Image = dst_8.Clone(new Rectangle(0, 0, dst_8.Width, dst_8.Height), PixelFormat.Format32bppArgb);
            old?.Dispose();
            this.Text = "FrameID:" + emb.frameID
                + " Fps:" + emb.fps                                 
                + " Total packet loss:" + emb.lostcounter;
            direct.Text = "" + emb.direction;
        }
        /// <summary>
        /// Only a return of 0 sets LINKED. Any other code leaves the state unchanged and shows
        /// nothing.
        /// </summary>
        private void btn_Connect_Click(object sender, EventArgs e)
        {         
            int retConnectXfer = XferCSharpTest.XferHelper.ConnectXfer(mXferPtr);
            if (retConnectXfer == 0)
            {
                MessageBox.Show("Camera connection succeeded!");
                this.mCamStatus = CamStatus.LINKED;
            }
        }
        /// <summary>
        /// Refuses while NOLINK. On a zero return it hides the placeholder background, zooms the
        /// picture box and enters CAPTURE.
        /// </summary>
        private void btn_Grab_Click(object sender, EventArgs e)
        {
            if (this.mCamStatus == CamStatus.NOLINK)
            {
                MessageBox.Show("Please connect the camera first!");
                return;
            }
            int retStartCapture = XferCSharpTest.XferHelper.StartCapture(mXferPtr,-1);
            if (retStartCapture == 0)
            {
                pictureBox1.BackgroundImage = null;
                this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
                this.mCamStatus = CamStatus.CAPTURE;
            }
            
            
        }
        /// <summary>
        /// Success sets LINKED, which also ends the autoActiveCap loop and its wait.
        /// </summary>
        private void btn_Stop_Click(object sender, EventArgs e)
        {
           
            int retStopCapture = XferCSharpTest.XferHelper.StopCapture(mXferPtr);
            if (retStopCapture == 0)
            {
                MessageBox.Show("Camera stop grabbing succeeded!");
                this.mCamStatus = CamStatus.LINKED;
            }
        }
        /// <summary>
        /// Stops grabbing first when capturing, then disconnects. On success it clears the shown
        /// frame and reloads the placeholder background from the form's resources.
        /// </summary>
        private void btn_Disconnect_Click(object sender, EventArgs e)
        {
            if (this.mCamStatus == CamStatus.CAPTURE)
            {
                int retStopCapture = XferCSharpTest.XferHelper.StopCapture(mXferPtr);
                if (retStopCapture == 0)
                {
                    MessageBox.Show("The camera has stopped grabbing!");
                    this.mCamStatus = CamStatus.LINKED;
                }
            }
            int retDisconnectXfer = XferCSharpTest.XferHelper.DisconXfer(mXferPtr);
            if (retDisconnectXfer == 0)
            {
                this.pictureBox1.Image = null;
                ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
                this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
                MessageBox.Show("Camera disconnection successful!");
                this.mCamStatus = CamStatus.NOLINK;
            }
        }

        private void btn_FreeObj_Click(object sender, EventArgs e)
        {
            int retDeleteXfer = XferCSharpTest.XferHelper.DeleteXfer(mXferPtr);
            if (retDeleteXfer == 0)
            {
                // No later call may use the freed object.
                mXferPtr = IntPtr.Zero;
                MessageBox.Show("Release camera object successful!");
            }
            
        }
        /// <summary>
        /// Lists up to the entries the library reports, stepping through tmpIPDet one camparam_T
        /// size at a time. Each ip byte array is shown as text in the system default encoding.
        /// </summary>
        private void btn_EnumCam_Click(object sender, EventArgs e)
        {
            int retMaxNum = 0;
            // Room for 16 camparam_T entries, as in InitCamera. The retMaxNum entries read below must
            // fit in it.
            IntPtr tmpIPDet = Marshal.AllocHGlobal(Marshal.SizeOf<XferCSharpTest.camparam_T>() * 16);
            XferCSharpTest.XferHelper.GetCamList(mXferPtr, tmpIPDet, out retMaxNum);
            MessageBox.Show("Num:" + retMaxNum);
            if (retMaxNum > 0)
            {
                for (int i = 0; i < retMaxNum; i++)
                {
                    IntPtr ptr = tmpIPDet + (i * Marshal.SizeOf<XferCSharpTest.camparam_T>());
                    XferCSharpTest.camparam_T camParam = Marshal.PtrToStructure<XferCSharpTest.camparam_T>(ptr);

                    MessageBox.Show(i + ":" + System.Text.Encoding.Default.GetString(camParam.ip));
                }
            }
            Marshal.FreeHGlobal(tmpIPDet);
        }
        /// <summary>
        /// A type of 0 means a read and anything else a write. An rst of 0 means success, and any
        /// other value is appended as a code: type 1 with rst -3 shows "WriteFailure！-3".
        /// </summary>
        private void updateStatus(int type, int rst)
        {
            string type_ = (type == 0) ? "Read" : "Write";
            string rst_ = (rst == 0) ? "Succeed！" : "Failure！" + rst;
            this.WRStatus.Text = type_ + rst_;
        }
        private void Btn_ReadExpo_Click(object sender, EventArgs e)
        {
            int val;
            int ret = XferCSharpTest.XferHelper.ReadExpo(mXferPtr, out val);
            updateStatus(0, ret);
            if (ret == 0)
            {
                expo.Text = "" + val;
            }
        }

        /// <summary>
        /// Text that is not an integer makes int.Parse throw a FormatException before anything is
        /// written. The same holds for the other write handlers.
        /// </summary>
        private void Btn_wExpo_Click(object sender, EventArgs e)
        {
            int val = int.Parse(expo.Text);
            int ret = XferCSharpTest.XferHelper.WriteExpo(mXferPtr, ref val);
            updateStatus(1, ret);
        }
        private void Btn_ReadTriger_Click(object sender, EventArgs e)
        {
            int val;
            int ret = XferCSharpTest.XferHelper.ReadTriggerMode(mXferPtr, out val);
            updateStatus(0, ret);
            if (ret == 0)
            {
                triger.Text = "" + val;
            }
        }

        private void Btn_wTriger_Click(object sender, EventArgs e)
        {
            int val = int.Parse(triger.Text);
            int ret = XferCSharpTest.XferHelper.WriteTriggerMode(mXferPtr, ref val);
            updateStatus(1, ret);
        }

        private void Btn_ReadFreq_Click(object sender, EventArgs e)
        {
            int val;
            int ret = XferCSharpTest.XferHelper.ReadFreq(mXferPtr, out val);
            updateStatus(0, ret);
            if (ret == 0)
            {
                freq.Text = "" + val;
            }
        }

        private void Btn_wFreq_Click(object sender, EventArgs e)
        {
            int val = int.Parse(freq.Text);
            int ret = XferCSharpTest.XferHelper.WriteFreq(mXferPtr, ref val);
            updateStatus(1, ret);
        }

        private void Btn_rLineout_Click(object sender, EventArgs e)
        {
            int val;
            int ret = XferCSharpTest.XferHelper.ReadLineOut(mXferPtr, out val);
            updateStatus(0, ret);
            if (ret == 0)
            {
                lineout.Text = "" + val;
            }
        }
        private void Btn_wLineout_Click(object sender, EventArgs e)
        {
            int val = int.Parse(lineout.Text);
            int ret = XferCSharpTest.XferHelper.WriteLineOut(mXferPtr, ref val);
            updateStatus(1, ret);
        }
        /// <summary>
        /// Stores the selected index as the shift, under the same mutex that onCaptureImage takes.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            mutex.WaitOne();
            ByteMove = comboBox1.SelectedIndex;
            mutex.ReleaseMutex();
        }

        /// <summary>
        /// The item text ("8", "10", "12" or "14") is parsed and sent to WriteDeepth.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            int val = int.Parse(comboBox2.Text);
            
            int ret = XferCSharpTest.XferHelper.WriteDeepth(mXferPtr, ref val);
            updateStatus(1, ret);
            
        }

        /// <summary>
        /// The camera is initialized when the form loads; the bool result of InitCamera is not used
        /// here.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            InitCamera();
        }

        private void isHistOn_CheckedChanged(object sender, EventArgs e)
        {
            isBlanceOn = isHistOn.Checked;
        }

        /// <summary>
        /// Refuses while NOLINK, and stops through btn_Stop_Click while CAPTURE. Otherwise it
        /// enters CAPTURE and starts the single-request loop on a background thread.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.mCamStatus == CamStatus.NOLINK)
            {
                MessageBox.Show("Please connect the camera first!");
                return;
            }
            if (this.mCamStatus == CamStatus.CAPTURE)
            {
                this.btn_Stop_Click(sender, e);
                return;
            }
            // Set before Start, so the thread's first loop check already sees CAPTURE.
            this.mCamStatus = CamStatus.CAPTURE;
            Thread th = new Thread(autoActiveCap);
            // A background thread does not keep the process alive once the window is closed.
            th.IsBackground = true;
            th.Start();
            pictureBox1.BackgroundImage = null;
            
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.mCamStatus = CamStatus.CAPTURE;
        }
        /// <summary>
        /// Repeatedly calls StartCapture with 1 and waits for onCaptureImage to signal waitH before
        /// the next call.
        /// </summary>
        private void autoActiveCap()
        {
            // Stop sets LINKED, which ends the loop. The wait for the frame gives up once the
            // status has left CAPTURE, so a frame that never comes leaves no thread waiting.
            while (this.mCamStatus == CamStatus.CAPTURE) 
            {
                XferCSharpTest.XferHelper.StartCapture(mXferPtr, 1);
                // Waits in 100 ms slices: a frame arriving at 250 ms ends the third wait.
                while (this.mCamStatus == CamStatus.CAPTURE && !waitH.WaitOne(100)) { }
                // Short pause between one frame request and the next.
                Thread.Sleep(20);
                

            }
            
        }
    }
}
