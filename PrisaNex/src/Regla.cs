/*
 * Represents the rule that justifies a proof node as an integer tag plus a positional payload
 * array. Rules without data are shared singletons, and rules with data are subclasses grouped by
 * payload shape: a formula, a side, both, or a hypothesis for Hip. MapFormulas rebuilds any rule
 * with transformed formulas and step ids by reflection. Equality compares the tag and the payload
 * element by element.
 */
using System;
using System.Linq;
using F = Formula.Formula;

namespace Regla
{
    /// <summary>
    /// The side, left or right, that the side-carrying rules (IOrB, EAndB, EEqB, EAndF, EEqF, IOrF,
    /// IAndF) work on.
    /// </summary>
    public enum Posicion { Izq, Der }

    /// <summary>
    /// Regla que justifica un nodo de la prueba. SR es la hoja abierta (sin regla todavía), Hip
    /// cierra la hoja con una hipótesis; las reglas terminadas en B se aplican backward sobre el
    /// árbol principal y las terminadas en F forward sobre las subpruebas.
    /// </summary>
    [Serializable]
    public class Regla
    {
        /// <summary>
        /// Backward tags 2 to 13 and forward tags 14 to 25 follow the same order, so each backward
        /// rule is exactly 12 below its forward twin. For example, IImpB (2) and IImpF (14) both
        /// show the label "I→".
        /// </summary>
        public static class Tags
        {
            public const int SR = 0;
            public const int Hip = 1;
            public const int IImpB = 2;
            public const int EImpB = 3;
            public const int IOrB = 4;
            public const int EOrB = 5;
            public const int IAndB = 6;
            public const int EAndB = 7;
            public const int IEqB = 8;
            public const int EEqB = 9;
            public const int INegB = 10;
            public const int ENegB = 11;
            public const int RAAB = 12;
            public const int EBotB = 13;
            public const int IImpF = 14;
            public const int EImpF = 15;
            public const int IOrF = 16;
            public const int EOrF = 17;
            public const int IAndF = 18;
            public const int EAndF = 19;
            public const int IEqF = 20;
            public const int EEqF = 21;
            public const int INegF = 22;
            public const int ENegF = 23;
            public const int RAAF = 24;
            public const int EBotF = 25;
        }

        /// <summary>
        /// This array is indexed by tag, so it must keep exactly 26 entries in tag order. SR maps
        /// to the empty label.
        /// </summary>
        private static readonly string[] etiquetas =
        {
            "", "Hip", "I→", "E→", "I∨", "E∨", "I∧", "E∧", "I↔", "E↔", "I¬", "E¬", "RAA", "E⊥",
            "I→", "E→", "I∨", "E∨", "I∧", "E∧", "I↔", "E↔", "I¬", "E¬", "RAA", "E⊥"
        };

        private readonly int _tag;
        /// <summary>
        /// The payload is stored in constructor-parameter order. The Item properties read it by
        /// position, and MapFormulas passes it back to a constructor, so the order must match the
        /// subclass constructor.
        /// </summary>
        private readonly object[] _campos;

        /// <summary>
        /// With params, a call with no payload stores an empty array, not null, which is what
        /// MapFormulas and GetHashCode rely on.
        /// </summary>
        internal Regla(int tag, params object[] campos)
        {
            _tag = tag;
            _campos = campos;
        }

        public int Tag { get { return _tag; } }
        public bool IsSR { get { return _tag == Tags.SR; } }
        public bool IsHip { get { return _tag == Tags.Hip; } }

        /// <summary>
        /// Data-less rules are shared. Equals still compares by tag, so a separately built instance
        /// with the same tag would compare equal.
        /// </summary>
        private static readonly Regla _sr = new Regla(Tags.SR);
        private static readonly Regla _iimpb = new Regla(Tags.IImpB);
        private static readonly Regla _iandb = new Regla(Tags.IAndB);
        private static readonly Regla _ieqb = new Regla(Tags.IEqB);
        private static readonly Regla _inegb = new Regla(Tags.INegB);
        private static readonly Regla _raab = new Regla(Tags.RAAB);
        private static readonly Regla _ebotb = new Regla(Tags.EBotB);
        private static readonly Regla _eimpf = new Regla(Tags.EImpF);
        private static readonly Regla _enegf = new Regla(Tags.ENegF);

        public static Regla SR { get { return _sr; } }
        public static Regla IImpB { get { return _iimpb; } }
        public static Regla IAndB { get { return _iandb; } }
        public static Regla IEqB { get { return _ieqb; } }
        public static Regla INegB { get { return _inegb; } }
        public static Regla RAAB { get { return _raab; } }
        public static Regla EBotB { get { return _ebotb; } }
        public static Regla EImpF { get { return _eimpf; } }
        public static Regla ENegF { get { return _enegf; } }

        public static Regla NewHip(Hipotesis.Hipotesis item) { return new Hip(item); }
        public static Regla NewEImpB(F item) { return new EImpB(item); }
        public static Regla NewIOrB(Posicion item) { return new IOrB(item); }
        public static Regla NewEOrB(F item) { return new EOrB(item); }
        public static Regla NewEAndB(Posicion item) { return new EAndB(item); }
        public static Regla NewEEqB(Posicion item) { return new EEqB(item); }
        public static Regla NewENegB(F item) { return new ENegB(item); }
        public static Regla NewIImpF(F item) { return new IImpF(item); }
        public static Regla NewIOrF(F item1, Posicion item2) { return new IOrF(item1, item2); }
        public static Regla NewEOrF(F item) { return new EOrF(item); }
        public static Regla NewIAndF(F item1, Posicion item2) { return new IAndF(item1, item2); }
        public static Regla NewEAndF(Posicion item) { return new EAndF(item); }
        public static Regla NewIEqF(F item) { return new IEqF(item); }
        public static Regla NewEEqF(Posicion item) { return new EEqF(item); }
        public static Regla NewINegF(F item) { return new INegF(item); }
        public static Regla NewRAAF(F item) { return new RAAF(item); }
        public static Regla NewEBotF(F item) { return new EBotF(item); }

        [Serializable]
        public class Hip : Regla
        {
            internal Hip(Hipotesis.Hipotesis item) : base(Tags.Hip, item) { }
            /// <summary>
            /// Hip stores its hypothesis as the only payload element.
            /// </summary>
            public Hipotesis.Hipotesis Item { get { return (Hipotesis.Hipotesis)_campos[0]; } }
        }

        /// <summary>
        /// Regla cuyo único dato es una fórmula.
        /// </summary>
        [Serializable]
        public abstract class ConFormula : Regla
        {
            internal ConFormula(int tag, F item) : base(tag, item) { }
            public F Item { get { return (F)_campos[0]; } }
        }

        /// <summary>
        /// Regla cuyo único dato es un lado.
        /// </summary>
        [Serializable]
        public abstract class ConPosicion : Regla
        {
            internal ConPosicion(int tag, Posicion item) : base(tag, item) { }
            public Posicion Item { get { return (Posicion)_campos[0]; } }
        }

        /// <summary>
        /// Regla con una fórmula y un lado.
        /// </summary>
        [Serializable]
        public abstract class ConFormulaYPosicion : Regla
        {
            internal ConFormulaYPosicion(int tag, F item1, Posicion item2) : base(tag, item1, item2) { }
            public F Item1 { get { return (F)_campos[0]; } }
            public Posicion Item2 { get { return (Posicion)_campos[1]; } }
        }

        /// <summary>
        /// Each concrete class only fixes its tag. Its single internal constructor is the one
        /// MapFormulas finds by reflection.
        /// </summary>
        [Serializable] public class EImpB : ConFormula { internal EImpB(F item) : base(Tags.EImpB, item) { } }
        [Serializable] public class EOrB : ConFormula { internal EOrB(F item) : base(Tags.EOrB, item) { } }
        [Serializable] public class ENegB : ConFormula { internal ENegB(F item) : base(Tags.ENegB, item) { } }
        [Serializable] public class IImpF : ConFormula { internal IImpF(F item) : base(Tags.IImpF, item) { } }
        [Serializable] public class EOrF : ConFormula { internal EOrF(F item) : base(Tags.EOrF, item) { } }
        [Serializable] public class IEqF : ConFormula { internal IEqF(F item) : base(Tags.IEqF, item) { } }
        [Serializable] public class INegF : ConFormula { internal INegF(F item) : base(Tags.INegF, item) { } }
        [Serializable] public class RAAF : ConFormula { internal RAAF(F item) : base(Tags.RAAF, item) { } }
        [Serializable] public class EBotF : ConFormula { internal EBotF(F item) : base(Tags.EBotF, item) { } }
        [Serializable] public class IOrB : ConPosicion { internal IOrB(Posicion item) : base(Tags.IOrB, item) { } }
        [Serializable] public class EAndB : ConPosicion { internal EAndB(Posicion item) : base(Tags.EAndB, item) { } }
        [Serializable] public class EEqB : ConPosicion { internal EEqB(Posicion item) : base(Tags.EEqB, item) { } }
        [Serializable] public class EAndF : ConPosicion { internal EAndF(Posicion item) : base(Tags.EAndF, item) { } }
        [Serializable] public class EEqF : ConPosicion { internal EEqF(Posicion item) : base(Tags.EEqF, item) { } }
        [Serializable] public class IOrF : ConFormulaYPosicion { internal IOrF(F item1, Posicion item2) : base(Tags.IOrF, item1, item2) { } }
        [Serializable] public class IAndF : ConFormulaYPosicion { internal IAndF(F item1, Posicion item2) : base(Tags.IAndF, item1, item2) { } }

        /// <summary>
        /// La misma regla con cada fórmula que lleva (también la de la hipótesis de Hip)
        /// reemplazada por f(fórmula), y el paso de cada hipótesis D por ids(paso); Matching la usa
        /// para instanciar metavariables y renumerar.
        /// </summary>
        internal Regla MapFormulas(Func<F, F> f, Func<string, string> ids)
        {
            // Data-less rules come back as the same instance, which keeps the singletons shared.
            if (_campos.Length == 0)
                return this;
            // Formulas go through f and hypotheses through MapHipotesis, and Posicion values are
            // copied as they are. The new array keeps the original order.
            object[] campos = _campos.Select(c => c is F ? f((F)c)
                : c is Hipotesis.Hipotesis ? MapHipotesis((Hipotesis.Hipotesis)c, f, ids) : c).ToArray();
            // The NonPublic flag lets reflection reach the internal constructor, which is picked
            // by the runtime types of the new payload. For example, an IOrF gets the (F, Posicion)
            // constructor, so the result has the same concrete class as this rule.
            return (Regla)Activator.CreateInstance(GetType(),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, campos, null);
        }

        /// <summary>
        /// Only D hypotheses get a new step id. For example, D(p,"1",false) with ids mapping "1" to
        /// "3.2" becomes D(f(p),"3.2",false). S keeps its id and T has none, so both get only their
        /// formula mapped.
        /// </summary>
        internal static Hipotesis.Hipotesis MapHipotesis(Hipotesis.Hipotesis h, Func<F, F> f, Func<string, string> ids)
        {
            if (h is Hipotesis.Hipotesis.D)
                return Hipotesis.Hipotesis.NewD(f(h.getFormula()), ids(((Hipotesis.Hipotesis.D)h).Item2), ((Hipotesis.Hipotesis.D)h).Item3);
            if (h is Hipotesis.Hipotesis.S)
                return Hipotesis.Hipotesis.NewS(f(h.getFormula()), ((Hipotesis.Hipotesis.S)h).Item2);
            return Hipotesis.Hipotesis.NewT(f(h.getFormula()));
        }

        /// <summary>
        /// La etiqueta corta que muestra el árbol (vacía para SR).
        /// </summary>
        public override string ToString()
        {
            // The tag is used directly as the index, so both versions of a rule print the same
            // label.
            return etiquetas[_tag];
        }

        public override bool Equals(object obj)
        {
            Regla other = obj as Regla;
            // Elements are compared with their own Equals: formulas by structure, hypotheses by
            // their override, and sides by value.
            return other != null && _tag == other._tag && _campos.SequenceEqual(other._campos);
        }

        public override int GetHashCode()
        {
            // The fold starts from the tag and multiplies by 31 before adding each element's hash.
            // A data-less rule hashes to its tag, so SR gives 0 and IImpB gives 2.
            return _campos.Aggregate(_tag, (h, c) => h * 31 + c.GetHashCode());
        }
    }
}
