/*
 * Dialog for forward I→. The user types the antecedent A, and the preview shows A→(root formula).
 * On Aceptar it stores a closure calling introImpForw with A on the tree supplied later.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar I→ Forward: Ingresar el antecedente A de la implicación derivada A→(raíz)
    /// </summary>
    public class FormIntroImpForw : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormIntroImpForw(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar I→ Forward", "Ingresar el antecedente A de la implicación derivada A→(raíz)", nodo == null ? "" : nodo.ToString(), true, false, Properties.Settings.Default.TopicoIImpF)
        {
            _nodo = nodo;
            // The preview is recomputed once _nodo is set, because the base constructor's run
            // failed on the null node and showed "???".
            actualizarResultado();
        }

        public Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            // Example: for root q with typed p, the preview is p→q.
            return Formula.Formula.NewImp(this.controlIngresoFormula.Formula, _nodo.getFormula()).ToString();
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            if (f != null)
                Funcion = t => ReglasProposicional.introImpForw(f, t);
            return f != null;
        }
    }
}
