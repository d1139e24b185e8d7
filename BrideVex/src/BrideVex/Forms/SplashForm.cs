/*
 * Shows a splash form on its own STA thread with its own message loop. It is closed later from
 * another thread by marshalling Close onto the splash thread through Invoke. Two independent
 * instances live in static fields. The first is the small form with a version label. The second is
 * enlarged, has its logo moved and its label hidden, and is forced to the foreground. Calling a
 * Close method before the matching Show has created its form does nothing, because both the null
 * reference and the null check are handled.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;


// Splashscreen
namespace BrideVex.Forms
{
    public partial class SplashForm : Form
    {
        /// <summary>
        /// Assigned on the splash thread inside showMethod and read by CloseForm from other
        /// threads; it stays non-null after closing, so ShowSplashScreen never starts a second
        /// first-style splash.
        /// </summary>
        static SplashForm ms_frmSplash = null; //a static instance of Form
        static SplashForm ms_frmSplash2 = null; //a static instance of Form

        [DllImport("User32.dll")]
        private static extern Int64 SetForegroundWindow(int hWnd);
        public SplashForm()
        {
            InitializeComponent();

            // The label shows "Version " followed by USBDEVINFO.variablen.Workversion.
            Splashlabel.Text = "Version " + USBDEVINFO.variablen.Workversion;

        }
        #region "End SplashCreen Methods"
        #region static Methods to Start/stop the Splash

        //A static method to create the instance and show it as a dialog
        static public void ShowSplashScreen()
        {
            if (ms_frmSplash == null)
            {
                // Windows Forms needs an STA thread, and IsBackground lets the process exit even
                // while this splash is open.
                Thread thread = new Thread(new ThreadStart(showMethod));
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }
        static public void ShowSplashScreen2()
        {
                // There is no null check here, so each call starts a new thread and replaces
                // ms_frmSplash2; being a foreground thread, it keeps the process alive until its
                // form closes.
                Thread thread = new Thread(new ThreadStart(showMethod2));
                thread.IsBackground = false;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
        }

        //a private method to enable calling the instance and show it as a dialog
        static void showMethod()
        {
            ms_frmSplash = new SplashForm();
            // Application.Run blocks this thread until the form is closed.
            Application.Run(ms_frmSplash);
        }
        // closes the instance of the splash form
        public static void CloseForm()
        {
             // Activate and Focus run inside a try, so a null form or a cross-thread error is
             // ignored.
             try
            {
                  ms_frmSplash.Activate();
                 ms_frmSplash.Focus();

            }
            catch { }

                 if (ms_frmSplash != null)
                 {
                 try
                 {
                    // A form must be closed on the thread that created it, so Close runs through
                    // Invoke; any exception here, such as a handle not yet created, is swallowed
                    // and the form stays open.
                    ms_frmSplash.Invoke(new UiAction(closeMethod));
                 }
                 catch
                 {

                 }
                 }
           
        }
        private delegate void UiAction();
        //a private method to enable closing the splash screen
        static void closeMethod()
        {
            ms_frmSplash.Close(); //do not dispose. once closed cannot reopen.
        }

        static void showMethod2()
        {
            ms_frmSplash2 = new SplashForm();
            ms_frmSplash2.Width = 926;
            ms_frmSplash2.Height = 586;
            ms_frmSplash2.pictureBoxLogo.Top = 205;
            ms_frmSplash2.pictureBoxLogo.Left = 240;

            ms_frmSplash2.pictureBoxCoding.Top = 205;
            ms_frmSplash2.pictureBoxCoding.Left = 220;
            ms_frmSplash2.Splashlabel.Visible = false;
            ms_frmSplash2.BringToFront();
            ms_frmSplash2.TopMost = true;
            // Reading Handle creates the window handle now, so SetForegroundWindow has a target
            // before the message loop starts.
            int handle = ms_frmSplash2.Handle.ToInt32();
            SetForegroundWindow(handle);
            Application.Run(ms_frmSplash2);



        }
        // closes the instance of the splash form
        public static void CloseForm2()
        {
            try
            {
                ms_frmSplash2.Activate();
                ms_frmSplash2.Focus();

            }
            catch { }

            if (ms_frmSplash2 != null)
            {
                try
                {
                    ms_frmSplash2.Invoke(new UiAction(closeMethod2));
                }
                catch
                {

                }
            }

        }
        //a private method to enable closing the splash screen
        static void closeMethod2()
        {
            // This runs on the second splash thread through Invoke, so Activate and Focus act on
            // the form's own thread before it closes.
            ms_frmSplash2.Activate();
            ms_frmSplash2.Focus();

            ms_frmSplash2.Close(); //do not dispose. once closed cannot reopen.
        }

        #endregion
        #endregion






    }//EoC
}//EoF
