/*
 * Sets a control's text, location or width from any thread. Each method checks whether the caller
 * is on the thread that owns the control. If it is not, the method wraps itself in a delegate and
 * marshals the call onto that thread with Control.Invoke, where the second pass assigns the
 * property directly.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Velnefen
{
    public static class MultithreadForm
    {
        #region Delegates

        /// <summary>
        /// These delegate signatures match the public setters, so each setter can wrap itself and
        /// be passed to Invoke.
        /// </summary>
        private delegate void SetTextCallback(string text, Control c);
        private delegate void SetLocationCallback(Point p, Control c);
        private delegate void SetWidthCallback(int width, Control c);

        #endregion
        public static void SetText(string text, Control c)
        {
            if (c.InvokeRequired)
            {
                SetTextCallback tCallback = new SetTextCallback(SetText);
                // Invoke blocks the calling thread until the owner thread has run SetText again,
                // this time through the direct branch.
                c.Invoke(tCallback, new object[]{text, c});
            }
            else
            {
                c.Text = text;
            }
        }

        public static void SetLocation(Point p, Control c)
        {
            if (c.InvokeRequired)
            {
                SetLocationCallback lCallback = new SetLocationCallback(SetLocation);
                c.Invoke(lCallback, new object[]{p, c});
            }
            else
            {
                c.Location = p;
            }
        }

        public static void SetWidth(int w, Control c)
        {
            if (c.InvokeRequired)
            {
                SetWidthCallback wCallback = new SetWidthCallback(SetWidth);
                c.Invoke(wCallback, new object[]{w, c});
            }
            else
            {
                c.Width = w;
            }
        }
    }
}
