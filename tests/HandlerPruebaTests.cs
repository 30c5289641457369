/*
 * Exercises the HandlerPrueba operations on proofs: starting a proof, applying backward and
 * forward rules, closing leaves with hypotheses, cancelling assumptions, and joining forest
 * sub-proofs onto the main tree. The operations that return a bare tree are chained by feeding
 * each result into the next call, and modificarArbolPrincipal puts a finished tree back into the
 * proof. Nodes are located by their dotted id through Buscar. ConmutarConjuncion is shared with
 * the persistence tests as a complete proof that has a premise.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using PrisaNex;
using Xunit;
using static Tree;
using H = Hipotesis.Hipotesis;
using Nodo = NodoPrueba.NodoPrueba;

public class HandlerPruebaTests
{
    /// <summary>
    /// Searches depth first in pre-order, comparing each node's id (Item5). It returns null when no
    /// node has that id, and FirstOrDefault then skips that subtree.
    /// </summary>
    private static Nodo Buscar(NTree<Nodo> t, string id)
    {
        return t.Item1.Item5 == id ? t.Item1 : t.Item2.Select(h => Buscar(h, id)).FirstOrDefault(n => n != null);
    }

    /// <summary>
    /// p∧q ⊢ q∧p, backward: I∧, then E∧ on each leaf, each closed with the premise.
    /// </summary>
    internal static Prueba.Prueba ConmutarConjuncion()
    {
        // For the goal q∧p, the premise list becomes the proof's hypotheses, and its head is the
        // premise that closes both leaves later.
        Prueba.Prueba p = HandlerPrueba.iniciarPrueba("q∧p", ListModule.OfSeq(new[] { "p∧q" }));
        H premisa = p.getHipotesis().Head;
        // For q∧p, I∧ creates 1.2 with q and 1.1 with p, as the rule tests show for p∧q.
        p = HandlerPrueba.aplicarReglaBackward(p.getTree().Item1, ReglasProposicional.introAndBack, p);
        // Leaf 1.2 (q) receives p as the other conjunct, so its single child 1.2.1 has the
        // premise's formula p∧q.
        p = HandlerPrueba.aplicarReglaBackward(Buscar(p.getTree(), "1.2"), (n, t) => ReglasProposicional.elimAndBackIzq(ReglasTests.P("p"), n, t), p);
        // Leaf 1.1 (p) receives q on the right, so its child 1.1.1 is p∧q as well.
        p = HandlerPrueba.aplicarReglaBackward(Buscar(p.getTree(), "1.1"), (n, t) => ReglasProposicional.elimAndBackDer(ReglasTests.P("q"), n, t), p);
        Assert.False(HandlerPrueba.esPruebaCompleta(p.getTree()));
        // aplicarHipotesis returns a tree, not a proof. The second call therefore works on arbol,
        // which keeps the first closure.
        NTree<Nodo> arbol = HandlerPrueba.aplicarHipotesis(Buscar(p.getTree(), "1.2.1"), premisa, p.getTree());
        arbol = HandlerPrueba.aplicarHipotesis(Buscar(arbol, "1.1.1"), premisa, arbol);
        return HandlerPrueba.modificarArbolPrincipal(arbol, p);
    }

    [Fact]
    public void BackwardProofIsReportedComplete()
    {
        Prueba.Prueba p = ConmutarConjuncion();
        Assert.True(HandlerPrueba.esPruebaCompleta(p.getTree()));
        // Besides the whole-tree check, the root's own boolean flag (Item3) is set.
        Assert.True(p.getTree().Item1.Item3);
        // The statement is the premises, then ⊢, then the goal.
        Assert.Equal("p∧q ⊢ q∧p", HandlerPrueba.enunciadoPrueba(p));
    }

    [Fact]
    public void RulesAndHypothesesRefuseWrongTargets()
    {
        Prueba.Prueba p = HandlerPrueba.iniciarPrueba("p→p", FSharpList<string>.Empty);
        p = HandlerPrueba.aplicarReglaBackward(p.getTree().Item1, ReglasProposicional.introImplicaBack, p);
        // After I→ the root has a child, so a second backward rule on it is refused with the
        // message shown.
        Exception e = Assert.ThrowsAny<Exception>(() => HandlerPrueba.aplicarReglaBackward(p.getTree().Item1, ReglasProposicional.introImplicaBack, p));
        Assert.Equal("Para aplicar una regla backward debe seleccionarse una hoja del árbol principal", e.Message);
        Nodo hoja = Buscar(p.getTree(), "1.1");
        // Leaf 1.1 holds p, so a hypothesis with the formula q cannot close it.
        Assert.ThrowsAny<Exception>(() => HandlerPrueba.aplicarHipotesis(hoja, H.NewT(ReglasTests.P("q")), p.getTree()));
        // The leaf's own first hypothesis is the p that I→ discharged into it, and it closes the
        // leaf, which completes the proof.
        NTree<Nodo> cerrado = HandlerPrueba.aplicarHipotesis(hoja, hoja.Item2.Head, p.getTree());
        Assert.True(HandlerPrueba.esPruebaCompleta(cerrado));
        // A proof made with iniciarPrueba is not reported as a lemma.
        Assert.False(HandlerPrueba.esLema(p));
    }

    [Fact]
    public void ForwardSubProofIsJoinedOnlyWhereItsAssumptionIsAvailable()
    {
        // The goal is p, with an assumption p added as a forest sub-proof.
        Prueba.Prueba sinHipotesis = HandlerPrueba.iniciarPrueba("p", FSharpList<string>.Empty);
        sinHipotesis = HandlerPrueba.agregarSupuestoADerivacion(ReglasTests.P("p"), sinHipotesis);
        // Joining at the root fails because the assumption is not available there. The message
        // names the assumption as "p [H1]".
        Exception e = Assert.ThrowsAny<Exception>(() => HandlerPrueba.unirPruebas(sinHipotesis.getTree().Item1, HandlerPrueba.getSubPruebaEn(sinHipotesis, 0), sinHipotesis.getTree()));
        Assert.Contains("p [H1]", e.Message);
        Prueba.Prueba p = HandlerPrueba.iniciarPrueba("p→p", FSharpList<string>.Empty);
        p = HandlerPrueba.agregarSupuestoADerivacion(ReglasTests.P("p"), p);
        p = HandlerPrueba.aplicarReglaBackward(p.getTree().Item1, ReglasProposicional.introImplicaBack, p);
        // Leaf 1.1 has p discharged by I→, so the same kind of sub-proof is accepted there and
        // closes the proof.
        NTree<Nodo> unido = HandlerPrueba.unirPruebas(Buscar(p.getTree(), "1.1"), HandlerPrueba.getSubPruebaEn(p, 0), p.getTree());
        Assert.True(HandlerPrueba.esPruebaCompleta(unido));
    }

    [Fact]
    public void CancelledAssumptionLetsTheImplicationJoin()
    {
        Prueba.Prueba p = HandlerPrueba.iniciarPrueba("p→p", FSharpList<string>.Empty);
        p = HandlerPrueba.agregarSupuestoADerivacion(ReglasTests.P("p"), p);
        // Forward I→ with p turns sub-proof 0, the assumption p, into a derivation of p→p.
        p = HandlerPrueba.aplicarReglaForward(0, t => ReglasProposicional.introImpForw(ReglasTests.P("p"), t), p);
        NTree<Nodo> sub = HandlerPrueba.getSubPruebaEn(p, 0);
        // The assumption as it is listed on the sub-proof's root.
        H supuesto = sub.Item1.Item2.Head;
        // Cancelling at the child, the assumption leaf itself, is refused. Only the root that
        // derives p→p accepts it.
        Assert.ThrowsAny<Exception>(() => HandlerPrueba.cancelarHipotesis(sub.Item2.Head.Item1, supuesto, sub));
        NTree<Nodo> cancelado = HandlerPrueba.cancelarHipotesis(sub.Item1, supuesto, sub);
        // After cancellation the assumption becomes a D hypothesis that keeps the label H1, with
        // the boolean set to true.
        Assert.Equal(H.NewD(ReglasTests.P("p"), "H1", true), cancelado.Item1.Item2.Head);
        NTree<Nodo> unido = HandlerPrueba.unirPruebas(p.getTree().Item1, cancelado, p.getTree());
        Assert.True(HandlerPrueba.esPruebaCompleta(unido));
        // The joined sub-proof is renumbered into the main tree, so its root becomes 1.1 under
        // root 1.
        Assert.Equal("1.1", unido.Item2.Head.Item1.Item5);
        // Removing the only sub-proof leaves the forest empty.
        p = HandlerPrueba.eliminarSubPrueba(sub, p);
        Assert.True(p.getForest().IsEmpty);
    }
}
