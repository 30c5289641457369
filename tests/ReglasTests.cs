/*
 * Checks each propositional rule in ReglasProposicional, plus Matching.instanciarArbol, by
 * rendering the tree each one builds to a string with Forma and comparing it with the expected
 * text. Backward rules start from an open single-node tree with id 1. Forward rules start from
 * closed premise leaves with ids H1, H2 and so on. The refusal tests pass the same kind of input
 * with the wrong connective or formula and expect an exception.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using PrisaNex;
using Xunit;
using static Tree;
using F = Formula.Formula;
using H = Hipotesis.Hipotesis;
using Nodo = NodoPrueba.NodoPrueba;

public class ReglasTests
{
    /// <summary>
    /// Also used by the other test classes to write formulas as text.
    /// </summary>
    internal static F P(string s) { return ParseFormula.parseFormula(s); }

    internal static NTree<Nodo> Hoja(Nodo n) { return NTree<Nodo>.NewNode(n, FSharpList<NTree<Nodo>>.Empty); }

    /// <summary>
    /// An open goal node: no hypotheses, flag false, rule SR.
    /// </summary>
    internal static Nodo Abierto(string f, string id) { return Nodo.NewNP(P(f), FSharpList<H>.Empty, false, Regla.Regla.SR, id); }

    /// <summary>
    /// Renders a node as id:formula[hypotheses]rule, then its children in parentheses, joined by
    /// commas. For example, the child that I→ makes from p→q renders as 1.1:q[p [1]], with nothing
    /// after the brackets for its still-empty rule.
    /// </summary>
    private static string Forma(NTree<Nodo> t)
    {
        Nodo n = t.Item1;
        string hijos = string.Join(",", t.Item2.Select(Forma));
        return n.Item5 + ":" + n.Item1 + "[" + string.Join(";", n.Item2.Select(h => h.ToString())) + "]" + n.Item4 + (hijos == "" ? "" : "(" + hijos + ")");
    }

    /// <summary>
    /// Applies a backward rule to the open node 1 when it is the only node of its tree.
    /// </summary>
    private static string Atras(Func<Nodo, NTree<Nodo>, NTree<Nodo>> regla, string f)
    {
        Nodo n = Abierto(f, "1");
        return Forma(regla(n, Hoja(n)));
    }

    [Fact]
    public void BackwardRulesBuildTheirSubgoals()
    {
        // I→ puts the antecedent on the new child as a hypothesis labelled with the parent's id,
        // 1.
        Assert.Equal("1:p→q[]I→(1.1:q[p [1]])", Atras(ReglasProposicional.introImplicaBack, "p→q"));
        Assert.Equal("1:q[]E→(1.1:r→q[],1.2:r[])", Atras((n, t) => ReglasProposicional.elimImplicaBack(P("r"), n, t), "q"));
        // I∧ gives the right conjunct the id 1.1 and the left one 1.2, and lists 1.2 first.
        Assert.Equal("1:p∧q[]I∧(1.2:p[],1.1:q[])", Atras(ReglasProposicional.introAndBack, "p∧q"));
        Assert.Equal("1:p∨q[]I∨(1.1:q[])", Atras(ReglasProposicional.introOrBackDer, "p∨q"));
        // E∨ asks for the disjunction and for the goal twice, each time with one disjunct assumed.
        Assert.Equal("1:r[]E∨(1.1:p∨q[],1.2:r[p [1]],1.3:r[q [1]])", Atras((n, t) => ReglasProposicional.elimOrBack(P("p∨q"), n, t), "r"));
        Assert.Equal("1:p↔q[]I↔(1.1:p[q [1]],1.2:q[p [1]])", Atras(ReglasProposicional.introEqBack, "p↔q"));
        Assert.Equal("1:¬p[]I¬(1.1:⊥[p [1]])", Atras(ReglasProposicional.introNotBack, "¬p"));
        Assert.Equal("1:⊥[]E¬(1.1:p[],1.2:¬p[])", Atras((n, t) => ReglasProposicional.elimNotBack(P("p"), n, t), "⊥"));
        // RAA assumes the negated goal and asks for ⊥.
        Assert.Equal("1:p[]RAA(1.1:⊥[¬p [1]])", Atras(ReglasProposicional.raaBack, "p"));
        Assert.Equal("1:p[]E⊥(1.1:⊥[])", Atras(ReglasProposicional.elimAbsBack, "p"));
        Nodo c = Abierto("c", "1");
        // The two variants of E∧ differ in the side recorded in the rule.
        Assert.Equal(Regla.Regla.NewEAndB(Regla.Posicion.Izq), ReglasProposicional.elimAndBackIzq(P("f"), c, Hoja(c)).Item1.Item4);
        Assert.Equal(Regla.Regla.NewEAndB(Regla.Posicion.Der), ReglasProposicional.elimAndBackDer(P("f"), c, Hoja(c)).Item1.Item4);
    }

    [Fact]
    public void BackwardRuleRefusesWrongConnective()
    {
        Nodo n = Abierto("p∨q", "1");
        Exception e = Assert.ThrowsAny<Exception>(() => ReglasProposicional.introAndBack(n, Hoja(n)));
        // The error names the connective the rule expected.
        Assert.Contains("∧", e.Message);
        // E¬ needs ⊥ as its goal, and p∨q is not ⊥.
        Assert.ThrowsAny<Exception>(() => ReglasProposicional.elimNotBack(P("p"), n, Hoja(n)));
    }

    /// <summary>
    /// A closed leaf whose rule is Hip over a T hypothesis of its own formula.
    /// </summary>
    private static NTree<Nodo> Premisa(string f, string id)
    {
        return Hoja(Nodo.NewNP(P(f), FSharpList<H>.Empty, true, Regla.Regla.NewHip(H.NewT(P(f))), id));
    }

    [Fact]
    public void ForwardRulesBuildTheirConclusions()
    {
        // A forward rule makes a new root with the premise's id plus ".1" and keeps the premise as
        // its child.
        Assert.Equal("H1.1:p[]E∧(H1:p∧q[]Hip)", Forma(ReglasProposicional.elimAndForwIzq(Premisa("p∧q", "H1"))));
        Assert.Equal("H1.1:r→p[]I→(H1:p[]Hip)", Forma(ReglasProposicional.introImpForw(P("r"), Premisa("p", "H1"))));
        // The second premise is renumbered into the first one's ids, from H2 to H1.1, and the
        // conclusion takes H1.2.
        Assert.Equal("H1.2:q[]E→(H1.1:p[]Hip,H1:p→q[]Hip)", Forma(ReglasProposicional.elimImpForwV2(Premisa("p→q", "H1"), Premisa("p", "H2"))));
        Assert.Equal("H1.2:q∧p[]I∧(H1.1:q[]Hip,H1:p[]Hip)", Forma(ReglasProposicional.introAndForwIzqV2(P("q"), Premisa("p", "H1"), Premisa("q", "H2"))));
        Assert.Equal("H1.1:p→q[]E↔(H1:p↔q[]Hip)", Forma(ReglasProposicional.elimEqForwIzq(Premisa("p↔q", "H1"))));
        Assert.Equal("H1.1:q[]E⊥(H1:⊥[]Hip)", Forma(ReglasProposicional.elimAbsForw(P("q"), Premisa("⊥", "H1"))));
        // With three premises the conclusion is H1.1, H3 becomes H1.3 and H2 becomes H1.2.
        Assert.Equal("H1.1:r[]E∨(H1.3:r[]Hip,H1.2:r[]Hip,H1:p∨q[]Hip)",
            Forma(ReglasProposicional.elimOrForwV2(P("r"), Premisa("p∨q", "H1"), Premisa("r", "H2"), Premisa("r", "H3"))));
        NTree<Nodo> absurdo = ReglasProposicional.elimNotForwV2(Premisa("p", "H1"), Premisa("¬p", "H2"));
        Assert.Equal("H1.1:⊥[]E¬(H1.2:¬p[]Hip,H1:p[]Hip)", Forma(absurdo));
        // I¬ is applied on top of the absurdity whose root is H1.1, so the new root is H1.1.1.
        Assert.StartsWith("H1.1.1:¬p[]I¬(", Forma(ReglasProposicional.introNotForw(P("¬p"), absurdo)));
        Assert.StartsWith("H1.1.1:p[]RAA(", Forma(ReglasProposicional.raaForw(P("p"), ReglasProposicional.elimNotForwV2(Premisa("¬p", "H1"), Premisa("¬¬p", "H2")))));
    }

    [Fact]
    public void ForwardRulesRefuseWhatTheyCannotDerive()
    {
        Assert.ThrowsAny<Exception>(() => ReglasProposicional.elimAndForwIzq(Premisa("p∨q", "H1")));
        // The tree above derives ⊥ from p and ¬p, and I¬ accepts ¬p for it but refuses ¬r.
        Assert.ThrowsAny<Exception>(() => ReglasProposicional.introNotForw(P("¬r"), ReglasProposicional.elimNotForwV2(Premisa("p", "H1"), Premisa("¬p", "H2"))));
        // RAA needs a tree whose root is ⊥.
        Assert.ThrowsAny<Exception>(() => ReglasProposicional.raaForw(P("p"), Premisa("q", "H1")));
        // E→ needs the second premise to be the implication's antecedent.
        Assert.ThrowsAny<Exception>(() => ReglasProposicional.elimImpForwV2(Premisa("p→q", "H1"), Premisa("r", "H2")));
    }

    [Fact]
    public void InstanciarArbolMatchesMetavariablesAndRenumbers()
    {
        // The goal leaf p→p has the id 1.2 and one hypothesis.
        Nodo hoja = Nodo.NewNP(P("p→p"), ListModule.Singleton(H.NewD(P("q"), "1", false)), false, Regla.Regla.SR, "1.2");
        H supuesto = H.NewS(P("A"), "H1");
        // The lemma proves A→A, where A is a metavariable, by I→ over the assumption A, with the
        // ids H1.1 and H1.
        NTree<Nodo> lema = NTree<Nodo>.NewNode(
            Nodo.NewNP(P("A→A"), FSharpList<H>.Empty, true, Regla.Regla.NewIImpF(P("A")), "H1.1"),
            ListModule.Singleton(Hoja(Nodo.NewNP(P("A"), ListModule.Singleton(supuesto), true, Regla.Regla.NewHip(supuesto), "H1"))));
        // Matching A to p, the lemma's root takes the leaf's id 1.2 and its child becomes 1.2.1.
        // The assumption keeps its label, as p [H1].
        Assert.Equal("1.2:p→p[]I→(1.2.1:p[p [H1]]Hip)", Forma(Matching.instanciarArbol(hoja, lema)));
        // The formula inside the rule is instantiated too.
        Assert.Equal(Regla.Regla.NewIImpF(P("p")), Matching.instanciarArbol(hoja, lema).Item1.Item4);
        // p→q cannot match A→A, because A would need to be both p and q.
        Assert.ThrowsAny<Exception>(() => Matching.instanciarArbol(Abierto("p→q", "1"), lema));
    }
}
