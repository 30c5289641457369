/*
 * Dialog for forward RAA. The user types the formula A derived from the absurd, and the preview
 * shows it. On Aceptar it stores a closure calling raaForw with A. The null topic means there is
 * no help button.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar RAA Forward: Ingresar la fórmula A que se deriva del absurdo; ¬A debe aparecer en la subprueba
    /// </summary>
    public class FormRAAForw : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormRAAForw(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar RAA Forward", "Ingresar la fórmula A que se deriva del absurdo; ¬A debe aparecer en la subprueba", nodo == null ? "" : nodo.ToString(), true, false, null)
        {
            _nodo = nodo;
            // The preview is recomputed after _nodo is set.
            actualizarResultado();
        }

        public Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            return this.controlIngresoFormula.Formula.ToString();
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            // The closure captures the formula accepted at this moment.
            if (f != null)
                Funcion = t => ReglasProposicional.raaForw(f, t);
            return f != null;
        }
    }
}
