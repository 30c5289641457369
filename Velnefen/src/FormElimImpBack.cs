/*
 * Dialog for backward E→ on a node B. The user types A, and the preview shows the two premises A→B
 * and A. On Aceptar it stores a closure over A that calls elimImplicaBack with the node and tree
 * passed in later.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Pide la fórmula A para aplicar E→ backward: el nodo B pasa a necesitar A→B y A.
    /// </summary>
    public class FormElimImpBack : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormElimImpBack(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar E→ Backwards", "Ingresar la fórmula A: el nodo se obtiene de A→(nodo) y de A", nodo.ToString(), true, false, Properties.Settings.Default.TopicoEImpB)
        {
            _nodo = nodo;
            // The preview is recomputed now that _nodo exists. The base constructor's run failed
            // on the null node and showed "???".
            actualizarResultado();
        }

        public Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            Formula.Formula f = this.controlIngresoFormula.Formula;
            // Example: for node q with typed p, the preview is "p→q     p", with five spaces
            // separating the two premises.
            return Formula.Formula.NewImp(f, _nodo.getFormula()) + "     " + f;
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            if (f != null)
                Funcion = (n, t) => ReglasProposicional.elimImplicaBack(f, n, t);
            return f != null;
        }
    }
}
