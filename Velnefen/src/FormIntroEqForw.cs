/*
 * Non-modal dialog for forward I↔. The user must click the subproof of the other side of the
 * equivalence and pick its side. Derivar refuses without a selection. Otherwise it passes the
 * other formula and its subproof to introEqForwIzq or introEqForwDer.
 */
using System;
using System.Windows.Forms;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar I↔ Forward: Hacer click en la subprueba de la otra fórmula de la equivalencia y elegir su lado
    /// </summary>
    public class FormIntroEqForw : FormReglaForward
    {
        public FormIntroEqForw(ControlArbol control)
            : base(control, "Aplicar I↔ Forward", "Hacer click en la subprueba de la otra fórmula de la equivalencia y elegir su lado", false, true, Properties.Settings.Default.TopicoIEqF)
        {
        }

        protected override string Resultado()
        {
            // Before any click, FormulaDe prints "???" for the missing side, for example
            // "(???)↔(q)".
            return Izquierda ? "(" + FormulaDe(ArbolSeleccionado) + ")↔(" + FormulaDe(Arbol) + ")" : "(" + FormulaDe(Arbol) + ")↔(" + FormulaDe(ArbolSeleccionado) + ")";
        }

        protected override NTree<NodoPrueba.NodoPrueba> Derivar(NTree<NodoPrueba.NodoPrueba> arbol)
        {
            if (ArbolSeleccionado == null)
            {
                // There is no typed fallback, because the base was built with conFormula false and
                // the input is hidden. A null return keeps the window open.
                MessageBox.Show("Debe seleccionarse la subprueba de la otra fórmula", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            // The other formula is the root of the clicked subproof.
            Formula.Formula otra = root(ArbolSeleccionado).getFormula();
            return Izquierda ? ReglasProposicional.introEqForwIzq(otra, arbol, ArbolSeleccionado) : ReglasProposicional.introEqForwDer(otra, arbol, ArbolSeleccionado);
        }
    }
}
