/*
 * Runs the main window of a natural-deduction proof editor. It holds the current Prueba, shows its
 * main derivation tree in controlArbol1 and each tree of its forest in its own ControlArbol, and
 * turns rule buttons, menu items and drops into calls on HandlerPrueba. Backward rules rewrite the
 * selected node of the main tree. Forward rules rewrite the sub-proof picked by the last click,
 * whose panel position is kept in selectedPoint. Before a rule applied here replaces a tree, the
 * old tree, its forest index (-1 for the main tree) and its location are pushed onto pilaPruebas
 * for the undo button; modeless rule windows and the controls push their own entries through
 * eventoUndoOK. New, loaded and restarted proofs all pass through reiniciarSistema before the
 * controls are rebuilt from the Prueba.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using static Tree;
using PrisaNex;
using Microsoft.FSharp.Collections;

namespace Velnefen
{
    public partial class VentanaPrincipal : Form
    {
        #region Atributos

        #region PrivadosPrueba
        /*Atributos privados*/
        Prueba.Prueba prueba;
        /// <summary>
        /// The proof as it stood when it was created or loaded. Rule handlers reassign prueba to
        /// the Prueba that HandlerPrueba returns but leave this field pointing at the starting
        /// proof, so toolStripButtonReiniciar_Click can go back to it.
        /// </summary>
        Prueba.Prueba pruebaOriginal;


        #endregion

        #region Controles
        /*Conjunto de atributos que pertenecen a la parte visual del formulario
        en cuestion */
        private List<ControlArbol> bosque; 
        /// <summary>
        /// Click position in panelPruebas client coordinates, found by adding a ControlArbol's
        /// Location to the cursor position inside it. Every rule handler passes it to
        /// GetChildAtPoint to find the tree the user picked. Several paths reset it to (0,0) once
        /// it has been used.
        /// </summary>
        private Point selectedPoint;       
        /// <summary>
        /// Node last clicked in any tree. Its hypotheses fill the hypothesis lists, and a visible
        /// selection window is handed the same node.
        /// </summary>
        private NodoPrueba.NodoPrueba selectedNode;
        /// <summary>
        /// Only controlSubPrueba_eventoCancelacionS sets this field. ventanaSeleccion_FormClosed
        /// reads it to decide whether the main tree needs propagaDemostracion once the selection
        /// window closes.
        /// </summary>
        private ControlArbol _selectedControl;
       

        #endregion

        #region VentanaSeleccion
        /*ventana que tiene como finalidad la seleccion de una subprueba de la prueba
         * principal para la ahora las reglas por hipotesis (introduccion y eliminacion)
         * luego (se agregó) la selección en los casos de hacer backward de seleccionar la
         * subprueba a la que se quiere mover un nodo
         * y finalmente (se agregó)la cancelacion de hipotesis*/
        private FormSeleccionFormula ventanaSeleccion;

        #endregion

        #region PilaBacktracking
        /*necesario para soportar backtracking*/
        private Stack<Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>> pilaPruebas; 
        
        #endregion

        #region Completitud
        /*soporte de deteccion de completitud*/
        private bool _completa = false;

        #endregion

        #region XInicialPrueba
        /*necesario para realinear el arbol principal cuando se agrega la conclusion en una hipótesis*/
        private int _XinicialPrueba = 0;

        #endregion

        #endregion

        #region Propiedades

        /*se creo debido a que esta ventana retorna la prueba obtenida
         * hasta el momento de cerrarse luego de pasar la prueba como
         * parametro de la ventana de estado de la prueba */
        public Prueba.Prueba Prueba
        {
            // The getter and setter work on the same field that the handlers also assign directly,
            // so the two ways of writing prueba have the same effect.
            get { return prueba; }
            set { prueba = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the controls and the empty state. The rule and hypothesis panels and the proof
        /// buttons on the tool strip stay disabled until a proof is created or loaded.
        /// </summary>
        public VentanaPrincipal()
        {
            // Must run first: every later line reads controls that InitializeComponent creates.
            InitializeComponent();
            prueba = null;
            pruebaOriginal = null;
            bosque = new List<ControlArbol>();
            selectedPoint = new Point(0, 0);
            // 20 is only the stack's starting capacity. It grows as needed, so the number of undo
            // steps is not capped here.
            pilaPruebas = new Stack<Tuple<NTree<NodoPrueba.NodoPrueba>,int,Point>>(20);

            //Asigno los handlers de los eventos customizados del controlArbol
            controlArbol1.eventoClick += new NodoClickHandler(controlArbol_customClick);
            // Edits made inside the main tree come back through this event, which stores them in
            // the Prueba, re-centres the tree and checks whether the proof is complete.
            controlArbol1.actualizarPrueba += new ArbolValueChanged(controlArbol1_actualizarPrueba);
            // A cancellation requested from the main tree opens the same selection window as one
            // requested from a sub-proof.
            controlArbol1.eventoCancelacionS += new CancelacionS(controlSubPrueba_eventoCancelacionS);
            // The main tree is wired to the deletion handler used for sub-proofs.
            controlArbol1.eventoBorrado += new BorrarControl(nuevo_eventoBorrado);
            // Undo entries raised by the main tree go onto the same stack as those pushed by the
            // rule handlers.
            controlArbol1.eventoUndoOK += new UnionPruebas(ventana_eventoUndoOK);
            //deshabilito los botones del controlArbol...
            groupBoxHipotesis.Enabled = false;
            // Nothing can be applied until nuevaPrueba or cargarPrueba loads a proof and enables
            // these again.
            groupBoxReglas.Enabled = false;
            //deshabilito las ventanas...
            cambiarEstadoToolStrip(false);
            // -1 is the index that undo entries use for the main tree, so it must not collide with
            // a forest index, which starts at 0.
            controlArbol1.TreeIndex = -1;//asigno un -1 como indice del control principal
            // Captured once, before any re-centring. controlArbol1_actualizarPrueba later treats
            // this X as the line the main tree is centred on.
            _XinicialPrueba = controlArbol1.Location.X;
        }
        #endregion

        #region Metodos
        /*Habilita o deshabilita los botones del toolStrip según el parametro intrepretado*/
        private void cambiarEstadoToolStrip(bool estadoEnabled)
        {
            // Switches the six tool-strip buttons that act on a proof. The Prueba drop-down and
            // Ayuda button are not touched, so a proof can still be started, loaded or saved while
            // these are off.
            toolStripButtonBackward.Enabled = estadoEnabled;
            toolStripButtonForward.Enabled = estadoEnabled;
            toolStripButtonLema.Enabled = estadoEnabled;
            toolStripButtonReiniciar.Enabled = estadoEnabled;
            toolStripButtonSupuesto.Enabled = estadoEnabled;
            toolStripButtonUndo.Enabled = estadoEnabled;
        }

        #region Eventos de botones del strip menu
        /*Se comporta como un reset de Velnefen.
         * Si no hay una prueba preexistente simplemente ingresa una prueba nueva.
         * se dispara desde el menú Pruebas. 
         * Además habilita todos los botones necesarios*/
        private void nuevaPruebaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult dialogresult;
            // If a proof is already open the user must confirm. Cancel returns before the input
            // dialog is shown, and OK clears every control and the undo stack through
            // reiniciarSistema.
            if (prueba != null)
            {
                dialogresult = MessageBox.Show("Ya hay una prueba en curso, si continúa se perderán todos los \n"
                    + "datos sobre la prueba actual", "Confirmar", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dialogresult == DialogResult.OK)
                {
                    reiniciarSistema();
                }
                else
                {
                    return;
                }
            }
            // Modal dialog that builds the new proof from the formula the user types. Its Prueba
            // is read only when it closes with OK.
            IngresoFormula ventana = new IngresoFormula();
            ventana.ShowDialog();
            if (ventana.DialogResult == DialogResult.OK)
            {
                this.Prueba = ventana.Prueba;
                // prueba and pruebaOriginal start out as the same object. Later rule applications
                // only reassign prueba.
                pruebaOriginal = ventana.Prueba;// esta variable se usa al reiniciar la prueba.
                // Shows the main tree. The hypothesis lists and buttons are set up right after.
                controlArbol1.ArbolDerivacion = prueba.getTree();
                //Recargo las hipotesis en la ventana...
                cargarHipotesis(this.Prueba.getHipotesis());
                // Turns on the tool strip and both panels, which the constructor or a completed
                // proof had turned off.
                cambiarEstadoToolStrip(true);
                groupBoxReglas.Enabled = true;
                groupBoxHipotesis.Enabled = true;
                this.Refresh();
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            ventana.Dispose();
        }

        /// <summary>
        /// Shows the formula at the root of the main tree, which is the proof's conclusion. Does
        /// nothing while no proof is loaded.
        /// </summary>
        private void verPruebaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (prueba != null)
            {
                NTree<NodoPrueba.NodoPrueba> tree = this.Prueba.getTree();
                Formula.Formula conclusion = root(tree).getFormula();
                MessageBox.Show(conclusion.ToString(), "Conclusión de la prueba", MessageBoxButtons.OKCancel);
            }
        }

        /// <summary>
        /// Every rule handler below starts the same way. It looks up the ControlArbol under
        /// selectedPoint, applies the backward form of the rule when that control is the main tree,
        /// and otherwise applies the forward form to the sub-proof. Here the backward rule needs no
        /// dialog, and the forward rule asks for its data in a modal FormIntroImpForw.
        /// </summary>
        private void buttonImpIntro_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            // Sub-proofs can sit directly on panelPruebas (dropped or moved there) or inside
            // tablePanelPruebas (added from the menu or buttons), so the first hit may be the
            // table rather than a tree.
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                // When the hit is the table, the same point is passed to the table's
                // GetChildAtPoint to reach the tree inside it.
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
           
            if (controlSelected != null)
            {
                // The main tree takes backward rules; any other control is a sub-proof and takes
                // forward rules.
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        try
                        {    //solo se modifica el arbol principal
                            // Implication introduction backward is fixed, so no dialog is needed
                            // and the rule goes straight to HandlerPrueba.
                            Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla
                                = ReglasProposicional.introImplicaBack;
                            // The new proof is computed before anything is pushed or assigned. If
                            // the rule throws, the catch below shows the message and the undo
                            // stack and current proof are left as they were.
                            Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, regla, prueba);
                            // Saves the pre-rule main tree with index -1 and the tree's current
                            // location, which is what toolStripButtonUndo_Click restores.
                            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                                prueba.getTree(), -1,controlArbol1.Location));
                            prueba = pNueva;
                            // The control shows the tree from the new Prueba, not a separate copy
                            // of it.
                            controlArbol1.ArbolDerivacion = prueba.getTree();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message,
                            "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        finally
                        {
                            // Runs on success and on failure alike, so the next rule button does
                            // not reuse this click.
                            selectedPoint = new Point(0, 0);
                        }
                    }
                    else
                    {
                        // A click on the main tree that did not land on a node leaves
                        // NodoSeleccionado null.
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    // The dialog is given the root node of the selected sub-proof and returns,
                    // through Funcion, a function that rewrites that tree.
                    FormIntroImpForw ventana = new FormIntroImpForw(root(controlSelected.ArbolDerivacion));
                    ventana.ShowDialog();
                    if (ventana.DialogResult == DialogResult.OK)
                    {
                        Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla = ventana.Funcion;
                        // TreeIndex is the sub-proof's position in the Prueba's forest.
                        // HandlerPrueba and the undo entry both locate the tree by it.
                        int index = controlSelected.TreeIndex;
                        Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaForward(index, regla, prueba);
                        // The undo entry keeps the old sub-proof tree, its forest index and its
                        // location on the panel.
                        pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(controlSelected.ArbolDerivacion, index,
                            controlSelected.Location));
                        prueba = pNueva;
                        // The displayed tree is fetched from the updated Prueba at the same index,
                        // so the control shows exactly what the Prueba holds.
                        controlSelected.ArbolDerivacion = HandlerPrueba.getSubPruebaEn(prueba, index);
                    }
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Implication elimination. Backward, the selected node must be a leaf of the main tree and
        /// a modal FormElimImpBack supplies the rule. Forward, the root of the sub-proof must be an
        /// implication, and FormElimImpForw stays open without blocking so the user can click a
        /// second tree for it.
        /// </summary>
        private void buttonImpElim_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }

            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        // Backward rules in this group only grow the derivation from a leaf. An
                        // inner node gets the errorSeleccionNodoInterno message instead.
                        if (HandlerPrueba.esHojaEnPrueba(controlArbol1.NodoSeleccionado,controlSelected.ArbolDerivacion))
                        {
                            // The dialog is given the selected node and exposes, through Funcion,
                            // the rule to apply to it.
                            FormElimImpBack ventana = new FormElimImpBack(controlArbol1.NodoSeleccionado);
                            ventana.ShowDialog();

                            if (ventana.DialogResult == DialogResult.OK)
                            {
                                Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Regla
                                    = ventana.Funcion;
                                Prueba.Prueba n_Prueba = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, Regla, prueba);
                                pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(prueba.getTree(), -1,
                                    controlArbol1.Location));
                                prueba = n_Prueba;
                                controlArbol1.ArbolDerivacion = prueba.getTree();
                            }
                            // Disposed whether or not the user confirmed, because modal dialogs
                            // are not disposed on close.
                            ventana.Dispose();
                        }
                        else
                        {
                            errorSeleccionNodoInterno();
                        }
                        // Reset in both the leaf and the non-leaf case, so the next rule needs a
                        // fresh click.
                        selectedPoint = new Point(0, 0);
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    // Only the root formula decides whether the sub-proof can feed implication
                    // elimination forward.
                    if (root(controlSelected.ArbolDerivacion).getFormula().IsImp)
                    {
                        // Modeless window that is handed the whole control. Further trees reach it
                        // through chequearVentanasAbiertas while it stays open.
                        FormElimImpForw ventana = new FormElimImpForw(controlSelected);
                        // Its closing turns the rule and hypothesis panels and the main tree back
                        // on through ventanaForward_FormClosed.
                        ventana.FormClosed += new FormClosedEventHandler(ventanaForward_FormClosed);
                        // The window pushes its own undo entry through this event when it applies
                        // the rule.
                        ventana.eventoUndoOK += new AplicacionOK(ventana_eventoUndoOK);
                        // While the window is open, rules cannot be started from this form and the
                        // main tree takes no input.
                        groupBoxReglas.Enabled = false; groupBoxHipotesis.Enabled = false;
                        controlArbol1.Enabled = false;
                        // Setting Owner makes the window appear in OwnedForms, which
                        // chequearVentanasAbiertas walks to pass it newly clicked trees.
                        ventana.Owner = this;
                        ventana.Show();
                    }
                    else
                    {
                        MessageBox.Show("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea →",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }

                } 
                
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Conjunction introduction. Backward it applies introAndBack to the selected node without
        /// a dialog. Forward it opens a modeless FormIntroAndForw on the sub-proof with no check on
        /// its connective, because the second conjunct comes from another tree clicked while the
        /// window is open.
        /// </summary>
        private void buttonAndIntro_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }

            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        // As with implication introduction, a failing rule shows its message and
                        // nothing is pushed or changed.
                        try
                        {    //solo se modifica el arbol principal
                            Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla
                                = ReglasProposicional.introAndBack;
                            Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, regla, prueba);
                            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                                prueba.getTree(), -1, controlArbol1.Location));
                            prueba = pNueva;
                            controlArbol1.ArbolDerivacion = prueba.getTree();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message,
                            "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        finally
                        {
                            selectedPoint = new Point(0, 0);
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    // The window is wired the same way as the other modeless forward rules:
                    // FormClosed re-enables the panels, eventoUndoOK records undo, and Owner makes
                    // chequearVentanasAbiertas reach it.
                    FormIntroAndForw ventana = new FormIntroAndForw(controlSelected);
                    ventana.FormClosed += new FormClosedEventHandler(ventanaForward_FormClosed);
                    ventana.eventoUndoOK += new AplicacionOK(ventana_eventoUndoOK);
                    ventana.Show();
                    groupBoxReglas.Enabled = false; groupBoxHipotesis.Enabled = false;
                    controlArbol1.Enabled = false;
                    ventana.Owner = this;
                    ventana.Show();
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }

        } /* fin del procedimiento que aplica la regla IntroAnd */

        /// <summary>
        /// Conjunction elimination. Backward it needs a leaf of the main tree and a modal
        /// FormElimAndBack. Forward it needs a sub-proof whose root is a conjunction, and a modal
        /// FormElimAndForw built from that root returns the rule.
        /// </summary>
        private void buttonAndElim_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }

            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        // Same leaf rule as the other backward eliminations.
                        if (HandlerPrueba.esHojaEnPrueba(controlArbol1.NodoSeleccionado, controlSelected.ArbolDerivacion))
                        {
                            FormElimAndBack ventana = new FormElimAndBack(controlArbol1.NodoSeleccionado);
                            ventana.ShowDialog();

                            if (ventana.DialogResult == DialogResult.OK)
                            {
                                Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Regla
                                    = ventana.Funcion;
                                Prueba.Prueba n_Prueba = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, Regla, prueba);
                                pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(prueba.getTree(), -1,
                                    controlArbol1.Location));
                                prueba = n_Prueba;
                                controlArbol1.ArbolDerivacion = prueba.getTree();
                            }
                            ventana.Dispose();
                        }
                        else
                        {
                            errorSeleccionNodoInterno();
                        }
                        selectedPoint = new Point(0, 0);
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    // The forward checks and the dialog use only the root formula of the
                    // sub-proof.
                    NodoPrueba.NodoPrueba rootPrueba = root(controlSelected.ArbolDerivacion);
                    // A root with any other main connective gets the message in the else branch
                    // and no dialog.
                    if (rootPrueba.getFormula().IsAnd)
                    {
                        FormElimAndForw ventana = new FormElimAndForw(rootPrueba);
                        ventana.ShowDialog();
                        if (ventana.DialogResult == DialogResult.OK)
                        {
                            Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla = ventana.Funcion;
                            int index = controlSelected.TreeIndex;
                            // The rule is applied to the forest entry at this index.
                            Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaForward(index, regla, prueba);
                            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(controlSelected.ArbolDerivacion,
                                index, controlSelected.Location));
                            // Assigns through the property. This is the same as the direct field
                            // assignment used in the other handlers.
                            this.Prueba = pNueva;
                            controlSelected.ArbolDerivacion = HandlerPrueba.getSubPruebaEn(prueba, index);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea " +
                            "∧",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }
        /* fin del procedimiento que aplica el boton de eliminacion AND*/

        private void buttonOrIntro_Click(object sender, EventArgs e)
        {
            // Disjunction introduction. Backward it needs a leaf of the main tree whose formula is
            // itself a disjunction, and a modal FormIntroOrBack supplies the rule. Forward, a
            // modal FormIntroOrForw takes the sub-proof's root of any shape, and the dialog
            // produces the disjunction.
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }

            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        if (HandlerPrueba.esHojaEnPrueba(controlArbol1.NodoSeleccionado, controlSelected.ArbolDerivacion))
                        {
                            // Introducing ∨ backward works toward a goal that is already a
                            // disjunction, so the leaf's own formula is checked here rather than
                            // the sub-proof's root.
                            if (controlArbol1.NodoSeleccionado.getFormula().IsOr)
                            {
                                FormIntroOrBack ventana = new FormIntroOrBack(controlArbol1.NodoSeleccionado);
                                ventana.ShowDialog();
                                if (ventana.DialogResult == DialogResult.OK)
                                {
                                    Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Regla
                                        = ventana.Funcion;
                                    Prueba.Prueba n_Prueba = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado,
                                        Regla, prueba);
                                    pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                                        prueba.getTree(), -1, controlArbol1.Location));
                                    prueba = n_Prueba;
                                    controlArbol1.ArbolDerivacion = prueba.getTree();
                                    // Forces an immediate repaint of the form after the main tree
                                    // changes.
                                    this.Refresh();
                                }
                                ventana.Dispose();
                            }
                            else
                            {
                                MessageBox.Show("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea " +
                                "∨",
                                "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                        else
                        {
                            errorSeleccionNodoInterno();
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    // No connective check forward. The dialog receives the root node and builds
                    // the new conclusion from it.
                    NodoPrueba.NodoPrueba rootPrueba = root(controlSelected.ArbolDerivacion);
                    FormIntroOrForw ventana = new FormIntroOrForw(rootPrueba);
                    ventana.ShowDialog();
                    if (ventana.DialogResult == DialogResult.OK)
                    {
                        Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla = ventana.Funcion;
                        int index = controlSelected.TreeIndex;
                        Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaForward(index, regla, prueba);
                        pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                            controlSelected.ArbolDerivacion, index, controlSelected.Location));
                        prueba = pNueva;
                        controlSelected.ArbolDerivacion = HandlerPrueba.getSubPruebaEn(prueba, index);
                    }
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Disjunction elimination. Backward it needs a leaf of the main tree and a modal
        /// FormElimOrBack. Forward it needs a sub-proof whose root is a disjunction. FormElimOrForw
        /// then stays open without blocking, and later clicks set its ArbolSeleccionadoMedio
        /// through chequearVentanasAbiertas.
        /// </summary>
        private void buttonOrElim_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        // Same leaf rule as the other backward eliminations.
                        if (HandlerPrueba.esHojaEnPrueba(controlArbol1.NodoSeleccionado, controlSelected.ArbolDerivacion))
                        {
                            FormElimOrBack ventana = new FormElimOrBack(controlArbol1.NodoSeleccionado);
                            ventana.ShowDialog();
                            if (ventana.DialogResult == DialogResult.OK)
                            {
                                Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Regla
                                    = ventana.Funcion;
                                Prueba.Prueba n_Prueba = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, Regla, prueba);
                                pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(prueba.getTree(), -1, controlArbol1.Location));
                                prueba = n_Prueba;
                                controlArbol1.ArbolDerivacion = prueba.getTree();
                            }
                            ventana.Dispose();
                        }
                        else
                        {
                            errorSeleccionNodoInterno();
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    NodoPrueba.NodoPrueba rootPrueba = root(controlSelected.ArbolDerivacion);
                    // Only the root's main connective is checked before the window opens.
                    if (rootPrueba.getFormula().IsOr)
                    {
                        // Handed the whole control rather than just its root, like the other
                        // modeless forward windows.
                        FormElimOrForw ventana = new FormElimOrForw(controlSelected);
                        ventana.FormClosed += new FormClosedEventHandler(ventanaForward_FormClosed);
                        ventana.eventoUndoOK += new AplicacionOK(ventana_eventoUndoOK);
                        groupBoxReglas.Enabled = false; groupBoxHipotesis.Enabled = false;
                        controlArbol1.Enabled = false;
                        ventana.Owner = this;
                        ventana.Show();
                        
                    }
                    else
                    {
                        MessageBox.Show("Debe seleccionarse una formula Or", "Error", 
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Biconditional introduction. Backward it applies introEqBack to the selected node without
        /// a dialog. Forward it opens a modeless FormIntroEqForw on the sub-proof, which collects
        /// the second tree from later clicks.
        /// </summary>
        private void buttonEqIntro_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            
            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        // A rule failure is reported and leaves the proof and the undo stack
                        // untouched.
                        try
                        {    //solo se modifica el arbol principal
                            Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla
                                = ReglasProposicional.introEqBack;
                            Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, regla, prueba);
                            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                                prueba.getTree(), -1, controlArbol1.Location));
                            prueba = pNueva;
                            controlArbol1.ArbolDerivacion = prueba.getTree();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message,
                            "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        finally
                        {
                            selectedPoint = new Point(0, 0);
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    // Same wiring as the other modeless forward windows: FormClosed restores the
                    // panels, eventoUndoOK records undo, and Owner makes chequearVentanasAbiertas
                    // reach it.
                    FormIntroEqForw ventana = new FormIntroEqForw(controlSelected);
                    ventana.FormClosed += new FormClosedEventHandler(ventanaForward_FormClosed);
                    ventana.eventoUndoOK += new AplicacionOK(ventana_eventoUndoOK);
                    ventana.Show();
                    groupBoxReglas.Enabled = false; groupBoxHipotesis.Enabled = false;
                    controlArbol1.Enabled = false;
                    ventana.Owner = this;
                    ventana.Show();
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Biconditional elimination. Backward it needs a leaf of the main tree and a modal
        /// FormElimEqBack. Forward it needs a sub-proof whose root is a biconditional, and a modal
        /// FormElimEqForw built from that root supplies the rule. Any other root returns without a
        /// message.
        /// </summary>
        private void buttonEqElim_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }

            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        // Same leaf rule as the other backward eliminations.
                        if (HandlerPrueba.esHojaEnPrueba(controlArbol1.NodoSeleccionado, controlSelected.ArbolDerivacion))
                        {
                            FormElimEqBack ventana = new FormElimEqBack(controlArbol1.NodoSeleccionado);
                            ventana.ShowDialog();
                            if (ventana.DialogResult == DialogResult.OK)
                            {
                                Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Regla
                                    = ventana.Funcion;
                                Prueba.Prueba n_Prueba = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, Regla, prueba);
                                pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(prueba.getTree(), -1, controlArbol1.Location));
                                prueba = n_Prueba;
                                controlArbol1.ArbolDerivacion = prueba.getTree();
                            }
                            ventana.Dispose();
                        }
                        else
                        {
                            errorSeleccionNodoInterno();
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    NodoPrueba.NodoPrueba rootPrueba = root(controlSelected.ArbolDerivacion);
                    // There is no else branch, so selecting a sub-proof whose root is not ↔ does
                    // nothing.
                    if (rootPrueba.getFormula().IsEq)
                    {
                        FormElimEqForw ventana = new FormElimEqForw(rootPrueba);
                        ventana.ShowDialog();
                        if (ventana.DialogResult == DialogResult.OK)
                        {
                            Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla = ventana.Funcion;
                            int index = controlSelected.TreeIndex;
                            Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaForward(index, regla, prueba);
                            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(controlSelected.ArbolDerivacion,
                                index, controlSelected.Location));
                            prueba = pNueva;
                            controlSelected.ArbolDerivacion = HandlerPrueba.getSubPruebaEn(prueba, index);
                        }
                        // Repaints the form after the dialog, whether or not the rule was applied.
                        this.Refresh();
                    }
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Negation introduction. Backward it applies introNotBack to the selected node. Forward it
        /// needs a sub-proof whose root is ⊥, and a modal FormIntroNegForw turns it into a
        /// negation.
        /// </summary>
        private void buttonNegIntro_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }

            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        try
                        {     //solo se modifica el arbol principal
                            Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla
                                = ReglasProposicional.introNotBack;
                            Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, regla, prueba);
                            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                                prueba.getTree(), -1, controlArbol1.Location));
                            prueba = pNueva;
                            controlArbol1.ArbolDerivacion = prueba.getTree();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message,
                            "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        finally
                        {
                            selectedPoint = new Point(0, 0);
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    NodoPrueba.NodoPrueba rootPrueba = root(controlSelected.ArbolDerivacion);
                    // Forward ¬ introduction starts from a derivation of ⊥, so any other root is
                    // rejected with a message.
                    if (rootPrueba.getFormula().IsBottom)
                    {
                        FormIntroNegForw ventana = new FormIntroNegForw(rootPrueba);
                        ventana.ShowDialog();
                        if (ventana.DialogResult == DialogResult.OK)
                        {
                            // Unlike most forward branches, this one catches a rule failure, so
                            // the message appears and nothing is pushed or changed.
                            try
                            {    // aqui se modifica el árbol del bosque (subpruebas)                                
                                Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla = ventana.Funcion;
                                int index = controlSelected.TreeIndex;
                                Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaForward(index, regla, prueba);
                                pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                                    controlSelected.ArbolDerivacion, index, controlSelected.Location));
                                prueba = pNueva;
                                controlSelected.ArbolDerivacion = HandlerPrueba.getSubPruebaEn(prueba, index); 
                                
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message,
                                "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Para aplicarse esta regla debe seleccionarse una fórmula ⊥",
                            "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Negation elimination. Backward it needs a leaf of the main tree whose formula is ⊥, and
        /// a modal FormElimNotBack supplies the rule. Forward it opens a modeless FormElimNotForw
        /// on the sub-proof, which collects the complementary tree from later clicks.
        /// </summary>
        private void buttonNegElim_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        if (HandlerPrueba.esHojaEnPrueba(controlArbol1.NodoSeleccionado, controlSelected.ArbolDerivacion))
                        {
                            // Eliminating ¬ backward has ⊥ as its goal, so the leaf's own formula
                            // must be ⊥.
                            if (controlArbol1.NodoSeleccionado.getFormula().IsBottom)
                            {
                                FormElimNotBack ventana = new FormElimNotBack(controlArbol1.NodoSeleccionado);
                                ventana.ShowDialog();
                                if (ventana.DialogResult == DialogResult.OK)
                                {
                                    Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Regla
                                        = ventana.Funcion;
                                    Prueba.Prueba n_Prueba = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, Regla, prueba);
                                    pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(prueba.getTree(), -1,
                                        controlArbol1.Location));
                                    prueba = n_Prueba;
                                    controlArbol1.ArbolDerivacion = prueba.getTree();
                                }
                                ventana.Dispose();
                            }
                            else
                            {
                                MessageBox.Show("Para aplicar ésta regla debe seleccionarse una fórmula cuya conectiva principal sea ⊥",
                                    "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            }
                        }
                        else
                        {
                            errorSeleccionNodoInterno();
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {
                    // Same wiring as the other modeless forward windows.
                    FormElimNotForw ventana = new FormElimNotForw(controlSelected);
                    ventana.FormClosed += new FormClosedEventHandler(ventanaForward_FormClosed);
                    ventana.eventoUndoOK += new AplicacionOK(ventana_eventoUndoOK);
                    ventana.Show();
                    groupBoxReglas.Enabled = false; groupBoxHipotesis.Enabled = false;
                    controlArbol1.Enabled = false;
                    ventana.Owner = this;
                    ventana.Show();

                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Reductio ad absurdum. Backward it applies raaBack to the selected node of the main tree.
        /// Forward a modal FormRAAForw builds the rule from the sub-proof's selected node rather
        /// than from its root.
        /// </summary>
        private void buttonRAA_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }

            if (controlSelected != null)
            {
                #region BackwardPrincipal
                if (controlSelected.Equals(controlArbol1))
                {
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        // A rule failure is shown and leaves the proof and the undo stack
                        // untouched.
                        try
                        {    //solo se modifica el arbol principal
                            Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla
                                = ReglasProposicional.raaBack;
                            Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, regla, prueba);
                            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                                prueba.getTree(), -1, controlArbol1.Location));
                            prueba = pNueva;
                            controlArbol1.ArbolDerivacion = prueba.getTree();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message,
                            "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        finally
                        {
                            selectedPoint = new Point(0, 0);
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                #endregion
                #region ForwardPrincipal
                else
                {
                    // Unlike most forward branches, the dialog gets NodoSeleccionado, which is the
                    // node last clicked inside this sub-proof.
                    FormRAAForw ventana = new FormRAAForw(controlSelected.NodoSeleccionado);
                    ventana.ShowDialog();
                    if (ventana.DialogResult == DialogResult.OK)
                    {
                        Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla = ventana.Funcion;
                        int index = controlSelected.TreeIndex;
                        Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaForward(index, regla, prueba);
                        pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                            controlSelected.ArbolDerivacion, index, controlSelected.Location));
                        prueba = pNueva;
                        controlSelected.ArbolDerivacion = HandlerPrueba.getSubPruebaEn(prueba, index);
                    }
                    // Disposed after every outcome, because modal dialogs are not disposed on
                    // close.
                    ventana.Dispose();
                }
                #endregion
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// ⊥ elimination. Backward it applies elimAbsBack to the selected node of the main tree.
        /// Forward a modal FormElimAbsForw builds the rule from the node selected in the sub-proof.
        /// </summary>
        private void buttonAbsElim_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            if (controlSelected != null)
            {
                if (controlSelected.Equals(controlArbol1))
                {           //aplica la regla bottom.. sobre el arbol de derivacion
                    if (controlArbol1.NodoSeleccionado != null)
                    {
                        // A rule failure is shown and leaves the proof and the undo stack
                        // untouched.
                        try
                        {    //solo se modifica el arbol principal
                            Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla
                                = ReglasProposicional.elimAbsBack;
                            Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaBackward(controlArbol1.NodoSeleccionado, regla, prueba);
                            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                                prueba.getTree(), -1, controlArbol1.Location));
                            prueba = pNueva;
                            controlArbol1.ArbolDerivacion = prueba.getTree();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message,
                            "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        finally
                        {
                            selectedPoint = new Point(0, 0);
                        }
                    }
                    else
                    {
                        errorAplicaReglaSinSeleccion();
                        return;
                    }
                }
                else
                {//aplica la regla bottom sobre el arbol del bosque (subprueba)
                    // Like RAA forward, it works from the selected node of the sub-proof rather
                    // than its root.
                    FormElimAbsForw ventana = new FormElimAbsForw(controlSelected.NodoSeleccionado);
                    ventana.ShowDialog();
                    if (ventana.DialogResult == DialogResult.OK)
                    {
                        Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> regla = ventana.Funcion;
                        int index = controlSelected.TreeIndex;
                        Prueba.Prueba pNueva = HandlerPrueba.aplicarReglaForward(index, regla, prueba);
                        pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                            controlSelected.ArbolDerivacion, index, controlSelected.Location));
                        prueba = pNueva;
                        controlSelected.ArbolDerivacion = HandlerPrueba.getSubPruebaEn(prueba, index);
                    }
                    ventana.Dispose();
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        /// <summary>
        /// Hypothesis rule. It only works on a node of the main tree, and it opens a modeless
        /// FormSeleccionFormula in HIPOTESIS mode instead of changing the proof here.
        /// </summary>
        private void buttonHipotesis_Click(object sender, EventArgs e)
        {
            ControlArbol controlSelected;
            Control c = panelPruebas.GetChildAtPoint(selectedPoint);
            if (c is TableLayoutPanel)
            {
                controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            else
            {
                controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
            }
            if (controlSelected != null)
            {
                // Compares references, which for controls is the same test as the Equals used by
                // the other handlers.
                if (controlSelected == controlArbol1)
                {
                    // With no node selected the click is ignored without a message.
                    if (controlSelected.NodoSeleccionado != null)
                    {
                        NodoPrueba.NodoPrueba nodo = controlSelected.NodoSeleccionado;
                        // Kept in a field so that later clicks on trees and on the hypothesis
                        // lists can pass their node or hypothesis to the open window.
                        ventanaSeleccion = new FormSeleccionFormula(nodo, controlSelected, ModoCancelacion.HIPOTESIS);
                        ventanaSeleccion.FormClosed +=new FormClosedEventHandler(ventanaSeleccion_FormClosed);
                        ventanaSeleccion.eventoHipotesis += new HipotesisChanged(ventanaSeleccion_eventoHipotesis);
                        ventanaSeleccion.eventoSeleccionado += new SeleccionChanged(ventanaSeleccion_eventoSeleccionado);
                        // Keeps the window above the main form while the user goes on clicking
                        // there.
                        ventanaSeleccion.TopMost = true;
                        // Both panels stay disabled until ventanaSeleccion_FormClosed.
                        // ventanaSeleccion_eventoHipotesis may turn the proof panel back on
                        // earlier.
                        groupBoxPrueba.Enabled = false;
                        groupBoxReglas.Enabled = false;
                        ventanaSeleccion.Show();                        
                    }
                }
                else
                {
                    // Shown when the click landed on a sub-proof rather than the main tree.
                    MessageBox.Show("La regla de Hipótesis solo aplica en el árbol principal", 
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            else
            {
                errorAplicaReglaSinSeleccion();
            }
        }

        #endregion
        #region Eventos de los ControlArbol
        /*Método que determina si el objeto dropeado es una fórmula*/
        private bool esFormulaDragDrop(IDataObject obj)
        {
            // Tests for the seven Formula union cases by their exact runtime type, because drag
            // data is stored under the type of the dropped object. A formula of any other case,
            // such as ⊥, makes this return false.
            return obj.GetDataPresent(typeof(Formula.Formula.Var)) || obj.GetDataPresent(typeof(Formula.Formula.And)) ||
                obj.GetDataPresent(typeof(Formula.Formula.Eq)) || obj.GetDataPresent(typeof(Formula.Formula.Imp)) ||
                obj.GetDataPresent(typeof(Formula.Formula.MVar)) || obj.GetDataPresent(typeof(Formula.Formula.Not)) ||
                obj.GetDataPresent(typeof(Formula.Formula.Or));
        }

        /*Método que recupera la formula box a partir de su información de stream*/
        private Formula.Formula getFormulaDragDrop(IDataObject obj)
        {
            // Checks the same seven cases in the same order as esFormulaDragDrop and returns the
            // first that matches.
            if (obj.GetDataPresent(typeof(Formula.Formula.Var)))
            {
                return obj.GetData(typeof(Formula.Formula.Var)) as Formula.Formula;
            }
            else if (obj.GetDataPresent(typeof(Formula.Formula.And)))
            {
                return obj.GetData(typeof(Formula.Formula.And)) as Formula.Formula;
            }
            else if (obj.GetDataPresent(typeof(Formula.Formula.Eq)))
            {
                return obj.GetData(typeof(Formula.Formula.Eq)) as Formula.Formula;
            }
            else if (obj.GetDataPresent(typeof(Formula.Formula.Imp)))
            {
                return obj.GetData(typeof(Formula.Formula.Imp)) as Formula.Formula;
            }
            else if (obj.GetDataPresent(typeof(Formula.Formula.MVar)))
            {
                return obj.GetData(typeof(Formula.Formula.MVar)) as Formula.Formula;
            }
            else if (obj.GetDataPresent(typeof(Formula.Formula.Not)))
            {
                return obj.GetData(typeof(Formula.Formula.Not)) as Formula.Formula;
            }
            else if (obj.GetDataPresent(typeof(Formula.Formula.Or)))
            {
                return obj.GetData(typeof(Formula.Formula.Or)) as Formula.Formula;
            }
            // Reached when the data holds none of the listed formula types.
            return null;
        }

        /* Método que determina si el objeto dropeado es una hipotesis y luego recupera la
         * información del mismo para instanciarlo como una formula P */
        private Hipotesis.Hipotesis getHipotesisDragDrop(IDataObject obj)
        {
            // The three Hipotesis cases use the same exact-type matching. Anything else returns
            // null, which panelPruebas_DragDrop takes as a possible ControlArbol drag.
            if (obj.GetDataPresent(typeof(Hipotesis.Hipotesis.D)))
            {
                return obj.GetData(typeof(Hipotesis.Hipotesis.D)) as Hipotesis.Hipotesis;
            }
            else if (obj.GetDataPresent(typeof(Hipotesis.Hipotesis.T)))
            {
                return obj.GetData(typeof(Hipotesis.Hipotesis.T)) as Hipotesis.Hipotesis;
            }
            else if (obj.GetDataPresent(typeof(Hipotesis.Hipotesis.S)))
            {
                return obj.GetData(typeof(Hipotesis.Hipotesis.S)) as Hipotesis.Hipotesis;
            }
            return null;
        }
      

        /// <summary>
        /// The Tag set in cargarHipotesis holds the Hipotesis, so the drag carries the hypothesis
        /// object itself.
        /// </summary>
        private void listViewHipotesis_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListViewItem item = (ListViewItem)e.Item;
            Hipotesis.Hipotesis hip = item.Tag as Hipotesis.Hipotesis;
            this.DoDragDrop(hip, DragDropEffects.Move);
        }
        #region panelPrueba_EventosDragDropHipotesis
        /// <summary>
        /// Accepts a Move for any payload. panelPruebas_DragDrop decides what the drop is.
        /// </summary>
        private void panelPruebas_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// A drop on the panel either turns a dragged hypothesis into a new sub-proof or moves a
        /// dragged ControlArbol. Hypotheses are tried first, and any other data falls through to
        /// the control case.
        /// </summary>
        private void panelPruebas_DragDrop(object sender, DragEventArgs e)
        {
            // Null when the dragged data is not a hypothesis.
            Hipotesis.Hipotesis hipot = getHipotesisDragDrop(e.Data);
            if (hipot != null)
            {
                NTree<NodoPrueba.NodoPrueba> nuevoArbol = null;
                // Starts as OK so that a T hypothesis, which needs no confirmation, goes on to
                // create the control below.
                DialogResult dialogResult = DialogResult.OK; //agrego esto para el caso de las hipoteis temporales..
                // A T hypothesis is added to the derivation with agregarHipADerivacion. D and S
                // hypotheses go through agregarSupuestoADerivacion with just their formula.
                if (hipot.IsT)
                {
                    this.Prueba = HandlerPrueba.agregarHipADerivacion(hipot, prueba);
                    // The new tree is taken as the last forest element, which relies on the
                    // HandlerPrueba call appending it at the end.
                    nuevoArbol = prueba.getForest().ElementAt(prueba.getForest().Length - 1);
                }
                else if (hipot.IsD || hipot.IsS) /*agrego esto 20/06/2010 para mantener el forest actualizado*/
                {
                    // D and S hypotheses are temporary. The user is told that the new branch will
                    // have to be cancelled before the proof counts as finished.
                    dialogResult = MessageBox.Show("La hipótesis elegida es temporal de la prueba por lo que deberá " +
                        "cancelarse para dar la prueba por terminada",
                        "Obligación de cancelación", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (dialogResult == DialogResult.OK)
                    {
                        // Only the formula of the hypothesis is passed on, so it enters the forest
                        // as a new assumption.
                        this.Prueba = HandlerPrueba.agregarSupuestoADerivacion(hipot.getFormula(), prueba);
                        nuevoArbol = prueba.getForest().ElementAt(prueba.getForest().Length - 1);
                    }
                    else
                    {
                        dialogResult = DialogResult.Cancel;
                    }
                }
                if (dialogResult == DialogResult.OK)
                {
                    Point p = new Point(e.X, e.Y);
                    // NORMAL mode, unlike the LEMA mode used for lemmas.
                    ControlArbol nuevo = new ControlArbol(nuevoArbol, ModoControlArbol.NORMAL);
                    // Added to bosque before TreeIndex is set. Its position in bosque must match
                    // its forest index because undo looks controls up by position.
                    bosque.Add(nuevo);
                    // The drop event gives screen coordinates, so they are converted to
                    // panelPruebas client coordinates to place the control where the mouse let go.
                    nuevo.Location = panelPruebas.PointToClient(new Point(e.X, e.Y)); /*paso las coordenadas screen a su equivalente en el panel 
                    donde caeran los controlarbol*/
                    nuevo.TreeIndex = prueba.getForest().Length - 1;
                    //Asigno los handlers para los controlArbol hijos
                    nuevo.eventoMouseDown += new NodoMouseDownHandler(controlSubPrueba_eventoMouseDown);
                    // Wires the sub-proof events: clicks select and drag, edits write back into
                    // the forest, and cancellation, deletion and undo entries reach the handlers
                    // of this form.
                    nuevo.eventoMouseUp += new NodoMouseUpHandler(controlSubPrueba_eventoMouseUp);
                    nuevo.actualizarPrueba += new ArbolValueChanged(controlSubPrueba_actualizarPrueba);
                    nuevo.eventoTimer += new EventoTimer(eventoTimer);
                    nuevo.eventoCancelacionS += new CancelacionS(controlSubPrueba_eventoCancelacionS);
                    nuevo.eventoBorrado += new BorrarControl(nuevo_eventoBorrado);
                    nuevo.eventoUndoOK += new UnionPruebas(ventana_eventoUndoOK);

                    // Added straight to panelPruebas, not to tablePanelPruebas, so the Location
                    // set above decides where it appears.
                    panelPruebas.Controls.Add(nuevo);
                    // The tree is assigned again after the control is in the panel, which lets it
                    // show the tree in its final parent.
                    nuevo.ArbolDerivacion = nuevoArbol;
                }
            }
            else if (e.Data.GetDataPresent(typeof(ControlArbol)))
            {
                // Dragging a whole tree comes from eventoTimer or the lemma handlers, which pass
                // the ControlArbol as the drag data.
                ControlArbol temp = e.Data.GetData(typeof(ControlArbol)) as ControlArbol;//Recupero el controlArbol draggeado.
                Point point = new Point(e.X, e.Y);
                // Offset between the grab point and the control's corner. For a control at
                // (100,50) grabbed at (130,70), the offset is (30,20); dropped at client point
                // (300,200), its new Location is (270,180), so the grabbed spot stays under the
                // cursor.
                int xModifier = selectedPoint.X - temp.Location.X;
                int yModifier = selectedPoint.Y - temp.Location.Y;

                // Inside the table the layout places the control, so it is moved to panelPruebas
                // first for the absolute Location to take effect.
                if (tablePanelPruebas.Contains(temp)) //si el arbol esta en la tableLayout lo remuevo y lo vuelvo a poner...
                {                 
                    tablePanelPruebas.Controls.Remove(temp);
                    panelPruebas.Controls.Add(temp);
                    temp.Location = new Point(panelPruebas.PointToClient(point).X - xModifier,
                    panelPruebas.PointToClient(point).Y - yModifier);
                }
                else
                { //Sino lo ubico directamente...
                    // A control already on panelPruebas only needs its Location updated.
                    temp.Location = new Point(panelPruebas.PointToClient(point).X - xModifier,
                    panelPruebas.PointToClient(point).Y - yModifier);
                }                   
                
            }
        }
        #endregion

        /// <summary>
        /// Shared FormClosed handler of the modeless forward windows. It turns back on what their
        /// opening disabled, whether or not a rule was applied.
        /// </summary>
        private void ventanaForward_FormClosed(object sender, FormClosedEventArgs e)
        {
            groupBoxHipotesis.Enabled = true;
            groupBoxReglas.Enabled = true;
            controlArbol1.Enabled = true;
        }
        #endregion
        #region Eventos de los ControlArbol: nuevo_eventoBorrado,controlArbol1FornulaChanged,controlArbol1_customClick
        //Eventos de los controles *******************************

        private void eventoTimer(ControlArbol c)
        {
            // Starts a Move drag of the whole control. panelPruebas_DragDrop handles it in its
            // ControlArbol branch.
            this.DoDragDrop(c, DragDropEffects.Move);
        }

        /// <summary>
        /// Removes a deleted tree from the Prueba and from bosque, then closes the gap in the
        /// indices. With sub-proofs 0, 1 and 2 and number 1 deleted, the control at 2 becomes 1,
        /// undo entries for 1 are dropped, entries for 2 become 1, and entries for 0 and for the
        /// main tree (-1) stay as they are.
        /// </summary>
        private void nuevo_eventoBorrado(ControlArbol c)
        {
            // The tree is passed by value, so the Prueba drops the matching forest entry.
            this.Prueba = HandlerPrueba.eliminarSubPrueba(c.ArbolDerivacion, this.Prueba);           
            // Removed from bosque before renumbering, so the loop below touches only the remaining
            // sub-proofs.
            bosque.Remove(c);           
            // The sub-proofs after the deleted one move up one place in the forest.
            foreach (ControlArbol b in bosque)
                if (b.TreeIndex > c.TreeIndex)
                    b.TreeIndex--;
            // So do their undo entries; those of the deleted sub-proof are dropped.
            pilaPruebas = new Stack<Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>>(pilaPruebas.Reverse()
                .Where(t => t.Item2 != c.TreeIndex).Select(t => t.Item2 < c.TreeIndex ? t
                    : new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(t.Item1, t.Item2 - 1, t.Item3)));
            // Disposing the control also takes it off its parent panel.
            c.Dispose();
        }

        /// <summary>
        /// A control asked to cancel a hypothesis. The selection window opens in CANCELACION mode
        /// on the node selected in that control.
        /// </summary>
        private void controlSubPrueba_eventoCancelacionS(ControlArbol c)
        {
            NodoPrueba.NodoPrueba nodoTemporal = c.NodoSeleccionado;
            // Recorded so that ventanaSeleccion_FormClosed can tell whether the cancellation
            // happened in the main tree.
            _selectedControl = c;
            ventanaSeleccion = new FormSeleccionFormula(nodoTemporal, c, ModoCancelacion.CANCELACION);
            ventanaSeleccion.FormClosed += new FormClosedEventHandler(ventanaSeleccion_FormClosed);
            ventanaSeleccion.eventoHipotesis += new HipotesisChanged(ventanaSeleccion_eventoHipotesis);
            ventanaSeleccion.eventoSeleccionado += new SeleccionChanged(ventanaSeleccion_eventoSeleccionado);
            ventanaSeleccion.TopMost = true;
            // Only the rules panel is disabled here. Unlike the hypothesis rule, the proof panel
            // stays usable while the window is open.
            groupBoxReglas.Enabled = false;
            ventanaSeleccion.Show();
        }
        /// <summary>
        /// Runs when the main tree changes inside its control. It stores the tree in the Prueba,
        /// re-centres the control and checks whether the proof is complete.
        /// </summary>
        private void controlArbol1_actualizarPrueba(ControlArbol c)
        {
            // The control's tree becomes the Prueba's main tree.
            this.Prueba = HandlerPrueba.modificarArbolPrincipal(controlArbol1.ArbolDerivacion, this.Prueba);
            Size s = c.Size;
            // Half the control's width. Subtracting it from _XinicialPrueba keeps the tree's
            // middle on the starting X: with a start of 400 and a width of 300, the new X is 250.
            int prom = s.Width / 2;
            controlArbol1.Location = new Point(_XinicialPrueba - prom, controlArbol1.Location.Y);
            // A complete proof locks the rule and hypothesis panels and the proof buttons on the
            // tool strip. Only a new, loaded or restarted proof turns them back on.
            _completa = HandlerPrueba.esPruebaCompleta(this.Prueba.getTree());
            if (_completa)
            {
                groupBoxHipotesis.Enabled = false;
                groupBoxReglas.Enabled = false;
                cambiarEstadoToolStrip(false);
                MessageBox.Show("Felicitaciones! Prueba Finalizada.","Prueba Completa!", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);                
            }

        }

        /// <summary>
        /// Click on the main tree. It records the click in panel coordinates, shows the hypotheses
        /// available at the clicked node and switches the tool strip to backward rules.
        /// </summary>
        private void controlArbol_customClick(object sender, NodoMouseEventArgs e)
        {
            // CursorLocation is relative to the control, so adding the control's Location gives
            // panel coordinates. A click at (40,10) in a tree placed at (200,500) gives (240,510),
            // which GetChildAtPoint maps back to this control.
            selectedPoint = new Point(e.CursorLocation.X + controlArbol1.Location.X,
            e.CursorLocation.Y + controlArbol1.Location.Y);
            selectedNode = (sender as ControlArbol).NodoSeleccionado;
            // The lists show only what is available at this node, not everything in the proof.
            cargarHipotesis(selectedNode.getHipotesis());
            if (ventanaSeleccion != null)
            {
                // An open selection window follows the node the user clicks.
                if (ventanaSeleccion.Visible)
                    ventanaSeleccion.NodoSeleccionado = selectedNode;
            }
            // Backward rules act only on the main tree, so forward rules are turned off after
            // clicking it.
            toolStripButtonForward.Enabled = false;
            toolStripButtonBackward.Enabled = true;
        }

        /// <summary>
        /// Writes a sub-proof's edited tree back into the forest at the control's TreeIndex.
        /// </summary>
        private void controlSubPrueba_actualizarPrueba(ControlArbol c)
        {
            this.Prueba = HandlerPrueba.modificarArbolBosque(c.ArbolDerivacion, c.TreeIndex, this.Prueba);
        }

        #endregion
        #region Eventos VentanaSubPrueba: customClick,eventoHipotesis
        
        //Inicio Eventos del controlSubPrueba
        private void chequearVentanasAbiertas()
        {
            // Passes the tree under selectedPoint to every open modeless forward window, so a
            // click on a second tree supplies the window's other premise. Owned windows of any
            // other type are skipped.
            foreach (Form owned in OwnedForms)
            {
                ControlArbol controlSelected;
                Control c = panelPruebas.GetChildAtPoint(selectedPoint);
                if (c is TableLayoutPanel)
                {
                    controlSelected = tablePanelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
                }
                else
                {
                    controlSelected = panelPruebas.GetChildAtPoint(selectedPoint) as ControlArbol;
                }
                // Each window type exposes its own property for the extra tree. FormElimOrForw's
                // is named ArbolSeleccionadoMedio.
                if (owned is FormElimImpForw)
                {
                    (owned as FormElimImpForw).ArbolSeleccionado = controlSelected.ArbolDerivacion;
                }
                if (owned is FormElimOrForw)
                {
                    (owned as FormElimOrForw).ArbolSeleccionadoMedio = controlSelected.ArbolDerivacion;
                }
                if (owned is FormIntroAndForw)
                {
                    (owned as FormIntroAndForw).ArbolSeleccionado = controlSelected.ArbolDerivacion;
                }
                if (owned is FormIntroEqForw)
                {
                    (owned as FormIntroEqForw).ArbolSeleccionado = controlSelected.ArbolDerivacion;
                }
                if (owned is FormElimNotForw)
                {
                    (owned as FormElimNotForw).ArbolSeleccionado = controlSelected.ArbolDerivacion;
                }
            }
        }

        /// <summary>
        /// Mouse down on a sub-proof. With the left button it records the click and node, updates
        /// the hypothesis lists and any open windows, and marks the control as being dragged. Any
        /// button switches the tool strip to forward rules.
        /// </summary>
        private void controlSubPrueba_eventoMouseDown(object sender, NodoMouseEventArgs e)
        {              
            // Other buttons leave the selection and drag state alone.
            if (e.Button == MouseButtons.Left)
            {
                // This uses the same conversion to panelPruebas coordinates as for the main tree.
                // The drag offset in panelPruebas_DragDrop is computed from this point, so it has to be
                // set before any drag starts.
                selectedPoint = new Point(e.CursorLocation.X + (sender as ControlArbol).Location.X,
                    e.CursorLocation.Y + (sender as ControlArbol).Location.Y);
                // Same node handling as controlArbol_customClick.
                selectedNode = (sender as ControlArbol).NodoSeleccionado;
                cargarHipotesis(selectedNode.getHipotesis());
                if (ventanaSeleccion != null)
                {
                    if (ventanaSeleccion.Visible)
                        ventanaSeleccion.NodoSeleccionado = selectedNode;
                }
                                           
                // Must come after selectedPoint is updated, because it looks up the clicked
                // control from that point.
                chequearVentanasAbiertas();
                        
                ControlArbol draggedControl = sender as ControlArbol;
                // The control reads this flag while the button stays down.
                // controlSubPrueba_eventoMouseUp clears it.
                draggedControl.Dragging = true;
            }            
            // Forward rules act on sub-proofs, so backward rules are turned off.
            toolStripButtonForward.Enabled = true;
            toolStripButtonBackward.Enabled = false;
        }

        /// <summary>
        /// Ends the drag state set on mouse down.
        /// </summary>
        private void controlSubPrueba_eventoMouseUp(object sender, NodoMouseEventArgs e)
        {
            ControlArbol draggedControl = sender as ControlArbol;
            draggedControl.Dragging = false;
        }
       
        #region Eventos VentanaSeleccionFormula 21/06/2010: ventanaSeleccion_FormClosed,ventanaSeleccion_eventoHipotesis
        /// <summary>
        /// Turns all three panels back on whatever the window did. When the window was a
        /// cancellation on the main tree, that tree also goes through propagaDemostracion.
        /// </summary>
        private void ventanaSeleccion_FormClosed(object sender, FormClosedEventArgs e)
        {
            groupBoxPrueba.Enabled = true;
            groupBoxReglas.Enabled = true;
            groupBoxHipotesis.Enabled = true;
            // _selectedControl is set only by the cancellation handler, so after a HIPOTESIS-mode
            // window it keeps whatever it held before.
            if (_selectedControl == controlArbol1)
            {
                _selectedControl.ArbolDerivacion = HandlerPrueba.propagaDemostracion(_selectedControl.ArbolDerivacion);
            }
        }

        /// <summary>
        /// With a selection window open, a single selected item in the list view passes its
        /// Hipotesis to that window.
        /// </summary>
        private void listViewHipotesis_Click(object sender, EventArgs e)
        {

            if (ventanaSeleccion != null)
            {
                if (ventanaSeleccion.Visible)
                {
                    // Multiple or no selection is ignored.
                    if (listViewHipotesis.SelectedItems.Count == 1)
                    {
                        Hipotesis.Hipotesis temp = listViewHipotesis.SelectedItems[0].Tag as
                        Hipotesis.Hipotesis;
                        ventanaSeleccion.Hipotesis = temp;
                    }
                }
            }
        }

        #endregion
        #endregion
        #region Eventos Boton Reiniciar (solo cuando no hay prueba) o Boton Ingresar Formula: toolStripButtonReiniciar_Click, buttonNuevaHip_Click
        //************ Inicio de los eventos de los botones que reinician el estado del sistema..
        private void toolStripButtonReiniciar_Click(object sender, EventArgs e)
        {            
            // Only acts when a proof is loaded, and asks for confirmation first.
            if (prueba != null)
            {
                DialogResult d = MessageBox.Show("¿Seguro que quiere reiniciar la prueba? \nSe perderá toda la información " +
                "actual sobre la prueba.","Confirmar", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if(d == DialogResult.OK)
                {
                    // prueba is restored before reiniciarSistema, which clears controls and the
                    // undo stack but leaves prueba alone. The main tree and hypothesis lists are
                    // then rebuilt from pruebaOriginal, and so are the controls of its sub-proofs.
                    prueba = pruebaOriginal;
                    // Clears controls, selection and undo stack. prueba was set just before and is
                    // not touched by the reset.
                    reiniciarSistema();
                    // The main tree and hypothesis list are rebuilt from the restored proof.
                    controlArbol1.ArbolDerivacion = prueba.getTree();
                    cargarHipotesis(this.Prueba.getHipotesis());
                    // Forest position; each control's TreeIndex and its place in bosque follow the
                    // forest order.
                    int i = 0;
                    foreach (NTree<NodoPrueba.NodoPrueba> subTree in this.Prueba.getForest())
                    {
                        ControlArbol temp = new ControlArbol(subTree, ModoControlArbol.NORMAL);
                        bosque.Add(temp);
                        temp.TreeIndex = i++;
                        temp.eventoMouseDown += new NodoMouseDownHandler(controlSubPrueba_eventoMouseDown);
                        temp.eventoMouseUp += new NodoMouseUpHandler(controlSubPrueba_eventoMouseUp);
                        temp.actualizarPrueba += new ArbolValueChanged(controlSubPrueba_actualizarPrueba);
                        temp.eventoCancelacionS += new CancelacionS(controlSubPrueba_eventoCancelacionS);
                        temp.eventoBorrado += new BorrarControl(nuevo_eventoBorrado);
                        temp.eventoTimer += new EventoTimer(eventoTimer);
                        temp.eventoUndoOK += new UnionPruebas(ventana_eventoUndoOK);
                        // Restored sub-proofs go into the table, which arranges them itself, so no
                        // Location is set.
                        tablePanelPruebas.Controls.Add(temp);
                    }
                    // Repaints the panel so the rebuilt trees appear.
                    panelPruebas.Refresh();
                }                
            }
        }

        /// <summary>
        /// Adds a user-typed assumption as a new sub-proof. A modal FormIngresoSupuesto supplies
        /// the formula, and nothing happens unless it returns OK.
        /// </summary>
        private void buttonNuevaHip_Click(object sender, EventArgs e)
        {
            FormIngresoSupuesto ventana = new FormIngresoSupuesto();
            DialogResult resultado = ventana.ShowDialog();
            if (resultado == DialogResult.OK)
            {
                // The assumption is appended to the forest, and the next line takes it from the
                // end.
                this.Prueba = HandlerPrueba.agregarSupuestoADerivacion(ventana.Formula, this.Prueba);
                NTree<NodoPrueba.NodoPrueba> nuevo = prueba.getForest().ElementAt(prueba.getForest().Length - 1);
                ControlArbol temp = new ControlArbol(nuevo, ModoControlArbol.NORMAL);
                bosque.Add(temp);
                // Set after the append, so the index equals the new tree's forest position and its
                // place in bosque.
                temp.TreeIndex = prueba.getForest().Length - 1;
                temp.eventoMouseDown += new NodoMouseDownHandler(controlSubPrueba_eventoMouseDown);
                temp.eventoMouseUp += new NodoMouseUpHandler(controlSubPrueba_eventoMouseUp);
                temp.actualizarPrueba += new ArbolValueChanged(controlSubPrueba_actualizarPrueba);
                temp.eventoCancelacionS += new CancelacionS(controlSubPrueba_eventoCancelacionS);
                temp.eventoBorrado += new BorrarControl(nuevo_eventoBorrado);
                temp.eventoTimer += new EventoTimer(eventoTimer);
                temp.eventoUndoOK += new UnionPruebas(ventana_eventoUndoOK);
                // Goes into the table, which lays it out next to the other sub-proofs.
                tablePanelPruebas.Controls.Add(temp);
                // The tree is assigned again once the control is in its parent.
                temp.ArbolDerivacion = nuevo;
                // Reloads from the whole proof's hypotheses rather than a node's, so the new
                // assumption shows up.
                cargarHipotesis(this.Prueba.getHipotesis());
            }
        }

        #endregion
        #region Eventos Ventana Seleccion: eventoSeleccionado, eventoHipotesis
        /// <summary>
        /// Once the user has picked in the selection window, the hypothesis panel is disabled.
        /// </summary>
        private void ventanaSeleccion_eventoSeleccionado(FormSeleccionEventArgs e)
        {
            groupBoxHipotesis.Enabled = false;
        }

        /// <summary>
        /// The proof panel is enabled only when the chosen hypothesis is a D case, and disabled for
        /// any other.
        /// </summary>
        private void ventanaSeleccion_eventoHipotesis(FormSeleccionEventArgs e)
        {
            groupBoxPrueba.Enabled = e.Hipotesis.IsD;
        }
        #endregion
        #region Eventos de ToolStrip

        #region Eventos de las Opciones del menu pruebas: saveFile, loadFile
       
        /// <summary>
        /// Saves the current proof through Program.Persistencia. Any exception is caught and shown.
        /// </summary>
        private void guardarPruebaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (guardarPrueba.ShowDialog() == DialogResult.OK)
                {
                    // An empty file name skips the write without a message.
                    if (guardarPrueba.FileName.Length > 0)
                    {
                        // The success message appears only when WriteProof returns true. A false
                        // result ends silently.
                        if (Program.Persistencia.WriteProof(this.Prueba, guardarPrueba.FileName))
                        {
                            MessageBox.Show("La prueba fue guardada con éxito", "Guardado con éxito!!!", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocurrió un error al guardar la prueba:\n" + ex.Message,
                    "Error al guardar!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Loads a proof from a file and rebuilds every control. With a proof already open the user
        /// picks Yes (save, then load), No (load without saving) or Cancel (stop).
        /// </summary>
        private void cargarPruebaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //1ro se verifica si ya se esta haciendo una prueba
            DialogResult dialog;
            if (this.Prueba != null)
            {
                dialog = MessageBox.Show("Ya hay una prueba en curso. Guardar la prueba actual y continuar?","Continuar?",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Yes and No both go on to the load below.
                if (dialog != DialogResult.Cancel)
                {
                    // A failed save is reported, but loading still follows.
                    if (dialog == DialogResult.Yes) // debe guardar el estado de la actual...
                    {
                        try
                        {
                            if (guardarPrueba.ShowDialog() == DialogResult.OK)
                            {
                                if (guardarPrueba.FileName.Length > 0)
                                {
                                    if (Program.Persistencia.WriteProof(this.Prueba, guardarPrueba.FileName))
                                    {
                                        MessageBox.Show("La prueba fue guardada con éxito", "Guardado con éxito!!!", 
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Ocurrió un error al guardar la prueba:\n" + ex.Message,
                                "Error al guardar!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                    }

                    // ReadProof runs before any state changes. If it throws, the catch shows the
                    // message and the current proof and controls stay as they were.
                    try
                    {
                        if (abrirPrueba.ShowDialog() == DialogResult.OK)
                        {
                            if (abrirPrueba.FileName.Length > 0)
                            {
                                //1ro inicializo la prueba con la prueba cargada...
                                Prueba.Prueba cargando = Program.Persistencia.ReadProof(abrirPrueba.FileName);
                                // Both fields point to the loaded proof, so restarting returns to
                                // the state just loaded.
                                prueba = cargando;
                                pruebaOriginal = cargando;
                                // Called after prueba is set, because the reset keeps prueba and
                                // clears everything else.
                                reiniciarSistema();
                                controlArbol1.ArbolDerivacion = prueba.getTree();
                                cargarHipotesis(this.Prueba.getHipotesis());
                                //ahora los controles de los subarboles...
                                int i = 0;
                                foreach (NTree<NodoPrueba.NodoPrueba> subTree in this.Prueba.getForest())
                                {
                                    ControlArbol temp = new ControlArbol(subTree, ModoControlArbol.NORMAL);
                                    bosque.Add(temp);
                                    // Inside tablePanelPruebas the table arranges its children. In
                                    // the fresh-start branch below, the same kind of offset places
                                    // controls directly on panelPruebas.
                                    temp.Location = new Point(i * 100, 1); /*Puse esto para que no se me fusionen...*/
                                    temp.TreeIndex = i++;
                                    temp.eventoMouseDown += new NodoMouseDownHandler(controlSubPrueba_eventoMouseDown);
                                    temp.eventoMouseUp += new NodoMouseUpHandler(controlSubPrueba_eventoMouseUp);
                                    temp.actualizarPrueba += new ArbolValueChanged(controlSubPrueba_actualizarPrueba);
                                    temp.eventoCancelacionS += new CancelacionS(controlSubPrueba_eventoCancelacionS);
                                    temp.eventoBorrado += new BorrarControl(nuevo_eventoBorrado);
                                    temp.eventoTimer += new EventoTimer(eventoTimer);
                                    temp.eventoUndoOK += new UnionPruebas(ventana_eventoUndoOK);
                                    tablePanelPruebas.Controls.Add(temp);
                                }
                                // Re-enables what a completed proof or the constructor had
                                // disabled.
                                cambiarEstadoToolStrip(true);
                                groupBoxHipotesis.Enabled = true;
                                groupBoxReglas.Enabled = true;
                                panelPruebas.Refresh();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Ocurrió un error al tratar de cargar la prueba: \n" +
                           ex.Message, "Error!",
                            MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
            else //caso en que se cargara la prueba con la aplicacion recien inicializada---> No hay nada por perder
            {
                // No proof is open yet, so the file dialog opens without asking anything.
                try
                {
                    if (abrirPrueba.ShowDialog() == DialogResult.OK)
                    {
                        if (abrirPrueba.FileName.Length > 0)
                        {
                            //1ro inicializo la prueba con la prueba cargada...
                            Prueba.Prueba cargando = Program.Persistencia.ReadProof(abrirPrueba.FileName);
                            prueba = cargando;
                            pruebaOriginal = cargando;
                            reiniciarSistema();
                            controlArbol1.ArbolDerivacion = prueba.getTree();
                            cargarHipotesis(this.Prueba.getHipotesis());
                            //ahora los controles de los subarboles...
                            int i = 0;
                            foreach (NTree<NodoPrueba.NodoPrueba> subTree in this.Prueba.getForest())
                            {
                                ControlArbol temp = new ControlArbol(subTree, ModoControlArbol.NORMAL);
                                bosque.Add(temp);
                                // Spaces the trees 100 pixels apart along the top: forest entries
                                // 0, 1 and 2 land at X = 0, 100 and 200.
                                temp.Location = new Point(i * 100, 0); /*Puse esto para que no se me fusionen...*/
                                temp.TreeIndex = i++;
                                temp.eventoMouseDown += new NodoMouseDownHandler(controlSubPrueba_eventoMouseDown);
                                temp.eventoMouseUp += new NodoMouseUpHandler(controlSubPrueba_eventoMouseUp);
                                temp.actualizarPrueba += new ArbolValueChanged(controlSubPrueba_actualizarPrueba);
                                temp.eventoCancelacionS += new CancelacionS(controlSubPrueba_eventoCancelacionS);
                                temp.eventoBorrado += new BorrarControl(nuevo_eventoBorrado);
                                temp.eventoTimer += new EventoTimer(eventoTimer);
                                temp.eventoUndoOK += new UnionPruebas(ventana_eventoUndoOK);
                                // In this branch sub-proofs go straight onto panelPruebas, unlike
                                // the table used in the branch above.
                                panelPruebas.Controls.Add(temp);
                            }
                            panelPruebas.Refresh();
                            cambiarEstadoToolStrip(true);
                            groupBoxHipotesis.Enabled = true;
                            groupBoxReglas.Enabled = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Ocurrió un error al tratar de cargar la prueba: \n" +
                        ex.Message, "Error!",
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        #endregion

       
        /* Resetea el estado de la aplicación */
        private void reiniciarSistema()
        {
            // Clears view state, selection and undo history but leaves prueba and pruebaOriginal
            // untouched. Callers set prueba before or after as needed.
            selectedPoint = new Point(0, 0);
            // Old undo entries refer to trees and indices of the previous proof, so they are
            // dropped.
            pilaPruebas.Clear();
            selectedNode = null;
            _selectedControl = null;
            // Only drops the reference; an open selection window is not closed here.
            ventanaSeleccion = null;
            foreach (ControlArbol c in bosque)
            {
                // Disposing each sub-proof control also removes it from the panel or table that
                // holds it.
                c.Dispose();
            }
            bosque.Clear();
            // The main tree control clears itself but stays in place for the next proof.
            controlArbol1.Reiniciar();
            listViewHipotesis.Clear();
            listBox1.Items.Clear();
        }

        #region Eventos del botón Lema y del controlLema 21/06/2010: controlLema_eventoMouseMove, controlLema_eventoMouseUp, controlLema_eventoMouseDown
        /// <summary>
        /// Loads a previously proven lemma through a modal FormLema and adds it to the proof as a
        /// sub-proof drawn in LEMA mode.
        /// </summary>
        private void toolStripButtonLema_Click(object sender, EventArgs e)
        {
            FormLema ventana = new FormLema();
            if (ventana.ShowDialog() == DialogResult.OK)
            {
                ControlArbol lema_control = new ControlArbol(ventana.Lema.getTree(), ModoControlArbol.LEMA);
                // Added to bosque before agregarLema appends to the forest, so its bosque position
                // matches the TreeIndex set below.
                bosque.Add(lema_control);
                this.Prueba = HandlerPrueba.agregarLema(ventana.Lema.getTree(), prueba);
                // The lemma is the last forest entry after agregarLema.
                lema_control.TreeIndex = this.Prueba.getForest().Length - 1;
                lema_control.Location = new Point(1, 1); /*Puse esto para que no se me fusionen...*/
                // Only selection, drag and deletion events are wired. Edits inside a lemma are not
                // written back, and it raises no cancellation or undo entries here.
                lema_control.eventoMouseDown += new NodoMouseDownHandler(controlSubPrueba_eventoMouseDown);
                lema_control.eventoMouseUp += new NodoMouseUpHandler(controlSubPrueba_eventoMouseUp);
                lema_control.eventoTimer += new EventoTimer(eventoTimer);
                lema_control.eventoBorrado += new BorrarControl(nuevo_eventoBorrado);
                // Goes into the table with the other sub-proofs.
                tablePanelPruebas.Controls.Add(lema_control);                
            }
        }

        /// <summary>
        /// Starts a Move drag of the control as soon as the mouse goes down.
        /// </summary>
        private void controlLema_eventoMouseDown(object sender, NodoMouseEventArgs e)
        {
            ControlArbol draggedControl = sender as ControlArbol;
            draggedControl.Dragging = true;
            this.DoDragDrop(draggedControl, DragDropEffects.Move);
        }

        /// <summary>
        /// Starts a drag only while the Dragging flag is set.
        /// </summary>
        private void controlLema_eventoMouseMove(object sender, NodoMouseEventArgs e)
        {
            ControlArbol draggedControl = sender as ControlArbol;
            if (draggedControl.Dragging)
            {               
                this.DoDragDrop(draggedControl, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Clears the flag so mouse moves no longer start drags.
        /// </summary>
        private void controlLema_eventoMouseUp(object sender, NodoMouseEventArgs e)
        {
            ControlArbol draggedControl = sender as ControlArbol;
            draggedControl.Dragging = false;
        }
        #endregion

        #region Eventos de botones del toolStrip Reiniciar, Undo
       
        #region Eventos del botón Undo del ToolStrip 12/06/2010: toolStripButtonUndo_Click
        /// <summary>
        /// Undoes the most recent change on the stack by putting back the saved tree and location.
        /// With an empty stack it only shows a warning.
        /// </summary>
        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            if (pilaPruebas.Count > 0)
            {
                // Each entry is the tree before a change, its index (-1 for the main tree) and the
                // control's location then.
                Tuple<NTree<NodoPrueba.NodoPrueba>, int,Point> cambioPrueba = pilaPruebas.Pop();
                ControlArbol temp;
                // -1 is the marker pushed for backward rules on the main tree.
                if (cambioPrueba.Item2 == -1)
                {
                    controlArbol1.ArbolDerivacion = cambioPrueba.Item1;
                    controlArbol1.Location = new Point(cambioPrueba.Item3.X,cambioPrueba.Item3.Y);
                }
                else
                {
                    // Looks the control up by position in bosque, which relies on bosque order
                    // matching forest indices. nuevo_eventoBorrado keeps the entries renumbered
                    // after deletions.
                    temp = bosque.ElementAt(cambioPrueba.Item2);
                    temp.ArbolDerivacion = cambioPrueba.Item1;
                    temp.Location = new Point(cambioPrueba.Item3.X, cambioPrueba.Item3.Y);
                }
                // Clears the selection, because the restored tree no longer holds the previously
                // clicked node.
                selectedNode = null;
                selectedPoint = new Point(0, 0);
            }
            else
            {
                // Nothing left to undo.
                MessageBox.Show("No hay más cambios para deshacer", "Error!", 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #endregion

        #region Evento del evento Click del panel panelPruebas 12/06/2010: panelPruebas_Click
        
        /// <summary>
        /// A click on empty panel space clears the selection point, so a later rule button does not
        /// act on a tree picked earlier.
        /// </summary>
        private void panelPruebas_Click(object sender, EventArgs e)
        {
            selectedPoint = new Point(0, 0);
        }

        #endregion

        #region Metodos invocados en los eventos de los controles de la Ventana 07/09/2010: errorAplicaReglaSinSeleccion,
        //Metodos auxiliares
        private void errorAplicaReglaSinSeleccion()
        {
            // Shared message for rule buttons pressed with no tree or node selected.
            MessageBox.Show("Debe seleccionarse una fórmula en el arbol",
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop); 
        }

        private void errorSeleccionNodoInterno()
        {
            // Shared message for backward rules aimed at an inner node of the main tree.
            MessageBox.Show("Para aplicar una regla backward debe seleccionarse una hoja del árbol principal",
                "Error de aplicación", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        #endregion

        #region Eventos del ToolStrip: Guia de usuario 14/07/2010: manualDeUsuarioToolStripMenuItem_Click, estadoDeLaPruebaToolStripMenuItem_Click
        
        /// <summary>
        /// Opens the compiled help file from the Ayuda folder under InstaladorVelnefen.TargetDir at
        /// the topic stored in the settings. Any exception is shown as a message.
        /// </summary>
        private void manualDeUsuarioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Help.ShowHelp(this, InstaladorVelnefen.TargetDir + @"\Ayuda\GuiaAyuda.chm",
                    HelpNavigator.TopicId, Velnefen.Properties.Settings.Default.TopicoVentanaPrincipal);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocurrió un error al abrir el archivo de ayuda:" + ex.Message, "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
            }
         
        }

        /// <summary>
        /// Modal window built from the current proof. It is disposed explicitly afterwards, as
        /// modal forms are not disposed on close.
        /// </summary>
        private void estadoDeLaPruebaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormEstadoPrueba ventana = new FormEstadoPrueba(this.Prueba);
            ventana.ShowDialog();
            ventana.Dispose();
        }

        #endregion

        #region Eventos del ListBox o listBoxHipotesis 20/07/2010: listBox1_DrawItem, cargarHipotesis
        /// <summary>
        /// Owner-draws each hypothesis centred in bold, coloured by case: T green, S and D blue,
        /// any other black.
        /// </summary>
        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when there is no item to draw, so nothing is drawn.
            if (e.Index >= 0)
            {
                listBox1.DrawMode = DrawMode.OwnerDrawFixed;
                e.DrawBackground();
                Brush color = System.Drawing.Brushes.Black;
                Hipotesis.Hipotesis hip = listBox1.Items[e.Index] as Hipotesis.Hipotesis;
                if (hip.IsT)
                {
                    color = System.Drawing.Brushes.Green;
                }
                if (hip.IsS)
                {
                    color = System.Drawing.Brushes.Blue;
                }
                // S and D share the same colour, so the order of these checks does not change the
                // result.
                if (hip.IsD)
                {
                    color = System.Drawing.Brushes.Blue;
                }

                // A new bold font is created for each item and disposed after drawing.
                Font font = new Font("Lucida Sans Unicode", 10f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                SizeF f = e.Graphics.MeasureString(listBox1.Items[e.Index].ToString(), font);

                // Centres the text in the item's bounds: for a 239-pixel-wide row and text 80
                // pixels wide, it starts 79.5 pixels from the left edge; height is centred the
                // same way.
                e.Graphics.DrawString(listBox1.Items[e.Index].ToString(), font, color,
                    e.Bounds.Left + ((e.Bounds.Width / 2) - f.Width / 2), e.Bounds.Top + ((e.Bounds.Height / 2) - f.Height / 2), StringFormat.GenericDefault); 
                font.Dispose();
                // Draws the focus rectangle when the item has focus.
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Refills both hypothesis lists. The list passed in contributes only its D and S
        /// hypotheses, which go to both the list view and listBox1. Every hypothesis of the whole
        /// proof is then appended to listBox1.
        /// </summary>
        private void cargarHipotesis(FSharpList<Hipotesis.Hipotesis> lista)
        {
            listViewHipotesis.Clear();
            listBox1.Items.Clear();
            foreach (Hipotesis.Hipotesis hip in lista)
            {
                // T hypotheses from the passed list are skipped here.
                if (hip.IsD || hip.IsS)
                {
                    ListViewItem item = new ListViewItem(hip.getFormula().ToString());
                    item.Tag = hip;
                    listViewHipotesis.Items.Add(item);
                    listBox1.Items.Add(hip);
                }
            }
            // Reads this.Prueba, so a proof must be loaded before this is called.
            foreach (Hipotesis.Hipotesis hip in this.Prueba.getHipotesis())
            {
                listBox1.Items.Add(hip);
            }
        }

        /// <summary>
        /// With a selection window open, pressing on a selected hypothesis sends it to that window.
        /// In every case it then starts a drag that panelPruebas_DragDrop can drop as a new
        /// sub-proof.
        /// </summary>
        private void listBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (ventanaSeleccion != null)
            {
                if (ventanaSeleccion.Visible)
                {
                    if (listBox1.SelectedItem != null)
                    {
                        Hipotesis.Hipotesis temp = listBox1.SelectedItem as Hipotesis.Hipotesis;
                        ventanaSeleccion.Hipotesis = temp;
                    }
                }
            }
            // No drag starts when nothing is selected.
            if (listBox1.SelectedItem != null)
            {
                // Any mouse down on a selected item starts a Move drag, and panelPruebas_DragDrop turns
                // the drop into a new sub-proof. DoDragDrop does not return until the drag ends.
                listBox1.DoDragDrop(listBox1.SelectedItem, DragDropEffects.Move);
            }
        }

        #endregion

        #region Eventos Nuevos codigo Velnefen 20/07/2010: ventana_eventoUndoOK
        /// <summary>
        /// Receives undo entries from the modeless forward windows and from the trees' own events.
        /// Each entry takes the same (tree, index, location) shape that toolStripButtonUndo_Click
        /// pops, with -1 for the main tree.
        /// </summary>
        private void ventana_eventoUndoOK(NTree<NodoPrueba.NodoPrueba> tree, int index, Point p)
        {            
            pilaPruebas.Push(new Tuple<NTree<NodoPrueba.NodoPrueba>, int, Point>(
                    tree, index, p));
        }
        #endregion

        private void guardarPrueba_FileOk(object sender, CancelEventArgs e)
        {            
        }
        
        #endregion
        #endregion
    }
}
