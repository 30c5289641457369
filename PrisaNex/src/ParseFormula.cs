using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using F = Formula.Formula;
using Parser = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<char>, Microsoft.FSharp.Collections.FSharpList<System.Tuple<Formula.Formula, Microsoft.FSharp.Collections.FSharpList<char>>>>;

/// <summary>
/// Parser de fórmulas construido con los combinadores de ParseLib. Gramática, de la más laxa a la
/// más fuerte, binarios asociativos a derecha:
///   imply := eq ['→' imply]   eq := or ['↔' eq]   or := and ['∨' or]   and := not ['∧' and]
///   not := '¬' not | atom     atom := '⊥' | var | '(' imply ')'
/// Un nombre que empieza en minúscula es una Var, uno que empieza en mayúscula una MVar.
/// </summary>
public static class ParseFormula
{
    /// <summary>
    /// Difiere la construcción de un parser recursivo hasta su primer uso.
    /// </summary>
    [Serializable]
    internal class Diferido<R> : FSharpFunc<FSharpList<char>, FSharpList<Tuple<R, FSharpList<char>>>>
    {
        private readonly Func<FSharpFunc<FSharpList<char>, FSharpList<Tuple<R, FSharpList<char>>>>> crear;
        private FSharpFunc<FSharpList<char>, FSharpList<Tuple<R, FSharpList<char>>>> parser;
        internal Diferido(Func<FSharpFunc<FSharpList<char>, FSharpList<Tuple<R, FSharpList<char>>>>> crear)
        {
            this.crear = crear;
        }
        public override FSharpList<Tuple<R, FSharpList<char>>> Invoke(FSharpList<char> inp)
        {
            return (parser ?? (parser = crear())).Invoke(inp);
        }
    }

    public static readonly Parser parseImply = new Diferido<F>(() => binario('→', parseEq, parseImply, F.NewImp));
    private static readonly Parser parseEq = new Diferido<F>(() => binario('↔', parseOr, parseEq, F.NewEq));
    private static readonly Parser parseOr = new Diferido<F>(() => binario('∨', parseAnd, parseOr, F.NewOr));
    private static readonly Parser parseAnd = new Diferido<F>(() => binario('∧', parseNot, parseAnd, F.NewAnd));
    private static readonly Parser parseNot = new Diferido<F>(() => ParseLib.alt(
        ParseLib.build(ParseLib.op_GreaterMultiplyGreater(ParseLib.token('¬'), parseNot), Fn<Tuple<char, F>, F>(r => F.NewNot(r.Item2))),
        parseAtom));
    private static readonly Parser parseAtom = new Diferido<F>(() => ParseLib.alt(ParseLib.alt(
        ParseLib.build(ParseLib.token('⊥'), Fn<char, F>(c => F.Bottom)),
        ParseLib.build(ParseLib.op_GreaterMultiplyGreater(ParseLib.spot(Fn<char, bool>(char.IsLetter)), letrasODigitos),
            Fn<Tuple<char, FSharpList<char>>, F>(r => nombre(r.Item1, r.Item2)))),
        ParseLib.build(ParseLib.op_GreaterMultiplyGreater(ParseLib.op_GreaterMultiplyGreater(ParseLib.token('('), parseImply), ParseLib.token(')')),
            Fn<Tuple<Tuple<char, F>, char>, F>(r => r.Item1.Item2))));

    /// <summary>
    /// Cero o más letras o dígitos: cada prefijo es un resultado.
    /// </summary>
    private static readonly FSharpFunc<FSharpList<char>, FSharpList<Tuple<FSharpList<char>, FSharpList<char>>>> letrasODigitos =
        new Diferido<FSharpList<char>>(() => ParseLib.alt(
            ParseLib.build(ParseLib.op_GreaterMultiplyGreater(ParseLib.spot(Fn<char, bool>(char.IsLetterOrDigit)), letrasODigitos),
                Fn<Tuple<char, FSharpList<char>>, FSharpList<char>>(r => FSharpList<char>.Cons(r.Item1, r.Item2))),
            ParseLib.succeed<FSharpList<char>, char>(FSharpList<char>.Empty)));

    private static F nombre(char inicial, FSharpList<char> resto)
    {
        string s = inicial + new string(resto.ToArray());
        return char.IsUpper(inicial) ? F.NewMVar(s) : F.NewVar(s);
    }

    /// <summary>
    /// operando [op resto]: el operando izquierdo se analiza una sola vez y la cola es opcional.
    /// </summary>
    private static Parser binario(char op, Parser operando, Parser resto, Func<F, F, F> crear)
    {
        FSharpFunc<FSharpList<char>, FSharpList<Tuple<FSharpOption<F>, FSharpList<char>>>> cola = ParseLib.alt(
            ParseLib.build(ParseLib.op_GreaterMultiplyGreater(ParseLib.token(op), resto), Fn<Tuple<char, F>, FSharpOption<F>>(r => FSharpOption<F>.Some(r.Item2))),
            ParseLib.succeed<FSharpOption<F>, char>(FSharpOption<F>.None));
        return ParseLib.build(ParseLib.op_GreaterMultiplyGreater(operando, cola),
            Fn<Tuple<F, FSharpOption<F>>, F>(r => r.Item2 == null ? r.Item1 : crear(r.Item1, r.Item2.Value)));
    }

    private static FSharpFunc<A, B> Fn<A, B>(Func<A, B> f)
    {
        return FSharpFunc<A, B>.FromConverter(new Converter<A, B>(f));
    }

    /// <summary>
    /// Analiza el texto, sin sus espacios; lanza una excepción si no es una fórmula.
    /// </summary>
    public static F parseFormula(string texto)
    {
        return ParseLib.topLevel(parseImply, ListModule.OfSeq(texto.Where(c => !char.IsWhiteSpace(c))));
    }
}
