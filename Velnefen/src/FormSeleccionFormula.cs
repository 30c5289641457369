/*
 * Shows a non-modal window that pairs a tree node with a hypothesis and, on accept, closes a leaf
 * with that hypothesis or cancels an assumption at the node, depending on the mode fixed at
 * construction. The node and the hypothesis are set through properties, so each is picked in
 * whatever order the user likes, and each setter refreshes its label. Aplicar needs both to be
 * set. It builds a new tree with HandlerPrueba from the tree the control holds, raises
 * eventoSeleccionado, and only then replaces the control's tree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velnefen
{
    /// <summary>
    /// Ventana no modal que junta un nodo del árbol con una hipótesis elegida en la lista de la
    /// ventana principal. En modo HIPOTESIS cierra la hoja con la hipótesis; en modo CANCELACION
    /// cancela el supuesto en el nodo.
    /// </summary>
    public class FormSeleccionFormula : FormRegla
    {
        /// <summary>
        /// Set through NodoSeleccionado and Hipotesis, so the labels stay in step with them.
        /// </summary>
        private NodoPrueba.NodoPrueba _nodo;
        private Hipotesis.Hipotesis _hipotesis;
        /// <summary>
        /// The control whose ArbolDerivacion Aplicar reads and then replaces.
        /// </summary>
        private readonly ControlArbol _control;
        private readonly ModoCancelacion _modo;

        /// <summary>
        /// Raised by Aplicar once the new tree has been built without an exception.
        /// </summary>
        public event SeleccionChanged eventoSeleccionado;
        /// <summary>
        /// Raised by the Hipotesis setter each time a non-null hypothesis is assigned.
        /// </summary>
        public event HipotesisChanged eventoHipotesis;

        /// <summary>
        /// The mode picks both the title and the instructions. The layout lines move the two labels
        /// and the buttons and shrink the client area, because this window shows only a node line
        /// and a hypothesis line.
        /// </summary>
        public FormSeleccionFormula(NodoPrueba.NodoPrueba nodo, ControlArbol control, ModoCancelacion modo)
            : base(modo == ModoCancelacion.HIPOTESIS ? "Aplicar Hipótesis" : "Cancelar hipótesis",
                modo == ModoCancelacion.HIPOTESIS
                    ? "Seleccionar en el árbol la hoja a cerrar y en la lista la hipótesis que la justifica."
                    : "Seleccionar en el árbol el nodo que cancela el supuesto y en la lista el supuesto.",
                "", false, false, Properties.Settings.Default.TopicoCancelacion)
        {
            _control = control;
            _modo = modo;
            this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            this.labelOriginal.Location = new Point(12, 50);
            this.labelResultado.Location = new Point(12, 78);
            this.buttonAceptar.Top = this.buttonCancelar.Top = 110;
            this.ClientSize = new Size(356, 142);
            // Goes through the property, so a null node shows "Nodo: ???" instead of leaving the
            // label from the base form.
            this.NodoSeleccionado = nodo;
            this.labelResultado.Text = "Hipótesis: ???";
        }

        public NodoPrueba.NodoPrueba NodoSeleccionado
        {
            get { return _nodo; }
            set
            {
                _nodo = value;
                // Unlike the Hipotesis setter, this raises no event.
                this.labelOriginal.Text = "Nodo: " + (value == null ? "???" : value.ToString());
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
                this.labelResultado.Text = "Hipótesis: " + (value == null ? "???" : value.ToString());
                // Assigning null clears the label to "???" but notifies no one.
                if (value != null && eventoHipotesis != null)
                    eventoHipotesis(new FormSeleccionEventArgs(value));
            }
        }

        /// <summary>
        /// If either selection is missing, it shows a message and returns false before any tree is
        /// touched. Otherwise the mode chooses between closing the leaf and cancelling the
        /// assumption.
        /// </summary>
        protected override bool Aplicar()
        {
            if (_nodo == null || _hipotesis == null)
            {
                MessageBox.Show("Debe seleccionarse un nodo y una hipótesis", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            // Both calls receive the current tree and return a new one. If either call throws,
            // neither the event nor the tree assignment below runs.
            var nuevo = _modo == ModoCancelacion.HIPOTESIS
                ? HandlerPrueba.aplicarHipotesis(_nodo, _hipotesis, _control.ArbolDerivacion)
                : HandlerPrueba.cancelarHipotesis(_nodo, _hipotesis, _control.ArbolDerivacion);
            // Handlers run while the control still holds the old tree.
            if (eventoSeleccionado != null)
                eventoSeleccionado(new FormSeleccionEventArgs(_hipotesis));
            // The control gets the new tree only after the operation and the event have both
            // completed.
            _control.ArbolDerivacion = nuevo;
            return true;
        }
    }
}
