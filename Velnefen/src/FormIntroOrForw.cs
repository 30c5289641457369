/*
 * Dialog for forward I∨. The user types the other disjunct and picks the side, which is the side
 * of the root. The preview builds the resulting disjunction. On Aceptar it stores a closure
 * calling introOrForwIzq or introOrForwDer with the typed formula.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar I∨ Forward: Ingresar la otra fórmula de la disyunción; el lado elegido es el de la raíz
    /// </summary>
    public class FormIntroOrForw : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormIntroOrForw(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar I∨ Forward", "Ingresar la otra fórmula de la disyunción; el lado elegido es el de la raíz", nodo == null ? "" : nodo.ToString(), true, true, Properties.Settings.Default.TopicoIOrF)
        {
            _nodo = nodo;
            // The preview is recomputed now that _nodo is set; the base constructor's run showed
            // "???".
            actualizarResultado();
        }

        public Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            Formula.Formula f = this.controlIngresoFormula.Formula;
            // Izquierda places the root on the left: root p with typed q gives p∨q, while Derecha
            // gives q∨p. This is the reverse of FormElimAndBack, where Izquierda places the typed
            // formula on the left.
            return (Izquierda ? Formula.Formula.NewOr(_nodo.getFormula(), f) : Formula.Formula.NewOr(f, _nodo.getFormula())).ToString();
        }

        protected override bool Aplicar()
        {
            Formula.Formula f = FormulaValida();
            if (f == null)
                return false;
            // The Izq variant matches the preview in which the root is the left disjunct.
            if (Izquierda)
                Funcion = t => ReglasProposicional.introOrForwIzq(f, t);
            else
                Funcion = t => ReglasProposicional.introOrForwDer(f, t);
            return true;
        }
    }
}
