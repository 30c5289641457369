/*
 * Dialog for backward E∧. The user types the other conjunct and picks its side relative to ∧. The
 * preview shows the conjunction the node would come from. On Aceptar it stores a closure over the
 * typed formula that takes a node and a tree and calls elimAndBackIzq or elimAndBackDer.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Pide la otra fórmula de la conjunción y su lado para aplicar E∧ backward.
    /// </summary>
    public class FormElimAndBack : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormElimAndBack(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar E∧ Backwards", "Ingresar la otra fórmula de la conjunción y su posición en relación al operador ∧", nodo.ToString(), true, true, Properties.Settings.Default.TopicoEAndB)
        {
            _nodo = nodo;
            // The preview is computed again now that _nodo is set. The base constructor's run
            // reached Resultado with _nodo still null, and actualizarResultado turned that failure
            // into "???".
            actualizarResultado();
        }

        public Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            Formula.Formula f = this.controlIngresoFormula.Formula;
            // Example: for node B with typed A, Izquierda previews A∧B and Derecha previews B∧A.
            return (Izquierda ? Formula.Formula.NewAnd(f, _nodo.getFormula()) : Formula.Formula.NewAnd(_nodo.getFormula(), f)).ToString();
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            if (f == null)
                return false;
            // The side is read once at Aceptar, and the chosen variant is fixed in the closure.
            if (Izquierda)
                Funcion = (n, t) => ReglasProposicional.elimAndBackIzq(f, n, t);
            else
                Funcion = (n, t) => ReglasProposicional.elimAndBackDer(f, n, t);
            return true;
        }
    }
}
