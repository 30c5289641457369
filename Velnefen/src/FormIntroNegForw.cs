/*
 * Dialog for forward I¬. The user types the formula ¬A derived from the absurd. The preview shows
 * it only if it is a negation. On Aceptar it stores a closure calling introNotForw with the typed
 * formula.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar I¬ Forward: Ingresar la fórmula ¬A que se deriva del absurdo; A debe aparecer en la subprueba
    /// </summary>
    public class FormIntroNegForw : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormIntroNegForw(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar I¬ Forward", "Ingresar la fórmula ¬A que se deriva del absurdo; A debe aparecer en la subprueba", nodo == null ? "" : nodo.ToString(), true, false, Properties.Settings.Default.TopicoINotF)
        {
            _nodo = nodo;
            actualizarResultado();
        }

        public Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            // A typed formula that is not a negation previews "???". A null formula throws on
            // IsNot and is shown the same way.
            return this.controlIngresoFormula.Formula.IsNot ? this.controlIngresoFormula.Formula.ToString() : "   ???   ";
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            if (f != null)
                Funcion = t => ReglasProposicional.introNotForw(f, t);
            return f != null;
        }
    }
}
