/*
 * Checks ParseFormula.parseFormula. ∧ binds tighter than →, → groups to the right, and spaces are
 * ignored. ToString adds enough parentheses that reparsing its output gives an equal formula.
 * Input that ends before a formula is complete throws.
 */
using System;
using Xunit;
using F = Formula.Formula;

public class ParseFormulaTests
{
    [Fact]
    public void ParsesPrecedenceAndRoundTrips()
    {
        F f = ParseFormula.parseFormula("p∧q→r");
        Assert.Equal(F.NewImp(F.NewAnd(F.NewVar("p"), F.NewVar("q")), F.NewVar("r")), f);
        Assert.Equal("(p∧q)→r", f.ToString());
        foreach (string s in new[] { "¬(p∨q)", "(A→B)↔⊥", "p→q→r", "(p→q)→r", "¬¬p1∧q" })
            Assert.Equal(ParseFormula.parseFormula(s), ParseFormula.parseFormula(ParseFormula.parseFormula(s).ToString()));
        Assert.True(ParseFormula.parseFormula("(A→B)↔⊥").IsEq);
        // A capital letter parses as a metavariable, whereas p above parses with NewVar.
        Assert.True(F.getLeft(ParseFormula.parseFormula("A→B")).IsMVar);
        Assert.Equal("p→(q→r)", ParseFormula.parseFormula("p → q → r").ToString());
    }

    [Fact]
    public void RejectsIncompleteFormula()
    {
        Assert.ThrowsAny<Exception>(() => ParseFormula.parseFormula("p∧"));
        Assert.ThrowsAny<Exception>(() => ParseFormula.parseFormula("(p"));
    }
}
