/*
 * Drives Form1 through its own buttons, combo boxes and check box, then reads the results from the
 * window title, the picture box, the status label and the count of modal boxes each action raises.
 * Each test gets a fresh, shown form from the constructor, and Dispose waits for frames to stop
 * before disposing it. Tests run one at a time. Boxes wraps each action with a timer that closes
 * modal forms, WaitFor pumps messages while polling, and the frame helpers parse the title's frame
 * number to wait for new frames. The last tests feed crafted samples directly to the frame
 * callback and to Balance and check exact pixel values.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using grabTest;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace grabTest.Tests
{
    /// <summary>
    /// Drives the real Form1, with the camera stand-in from stubs/ behind Xfer.dll, as a user would.
    /// </summary>
    public sealed class Form1Tests : IDisposable
    {
        readonly Form1 form;

        /// <summary>
        /// Showing the form must raise no modal box; any box here fails every test before it
        /// starts.
        /// </summary>
        public Form1Tests()
        {
            form = new Form1();
            Assert.Equal(0, Boxes(() => form.Show()));
        }

        public void Dispose()
        {
            // Settling first means the form is disposed only after the title has stopped changing,
            // so frames are no longer updating it.
            Settle();
            form.Dispose();
        }

        /// <summary>
        /// Looks only at the form's direct children by name. An unknown name gives null, which
        /// fails later at the first member access.
        /// </summary>
        T Find<T>(string name) where T : Control => (T)form.Controls[name];

        /// <summary>Runs act while a timer closes the message boxes it shows; returns their number.</summary>
        static int Boxes(Action act)
        {
            // A WinForms timer ticks only while messages are pumped, so ticks come from inside a
            // modal box's own message loop during act.
            int boxes = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first because closing a form changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        boxes++;
                        box.Close();
                    }
                };
                timer.Start();
                act();
            }
            // The timer is disposed before returning, so a box opened after act has finished is
            // neither closed nor counted.
            return boxes;
        }

        int Press(string name) => Boxes(() => Find<Button>(name).PerformClick());

        static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            // The condition is checked before the first wait, so a condition that already holds
            // returns true at once.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    return false;
                // Pumping lets the form handle timers and cross-thread updates that change the
                // title and picture while this thread polls.
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        /// <summary>Pumps until no frame has come for a while, so that no frame is left in flight.</summary>
        void Settle()
        {
            string title = null;
            var quiet = Stopwatch.StartNew();
            WaitFor(() =>
            {
                // Each change of title restarts the quiet clock. Settling ends after 300 ms with
                // no change, or when WaitFor gives up after its 10 s limit, whose result is
                // ignored.
                if (form.Text != title)
                {
                    title = form.Text;
                    quiet.Restart();
                }
                return quiet.ElapsedMilliseconds > 300;
            });
        }

        Image Picture => Find<PictureBox>("pictureBox1").Image;

        /// <summary>
        /// For a title such as "FrameID:123 Fps:30.0 Total packet loss:0", Split gives
        /// "FrameID:123" and Substring(8) skips the eight characters of "FrameID:", leaving 123.
        /// Any other title gives -1.
        /// </summary>
        int FrameId => form.Text.StartsWith("FrameID:") ? int.Parse(form.Text.Split(' ')[0].Substring(8)) : -1;

        /// <summary>Waits for a frame after the one shown now, then gives the brightest grey of it.</summary>
        int NextFrameMax()
        {
            int id = FrameId;
            // Waiting for a larger id ensures the bitmap read below belongs to a frame that
            // arrived after the call.
            Assert.True(WaitFor(() => FrameId > id && Picture != null), "no frame came");
            var bmp = (Bitmap)Picture;
            int max = 0;
            // Only every third row is scanned, and only the red channel, which equals green and
            // blue in a grey image.
            for (int y = 0; y < bmp.Height; y += 3)
                for (int x = 0; x < bmp.Width; x++)
                    max = Math.Max(max, bmp.GetPixel(x, y).R);
            return max;
        }

        void AssertFramesMove()
        {
            Assert.True(WaitFor(() => FrameId > 0));
            int first = FrameId;
            // Requires at least three new frames after the first one seen. The failure message
            // carries the current title.
            Assert.True(WaitFor(() => FrameId > first + 2), form.Text);
        }

        void AssertFramesStopped()
        {
            Settle();
            int last = FrameId;
            // The condition is never true, so this always pumps for the full 500 ms while any
            // stray frame could arrive.
            WaitFor(() => false, 500);
            Assert.Equal(last, FrameId);
        }

        /// <summary>
        /// Connecting must raise exactly one modal box.
        /// </summary>
        void Connect() => Assert.Equal(1, Press("btn_Connect"));

        void Select(string name, string item)
        {
            var box = Find<ComboBox>(name);
            // An item that is not in the list gives index -1, which clears the selection.
            box.SelectedIndex = box.Items.IndexOf(item);
        }

        [Fact]
        public void ProgramStartShowsVersionAndPlaceholder()
        {
            Assert.NotEqual("", Find<Label>("LvVersion").Text);
            Assert.NotNull(Find<PictureBox>("pictureBox1").BackgroundImage);
            Assert.Null(Picture);
        }

        [Fact]
        public void EnumerationShowsCountThenEachCamera()
        {
            // Enumeration must raise three boxes in all, written here as one plus two.
            Assert.Equal(1 + 2, Press("btn_EnumCam"));
        }

        [Fact]
        public void ConnectLinksTheFirstCamera()
        {
            Connect();
            Press("Btn_rExpo");
            // A successful read after connecting shows that a camera object is linked.
            Assert.Equal("ReadSucceed！", Find<Label>("WRStatus").Text);
        }

        [Fact]
        public void StartShowsMovingFrames()
        {
            Connect();
            // Starting after a connection raises no box.
            Assert.Equal(0, Press("btn_Grab"));
            AssertFramesMove();
            Assert.Matches(@"^FrameID:\d+ Fps:[\d.]+ Total packet loss:\d+$", form.Text);
            Assert.Null(Find<PictureBox>("pictureBox1").BackgroundImage);
            Assert.NotNull(Picture);
            // The image shown before is released once the next frame takes its place.
            Image shown = Picture;
            // Waiting for a later frame makes sure the picture kept above has been replaced.
            NextFrameMax();
            Assert.Throws<ArgumentException>(() => shown.Width);
            Press("btn_Stop");
        }

        [Fact]
        public void StopEndsFrames()
        {
            Connect();
            Press("btn_Grab");
            Assert.True(WaitFor(() => FrameId > 0));
            // Stopping raises one box, and then no further frames arrive.
            Assert.Equal(1, Press("btn_Stop"));
            AssertFramesStopped();
        }

        [Fact]
        public void DisconnectStopsAndBringsBackThePlaceholder()
        {
            Connect();
            Press("btn_Grab");
            Assert.True(WaitFor(() => Picture != null));
            // Disconnecting while grabbing raises two boxes and clears the picture, bringing back
            // the placeholder.
            Assert.Equal(2, Press("btn_Disconnect"));
            Assert.Null(Picture);
            Assert.NotNull(Find<PictureBox>("pictureBox1").BackgroundImage);
            Press("Btn_rExpo");
            Assert.StartsWith("ReadFailure！", Find<Label>("WRStatus").Text);
        }

        [Fact]
        public void CaptureTogglesFrameByFrame()
        {
            Connect();
            // The first press starts frames with no box; the second press raises one box and stops
            // them.
            Assert.Equal(0, Press("button1"));
            AssertFramesMove();
            Assert.Equal(1, Press("button1"));
            AssertFramesStopped();
        }

        [Fact]
        public void SettingsRoundTrip()
        {
            Connect();
            var pairs = new[] { ("Btn_rExpo", "Btn_wExpo", "expo"), ("Btn_rFreq", "Btn_wFreq", "freq"),
                ("Btn_rTriger", "Btn_wTriger", "triger"), ("Btn_rLineout", "Btn_wLineout", "lineout") };
            int value = 40;
            foreach (var (read, write, box) in pairs)
            {
                // The pre-increment writes 41, 42, 43 and 44 in turn. The box is emptied before
                // each read so that the text shown afterwards comes from the read.
                Find<TextBox>(box).Text = "" + ++value;
                Press(write);
                Assert.Equal("WriteSucceed！", Find<Label>("WRStatus").Text);
                Find<TextBox>(box).Text = "";
                Press(read);
                Assert.Equal("ReadSucceed！", Find<Label>("WRStatus").Text);
                Assert.Equal("" + value, Find<TextBox>(box).Text);
            }
        }

        [Fact]
        public void ValidBitsBoundTheSamples()
        {
            Connect();
            Select("comboBox1", "8-15");
            Select("comboBox2", "8");
            // Choosing a valid-bit count writes it to the camera at once, as the status shows.
            Assert.Equal("WriteSucceed！", Find<Label>("WRStatus").Text);
            Press("btn_Grab");
            // With eight valid bits and bits 8 to 15 shown, every grey stays at 1 or less. Raising
            // the count to 14 lets the greys climb above 1, and each poll waits for a new frame so
            // frames from before the change drop out.
            Assert.True(NextFrameMax() <= 1);
            Select("comboBox2", "14");
            Assert.True(WaitFor(() => NextFrameMax() > 1));
            Press("btn_Stop");
        }

        [Fact]
        public void ShiftPicksTheShownBits()
        {
            Connect();
            Select("comboBox2", "8");
            Select("comboBox1", "1-8");
            Press("btn_Grab");
            // With eight valid bits and bits 1 to 8 shown, a sample of 255 displays as 255.
            // Shifting to bits 2 to 9 halves it to 127, which is why every grey falls below 128.
            Assert.True(NextFrameMax() >= 128);
            Select("comboBox1", "2-9");
            Assert.True(WaitFor(() => NextFrameMax() < 128));
            Press("btn_Stop");
        }

        [Fact]
        public void EqualizationStretchesFrames()
        {
            Connect();
            Select("comboBox2", "8");
            Select("comboBox1", "2-9");
            Press("btn_Grab");
            Assert.True(NextFrameMax() < 128);
            Find<CheckBox>("isHistOn").Checked = true;
            // Turning equalization on stretches the same dim frames until the brightest grey
            // reaches 255.
            Assert.True(WaitFor(() => NextFrameMax() == 255));
            Press("btn_Stop");
        }

        [Fact]
        public void ReleaseFreesTheCameraObject()
        {
            Connect();
            // Releasing raises one box, and reads fail afterwards.
            Assert.Equal(1, Press("btn_FreeObj"));
            Press("Btn_rExpo");
            Assert.StartsWith("ReadFailure！", Find<Label>("WRStatus").Text);
        }

        [Fact]
        public void StartAndCaptureAreRefusedBeforeConnecting()
        {
            Assert.Equal(1, Press("btn_Grab"));
            Assert.Equal(1, Press("button1"));
            // Pumping for 300 ms gives any wrongly started frame time to arrive before the picture
            // is checked.
            WaitFor(() => false, 300);
            Assert.Null(Picture);
            Assert.NotNull(Find<PictureBox>("pictureBox1").BackgroundImage);
        }

        [Fact]
        public void StatusShowsFailureAndItsCodeBeforeConnecting()
        {
            Press("Btn_rExpo");
            // After the failure text there must be a nonzero integer code, which may be negative.
            Assert.Matches("^ReadFailure！-?[1-9][0-9]*$", Find<Label>("WRStatus").Text);
            Press("Btn_wFreq");
            Assert.Matches("^WriteFailure！-?[1-9][0-9]*$", Find<Label>("WRStatus").Text);
        }

        /// <summary>Shows one crafted 4x2 frame through the frame callback.</summary>
        Bitmap ShowFrame(short[] samples)
        {
            // Two bytes per sample. The buffer is freed even when the callback throws.
            IntPtr buffer = Marshal.AllocHGlobal(samples.Length * 2);
            try
            {
                Marshal.Copy(samples, 0, buffer, samples.Length);
                var emb = new XferCSharpTest.embed_T { bf = buffer, width = 4, height = 2 };
                // Calls the frame callback directly on this thread with a zero handle, bypassing
                // the camera.
                form.onCaptureImage(IntPtr.Zero, ref emb);
                return (Bitmap)Picture;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [Fact]
        public void ShiftShowsTheLowByteOfTheShiftedSampleInGrey()
        {
            var samples = new short[] { 0x1234, 0x0FF0, 7, 0, 0x3FFF, 0x0100, 0x00FF, 0x2A50 };
            Select("comboBox1", "5-12");
            Bitmap shown = ShowFrame(samples);
            for (int i = 0; i < samples.Length; i++)
                Assert.Equal(Color.FromArgb(255, (byte)(samples[i] >> 4), (byte)(samples[i] >> 4), (byte)(samples[i] >> 4)).ToArgb(),
                    shown.GetPixel(i % 4, i / 4).ToArgb());
        }

        [Fact]
        public void FalseColorKeepsTheBitmapsOwnPalette()
        {
            var samples = new short[] { 0x1234, 0x0FF0, 7, 0, 0x3FFF, 0x0100, 0x00FF, 0x2A50 };
            // The expected colours come from the palette a fresh 8-bit indexed bitmap has by
            // default.
            Color[] palette = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format8bppIndexed).Palette.Entries;
            Select("comboBox1", "False Color");
            Bitmap shown = ShowFrame(samples);
            for (int i = 0; i < samples.Length; i++)
                Assert.Equal(palette[(byte)(samples[i] >> 8)].ToArgb(), shown.GetPixel(i % 4, i / 4).ToArgb());
        }

        static byte[] Balanced(short[] samples, int width, int height)
        {
            // The input takes two bytes per sample and the output one byte per pixel.
            IntPtr input = Marshal.AllocHGlobal(samples.Length * 2), output = Marshal.AllocHGlobal(samples.Length);
            try
            {
                Marshal.Copy(samples, 0, input, samples.Length);
                // Balance must report success for these inputs.
                Assert.True(Form1.Balance(width, height, input, output));
                var result = new byte[samples.Length];
                Marshal.Copy(output, result, 0, result.Length);
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(input);
                Marshal.FreeHGlobal(output);
            }
        }

        [Fact]
        public void BalanceShiftsAFlatImageDownSixBits()
        {
            // Eight samples of 1000 in a 4 by 2 image must each come out as 1000 >> 6, which is
            // 15.
            Assert.All(Balanced(Enumerable.Repeat((short)1000, 8).ToArray(), 4, 2), v => Assert.Equal(1000 >> 6, v));
        }

        [Fact]
        public void BalanceStretchesAndEqualizesARamp()
        {
            // A 4x3 ramp with most samples low: equalization spreads them over 0..255.
            var samples = new short[] { 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 2000, 4195 };
            byte[] shown = Balanced(samples, 4, 3);
            // The smallest sample must map to 0 and the largest to 255, with the output never
            // decreasing along the ramp. The span 4195 - 100 = 4095 is the one used in the
            // stretching figure below.
            Assert.Equal(0, shown[0]);
            Assert.Equal(255, shown[11]);
            for (int i = 1; i < shown.Length; i++)
                Assert.True(shown[i] >= shown[i - 1], string.Join(",", shown));
            // Stretching alone would leave the ninth sample at (190-100)*255/4095 = 5.
            Assert.True(shown[9] > 150, string.Join(",", shown));
        }
    }
}
