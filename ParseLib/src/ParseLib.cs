/*
 * Builds list-of-successes parsers over F# token lists. Each parser is an F# function from the
 * remaining input to a list of (value, leftover input) pairs: an empty list means no match, and
 * several entries mean several ways to parse. The public functions at the end only construct
 * parser objects, and no parsing happens until a parser is invoked. Sequencing and mapping run
 * through lazy sequence state machines that SeqModule.ToList forces into lists straight away, so
 * every parser returns a finished list. topLevel runs a parser and keeps only the results that
 * left no input.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using Microsoft.FSharp.Core.CompilerServices;
using System.Collections.Generic;
using System.Diagnostics;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ParseLib
{
    [Serializable]
    internal partial class NoneParser<a, b> : FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>>
    {
        internal NoneParser()
        {
        }
        /// <summary>
        /// Ignores the input and always fails, so it is the identity for alt: alt(none, p) yields
        /// exactly p's results, because appending an empty list changes nothing.
        /// </summary>
        public override FSharpList<Tuple<b, FSharpList<a>>> Invoke(FSharpList<a> inp)
        {
            return FSharpList<Tuple<b, FSharpList<a>>>.Empty;
        }
    }

    [Serializable]
    internal partial class SucceedParser<b, a> : FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>>
    {
        /// <summary>
        /// Value handed back by every call of this parser, whatever the input.
        /// </summary>
        public b x;
        internal SucceedParser(b x)
        {
            this.x = x;
        }
        /// <summary>
        /// Succeeds once without consuming anything: on [x1; x2] it returns [(x, [x1; x2])], and on
        /// empty input it returns [(x, [])], so it never fails.
        /// </summary>
        public override FSharpList<Tuple<b, FSharpList<a>>> Invoke(FSharpList<a> inp)
        {
            return FSharpList<Tuple<b, FSharpList<a>>>.Cons(new Tuple<b, FSharpList<a>>(this.x, inp), FSharpList<Tuple<b, FSharpList<a>>>.Empty);
        }
    }

    /// <summary>
    /// Matches one token equal to t by F# generic equality; with t = 'a', input ['a'; 'b'] yields
    /// [('a', ['b'])], while ['b'] or [] yields [].
    /// </summary>
    [Serializable]
    internal class TokenParser<a> : FSharpFunc<FSharpList<a>, FSharpList<Tuple<a, FSharpList<a>>>>
    {
        public a t;
        internal TokenParser(a t)
        {
            this.t = t;
        }
        public override FSharpList<Tuple<a, FSharpList<a>>> Invoke(FSharpList<a> inp)
        {
            // TailOrNull is null only for the empty list, so this test means at least one token is
            // present before the head is read.
            if (inp.TailOrNull != null)
            {
                a f = inp.HeadOrDefault;
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<a>(f, this.t))
                {
                    FSharpList<a> rest_inp = inp.TailOrNull;
                    // Returns the stored t rather than the input token; the two compare equal
                    // under generic equality, and only the head is consumed.
                    return FSharpList<Tuple<a, FSharpList<a>>>.Cons(new Tuple<a, FSharpList<a>>(this.t, rest_inp), FSharpList<Tuple<a, FSharpList<a>>>.Empty);
                }
            }
            // A failed parse is an empty result list, never null and never an exception.
            return FSharpList<Tuple<a, FSharpList<a>>>.Empty;
        }
    }

    /// <summary>
    /// Like TokenParser but tests the head with predicate p, so a whole class of tokens can be
    /// matched by one parser; p is not called on empty input.
    /// </summary>
    [Serializable]
    internal class SpotParser<a> : FSharpFunc<FSharpList<a>, FSharpList<Tuple<a, FSharpList<a>>>>
    {
        public FSharpFunc<a, bool> p;
        internal SpotParser(FSharpFunc<a, bool> p)
        {
            this.p = p;
        }
        public override FSharpList<Tuple<a, FSharpList<a>>> Invoke(FSharpList<a> inp)
        {
            if (inp.TailOrNull != null)
            {
                // The predicate sees only the first token, and the value returned is that input
                // token itself, so callers get the actual item that matched.
                if (this.p.Invoke(inp.HeadOrDefault))
                {
                    FSharpList<a> rest_inp = inp.TailOrNull;
                    a f = inp.HeadOrDefault;
                    return FSharpList<Tuple<a, FSharpList<a>>>.Cons(new Tuple<a, FSharpList<a>>(f, rest_inp), FSharpList<Tuple<a, FSharpList<a>>>.Empty);
                }
            }
            return FSharpList<Tuple<a, FSharpList<a>>>.Empty;
        }
    }

    [Serializable]
    internal partial class AltParser<a, b> : FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>>
    {

        /// <summary>
        /// Both alternatives share the token type and value type b, so their result lists can be
        /// joined into one.
        /// </summary>
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p1;
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p2;
        internal AltParser(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p1, FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p2)
        {
            this.p1 = p1;
            this.p2 = p2;
        }
        /// <summary>
        /// Runs both parsers on the same input and keeps every result, p1's first; nothing is cut
        /// when p1 succeeds, so topLevel, which takes the first full parse, prefers p1. Example:
        /// alt(token 'a', succeed 'z') on ['a'] gives [('a', []); ('z', ['a'])].
        /// </summary>
        public override FSharpList<Tuple<b, FSharpList<a>>> Invoke(FSharpList<a> inp)
        {
            return ListModule.Append<Tuple<b, FSharpList<a>>>(this.p1.Invoke(inp), this.p2.Invoke(inp));
        }
    }

    /// <summary>
    /// Inner step of sequencing: given one result (value, rest) of the second parser, it pairs the
    /// stored first value with it, so firstValue 'a' and ('b', ['c']) become (('a', 'b'), ['c']).
    /// The singleton wrapper lets SeqModule.Concat flatten the mapped results.
    /// </summary>
    [Serializable]
    internal class PairWithFirst<a, b, c> : FSharpFunc<Tuple<c, FSharpList<a>>, IEnumerable<Tuple<Tuple<b, c>, FSharpList<a>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public b firstValue;
        internal PairWithFirst(b firstValue)
        {
            this.firstValue = firstValue;
        }
        public override IEnumerable<Tuple<Tuple<b, c>, FSharpList<a>>> Invoke(Tuple<c, FSharpList<a>> tupledArg)
        {
            c p_rest = tupledArg.Item1;
            FSharpList<a> inp_rest = tupledArg.Item2;
            return SeqModule.Singleton<Tuple<Tuple<b, c>, FSharpList<a>>>(new Tuple<Tuple<b, c>, FSharpList<a>>(new Tuple<b, c>(this.firstValue, p_rest), inp_rest));
        }
    }

    /// <summary>
    /// Lazy sequence of all pairings for one result of the first parser: it runs p2 on firstRest
    /// and maps each p2 result through PairWithFirst. The pc field drives the states: 0 builds the
    /// work, 2 means the built sequence has been handed on, 3 means finished.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PairSequence<a, b, c> : GeneratedSequenceBase<Tuple<Tuple<b, c>, FSharpList<a>>>
    {
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public b firstValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<a> firstRest;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<c, FSharpList<a>>, IEnumerable<Tuple<Tuple<b, c>, FSharpList<a>>>> f;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable<Tuple<c, FSharpList<a>>> sources;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int pc;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<Tuple<b, c>, FSharpList<a>> current;
        public PairSequence(FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2, b firstValue, FSharpList<a> firstRest, FSharpFunc<Tuple<c, FSharpList<a>>, IEnumerable<Tuple<Tuple<b, c>, FSharpList<a>>>> f, IEnumerable<Tuple<c, FSharpList<a>>> sources, int pc, Tuple<Tuple<b, c>, FSharpList<a>> current)
        {
            this.p2 = p2;
            this.firstValue = firstValue;
            this.firstRest = firstRest;
            this.f = f;
            this.sources = sources;
            this.pc = pc;
            this.current = current;
        }
        /// <summary>
        /// The first step returns 2 with next set to the flattened sequence, which the base class
        /// enumerates in this one's place; the step after that lands in state 2, drops the
        /// references to p2's results and the mapper, and returns 0 to end.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<Tuple<Tuple<b, c>, FSharpList<a>>> next)
        {
            switch (this.pc)
            {
                case 2:
                    this.sources = null;
                    this.f = null;
                    this.pc = 3;
                    this.current = null;
                    return 0;
                case 3:
                    this.current = null;
                    return 0;
                default:
                    this.f = new ParseLib.PairWithFirst<a, b, c>(this.firstValue);
                    // p2 runs here rather than in the constructor, so it runs once per
                    // enumeration; a fresh enumerator starts again at pc 0 and calls p2 again.
                    this.sources = this.p2.Invoke(this.firstRest);
                    this.pc = 2;
                    next = SeqModule.Concat<IEnumerable<Tuple<Tuple<b, c>, FSharpList<a>>>, Tuple<Tuple<b, c>, FSharpList<a>>>(SeqModule.Map<Tuple<c, FSharpList<a>>, IEnumerable<Tuple<Tuple<b, c>, FSharpList<a>>>>(this.f, this.sources));
                    return 2;
            }
        }
        /// <summary>
        /// Closing jumps straight to the finished state, so a later GenerateNext returns 0 without
        /// running p2.
        /// </summary>
        public override void Close()
        {
            this.pc = 3;
            this.current = null;
        }
        public override bool CheckClose
        {
            get { return false; }
        }
        public override Tuple<Tuple<b, c>, FSharpList<a>> LastGenerated
        {
            [DebuggerNonUserCode]
            get { return this.current; }
        }
        /// <summary>
        /// Enumeration restarts from a new instance built only from p2, firstValue and firstRest
        /// with pc 0, leaving this instance's state untouched.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<Tuple<Tuple<b, c>, FSharpList<a>>> GetFreshEnumerator() { return new ParseLib.PairSequence<a, b, c>(this.p2, this.firstValue, this.firstRest, null, null, 0, null); }
    }

    /// <summary>
    /// Outer step of sequencing: for one result (firstValue, firstRest) of the first parser it
    /// builds a PairSequence and forces it with ToList, so p2 runs at once and the yielded item is
    /// a complete list of pairs, empty when p2 fails on firstRest.
    /// </summary>
    [Serializable]
    internal class SecondParserStep<a, b, c> : FSharpFunc<Tuple<b, FSharpList<a>>, IEnumerable<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>>
    {
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2;
        internal SecondParserStep(FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2)
        {
            this.p2 = p2;
        }
        public override IEnumerable<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>> Invoke(Tuple<b, FSharpList<a>> tupledArg) {
            b firstValue = tupledArg.Item1;
            FSharpList<a> firstRest = tupledArg.Item2;
            return SeqModule.Singleton<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>(SeqModule.ToList<Tuple<Tuple<b, c>, FSharpList<a>>>(new ParseLib.PairSequence<a, b, c>(this.p2, firstValue, firstRest, null, null, 0, null)));
        }
    }

    /// <summary>
    /// Lazy sequence that runs p1 on inp and yields one list of paired results per p1 result
    /// through SecondParserStep; it uses the same pc states as PairSequence.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SequenceResults<a, b, c> : GeneratedSequenceBase<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>> {
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p1;
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2;
        public FSharpList<a> inp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<b, FSharpList<a>>, IEnumerable<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>> f;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable<Tuple<b, FSharpList<a>>> sources;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int pc;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>> current;
        public SequenceResults(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p1, FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2, FSharpList<a> inp, FSharpFunc<Tuple<b, FSharpList<a>>, IEnumerable<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>> f, IEnumerable<Tuple<b, FSharpList<a>>> sources, int pc, FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>> current)
        {
            this.p1 = p1;
            this.p2 = p2;
            this.inp = inp;
            this.f = f;
            this.sources = sources;
            this.pc = pc;
            this.current = current;
        }
        public override int GenerateNext(ref IEnumerable<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>> next)
        {
            switch (this.pc)
            {
                case 2:
                    this.sources = null;
                    this.f = null;
                    this.pc = 3;
                    this.current = null;
                    return 0;
                case 3:
                    this.current = null;
                    return 0;
                default:
                    this.f = new ParseLib.SecondParserStep<a, b, c>(this.p2);
                    // p1's results keep their order, so the final output lists every pairing from
                    // p1's first result before those from its second.
                    this.sources = this.p1.Invoke(this.inp);
                    this.pc = 2;
                    next = SeqModule.Concat<IEnumerable<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>, FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>(SeqModule.Map<Tuple<b, FSharpList<a>>, IEnumerable<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>>(this.f, this.sources));
                    return 2;
            }
        }
        public override void Close()
        {
            this.pc = 3;
            this.current = null;
        }
        public override bool CheckClose
        {
            get { return false; }
        }
        public override FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>> LastGenerated
        {
            [DebuggerNonUserCode]
            get { return this.current; }
        }
        /// <summary>
        /// A fresh enumerator re-runs p1 from pc 0 with the same parsers and input.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>> GetFreshEnumerator() { return new ParseLib.SequenceResults<a, b, c>(this.p1, this.p2, this.inp, null, null, 0, null); }
    }

    /// <summary>
    /// Runs p1, then p2 on what each p1 result left, trying every combination. Example: token 'a'
    /// followed by token 'b' on ['a'; 'b'; 'c'] gives [(('a', 'b'), ['c'])]; if p1 gives 2 results
    /// and p2 gives 3 on each rest, there are 6 pairs.
    /// </summary>
    [Serializable]
    internal class SequenceParser<a, b, c> : FSharpFunc<FSharpList<a>, FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>
    {
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p1;
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2;
        internal SequenceParser(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p1, FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2)
        {
            this.p1 = p1;
            this.p2 = p2;
        }
        public override FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>> Invoke(FSharpList<a> inp)
        {
            // ToList forces one list per p1 result and Concat joins them into one flat list; when
            // p1 fails, the outer list is empty and so is the result.
            return ListModule.Concat<Tuple<Tuple<b, c>, FSharpList<a>>>(SeqModule.ToList<FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>>(new ParseLib.SequenceResults<a, b, c>(this.p1, this.p2, inp, null, null, 0, null)));
        }
    }

    /// <summary>
    /// Applies f to the value of one parse result and keeps its leftover input, wrapped as a
    /// singleton so the mapped results can be flattened.
    /// </summary>
    [Serializable]
    internal class BuildStep<a, b, c> : FSharpFunc<Tuple<b, FSharpList<a>>, IEnumerable<Tuple<c, FSharpList<a>>>>
    {
        public FSharpFunc<b, c> f;
        internal BuildStep(FSharpFunc<b, c> f)
        {
            this.f = f;
        }
        public override IEnumerable<Tuple<c, FSharpList<a>>> Invoke(Tuple<b, FSharpList<a>> tupledArg) {
            b p = tupledArg.Item1;
            FSharpList<a> t = tupledArg.Item2;
            return SeqModule.Singleton<Tuple<c, FSharpList<a>>>(new Tuple<c, FSharpList<a>>(this.f.Invoke(p), t));
        }
    }

    /// <summary>
    /// Lazy sequence that runs p on inp and maps each result through BuildStep, with the same pc
    /// states as the other sequence classes; f0 holds the step closure and f the mapping function
    /// it wraps.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BuildSequence<a, c, b> : GeneratedSequenceBase<Tuple<c, FSharpList<a>>>
    {
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p;
        public FSharpFunc<b, c> f;
        public FSharpList<a> inp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Tuple<b, FSharpList<a>>, IEnumerable<Tuple<c, FSharpList<a>>>> f0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerable<Tuple<b, FSharpList<a>>> sources;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int pc;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<c, FSharpList<a>> current;
        public BuildSequence(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p, FSharpFunc<b, c> f, FSharpList<a> inp, FSharpFunc<Tuple<b, FSharpList<a>>, IEnumerable<Tuple<c, FSharpList<a>>>> f0, IEnumerable<Tuple<b, FSharpList<a>>> sources, int pc, Tuple<c, FSharpList<a>> current)
        {
            this.p = p;
            this.f = f;
            this.inp = inp;
            this.f0 = f0;
            this.sources = sources;
            this.pc = pc;
            this.current = current;
        }
        public override int GenerateNext(ref IEnumerable<Tuple<c, FSharpList<a>>> next)
        {
            switch (this.pc)
            {
                case 2:
                    this.sources = null;
                    this.f0 = null;
                    this.pc = 3;
                    this.current = null;
                    return 0;
                case 3:
                    this.current = null;
                    return 0;
                default:
                    this.f0 = new ParseLib.BuildStep<a, b, c>(this.f);
                    // f runs once per result of p, so a parser with no results never calls it.
                    this.sources = this.p.Invoke(this.inp);
                    this.pc = 2;
                    next = SeqModule.Concat<IEnumerable<Tuple<c, FSharpList<a>>>, Tuple<c, FSharpList<a>>>(SeqModule.Map<Tuple<b, FSharpList<a>>, IEnumerable<Tuple<c, FSharpList<a>>>>(this.f0, this.sources));
                    return 2;
            }
        }
        public override void Close()
        {
            this.pc = 3;
            this.current = null;
        }
        public override bool CheckClose
        {
            get { return false; }
        }
        public override Tuple<c, FSharpList<a>> LastGenerated
        {
            [DebuggerNonUserCode]
            get { return this.current; }
        }
        [DebuggerNonUserCode]
        public override IEnumerator<Tuple<c, FSharpList<a>>> GetFreshEnumerator() { return new ParseLib.BuildSequence<a, c, b>(this.p, this.f, this.inp, null, null, 0, null); }
    }

    /// <summary>
    /// Maps parser values with f while keeping the leftover input: build(token 'a', f) on ['a';
    /// 'b'] gives [(f 'a', ['b'])]. The list is forced in Invoke, so f runs when the parser is
    /// invoked.
    /// </summary>
    [Serializable]
    internal class BuildParser<a, c, b> : FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>>
    {
        public FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p;
        public FSharpFunc<b, c> f;
        internal BuildParser(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p, FSharpFunc<b, c> f)
        {
            this.p = p;
            this.f = f;
        }
        public override FSharpList<Tuple<c, FSharpList<a>>> Invoke(FSharpList<a> inp)
        {
            return SeqModule.ToList<Tuple<c, FSharpList<a>>>(new ParseLib.BuildSequence<a, c, b>(this.p, this.f, inp, null, null, 0, null));
        }
    }

    /// <summary>
    /// Filter test that keeps a parse result only when its leftover input is empty; the parsed
    /// value plays no part in the test.
    /// </summary>
    [Serializable]
    internal class FullyConsumed<a, b> : FSharpFunc<Tuple<b, FSharpList<a>>, bool>
    {
        internal FullyConsumed()
        {
        }

        public override bool Invoke(Tuple<b, FSharpList<a>> tupledArg)
        {
            b r = tupledArg.Item1;
            FSharpList<a> inp = tupledArg.Item2;
            return inp.TailOrNull == null;
        }
    }


    /// <summary>
    /// Returns a new NoneParser on each call; the type arguments fix the token type and the value
    /// type it would produce.
    /// </summary>
    public static FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> none<a, b>()
    {
        return new ParseLib.NoneParser<a, b>();
    }

    /// <summary>
    /// Wraps x in a parser that returns it without consuming input.
    /// </summary>
    public static FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> succeed<b, a>(b x) {
        return new ParseLib.SucceedParser<b, a>(x);
    }

    /// <summary>
    /// Builds a parser for exactly one token equal to t.
    /// </summary>
    public static FSharpFunc<FSharpList<a>, FSharpList<Tuple<a, FSharpList<a>>>> token<a>(a t)
    {
        return new ParseLib.TokenParser<a>(t);
    }

    /// <summary>
    /// Builds a parser for one token accepted by predicate p.
    /// </summary>
    public static FSharpFunc<FSharpList<a>, FSharpList<Tuple<a, FSharpList<a>>>> spot<a>(FSharpFunc<a, bool> p)
    {
        return new ParseLib.SpotParser<a>(p);
    }

    /// <summary>
    /// Only stores p1 and p2; neither runs until the returned parser is invoked.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> alt<a, b>(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p1, FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p2)
    {
        return new ParseLib.AltParser<a, b>(p1, p2);
    }

    /// <summary>
    /// This is the F# operator &gt;*&gt;; p1 &gt;*&gt; p2 pairs p1's value with p2's value from
    /// what p1 left over.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpFunc<FSharpList<a>, FSharpList<Tuple<Tuple<b, c>, FSharpList<a>>>> op_GreaterMultiplyGreater<a, b, c>(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p1, FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> p2)
    {
        return new ParseLib.SequenceParser<a, b, c>(p1, p2);
    }

    /// <summary>
    /// Keeps p's leftover input and replaces each value v with f v.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpFunc<FSharpList<a>, FSharpList<Tuple<c, FSharpList<a>>>> build<a, b, c>(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p, FSharpFunc<b, c> f)
    {
        return new ParseLib.BuildParser<a, c, b>(p, f);
    }

    /// <summary>
    /// Runs p on the whole input and returns the value of the first result that consumed every
    /// token. With alt(token 'a', succeed 'z') on ['a'] the filtered list is [('a', [])], giving
    /// 'a'; on ['b'] the only result keeps ['b'], so the exception is thrown.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static b topLevel<a, b>(FSharpFunc<FSharpList<a>, FSharpList<Tuple<b, FSharpList<a>>>> p, FSharpList<a> inp)
    {
        FSharpList<Tuple<b, FSharpList<a>>> unParsed = ListModule.Filter<Tuple<b, FSharpList<a>>>(new ParseLib.FullyConsumed<a, b>(), p.Invoke(inp));
        if (ListModule.IsEmpty<Tuple<b, FSharpList<a>>>(unParsed))
        {
            throw new Exception("Unsuccesfull parsing");
        }
        // Head cannot fail here because the empty case has already thrown; with several full
        // parses, the earliest in the list wins, as set by alt and sequencing order.
        return ListModule.Head<Tuple<b, FSharpList<a>>>(unParsed).Item1;
    }
}
