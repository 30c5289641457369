/*
 * Non-modal dialog for forward I∧. The other conjunct comes from a subproof clicked in the panel
 * or, if none is clicked, from the typed formula. Both the preview and Derivar prefer the clicked
 * subproof. The side puts the other conjunct to the left or right of the current tree's root.
 */
using System;
using System.Windows.Forms;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar I∧ Forward: Hacer click en la subprueba de la otra fórmula de la conjunción, o ingresarla, y elegir su lado
    /// </summary>
    public class FormIntroAndForw : FormReglaForward
    {
        public FormIntroAndForw(ControlArbol control)
            : base(control, "Aplicar I∧ Forward", "Hacer click en la subprueba de la otra fórmula de la conjunción, o ingresarla, y elegir su lado", true, true, Properties.Settings.Default.TopicoIAndF)
        {
        }

        protected override string Resultado()
        {
            // The typed formula is used only when no subproof is selected. A null typed formula
            // throws here, and the base shows "???".
            string otra = ArbolSeleccionado == null ? this.controlIngresoFormula.Formula.ToString() : FormulaDe(ArbolSeleccionado);
            // Example: with root q and other formula p, Izquierda gives (p)∧(q) and Derecha gives
            // (q)∧(p).
            return Izquierda ? "(" + otra + ")∧(" + FormulaDe(Arbol) + ")" : "(" + FormulaDe(Arbol) + ")∧(" + otra + ")";
        }

        protected override NTree<NodoPrueba.NodoPrueba> Derivar(NTree<NodoPrueba.NodoPrueba> arbol)
        {
            if (ArbolSeleccionado != null)
            {
                Formula.Formula otra = root(ArbolSeleccionado).getFormula();
                // The V2 variants also receive the selected subproof tree; the plain variants get
                // only a formula.
                return Izquierda ? ReglasProposicional.introAndForwIzqV2(otra, arbol, ArbolSeleccionado) : ReglasProposicional.introAndForwDerV2(otra, arbol, ArbolSeleccionado);
            }
            // This point is reached only without a selection. A null result keeps the window open
            // after FormulaValida's message.
            Formula.Formula f = FormulaValida();
            if (f == null)
                return null;
            return Izquierda ? ReglasProposicional.introAndForwIzq(f, arbol) : ReglasProposicional.introAndForwDer(f, arbol);
        }
    }
}
