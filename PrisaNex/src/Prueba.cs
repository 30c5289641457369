/*
 * Holds a proof as an immutable triple: the main tree, a forest of subproofs and the premises.
 * Changing a proof means building a new one through NewP.
 */
using System;
using Microsoft.FSharp.Collections;

namespace Prueba
{
    /// <summary>
    /// Una prueba: P(árbol principal, bosque de subpruebas, premisas).
    /// </summary>
    [Serializable]
    public class Prueba
    {
        /// <summary>
        /// The main tree, then the forest of subproofs, which callers address by list position,
        /// then the premises, which are always T hypotheses when built by iniciarPrueba.
        /// </summary>
        internal readonly Tree.NTree<NodoPrueba.NodoPrueba> item1;
        internal readonly FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>> item2;
        internal readonly FSharpList<Hipotesis.Hipotesis> item3;

        internal Prueba(Tree.NTree<NodoPrueba.NodoPrueba> item1, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>> item2, FSharpList<Hipotesis.Hipotesis> item3)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        public static Prueba NewP(Tree.NTree<NodoPrueba.NodoPrueba> item1, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>> item2, FSharpList<Hipotesis.Hipotesis> item3)
        {
            return new Prueba(item1, item2, item3);
        }

        public Tree.NTree<NodoPrueba.NodoPrueba> Item1 { get { return item1; } }
        public FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>> Item2 { get { return item2; } }
        public FSharpList<Hipotesis.Hipotesis> Item3 { get { return item3; } }

        /// <summary>
        /// These return the same fields as Item1 to Item3 under descriptive names.
        /// </summary>
        public Tree.NTree<NodoPrueba.NodoPrueba> getTree() { return item1; }
        public FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>> getForest() { return item2; }
        public FSharpList<Hipotesis.Hipotesis> getHipotesis() { return item3; }
    }
}
