/*
 * Shows a borderless splash form on its own background STA thread, while other threads steer it
 * through static fields. StartSplashScreen stores the options and starts that thread, and ShowForm
 * builds the form, places it and runs it until it closes. A 50 ms timer on the splash thread
 * copies changed texts into the labels and moves opacity toward its target. It also advances or
 * wraps progress and repaints the gradient bar. CloseForm turns the fade toward zero and can wait,
 * and the timer closes and disposes the form once opacity reaches zero. The constructor reads the
 * label font, colours, alignment and background image, so set them before starting.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D ;
using System.Threading;

namespace Brividor.VelriTra
{
    public class SplashScreen : Form
    {     
        /// <summary>
        /// Nascoste.
        /// </summary>
        #region Private Enum Fields
        private const double opacityIncrement = .05;
        /// <summary>
        /// At one step per 50 ms tick, fading in from 0 to 1 takes 20 ticks, about one second, and
        /// fading out from 1 takes 10 ticks, about half a second.
        /// </summary>
        private const double opacityDecrement = -.10;
        private const int TIMER_INTERVAL = 50;

        private static Thread staticThread = null;
        private static PositionPresets position = PositionPresets.CenterScreen ;

        /// <summary>
        /// Each text keeps a previous copy so the timer writes a label only when its text changed.
        /// The constructor sets both previous copies to null, so the first tick always writes the
        /// current texts, even empty ones.
        /// </summary>
        private static string previousStatusText = "";
        private static string statusText = "";
        private static string previousProgressBarText = "";
        private static string progressBarText = "";

        /// <summary>
        /// Only the constructor reads this, so a new image shows on the next splash created.
        /// ResetBackgroundImage restores this default.
        /// </summary>
        private static Image splashBackgroundImage = Properties.Resources.splashdefaultbackground;
        
        private static int progress = 0 ;
        private static int autoAdvanceProgress = 0 ;
        private static bool progressOverflowToZero = true ;
        /// <summary>
        /// Progress is measured against this maximum: the bar width is the panel's client width
        /// times progress, divided by it.
        /// </summary>
        private static int progressBarMaximum = 1000 ;
        /// <summary>
        /// A positive value fades in, a negative one fades out and zero holds the current opacity.
        /// CloseForm changes it from the calling thread, and the timer reads it on the splash
        /// thread.
        /// </summary>
        private double opacityModifier = opacityIncrement;
        /// <summary>
        /// The single live form; while it is set, StartSplashScreen does nothing. It is assigned on
        /// the splash thread inside ShowForm.
        /// </summary>
        private static SplashScreen staticSplashScreen = null ;

        //options
        private static bool showProgressBar = false ;
        private static bool fadeIn = true ;
        private static bool fadeOut = true ;
        private static bool stayOnTop = true ;
        private static Color statusLabelColor = Color.Black ;
        private static Font statusLabelFont = SystemFonts.DefaultFont ;
        private static ContentAlignment statusLabelAlignment = ContentAlignment.MiddleCenter ;
        private static Color progressBarColour1 = Color.FromArgb(50, 50, 200);
        private static Color progressBarColour2 = Color.FromArgb(150, 150, 255);
        private static Color progressBarLabelColor = Color.Black ;
        private Rectangle progressBarRectangle;
        private System.Windows.Forms.Timer timer1;
        private Label statusLabel;
        private Panel progressPanel;
        private Label progressBarLabel;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Enums
        /// <summary>
        /// Chooses where ShowForm places the form. It is read when the form is created, so set
        /// Position before starting.
        /// </summary>
        public enum PositionPresets
        {
            CenterScreen,
            UpperCenterScreen,
            LowerCenterScreen
        }
        #endregion

        #region Constructor
        public SplashScreen()
        {
            InitializeComponent();
            // The bar starts one pixel wide and progress restarts at 1, so the progress of a
            // previous run is overwritten when a new form is built.
            progressBarRectangle = progressPanel.ClientRectangle ;
            progressBarRectangle.Width = 1 ;
            previousProgressBarText = null ;
            previousStatusText = null ;
            progress = 1 ;
            
            BackgroundImage = splashBackgroundImage ;
            ClientSize  = BackgroundImage.Size  ;
            Opacity         = fadeIn ? 0d : 1d ;
            progressPanel.Visible = showProgressBar ;

            statusLabel.ForeColor     = statusLabelColor ;
            statusLabel.Font          = statusLabelFont  ;
            statusLabel.TextAlign = statusLabelAlignment ;
            
            progressBarLabel.ForeColor = progressBarLabelColor ;
            progressBarLabel.Text = "..." ;
            statusLabel.Text = "..." ;
            
            TopMost = stayOnTop;
            timer1.Interval = TIMER_INTERVAL ;
            // A Windows Forms timer raises Tick on the thread that runs the form's message loop,
            // here the splash thread, so the handler can use the controls directly.
            timer1.Start();
        }
        #endregion

        #region Properties
        public static Image SplashBackgroundImage
        {
            set { splashBackgroundImage = value; }
        }
        public static Color ProgressBarColour1
        {
            get { return progressBarColour1; }
            set { progressBarColour1 = value; }
        }
        public static Color ProgressBarColour2
        {
            get { return progressBarColour2; }
            set { progressBarColour2 = value; }
        }
        public static Color ProgressBarLabelColor
        {
            get { return progressBarLabelColor; }
            set { progressBarLabelColor = value; }
        }
        public static Color StatusLabelColor
        {
            get { return statusLabelColor; }
            set { statusLabelColor = value ; }
        }
        public static Font StatusLabelFont
        {
            set { statusLabelFont = value ; }
        }
        public static ContentAlignment StatusLabelAlignment
        {
            set { statusLabelAlignment = value ; }
        }
        public static bool ProgressOverflowToZero
        {
            get { return progressOverflowToZero; }
            set { progressOverflowToZero = value ; }
        }
        public static PositionPresets Position
        {
            get { return position; }
            set { position = value ; }
        }
        public static string StatusText
        {
            get { return statusText ; }
            set { statusText = value ; }
        }
        public static string ProgressBarText
        {
            get { return progressBarText; }
            set { progressBarText = value ; }
        }
        public static int Progress
        {
            get { return progress ; }
            set { progress = value ; }
        }
        public static int ProgressBarMaximum
        {
            get { return progressBarMaximum ; }
            set { progressBarMaximum = value ; }
        }
        /// <summary>
        /// Added to progress on every tick. With 10 and a maximum of 1000, the bar fills in about
        /// 100 ticks, five seconds, and then wraps if overflow is on.
        /// </summary>
        public static int AutoAdvanceProgress
        {
            get { return autoAdvanceProgress; }
            set { autoAdvanceProgress = value ; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Runs on the splash thread, where Application.Run blocks until the form closes; then the
        /// thread ends.
        /// </summary>
        private static void ShowForm()
        {

            staticSplashScreen = new SplashScreen() ;
            Screen screen = Screen.FromControl(staticSplashScreen) ;
            switch(position)
            {
                    case PositionPresets.CenterScreen:
                        staticSplashScreen.StartPosition = FormStartPosition.CenterScreen ;
                        break ;
                    case PositionPresets.UpperCenterScreen:
                        staticSplashScreen.StartPosition = FormStartPosition.Manual ;
                        // The upper and lower presets center the form horizontally and put its top
                        // a quarter or three quarters of the way down the free height. A 1080-high
                        // working area and a 205-high form give 218 or 656.
                        staticSplashScreen.Left = (screen.WorkingArea.Width - staticSplashScreen.Width)/2 ;
                        staticSplashScreen.Top  = (screen.WorkingArea.Height - staticSplashScreen.Height) / 4 ;
                        break ;
                    case PositionPresets.LowerCenterScreen:
                        staticSplashScreen.StartPosition = FormStartPosition.Manual ;
                        staticSplashScreen.Left     = (screen.WorkingArea.Width - staticSplashScreen.Width) / 2 ;
                        staticSplashScreen.Top      = (screen.WorkingArea.Height - staticSplashScreen.Height) * 3 / 4 ;
                        break;
            }
            Application.Run(staticSplashScreen);
        }
        #endregion

        #region Public Methods 
        public static void CloseForm()
        {
            CloseForm (true);
        }

        /// <summary>
        /// Returns at once if no form is live. With fade-out, the timer lowers opacity each tick.
        /// Without it, opacity is set to zero on the splash thread, so the next tick closes the
        /// form.
        /// </summary>
        public static void CloseForm(Boolean waitForClosing)
        {
            if (staticSplashScreen == null || staticSplashScreen.IsDisposed) return ;
            if (fadeOut)
            {
                staticSplashScreen.opacityModifier = opacityDecrement ;
            }
            else
            {
                staticSplashScreen.opacityModifier = 0d ;
                SetOpacityOnSplashThread(0d);
            }
            
            if (waitForClosing)
            {
                // Waits at most 100 polls of 100 ms, about ten seconds, for the timer to dispose
                // the form; once the form is gone, the remaining iterations do not sleep. If the
                // form still lives afterwards, its opacity is forced to zero.
                for(int i=0 ; i<100 ; i++)
                {
                    if (staticSplashScreen != null && !staticSplashScreen.IsDisposed)
                    {
                        Thread.Sleep(100);
                    }
                }
                if (staticSplashScreen != null && !staticSplashScreen.IsDisposed)
                {
                    staticSplashScreen.opacityModifier = 0d;
                    SetOpacityOnSplashThread(0d);
                }
            }
            // Clearing both references lets StartSplashScreen start a new splash at once, even
            // while the old form is still fading on its own thread.
            staticThread = null ;
            staticSplashScreen = null;
        }

        private static void SetOpacityOnSplashThread(double value)
        {
            try
            {
                // Set on the splash thread, which owns the form; the caller's thread may not.
                SplashScreen form = staticSplashScreen;
                // The field is copied to a local, so the queued delegate targets the same form
                // even if staticSplashScreen is cleared before it runs. If the form is null or
                // cannot take the call, the exception is discarded and nothing changes.
                form.BeginInvoke(new MethodInvoker(delegate { form.Opacity = value; }));
            }
            catch
            { }
        }

        /// <summary>
        /// Starts only when no form is live. The thread is a background thread, so it does not keep
        /// the process alive, and it is STA as Windows Forms requires. The 100 ms sleep gives it
        /// time to create the form and set staticSplashScreen.
        /// </summary>
        public static void StartSplashScreen(Boolean showProgressBar, Boolean fadeIn, Boolean fadeOut, Boolean topmost)
        {
            if (staticSplashScreen != null) return ;
            SplashScreen.showProgressBar = showProgressBar ;
            SplashScreen.fadeIn = fadeIn ;
            SplashScreen.fadeOut = fadeOut ;
            stayOnTop = topmost ;
            staticThread = new Thread(new ThreadStart(ShowForm)) ;
            staticThread.IsBackground = true;
            staticThread.SetApartmentState(ApartmentState.STA) ;
            staticThread.Start() ;
            Thread.Sleep(100) ;
        }

        public static void StartSplashScreen(Boolean showProgressBar, Boolean fadeIn, Boolean fadeOut)
        {
            StartSplashScreen(showProgressBar, fadeIn, fadeOut, true);
        }

        public static void StartSplashScreen()
        {
            StartSplashScreen(true,true,true, true);
        }

        public static void ResetBackgroundImage()
        {
            SplashBackgroundImage = Properties.Resources.splashdefaultbackground;
        }
        #endregion

        #region Events

        #region CloseForm
        private void timer1_Tick(object sender, EventArgs e)
        {
            // this should never happend, but just in case...
            if (IsDisposed)
            {
                timer1.Stop();
            }
            else
            {
                // update the status text and progress bar if needed
                if (previousStatusText != statusText)
                {
                    statusLabel.Text = statusText;
                    previousStatusText = statusText;
                }
                if (previousProgressBarText != progressBarText)
                {
                    progressBarLabel.Text = progressBarText;
                    previousProgressBarText = progressBarText;
                }

                // fade in\out if enabled
                if (opacityModifier > 0d)
                {
                    if (Opacity < 1d) Opacity += opacityModifier;
                }
                else
                {
                    // A negative step is clamped at zero: opacity 0.05 with a step of -0.10
                    // becomes 0 rather than going negative. A zero step leaves opacity as it is.
                    if (Opacity > 0d)
                    {
                        // incase opacityModifier makes opacity drop below 0
                        if ((Opacity + opacityModifier) > 0d)
                        {
                            Opacity += opacityModifier ;
                        }
                        else
                        {
                            Opacity = 0d;
                        }
                    }
                }
                // check for completed fade out
                if (Opacity <= 0d)
                {
                    // Closing ends Application.Run in ShowForm, so the splash thread finishes. The
                    // exchange clears the static reference only if it still points to this form.
                    timer1.Stop();
                    Close();
                    Dispose();
                    // A splash started after CloseForm cleared the reference keeps its own.
                    Interlocked.CompareExchange(ref staticSplashScreen, null, this);
                }
                else
                {
                    // advance progress bar if enabled
                    if (autoAdvanceProgress != 0) progress += autoAdvanceProgress ;

                    // restart progress bar if overflow enabled
                    if (progressOverflowToZero && progress > progressBarMaximum)
                    {
                        // With a maximum of 1000, progress 1005 wraps to 0 and the bar empties.
                        progressBarRectangle = Rectangle.Empty;
                        progress = 0;
                    }
                
                    // calculate rectangle and invalidate if on a new pixel
                    int newRectangleWidth = (int)(Math.Floor((float)progressPanel.ClientRectangle.Width * (float)progress / progressBarMaximum));
                    // A panel client width of 272 and progress 500 of 1000 give 136 pixels. Only a
                    // width of zero skips the repaint; any positive width repaints the panel on
                    // every tick.
                    if (newRectangleWidth > 0)
                    {
                        progressBarRectangle = new Rectangle(progressPanel.ClientRectangle.X, 
                                                             progressPanel.ClientRectangle.Y, 
                                                             newRectangleWidth, 
                                                             progressPanel.ClientRectangle.Height);
                        progressPanel.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// The colours are read at paint time, so a change takes effect on the next repaint. The
        /// gradient runs horizontally, from the first colour at the left edge of the filled part to
        /// the second at its right edge.
        /// </summary>
        private void progressBarPanel_Paint(object sender, PaintEventArgs e)
        {
            if (progressBarRectangle.Width > 0)
            {
                Brush brush = new LinearGradientBrush(progressBarRectangle, progressBarColour1, progressBarColour2, LinearGradientMode.Horizontal);
                e.Graphics.FillRectangle(brush, progressBarRectangle);
                brush.Dispose();
            }
        }

        #endregion
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The timer is stopped before disposal so no tick runs against a disposed form. Any
            // exception from the base disposal is discarded.
            timer1.Stop();
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            try
            {
                base.Dispose( disposing );
            }
                catch
            {}
        }

        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusLabel = new System.Windows.Forms.Label();
            this.progressPanel = new System.Windows.Forms.Panel();
            this.progressBarLabel = new System.Windows.Forms.Label();
            this.progressPanel.SuspendLayout();
            this.SuspendLayout();
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.Location = new System.Drawing.Point(16, 16);
            this.statusLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Padding = new System.Windows.Forms.Padding(6);
            this.statusLabel.Size = new System.Drawing.Size(274, 158);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "label1";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanel.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.progressPanel.Controls.Add(this.progressBarLabel);
            this.progressPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressPanel.Location = new System.Drawing.Point(16, 174);
            this.progressPanel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(274, 21);
            this.progressPanel.TabIndex = 1;
            this.progressPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.progressBarPanel_Paint);
            this.progressBarLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarLabel.Location = new System.Drawing.Point(0, 0);
            this.progressBarLabel.Name = "progressBarLabel";
            this.progressBarLabel.Size = new System.Drawing.Size(272, 19);
            this.progressBarLabel.TabIndex = 0;
            this.progressBarLabel.Text = "label2";
            this.progressBarLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Brividor.VelriTra.Properties.Resources.splashdefaultbackground;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(306, 205);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.progressPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.Padding = new System.Windows.Forms.Padding(16, 16, 16, 10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashScreen";
            this.progressPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
