using System;

namespace Velnefen
{
    /// <summary>
    /// Pide la fórmula de un supuesto nuevo, que empieza una subprueba.
    /// </summary>
    public class FormIngresoSupuesto : FormRegla
    {
        public FormIngresoSupuesto()
            : base("Agregar Hipótesis", "Ingresar la fórmula que se supone; el supuesto deberá cancelarse o estar disponible donde se use", "", true, false, Properties.Settings.Default.TopicoIngresoSupuesto)
        {
        }

        public Formula.Formula Formula { get; private set; }

        protected override bool Aplicar()
        {
            this.Formula = FormulaValida();
            return this.Formula != null;
        }
    }
}
