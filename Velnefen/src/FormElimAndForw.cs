/*
 * Dialog for forward E∧, where the user only picks a side. The preview shows that side of the
 * node's conjunction. On Aceptar it stores elimAndForwIzq or elimAndForwDer as Funcion, for the
 * caller to apply to the tree.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar E∧ Forward: Seleccionar el lado de la conjunción que se deriva
    /// </summary>
    public class FormElimAndForw : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormElimAndForw(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar E∧ Forward", "Seleccionar el lado de la conjunción que se deriva", nodo == null ? "" : nodo.ToString(), false, true, Properties.Settings.Default.TopicoEAndF)
        {
            _nodo = nodo;
            // The preview is recomputed because the base constructor's run had no _nodo yet and
            // fell back to "???".
            actualizarResultado();
        }

        public Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            // Example: for node A∧B, Izquierda previews A and Derecha previews B.
            return (Izquierda ? Formula.Formula.getLeft(_nodo.getFormula()) : Formula.Formula.getRight(_nodo.getFormula())).ToString();
        }

        protected override bool Aplicar()
        {
            if (Izquierda)
                Funcion = ReglasProposicional.elimAndForwIzq;
            else
                Funcion = ReglasProposicional.elimAndForwDer;
            // This always succeeds, since no formula is read.
            return true;
        }
    }
}
