/*
 * Dialog for backward E∨. The user types the disjunction A∨B used to reason by cases. The preview
 * shows it only when it really is a disjunction. Aceptar rejects any other formula and otherwise
 * stores a closure calling elimOrBack with it.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Pide la disyunción A∨B de la que se razona por casos en E∨ backward.
    /// </summary>
    public class FormElimOrBack : FormRegla
    {
        public FormElimOrBack(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar E∨ Backwards", "Ingresar la disyunción A∨B: el nodo se prueba en cada caso", nodo.ToString(), true, false, Properties.Settings.Default.TopicoEOrB)
        {
        }

        public Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            // A non-disjunction previews "???". A null formula throws on IsOr, which
            // actualizarResultado also turns into "???".
            return this.controlIngresoFormula.Formula.IsOr ? this.controlIngresoFormula.Formula.ToString() : "   ???   ";
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            if (f == null)
                return false;
            // The shape is checked after FormulaValida, so unparseable input gets only that
            // message. Returning false keeps the window open so the user can correct the formula.
            if (!f.IsOr)
            {
                System.Windows.Forms.MessageBox.Show("La fórmula ingresada debe ser una disyunción", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            Funcion = (n, t) => ReglasProposicional.elimOrBack(f, n, t);
            return true;
        }
    }
}
