using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorritor.CoreServices.ElroZo
{
    /// <summary>
    /// Splash screen shown on the caller's UI thread while it loads; each change is painted at
    /// once. The caller sets its background image, a label text and the progress bar.
    /// </summary>
    public static class SplashWindow
    {
        private static Form splashForm = null;
        private static Label label = null;
        private static ProgressBar progressBar = null;
        private static Image splashBackground = null;

        public static bool IsSplashAvailable()
        {
            return splashForm != null;
        }

        public static bool IsSplashVisible()
        {
            return splashForm != null && splashForm.Visible;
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
                if (splashForm != null)
                {
                    SetBackground();
                    splashForm.Refresh();
                }
            }
        }

        /// <summary>
        /// Shows the splash and returns once it is painted. The fade-in time is not used: the
        /// splash shows at once.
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
            form.Show();
            form.Refresh();
        }

        public static void HideSplash()
        {
            if (splashForm == null)
            {
                return;
            }

            splashForm.Close();
            splashForm.Dispose();
            splashForm = null;
            label = null;
            progressBar = null;
        }

        public static void SetLabelText(string text)
        {
            if (label != null)
            {
                label.Text = text;
                label.Refresh();
            }
        }

        public static void ShowLabel(bool show)
        {
            if (label != null)
            {
                label.Visible = show;
            }
        }

        private static void SetBackground()
        {
            splashForm.BackgroundImage = splashBackground;
            if (splashBackground != null)
            {
                splashForm.ClientSize = splashBackground.Size;
            }
        }
    }
}
