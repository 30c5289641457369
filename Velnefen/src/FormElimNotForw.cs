using System;
using System.Windows.Forms;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar E¬ Forward: Hacer click en la subprueba de la negación; sin ella la negación queda como hoja abierta
    /// </summary>
    public class FormElimNotForw : FormReglaForward
    {
        public FormElimNotForw(ControlArbol control)
            : base(control, "Aplicar E¬ Forward", "Hacer click en la subprueba de la negación; sin ella la negación queda como hoja abierta", false, false, Properties.Settings.Default.TopicoENotF)
        {
        }

        protected override string Resultado()
        {
            return "Negación: " + FormulaDe(ArbolSeleccionado) + "     ⊥";
        }

        protected override NTree<NodoPrueba.NodoPrueba> Derivar(NTree<NodoPrueba.NodoPrueba> arbol)
        {
            return ArbolSeleccionado == null ? ReglasProposicional.elimNotForw(arbol) : ReglasProposicional.elimNotForwV2(arbol, ArbolSeleccionado);
        }
    }
}
