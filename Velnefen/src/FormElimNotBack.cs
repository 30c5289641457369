/*
 * Dialog for backward E¬ on ⊥. The user types A, and the preview shows the premises A and ¬A. On
 * Aceptar it stores a closure calling elimNotBack with A. The node is not kept, because the
 * preview depends only on the typed formula, so the base constructor's preview run is enough.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Pide la fórmula A para aplicar E¬ backward: ⊥ pasa a necesitar A y ¬A.
    /// </summary>
    public class FormElimNotBack : FormRegla
    {
        public FormElimNotBack(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar E¬ Backwards", "Ingresar la fórmula A: ⊥ se obtiene de A y ¬A", nodo.ToString(), true, false, Properties.Settings.Default.TopicoENotB)
        {
        }

        public Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            Formula.Formula f = this.controlIngresoFormula.Formula;
            // Example: typed p previews "p     ¬p".
            return f + "     " + Formula.Formula.NewNot(f);
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            if (f != null)
                Funcion = (n, t) => ReglasProposicional.elimNotBack(f, n, t);
            return f != null;
        }
    }
}
