/*
 * Represents a propositional formula as a tagged union. The integer tag set by each subclass
 * constructor drives printing, ordering, equality and hashing, and only leaves carry names while
 * the other cases hold child formulas. Binaria holds the two children shared by the four binary
 * connectives, and Bottom is one shared instance. Equality is defined through CompareTo, so two
 * trees with the same shape and names are equal even when they are different objects.
 */
using System;
using System.Collections;

namespace Formula
{
    /// <summary>
    /// Fórmula proposicional, escrita como una unión al estilo F#: Var y MVar (metavariable de
    /// los lemas), los conectivos binarios And, Or, Imp y Eq, Not y Bottom. La igualdad y el
    /// orden son estructurales.
    /// </summary>
    [Serializable]
    public abstract class Formula : IStructuralEquatable, IComparable
    {
        /// <summary>
        /// The numeric order of these tags is the order CompareTo uses between different kinds, so
        /// a Var always sorts before an And. ToString also needs And through Eq to stay consecutive
        /// from 2 to 5, because it indexes its operator string with _tag minus And.
        /// </summary>
        public static class Tags
        {
            public const int Var = 0;
            public const int MVar = 1;
            public const int And = 2;
            public const int Or = 3;
            public const int Imp = 4;
            public const int Eq = 5;
            public const int Not = 6;
            public const int Bottom = 7;
        }

        /// <summary>
        /// This is set once by the subclass constructor, and every switch below dispatches on it
        /// rather than on the runtime type.
        /// </summary>
        private readonly int _tag;

        internal Formula(int tag)
        {
            _tag = tag;
        }

        public int Tag { get { return _tag; } }
        public bool IsVar { get { return _tag == Tags.Var; } }
        public bool IsMVar { get { return _tag == Tags.MVar; } }
        public bool IsAnd { get { return _tag == Tags.And; } }
        public bool IsOr { get { return _tag == Tags.Or; } }
        public bool IsImp { get { return _tag == Tags.Imp; } }
        public bool IsEq { get { return _tag == Tags.Eq; } }
        public bool IsNot { get { return _tag == Tags.Not; } }
        public bool IsBottom { get { return _tag == Tags.Bottom; } }

        public static Formula NewVar(string item) { return new Var(item); }
        public static Formula NewMVar(string item) { return new MVar(item); }
        public static Formula NewAnd(Formula item1, Formula item2) { return new And(item1, item2); }
        public static Formula NewOr(Formula item1, Formula item2) { return new Or(item1, item2); }
        public static Formula NewImp(Formula item1, Formula item2) { return new Imp(item1, item2); }
        public static Formula NewEq(Formula item1, Formula item2) { return new Eq(item1, item2); }
        public static Formula NewNot(Formula item) { return new Not(item); }

        /// <summary>
        /// This shared instance is not needed for equality: a second _Bottom would still compare
        /// equal, because CompareTo returns 0 for two Bottom tags.
        /// </summary>
        private static readonly Formula _unique_Bottom = new _Bottom();
        public static Formula Bottom { get { return _unique_Bottom; } }

        /// <summary>
        /// Lado izquierdo de una fórmula binaria (And, Or, Imp o Eq).
        /// </summary>
        public static Formula getLeft(Formula f) { return ((Binaria)f).Item1; }

        /// <summary>
        /// Lado derecho de una fórmula binaria (And, Or, Imp o Eq).
        /// </summary>
        public static Formula getRight(Formula f) { return ((Binaria)f).Item2; }

        /// <summary>
        /// Var and MVar hold the same kind of name but have different tags, so a Var "p" and an
        /// MVar "p" are not equal.
        /// </summary>
        [Serializable]
        public class Var : Formula
        {
            internal readonly string item;
            internal Var(string item) : base(Tags.Var) { this.item = item; }
            public string Item { get { return item; } }
        }

        [Serializable]
        public class MVar : Formula
        {
            internal readonly string item;
            internal MVar(string item) : base(Tags.MVar) { this.item = item; }
            public string Item { get { return item; } }
        }

        /// <summary>
        /// Parte común de los cuatro conectivos binarios.
        /// </summary>
        [Serializable]
        public abstract class Binaria : Formula
        {
            internal readonly Formula item1;
            internal readonly Formula item2;
            internal Binaria(int tag, Formula item1, Formula item2) : base(tag)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
            public Formula Item1 { get { return item1; } }
            public Formula Item2 { get { return item2; } }
        }

        [Serializable]
        public class And : Binaria
        {
            internal And(Formula item1, Formula item2) : base(Tags.And, item1, item2) { }
        }

        [Serializable]
        public class Or : Binaria
        {
            internal Or(Formula item1, Formula item2) : base(Tags.Or, item1, item2) { }
        }

        [Serializable]
        public class Imp : Binaria
        {
            internal Imp(Formula item1, Formula item2) : base(Tags.Imp, item1, item2) { }
        }

        [Serializable]
        public class Eq : Binaria
        {
            internal Eq(Formula item1, Formula item2) : base(Tags.Eq, item1, item2) { }
        }

        [Serializable]
        public class Not : Formula
        {
            internal readonly Formula item;
            internal Not(Formula item) : base(Tags.Not) { this.item = item; }
            public Formula Item { get { return item; } }
        }

        [Serializable]
        public class _Bottom : Formula
        {
            internal _Bottom() : base(Tags.Bottom) { }
        }

        /// <summary>
        /// Sin espacios (la codificación de reglas del persistidor separa por espacios); una
        /// fórmula binaria dentro de otra va entre paréntesis: (p∧q)→r, ¬(p∨q).
        /// </summary>
        public override string ToString()
        {
            // For example, Imp(And(p,q), r) prints its left operand through Operando as "(p∧q)",
            // then '→', then "r", giving "(p∧q)→r". Not(Or(p,q)) gives "¬(p∨q)".
            switch (_tag)
            {
                case Tags.Var: return ((Var)this).item;
                case Tags.MVar: return ((MVar)this).item;
                case Tags.Not: return "¬" + Operando(((Not)this).item);
                case Tags.Bottom: return "⊥";
                default:
                    Binaria b = (Binaria)this;
                    // The tag minus 2 selects the symbol: an Imp has tag 4, which picks index 2,
                    // '→'.
                    return Operando(b.item1) + "∧∨→↔"[_tag - Tags.And] + Operando(b.item2);
            }
        }

        /// <summary>
        /// Only binary operands get parentheses, so a nested negation prints as ¬¬p and a
        /// right-nested implication prints as p→(q→r).
        /// </summary>
        private static string Operando(Formula f)
        {
            return f is Binaria ? "(" + f.ToString() + ")" : f.ToString();
        }

        /// <summary>
        /// Formulas are ordered first by tag, then field by field: names use ordinal string
        /// comparison, and binaries compare their left sides before their right sides. A null or
        /// non-Formula argument throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            Formula other = obj as Formula;
            if (other == null)
                throw new ArgumentException("No se pueden comparar objetos de distinto tipo", "obj");
            if (_tag != other._tag)
                return _tag.CompareTo(other._tag);
            switch (_tag)
            {
                case Tags.Var: return string.CompareOrdinal(((Var)this).item, ((Var)other).item);
                case Tags.MVar: return string.CompareOrdinal(((MVar)this).item, ((MVar)other).item);
                case Tags.Not: return ((Not)this).item.CompareTo(((Not)other).item);
                case Tags.Bottom: return 0;
                default:
                    // The right sides are compared only when the left sides tie.
                    int c = ((Binaria)this).item1.CompareTo(((Binaria)other).item1);
                    return c != 0 ? c : ((Binaria)this).item2.CompareTo(((Binaria)other).item2);
            }
        }

        /// <summary>
        /// This checks the type first, so a non-Formula gives false instead of the exception
        /// CompareTo would throw. The comparer argument is ignored.
        /// </summary>
        public bool Equals(object other, IEqualityComparer comparer)
        {
            return other is Formula && CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj, null);
        }

        /// <summary>
        /// The hash agrees with Equals because structurally equal formulas print the same string.
        /// It rebuilds that whole string on every call.
        /// </summary>
        public int GetHashCode(IEqualityComparer comparer)
        {
            return ToString().GetHashCode();
        }

        public override int GetHashCode()
        {
            return GetHashCode(null);
        }
    }
}
