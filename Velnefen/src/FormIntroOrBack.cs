/*
 * Dialog for backward I∨, where the user only picks which disjunct to prove. The preview shows
 * that disjunct of the node's formula. On Aceptar it stores introOrBackIzq or introOrBackDer as
 * Funcion.
 */
using System;
using static Tree;
using PrisaNex;

namespace Velnefen
{
    /// <summary>
    /// Elige qué lado de la disyunción se prueba con I∨ backward.
    /// </summary>
    public class FormIntroOrBack : FormRegla
    {
        private readonly NodoPrueba.NodoPrueba _nodo;

        public FormIntroOrBack(NodoPrueba.NodoPrueba nodo)
            : base("Aplicar I∨ Backwards", "Seleccionar el lado de la disyunción que se va a probar", nodo.ToString(), false, true, Properties.Settings.Default.TopicoIOrB)
        {
            _nodo = nodo;
            // The preview is recomputed because the base constructor's run had no _nodo and showed
            // "???".
            actualizarResultado();
        }

        public Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { get; private set; }

        protected override string Resultado()
        {
            // Example: for node p∨q, Izquierda previews p and Derecha previews q.
            return (Izquierda ? Formula.Formula.getLeft(_nodo.getFormula()) : Formula.Formula.getRight(_nodo.getFormula())).ToString();
        }

        protected override bool Aplicar()
        {
            if (Izquierda)
                Funcion = ReglasProposicional.introOrBackIzq;
            else
                Funcion = ReglasProposicional.introOrBackDer;
            // This always succeeds, since nothing is typed.
            return true;
        }
    }
}
