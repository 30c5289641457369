using System;

namespace Hipotesis
{
    /// <summary>
    /// Hipótesis de un nodo: T es una premisa de la prueba, D una hipótesis abierta por una regla
    /// backward en el paso Item2 (Item3 dice si fue cancelada) y S un supuesto hecho en una
    /// subprueba, que debe cancelarse o estar disponible donde se use la subprueba.
    /// </summary>
    [Serializable]
    public abstract class Hipotesis
    {
        public static class Tags
        {
            public const int T = 0;
            public const int D = 1;
            public const int S = 2;
        }

        private readonly int _tag;
        private readonly Formula.Formula _formula;

        internal Hipotesis(int tag, Formula.Formula formula)
        {
            _tag = tag;
            _formula = formula;
        }

        public int Tag { get { return _tag; } }
        public bool IsT { get { return _tag == Tags.T; } }
        public bool IsD { get { return _tag == Tags.D; } }
        public bool IsS { get { return _tag == Tags.S; } }

        public static Hipotesis NewT(Formula.Formula item) { return new T(item); }
        public static Hipotesis NewD(Formula.Formula item1, string item2, bool item3) { return new D(item1, item2, item3); }
        public static Hipotesis NewS(Formula.Formula item1, string item2) { return new S(item1, item2); }

        public Formula.Formula getFormula() { return _formula; }

        [Serializable]
        public class T : Hipotesis
        {
            internal T(Formula.Formula item) : base(Tags.T, item) { }
            public Formula.Formula Item { get { return getFormula(); } }
        }

        [Serializable]
        public class D : Hipotesis
        {
            internal readonly string item2;
            internal readonly bool item3;
            internal D(Formula.Formula item1, string item2, bool item3) : base(Tags.D, item1)
            {
                this.item2 = item2;
                this.item3 = item3;
            }
            public Formula.Formula Item1 { get { return getFormula(); } }
            public string Item2 { get { return item2; } }
            public bool Item3 { get { return item3; } }
        }

        [Serializable]
        public class S : Hipotesis
        {
            internal readonly string item2;
            internal S(Formula.Formula item1, string item2) : base(Tags.S, item1)
            {
                this.item2 = item2;
            }
            public Formula.Formula Item1 { get { return getFormula(); } }
            public string Item2 { get { return item2; } }
        }

        /// <summary>
        /// La fórmula, y para D y S el paso entre corchetes: "p [1.1]".
        /// </summary>
        public override string ToString()
        {
            return IsT ? _formula.ToString() : _formula + " [" + Id() + "]";
        }

        private string Id()
        {
            return IsD ? ((D)this).item2 : IsS ? ((S)this).item2 : null;
        }

        public override bool Equals(object obj)
        {
            Hipotesis other = obj as Hipotesis;
            return other != null && _tag == other._tag && _formula.Equals(other._formula)
                && string.Equals(Id(), other.Id())
                && (!IsD || ((D)this).item3 == ((D)other).item3);
        }

        public override int GetHashCode()
        {
            return _tag ^ _formula.GetHashCode();
        }
    }
}
