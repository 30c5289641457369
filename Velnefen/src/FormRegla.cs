/*
 * Base dialog shared by the rule windows. The constructor lays out fixed controls, shows or hides
 * the formula input and the side radios, and hooks formula and radio changes so the preview is
 * recomputed through the virtual Resultado; any exception it throws becomes "???". Aceptar calls
 * the virtual Aplicar and closes with OK only when it returns true; exceptions are shown and the
 * window stays open. FormReglaForward adds a tree control, a selected subproof and an undo event,
 * derives the new tree through the abstract Derivar, and stores it back in the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Tree;

namespace Velnefen
{
    /// <summary>
    /// Base de las ventanas de las reglas: descripción, la fórmula del nodo, una fórmula a
    /// ingresar y/o un lado a elegir, la vista previa del resultado, Aceptar/Cancelar y la ayuda
    /// del tópico de la regla. Cada regla dice qué pide y qué hace Aceptar.
    /// </summary>
    public class FormRegla : Form
    {
        /// <summary>
        /// Help topic id passed to Help.ShowHelp; when it is null, the help button is hidden.
        /// </summary>
        private readonly string _topico;
        /// <summary>
        /// Container released in Dispose.
        /// </summary>
        private IContainer components;
        protected Label labelDescripcion;
        protected ControlIngresoFormula controlIngresoFormula;
        protected RadioButton radioIzquierda;
        protected RadioButton radioDerecha;
        protected Label labelOriginal;
        protected Label labelResultado;
        protected Button buttonAceptar;
        protected Button buttonCancelar;

        /// <param name="topico">Tópico de ayuda de la regla; null si no tiene.</param>
        protected FormRegla(string titulo, string descripcion, string original, bool conFormula, bool conLado, string topico)
        {
            _topico = topico;
            // Must run before the lines below, because it creates every control they configure.
            this.InitializeComponent();
            this.Text = titulo;
            this.labelDescripcion.Text = descripcion;
            this.labelOriginal.Text = original;
            this.controlIngresoFormula.Visible = conFormula;
            this.radioIzquierda.Visible = conLado;
            this.radioDerecha.Visible = conLado;
            // Windows Forms shows the help button only when the minimize and maximize boxes are
            // off, which InitializeComponent ensures.
            this.HelpButton = topico != null;
            // Each edit of the formula re-renders the preview; the new formula passed in is
            // ignored because Resultado reads the control directly.
            this.controlIngresoFormula.eventoFormula += new FormulaValueChanged(f => this.actualizarResultado());
            // This runs before derived constructors set their own fields, so a Resultado that
            // needs them fails here and shows "???". That is why the derived constructors call
            // actualizarResultado again.
            actualizarResultado();
        }

        protected bool Izquierda
        {
            // Izquierda is the default, because radioIzquierda starts checked.
            get { return this.radioIzquierda.Checked; }
        }

        /// <summary>
        /// Vista previa de lo que dará la regla; puede fallar mientras falten datos.
        /// </summary>
        protected virtual string Resultado()
        {
            // Empty preview for windows that show none.
            return "";
        }

        protected void actualizarResultado()
        {
            // Every exception is caught, so incomplete input, such as no formula yet, shows "???"
            // instead of failing.
            try
            {
                this.labelResultado.Text = Resultado();
            }
            catch (Exception)
            {
                this.labelResultado.Text = "   ???   ";
            }
        }

        /// <summary>
        /// La fórmula ingresada; si no es válida lo dice y devuelve null.
        /// </summary>
        protected Formula.Formula FormulaValida()
        {
            // Returns the same value it checked, so callers still test for null; the error message
            // has already been shown.
            if (this.controlIngresoFormula.Formula == null)
                MessageBox.Show("La fórmula ingresada no es válida", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return this.controlIngresoFormula.Formula;
        }

        /// <summary>
        /// Lo que hace Aceptar; false deja la ventana abierta.
        /// </summary>
        protected virtual bool Aplicar()
        {
            return true;
        }

        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result leaves DialogResult unset and the window open for another try.
                if (!Aplicar())
                    return;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // Exceptions from Aplicar, including those from rule functions in forward windows,
                // are reported here and the window stays open.
                MessageBox.Show(ex.Message, "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            // Switching sides raises CheckedChanged on both radios. Only the newly checked one
            // updates, so the preview is recomputed once per switch.
            if (((RadioButton)sender).Checked)
                actualizarResultado();
        }

        private void FormRegla_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // The topic is opened by TopicId. Failures such as a missing help file are
                // reported instead of thrown.
                Help.ShowHelp(this, Properties.Settings.Default.HelpFileLocation, HelpNavigator.TopicId, _topico);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocurrió un error al abrir el archivo de ayuda:" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the component container before the base Form cleanup.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places all controls at fixed positions in a fixed-size 356×246 window with no minimize
        /// or maximize box. radioIzquierda starts checked, and Aceptar is the AcceptButton, so
        /// Enter triggers it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelDescripcion = new Label();
            this.controlIngresoFormula = new ControlIngresoFormula();
            this.radioIzquierda = new RadioButton();
            this.radioDerecha = new RadioButton();
            this.labelOriginal = new Label();
            this.labelResultado = new Label();
            this.buttonAceptar = new Button();
            this.buttonCancelar = new Button();
            this.SuspendLayout();
            this.labelDescripcion.Location = new Point(6, 6);
            this.labelDescripcion.Name = "labelDescripcion";
            this.labelDescripcion.Size = new Size(350, 37);
            this.controlIngresoFormula.Location = new Point(8, 44);
            this.controlIngresoFormula.Name = "controlIngresoFormula";
            this.controlIngresoFormula.TabIndex = 1;
            this.radioIzquierda.AutoSize = true;
            this.radioIzquierda.Checked = true;
            this.radioIzquierda.Location = new Point(12, 130);
            this.radioIzquierda.Name = "radioIzquierda";
            this.radioIzquierda.TabIndex = 2;
            this.radioIzquierda.Text = "Izquierda";
            this.radioIzquierda.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.radioDerecha.AutoSize = true;
            this.radioDerecha.Location = new Point(140, 130);
            this.radioDerecha.Name = "radioDerecha";
            this.radioDerecha.TabIndex = 3;
            this.radioDerecha.Text = "Derecha";
            this.radioDerecha.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.labelOriginal.AutoSize = true;
            this.labelOriginal.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.labelOriginal.Location = new Point(12, 158);
            this.labelOriginal.Name = "labelOriginal";
            this.labelResultado.AutoSize = true;
            this.labelResultado.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelResultado.Location = new Point(12, 184);
            this.labelResultado.Name = "labelResultado";
            this.buttonAceptar.Location = new Point(188, 214);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(75, 25);
            this.buttonAceptar.TabIndex = 4;
            this.buttonAceptar.Text = "Aceptar";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.buttonCancelar.Location = new Point(269, 214);
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.Size = new Size(75, 25);
            this.buttonCancelar.TabIndex = 5;
            this.buttonCancelar.Text = "Cancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
            this.AcceptButton = this.buttonAceptar;
            this.ClientSize = new Size(356, 246);
            this.Controls.Add(this.labelDescripcion);
            this.Controls.Add(this.controlIngresoFormula);
            this.Controls.Add(this.radioIzquierda);
            this.Controls.Add(this.radioDerecha);
            this.Controls.Add(this.labelOriginal);
            this.Controls.Add(this.labelResultado);
            this.Controls.Add(this.buttonAceptar);
            this.Controls.Add(this.buttonCancelar);
            this.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRegla";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.HelpButtonClicked += new CancelEventHandler(this.FormRegla_HelpButtonClicked);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Base de las reglas forward no modales: la ventana queda abierta mientras el usuario elige
    /// en el panel la otra subprueba (ArbolSeleccionado); Aceptar aplica la regla sobre el árbol
    /// del control, avisa el árbol anterior por eventoUndoOK y deja el nuevo en el control.
    /// </summary>
    public abstract class FormReglaForward : FormRegla
    {
        /// <summary>
        /// Control whose ArbolDerivacion is read for the preview and replaced on Aceptar.
        /// </summary>
        private readonly ControlArbol _control;
        /// <summary>
        /// Subproof clicked in the panel; it stays null until a selection is made.
        /// </summary>
        private NTree<NodoPrueba.NodoPrueba> _arbolSeleccionado;

        /// <summary>
        /// Raised with the previous tree, the control's TreeIndex and its Location before the new
        /// tree is stored.
        /// </summary>
        public event AplicacionOK eventoUndoOK;

        /// <summary>
        /// The original label shows the root of the control's current tree, so the control and its
        /// tree must be non-null here.
        /// </summary>
        protected FormReglaForward(ControlArbol control, string titulo, string descripcion, bool conFormula, bool conLado, string topico)
            : base(titulo, descripcion, root(control.ArbolDerivacion).ToString(), conFormula, conLado, topico)
        {
            _control = control;
            // The preview is recomputed after _control is set, because the base constructor's run
            // failed on Arbol and showed "???".
            actualizarResultado();
        }

        public NTree<NodoPrueba.NodoPrueba> ArbolSeleccionado
        {
            get { return _arbolSeleccionado; }
            set
            {
                // The panel can set this while the window stays open, and each set refreshes the
                // preview.
                _arbolSeleccionado = value;
                actualizarResultado();
            }
        }

        protected NTree<NodoPrueba.NodoPrueba> Arbol
        {
            // Read live each time, so the preview and Derivar always see the control's current
            // tree.
            get { return _control.ArbolDerivacion; }
        }

        /// <summary>
        /// El árbol nuevo, o null si faltan datos (ya avisado).
        /// </summary>
        protected abstract NTree<NodoPrueba.NodoPrueba> Derivar(NTree<NodoPrueba.NodoPrueba> arbol);

        protected override bool Aplicar()
        {
            // The previous tree is kept so it can be handed to the undo event.
            NTree<NodoPrueba.NodoPrueba> antes = _control.ArbolDerivacion;
            NTree<NodoPrueba.NodoPrueba> nuevo = Derivar(antes);
            // A null result means Derivar already told the user what is missing. Nothing changes,
            // no event fires, and the window stays open.
            if (nuevo == null)
                return false;
            // Raised while the control still holds the old tree, so listeners receive the state to
            // restore.
            if (eventoUndoOK != null)
                eventoUndoOK(antes, _control.TreeIndex, _control.Location);
            _control.ArbolDerivacion = nuevo;
            return true;
        }

        protected static string FormulaDe(NTree<NodoPrueba.NodoPrueba> t)
        {
            // Returns "???" for a missing subproof, for example before any click.
            return t == null ? "???" : root(t).ToString();
        }
    }
}
