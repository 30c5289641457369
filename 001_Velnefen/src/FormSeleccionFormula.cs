using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelnefenPropped = Velnefen.Properties.Settings;

namespace Velnefen
{
    /// <summary>
    /// Ventana no modal que junta un nodo del árbol con una hipótesis elegida en la lista de la
    /// ventana principal. En modo HIPOTESIS cierra la hoja con la hipótesis; en modo CANCELACION
    /// cancela el supuesto en el nodo.
    /// </summary>
    public class FormSeleccionFormula : Form
    {
        private NodoPrueba.NodoPrueba _nodo;
        private Hipotesis.Hipotesis _hipotesis;
        private readonly ControlArbol _control;
        private readonly ModoCancelacion _modo;
        private Label labelDescripcion;
        private Label labelNodo;
        private Label labelHipotesis;
        private Button buttonAceptar;
        private Button buttonCancelar;

        public event SeleccionChanged eventoSeleccionado;
        public event HipotesisChanged eventoHipotesis;

        public FormSeleccionFormula(NodoPrueba.NodoPrueba nodo, ControlArbol control, ModoCancelacion modo)
        {
            _control = control;
            _modo = modo;
            this.InitializeComponent();
            this.NodoSeleccionado = nodo;
            this.labelHipotesis.Text = "Hipótesis: ???";
        }

        public NodoPrueba.NodoPrueba NodoSeleccionado
        {
            get { return _nodo; }
            set
            {
                _nodo = value;
                this.labelNodo.Text = "Nodo: " + (value == null ? "???" : value.ToString());
            }
        }

        /// <summary>
        /// Asignarla la muestra y dispara eventoHipotesis.
        /// </summary>
        public Hipotesis.Hipotesis Hipotesis
        {
            get { return _hipotesis; }
            set
            {
                _hipotesis = value;
                this.labelHipotesis.Text = "Hipótesis: " + (value == null ? "???" : value.ToString());
                if (value != null && eventoHipotesis != null)
                    eventoHipotesis(new FormSeleccionEventArgs(value));
            }
        }

        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            if (_nodo == null || _hipotesis == null)
            {
                MessageBox.Show("Debe seleccionarse un nodo y una hipótesis", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (eventoSeleccionado != null)
                eventoSeleccionado(new FormSeleccionEventArgs(_hipotesis));
            try
            {
                if (_modo == ModoCancelacion.HIPOTESIS)
                    _control.ArbolDerivacion = HandlerPrueba.aplicarHipotesis(_nodo, _hipotesis, _control.ArbolDerivacion);
                else
                    _control.ArbolDerivacion = HandlerPrueba.cancelarHipotesis(_nodo, _hipotesis, _control.ArbolDerivacion);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormSeleccionFormula_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                Help.ShowHelp((Control)this, VelnefenPropped.Default.HelpFileLocation, HelpNavigator.TopicId, (object)VelnefenPropped.Default.TopicoCancelacion);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocurrió un error al abrir el archivo de ayuda:" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void InitializeComponent()
        {
            this.labelDescripcion = new Label();
            this.labelNodo = new Label();
            this.labelHipotesis = new Label();
            this.buttonAceptar = new Button();
            this.buttonCancelar = new Button();
            this.SuspendLayout();
            this.labelDescripcion.Location = new Point(6, 6);
            this.labelDescripcion.Name = "labelDescripcion";
            this.labelDescripcion.Size = new Size(330, 37);
            this.labelDescripcion.Text = _modo == ModoCancelacion.HIPOTESIS
                ? "Seleccionar en el árbol la hoja a cerrar y en la lista la hipótesis que la justifica."
                : "Seleccionar en el árbol el nodo que cancela el supuesto y en la lista el supuesto.";
            this.labelNodo.AutoSize = true;
            this.labelNodo.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelNodo.Location = new Point(12, 50);
            this.labelNodo.Name = "labelNodo";
            this.labelHipotesis.AutoSize = true;
            this.labelHipotesis.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelHipotesis.Location = new Point(12, 78);
            this.labelHipotesis.Name = "labelHipotesis";
            this.buttonAceptar.Location = new Point(180, 110);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(75, 25);
            this.buttonAceptar.Text = "Aceptar";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.buttonCancelar.Location = new Point(261, 110);
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.Size = new Size(75, 25);
            this.buttonCancelar.Text = "Cancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
            this.ClientSize = new Size(342, 142);
            this.Controls.Add((Control)this.labelDescripcion);
            this.Controls.Add((Control)this.labelNodo);
            this.Controls.Add((Control)this.labelHipotesis);
            this.Controls.Add((Control)this.buttonAceptar);
            this.Controls.Add((Control)this.buttonCancelar);
            this.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSeleccionFormula";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = _modo == ModoCancelacion.HIPOTESIS ? "Aplicar Hipótesis" : "Cancelar hipótesis";
            this.HelpButtonClicked += new CancelEventHandler(this.FormSeleccionFormula_HelpButtonClicked);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
