/*
 * Fills a fixed dialog with the text, the caption and Spanish buttons for the requested
 * MessageBoxButtons, sizes it to the text and shows it modally. The button pressed sets
 * DialogResult, which closes the dialog and can still be read afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velnefen
{
    /// <summary>
    /// Caja de mensaje modal con fuente Unicode, para mostrar fórmulas; deja la respuesta en
    /// DialogResult.
    /// </summary>
    public class CustomMessageBox : Form
    {
        private Label labelTexto;
        private FlowLayoutPanel panelBotones;

        public CustomMessageBox()
        {
            this.InitializeComponent();
        }

        public void Show(string text, string caption, MessageBoxButtons buttons)
        {
            this.labelTexto.Text = text;
            this.Text = caption;
            // Buttons from an earlier call are removed, so one instance can be shown again with
            // other buttons.
            this.panelBotones.Controls.Clear();
            // The panel flows right to left, so the first button added ends up at the right: No
            // sits right of Sí, and Cancelar right of Aceptar.
            switch (buttons)
            {
                case MessageBoxButtons.YesNo:
                    agregarBoton("No", DialogResult.No);
                    agregarBoton("Sí", DialogResult.Yes);
                    break;
                case MessageBoxButtons.OKCancel:
                    agregarBoton("Cancelar", DialogResult.Cancel);
                    agregarBoton("Aceptar", DialogResult.OK);
                    break;
                default:
                    agregarBoton("Aceptar", DialogResult.OK);
                    break;
            }
            Size texto = this.labelTexto.GetPreferredSize(Size.Empty);
            // The width is at least 260, and the label wraps at 460, so text 300 wide gives a
            // width of 324.
            this.ClientSize = new Size(Math.Max(260, texto.Width + 24), texto.Height + 24 + this.panelBotones.Height);
            this.ShowDialog();
        }

        private void agregarBoton(string texto, DialogResult resultado)
        {
            Button boton = new Button();
            boton.Text = texto;
            boton.DialogResult = resultado;
            boton.Size = new Size(75, 25);
            this.panelBotones.Controls.Add(boton);
            // This is overwritten for each button, so the last one added, Sí or Aceptar, answers
            // Enter.
            this.AcceptButton = boton;
        }

        private void InitializeComponent()
        {
            this.labelTexto = new Label();
            this.panelBotones = new FlowLayoutPanel();
            this.SuspendLayout();
            this.labelTexto.AutoSize = true;
            this.labelTexto.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelTexto.Location = new Point(12, 12);
            this.labelTexto.MaximumSize = new Size(460, 0);
            this.labelTexto.Name = "labelTexto";
            this.panelBotones.Dock = DockStyle.Bottom;
            this.panelBotones.Height = 36;
            this.panelBotones.FlowDirection = FlowDirection.RightToLeft;
            this.panelBotones.Name = "panelBotones";
            this.ClientSize = new Size(300, 90);
            this.Controls.Add(this.labelTexto);
            this.Controls.Add(this.panelBotones);
            this.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
