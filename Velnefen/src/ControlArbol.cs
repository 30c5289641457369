/*
 * Lays out and paints a proof tree held as an NTree of NodoPrueba, and turns mouse, timer, menu
 * and drag-and-drop input into events for its host. When the tree or the size changes, ubicarNodos
 * sizes the control from anchoSubarbol and altura. Then reubicar rebuilds _ubicaciones with a
 * recursive ubicar pass, and both OnPaint and the hit test ubicacionEn read that list. Nodes are
 * matched by value equality, so selection, red open-leaf marking and reselection after a new tree
 * all rest on NodoPrueba.Equals. A dropped ControlArbol is merged through
 * HandlerPrueba.unirPruebas, and the previous tree is raised through eventoUndoOK before the new
 * one is assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Tree;

namespace Velnefen
{
    /// <summary>
    /// Dibuja un árbol de prueba en deducción natural: la raíz abajo, los hijos arriba y sobre
    /// cada nodo una barra con la etiqueta de su regla. Marca las hojas abiertas y el nodo
    /// seleccionado, y acepta que se le suelte otra subprueba sobre una hoja abierta para unirlas.
    /// </summary>
    public class ControlArbol : UserControl
    {
        /// <summary>
        /// Height in pixels of one tree level: each child row sits this far above its parent, and a
        /// text rectangle is 6 pixels shorter than this.
        /// </summary>
        private const int AltoFila = 28;
        /// <summary>
        /// Horizontal gap in pixels between sibling subtrees, counted once per neighbouring pair,
        /// so n children add 18 * (n - 1).
        /// </summary>
        private const int Separacion = 18;

        /// <summary>
        /// Dónde quedó dibujado un nodo: el rectángulo de su fórmula y la barra que lo separa de
        /// sus hijos.
        /// </summary>
        private class Ubicacion
        {
            public NodoPrueba.NodoPrueba Nodo;
            public Rectangle Texto;
            /// <summary>
            /// The bar spans both the formula and the whole row of children, so either a wide
            /// parent or wide children widen it.
            /// </summary>
            public int BarraIzquierda;
            public int BarraDerecha;
        }

        private NTree<NodoPrueba.NodoPrueba> _arbol;
        /// <summary>
        /// Holds a value, not a position, so every drawn node equal to it is highlighted.
        /// </summary>
        private NodoPrueba.NodoPrueba _nodoSeleccionado;
        private int _treeIndex;
        private bool _dragging;
        private readonly ModoControlArbol _modo;
        /// <summary>
        /// Placements are in pre-order, parent before children, and reubicar clears and refills
        /// them; ubicacionEn returns the first hit in this order.
        /// </summary>
        private readonly List<Ubicacion> _ubicaciones = new List<Ubicacion>();
        private System.ComponentModel.IContainer components;
        private Timer timerArrastre;
        private ContextMenuStrip menuContextual;
        private ToolStripMenuItem itemCancelar;
        private ToolStripMenuItem itemEliminar;

        public event NodoClickHandler eventoClick;
        public event NodoMouseDownHandler eventoMouseDown;
        public event NodoMouseUpHandler eventoMouseUp;
        public event EventoTimer eventoTimer;
        public event CancelacionS eventoCancelacionS;
        public event BorrarControl eventoBorrado;
        public event ArbolValueChanged actualizarPrueba;
        public event UnionPruebas eventoUndoOK;

        /// <summary>
        /// El control del árbol principal.
        /// </summary>
        public ControlArbol() : this(null, ModoControlArbol.PRINCIPAL)
        {
        }

        public ControlArbol(NTree<NodoPrueba.NodoPrueba> arbol, ModoControlArbol modo)
        {
            // Must be set before InitializeComponent, which reads it to pick the menu items, font
            // size, background and border.
            _modo = modo;
            this.InitializeComponent();
            _arbol = arbol;
            ubicarNodos();
        }

        /// <summary>
        /// Asignar un árbol no nulo lo vuelve a dibujar y dispara actualizarPrueba.
        /// </summary>
        public NTree<NodoPrueba.NodoPrueba> ArbolDerivacion
        {
            get { return _arbol; }
            set
            {
                _arbol = value;
                // Layout runs first so that the old selection can be looked up among the new
                // placements; if no node of the new tree equals it, the selection becomes null.
                ubicarNodos();
                if (_nodoSeleccionado != null)
                    _nodoSeleccionado = _ubicaciones.Select(u => u.Nodo).FirstOrDefault(n => n.Equals(_nodoSeleccionado));
                // Assigning null clears the drawing without notifying listeners.
                if (value != null && actualizarPrueba != null)
                    actualizarPrueba(this);
            }
        }

        public NodoPrueba.NodoPrueba NodoSeleccionado
        {
            get { return _nodoSeleccionado; }
            set
            {
                _nodoSeleccionado = value;
                // Selection changes only colour, not placement, so a repaint is enough.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Posición de la subprueba en el bosque; -1 para el árbol principal.
        /// </summary>
        public int TreeIndex
        {
            get { return _treeIndex; }
            set { _treeIndex = value; }
        }

        public bool Dragging
        {
            get { return _dragging; }
            set { _dragging = value; }
        }

        public void Reiniciar()
        {
            _arbol = null;
            _nodoSeleccionado = null;
            _dragging = false;
            // With a null tree this shrinks the control to its padding-only size and leaves no
            // placements.
            ubicarNodos();
        }

        private static bool esHojaAbierta(NTree<NodoPrueba.NodoPrueba> t)
        {
            // A leaf counts as open when HandlerPrueba.esPruebaCompleta rejects it; such nodes are
            // painted red.
            return t.Item2.IsEmpty && !HandlerPrueba.esPruebaCompleta(t);
        }

        private int anchoTexto(string texto)
        {
            return TextRenderer.MeasureText(texto, this.Font).Width;
        }

        /// <summary>
        /// Ancho del subárbol: el mayor entre su fórmula y sus hijos uno al lado del otro, más la
        /// etiqueta de la regla.
        /// </summary>
        private int anchoSubarbol(NTree<NodoPrueba.NodoPrueba> t)
        {
            // Example: children 30 and 50 wide give 30 + 50 + 18 = 98; with a formula 40 wide and
            // a rule label 10 wide the result is max(40, 98) + 10 = 108.
            int hijos = t.Item2.Sum(h => anchoSubarbol(h)) + Separacion * Math.Max(0, t.Item2.Length - 1);
            return Math.Max(anchoTexto(t.Item1.ToString()), hijos) + anchoTexto(t.Item1.getRegla().ToString());
        }

        private static int altura(NTree<NodoPrueba.NodoPrueba> t)
        {
            // A leaf counts as one row, and the row count sets the control height through
            // AltoFila.
            return 1 + (t.Item2.IsEmpty ? 0 : t.Item2.Max(h => altura(h)));
        }

        private void ubicar(NTree<NodoPrueba.NodoPrueba> t, int izquierda, int y)
        {
            // The label width is taken off so that centring uses only the formula and the
            // children; with the numbers above, ancho is 98.
            int ancho = anchoSubarbol(t) - anchoTexto(t.Item1.getRegla().ToString());
            int anchoHijos = t.Item2.Sum(h => anchoSubarbol(h)) + Separacion * Math.Max(0, t.Item2.Length - 1);
            int texto = anchoTexto(t.Item1.ToString());
            Ubicacion u = new Ubicacion();
            u.Nodo = t.Item1;
            // Centred within ancho, so a formula 40 wide starts at izquierda + 29.
            u.Texto = new Rectangle(izquierda + (ancho - texto) / 2, y, texto, AltoFila - 6);
            // The children row is centred the same way; when it is the widest part, as with 98
            // here, x equals izquierda.
            int x = izquierda + (ancho - anchoHijos) / 2;
            u.BarraIzquierda = Math.Min(u.Texto.Left, t.Item2.IsEmpty ? u.Texto.Left : x);
            u.BarraDerecha = Math.Max(u.Texto.Right, t.Item2.IsEmpty ? u.Texto.Right : x + anchoHijos);
            _ubicaciones.Add(u);
            foreach (NTree<NodoPrueba.NodoPrueba> hijo in t.Item2)
            {
                // The root is drawn at the bottom and y grows downward, so children go one row up.
                ubicar(hijo, x, y - AltoFila);
                // The next sibling starts after this subtree plus one Separacion, e.g. izquierda +
                // 30 + 18 = izquierda + 48.
                x += anchoSubarbol(hijo) + Separacion;
            }
        }

        /// <summary>
        /// Recalcula dónde va cada nodo, ajusta el tamaño del control al árbol y lo redibuja.
        /// </summary>
        private void ubicarNodos()
        {
            Size tamaño = this.GetPreferredSize(Size.Empty);
            // When docked to the top or bottom the host sets the width, so only the height follows
            // the tree.
            if (this.Dock == DockStyle.Bottom || this.Dock == DockStyle.Top)
                tamaño.Width = this.Width;
            // Changing Size raises OnResize, which also calls reubicar.
            this.Size = tamaño;
            reubicar();
        }

        /// <summary>
        /// Ubica el árbol centrado en el ancho del control, con la raíz abajo.
        /// </summary>
        private void reubicar()
        {
            _ubicaciones.Clear();
            if (_arbol != null)
                ubicar(_arbol, Math.Max(this.Padding.Left, (this.Width - anchoSubarbol(_arbol)) / 2), this.Height - this.Padding.Bottom - AltoFila);
            this.Invalidate();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            if (_arbol == null)
                return new Size(this.Padding.Horizontal + 2, this.Padding.Vertical + 2);
            // Adds a margin of 8 pixels in width and 4 in height beyond the padding.
            return new Size(anchoSubarbol(_arbol) + this.Padding.Horizontal + 8,
                altura(_arbol) * AltoFila + this.Padding.Vertical + 4);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Docking can change the width; the tree is centred again.
            reubicar();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_arbol == null)
                return;
            List<NTree<NodoPrueba.NodoPrueba>> abiertas = new List<NTree<NodoPrueba.NodoPrueba>>();
            // Open leaves are found again on every paint, so tree changes show without extra
            // bookkeeping.
            recolectarHojasAbiertas(_arbol, abiertas);
            foreach (Ubicacion u in _ubicaciones)
            {
                if (u.Nodo.Equals(_nodoSeleccionado))
                    e.Graphics.FillRectangle(Brushes.LightSkyBlue, u.Texto);
                // Because matching is by value, any node equal to an open leaf is drawn red as
                // well.
                bool abierta = abiertas.Any(h => h.Item1.Equals(u.Nodo));
                TextRenderer.DrawText(e.Graphics, u.Nodo.ToString(), this.Font, u.Texto.Location, abierta ? Color.Red : Color.Black);
                // Nodes whose rule IsSR get neither a bar nor a label.
                if (!u.Nodo.getRegla().IsSR)
                {
                    e.Graphics.DrawLine(Pens.Black, u.BarraIzquierda, u.Texto.Top - 2, u.BarraDerecha, u.Texto.Top - 2);
                    // The label starts 2 pixels right of the bar and is vertically centred on it.
                    TextRenderer.DrawText(e.Graphics, u.Nodo.getRegla().ToString(), this.Font,
                        new Point(u.BarraDerecha + 2, u.Texto.Top - 2 - this.Font.Height / 2), Color.DarkBlue);
                }
            }
        }

        private static void recolectarHojasAbiertas(NTree<NodoPrueba.NodoPrueba> t, List<NTree<NodoPrueba.NodoPrueba>> abiertas)
        {
            if (esHojaAbierta(t))
                abiertas.Add(t);
            foreach (NTree<NodoPrueba.NodoPrueba> hijo in t.Item2)
                recolectarHojasAbiertas(hijo, abiertas);
        }

        private Ubicacion ubicacionEn(Point p)
        {
            // The hit area is the formula rectangle grown by 2 pixels on each side; bars and
            // labels cannot be hit.
            return _ubicaciones.FirstOrDefault(u => Rectangle.Inflate(u.Texto, 2, 2).Contains(p));
        }

        /// <summary>
        /// Un click sobre un nodo lo selecciona; fuera de los nodos, si no había selección, se
        /// toma la raíz.
        /// </summary>
        private void seleccionar(Point p)
        {
            Ubicacion u = ubicacionEn(p);
            if (u != null)
                this.NodoSeleccionado = u.Nodo;
            else if (_nodoSeleccionado == null && _arbol != null)
                this.NodoSeleccionado = _arbol.Item1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            seleccionar(e.Location);
            // The selection is still null only when there is no tree, so no event is raised and no
            // drag timer starts.
            if (_nodoSeleccionado == null)
                return;
            if (eventoMouseDown != null)
                eventoMouseDown(this, new NodoMouseEventArgs(e.Location, e.Button));
            // Only the left button can start a drag; after 300 ms the tick checks that the button
            // is still down.
            if (e.Button == MouseButtons.Left)
                this.timerArrastre.Start();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Stopping here cancels a pending drag if the button is released before the tick.
            this.timerArrastre.Stop();
            if (_nodoSeleccionado != null && eventoMouseUp != null)
                eventoMouseUp(this, new NodoMouseEventArgs(e.Location, e.Button));
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (_nodoSeleccionado != null && eventoClick != null)
                eventoClick(this, new NodoMouseEventArgs(e.Location, e.Button));
        }

        private void timerArrastre_Tick(object sender, EventArgs e)
        {
            // Held down long enough while the window marked it as being dragged.
            this.timerArrastre.Stop();
            // Control.MouseButtons reads the current button state, not the state at mouse-down.
            if (_dragging && Control.MouseButtons == MouseButtons.Left && eventoTimer != null)
                eventoTimer(this);
        }

        private void itemCancelar_Click(object sender, EventArgs e)
        {
            if (_nodoSeleccionado != null && eventoCancelacionS != null)
                eventoCancelacionS(this);
        }

        private void itemEliminar_Click(object sender, EventArgs e)
        {
            // This item is in the menu only for non-PRINCIPAL modes; see InitializeComponent.
            if (eventoBorrado != null)
                eventoBorrado(this);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            // Only a ControlArbol payload is accepted, as a move; anything else is refused.
            e.Effect = e.Data.GetDataPresent(typeof(ControlArbol)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Une la subprueba soltada sobre la hoja abierta que quedó bajo el cursor.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            ControlArbol otro = e.Data.GetData(typeof(ControlArbol)) as ControlArbol;
            // DragEventArgs gives screen coordinates, so they are turned into client coordinates
            // before the hit test.
            Ubicacion u = ubicacionEn(this.PointToClient(new Point(e.X, e.Y)));
            if (otro == null || otro == this || u == null)
                return;
            try
            {
                NTree<NodoPrueba.NodoPrueba> antes = _arbol;
                // If unirPruebas throws, neither eventoUndoOK nor the assignment runs, so the tree
                // stays as it was.
                NTree<NodoPrueba.NodoPrueba> unido = HandlerPrueba.unirPruebas(u.Nodo, otro.ArbolDerivacion, _arbol);
                // The previous tree, the subtree index and this control's location are raised
                // before the new tree is assigned, so listeners can restore the old state.
                if (eventoUndoOK != null)
                    eventoUndoOK(antes, _treeIndex, this.Location);
                this.ArbolDerivacion = unido;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error al unir las pruebas", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerArrastre = new Timer(this.components);
            this.menuContextual = new ContextMenuStrip(this.components);
            this.itemCancelar = new ToolStripMenuItem();
            this.itemEliminar = new ToolStripMenuItem();
            this.SuspendLayout();
            this.timerArrastre.Interval = 300;
            this.timerArrastre.Tick += new EventHandler(this.timerArrastre_Tick);
            this.itemCancelar.Text = "Cancelar hipótesis";
            this.itemCancelar.Click += new EventHandler(this.itemCancelar_Click);
            this.itemEliminar.Text = "Eliminar subprueba";
            this.itemEliminar.Click += new EventHandler(this.itemEliminar_Click);
            this.menuContextual.Items.Add(this.itemCancelar);
            if (_modo != ModoControlArbol.PRINCIPAL)
                this.menuContextual.Items.Add(this.itemEliminar);
            this.AllowDrop = true;
            this.ContextMenuStrip = this.menuContextual;
            this.DoubleBuffered = true;
            this.Font = new Font("Lucida Sans Unicode", _modo == ModoControlArbol.REDUCIDO ? 8.25f : 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.Name = "ControlArbol";
            this.Padding = new Padding(6);
            if (_modo == ModoControlArbol.LEMA)
            {
                this.BackColor = Color.LightYellow;
                this.BorderStyle = BorderStyle.FixedSingle;
            }
            else if (_modo != ModoControlArbol.PRINCIPAL)
            {
                this.BackColor = Color.White;
                this.BorderStyle = BorderStyle.FixedSingle;
            }
            this.ResumeLayout(false);
        }
    }
}
