using System;
using System.Windows.Forms;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Aplicar E∨ Forward: las subpruebas de los dos casos se eligen con clicks, el primero y
    /// luego el segundo; sin ellas se ingresa la conclusión y los casos quedan como hojas abiertas.
    /// </summary>
    public class FormElimOrForw : FormReglaForward
    {
        private NTree<NodoPrueba.NodoPrueba> _caso1;
        private NTree<NodoPrueba.NodoPrueba> _caso2;

        public FormElimOrForw(ControlArbol control)
            : base(control, "Aplicar E∨ Forward", "Hacer click en la subprueba de cada caso, o ingresar la conclusión", true, false, Properties.Settings.Default.TopicoEOrF)
        {
        }

        /// <summary>
        /// Cada subprueba elegida llena el primer caso libre; con los dos llenos vuelve a empezar.
        /// </summary>
        public NTree<NodoPrueba.NodoPrueba> ArbolSeleccionadoMedio
        {
            set
            {
                if (_caso1 == null || _caso2 != null)
                {
                    _caso1 = value;
                    _caso2 = null;
                }
                else
                    _caso2 = value;
                actualizarResultado();
            }
        }

        protected override string Resultado()
        {
            return "Casos: " + FormulaDe(_caso1) + " / " + FormulaDe(_caso2);
        }

        protected override NTree<NodoPrueba.NodoPrueba> Derivar(NTree<NodoPrueba.NodoPrueba> arbol)
        {
            if (_caso1 != null && _caso2 != null)
                return ReglasProposicional.elimOrForwV2(root(_caso1).getFormula(), arbol, _caso1, _caso2);
            if (_caso1 != null)
            {
                MessageBox.Show("Debe seleccionarse la subprueba del segundo caso", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return null;
            }
            Formula.Formula f = FormulaValida();
            return f == null ? null : ReglasProposicional.elimOrForw(f, arbol);
        }
    }
}
