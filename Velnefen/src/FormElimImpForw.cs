using System;
using System.Windows.Forms;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar E→ Forward: Hacer click en la subprueba del antecedente; sin ella el antecedente queda como hoja abierta
    /// </summary>
    public class FormElimImpForw : FormReglaForward
    {
        public FormElimImpForw(ControlArbol control)
            : base(control, "Aplicar E→ Forward", "Hacer click en la subprueba del antecedente; sin ella el antecedente queda como hoja abierta", false, false, Properties.Settings.Default.TopicoEImpF)
        {
        }

        protected override string Resultado()
        {
            return "Antecedente: " + FormulaDe(ArbolSeleccionado) + "     " + Formula.Formula.getRight(root(Arbol).getFormula());
        }

        protected override NTree<NodoPrueba.NodoPrueba> Derivar(NTree<NodoPrueba.NodoPrueba> arbol)
        {
            return ArbolSeleccionado == null ? ReglasProposicional.elimImpForw(arbol) : ReglasProposicional.elimImpForwV2(arbol, ArbolSeleccionado);
        }
    }
}
