using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Lorritor.CoreServices.ElroZo
{
    /// <summary>
    /// Splash screen on its own UI thread, so it keeps painting while the caller's thread loads.
    /// The caller sets its background image, a label text and the progress bar.
    /// </summary>
    public static class SplashWindow
    {
        private static Form splashForm = null;
        private static Label label = null;
        private static ProgressBar progressBar = null;
        private static Image splashBackground = null;
        private static Thread splashThread = null;

        public static bool IsSplashAvailable()
        {
            return splashForm != null;
        }

        public static bool IsSplashVisible()
        {
            Form form = splashForm;
            return form != null && form.Visible;
        }

        public static ProgressBar ProgressBar
        {
            get { return progressBar; }
        }

        /// <summary>
        /// Also taken by a splash shown later.
        /// </summary>
        public static Image SplashBackground
        {
            set
            {
                splashBackground = value;
                OnSplashThread(delegate
                {
                    SetBackground();
                });
            }
        }

        /// <summary>
        /// Shows the splash, fading it in over fadeInTime milliseconds, and returns once it is
        /// on the screen.
        /// </summary>
        public static void ShowSplash(int fadeInTime)
        {
            if (splashForm != null)
            {
                return;
            }

            Form form = new Form();
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ShowInTaskbar = false;
            form.TopMost = true;
            form.ClientSize = new Size(400, 250);
            form.BackgroundImageLayout = ImageLayout.Stretch;

            label = new Label();
            label.Dock = DockStyle.Bottom;
            label.BackColor = Color.Transparent;
            label.Visible = false;
            progressBar = new ProgressBar();
            progressBar.Dock = DockStyle.Bottom;
            progressBar.Height = 16;
            progressBar.Visible = false;
            form.Controls.Add(label);
            form.Controls.Add(progressBar);

            splashForm = form;
            SetBackground();

            ManualResetEvent shown = new ManualResetEvent(false);
            form.Shown += delegate
            {
                shown.Set();
            };

            if (fadeInTime > 0)
            {
                form.Opacity = 0;
                System.Windows.Forms.Timer fadeTimer = new System.Windows.Forms.Timer();
                fadeTimer.Interval = 25;
                fadeTimer.Tick += delegate
                {
                    form.Opacity = Math.Min(1.0, form.Opacity + 25.0 / fadeInTime);
                    if (form.Opacity >= 1.0)
                    {
                        fadeTimer.Stop();
                    }
                };
                form.Load += delegate
                {
                    fadeTimer.Start();
                };
            }

            splashThread = new Thread(delegate()
            {
                Application.Run(form);
            });
            splashThread.Name = "Splash Window";
            splashThread.IsBackground = true;
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.Start();

            shown.WaitOne();
        }

        public static void HideSplash()
        {
            Form form = splashForm;
            if (form == null)
            {
                return;
            }

            OnSplashThread(delegate
            {
                form.Close();
            });
            splashThread.Join();

            splashForm = null;
            label = null;
            progressBar = null;
            splashThread = null;
        }

        public static void SetLabelText(string text)
        {
            OnSplashThread(delegate
            {
                label.Text = text;
            });
        }

        public static void ShowLabel(bool show)
        {
            OnSplashThread(delegate
            {
                label.Visible = show;
            });
        }

        private static void SetBackground()
        {
            splashForm.BackgroundImage = splashBackground;
            if (splashBackground != null)
            {
                splashForm.ClientSize = splashBackground.Size;
            }
        }

        /// <summary>
        /// Runs the method on the splash thread; does nothing when no splash is shown.
        /// </summary>
        private static void OnSplashThread(MethodInvoker method)
        {
            Form form = splashForm;
            if (form != null && form.IsHandleCreated)
            {
                form.Invoke(method);
            }
        }
    }
}
