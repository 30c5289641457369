/*
 * Dialog for the forward E⊥ rule. The user types the formula to derive from the absurd, and the
 * preview shows exactly that formula. On Aceptar it stores in Funcion a closure that calls
 * ReglasProposicional.elimAbsForw with the typed formula on a tree that the caller supplies later.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar E⊥ Forward: Ingresar la fórmula que se deriva del absurdo
    /// </summary>
    public class FormElimAbsForw : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormElimAbsForw(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar E⊥ Forward", "Ingresar la fórmula que se deriva del absurdo", nodo == null ? "" : nodo.ToString(), true, false, Properties.Settings.Default.TopicoEAbsF)
        {
            _nodo = nodo;
            actualizarResultado();
        }

        /// <summary>
        /// Null until Aplicar succeeds, because it is set only when a valid formula was entered.
        /// </summary>
        public Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            return this.controlIngresoFormula.Formula.ToString();
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            if (f != null)
                Funcion = t => ReglasProposicional.elimAbsForw(f, t);
            return f != null;
        }
    }
}
