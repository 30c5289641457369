/*
 * Drives the main window through backward proofs as a user would. Each test starts a proof with
 * NuevaPrueba, selects nodes of the main tree by id, and clicks rule buttons through their handler
 * names. Answers for the dialogs a click opens are handed to dialogos before the click. The checks
 * read the proof tree and the messages the window showed. The assembly attribute stops the tests
 * from running in parallel, so each test runs one at a time.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velnefen;
using Xunit;
using static Dialogos;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// New proof, backward rules and the Hipótesis rule, through the main window as a user runs them.
/// </summary>
public class VentanaBackwardTests : VentanaTestBase
{
    [Fact]
    public void ConjunctionIsCommutedBackwardToTheEnd()
    {
        // The first argument is the conclusion and the rest are premises, so this proves q∧p from
        // the single premise p∧q.
        NuevaPrueba("q∧p", "p∧q");
        Assert.Equal("p∧q ⊢ q∧p", HandlerPrueba.enunciadoPrueba(Prueba));
        ClickEn(Principal, "1");
        Click(ventana, "buttonAndIntro_Click");
        ClickEn(Principal, "1.2");
        dialogos.Responder(f => { Escribir(f, "p"); Aceptar(f); });
        Click(ventana, "buttonAndElim_Click");
        ClickEn(Principal, "1.1");
        dialogos.Responder(f => { Escribir(f, "q"); Campo<RadioButton>(f, "radioDerecha").Checked = true; Aceptar(f); });
        Click(ventana, "buttonAndElim_Click");
        // The only premise, p∧q, is the head of the hypothesis list and is used to close both
        // leaves.
        Hipotesis.Hipotesis premisa = Prueba.getHipotesis().Head;
        CerrarConHipotesis("1.2.1", premisa);
        // With one leaf closed and the other still open, the proof is not yet complete; each leaf
        // needs its own Hipótesis step.
        Assert.False(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
        CerrarConHipotesis("1.1.1", premisa);
        // Lets the window process pending messages before completeness and the "Prueba Completa!"
        // message are checked.
        Application.DoEvents();
        Assert.True(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
        Assert.Contains(dialogos.Mensajes, m => m.StartsWith("Prueba Completa!"));
    }

    [Fact]
    public void EveryBackwardRuleBuildsItsSubgoalsFromTheWindow()
    {
        // The conclusion r has no premises, so the tree only grows and no leaf gets closed.
        NuevaPrueba("r");
        Regla("1", "buttonAbsElim_Click");
        Regla("1.1", "buttonNegElim_Click", f => { Escribir(f, "p∨q"); Aceptar(f); });
        Regla("1.1.1", "buttonOrIntro_Click", f => { Campo<RadioButton>(f, "radioDerecha").Checked = true; Aceptar(f); });
        Regla("1.1.2", "buttonNegIntro_Click");
        Regla("1.1.1.1", "buttonRAA_Click");
        Regla("1.1.2.1", "buttonOrElim_Click", f => { Escribir(f, "s"); Aceptar(f); Escribir(f, "s∨t"); Aceptar(f); });
        Regla("1.1.2.1.1", "buttonImpElim_Click", f => { Escribir(f, "u"); Aceptar(f); });
        Regla("1.1.2.1.1.1", "buttonImpIntro_Click");
        Regla("1.1.2.1.2", "buttonEqElim_Click", f => { Escribir(f, "v"); Aceptar(f); });
        Regla("1.1.2.1.2.1", "buttonEqIntro_Click");
        // The one-argument Regla overload reads the rule stored at each id, so the expected
        // symbols follow the order of the id list.
        Assert.Equal("E⊥ E¬ I∨ I¬ RAA E∨ E→ I→ E↔ I↔",
            string.Join(" ", new[] { "1", "1.1", "1.1.1", "1.1.2", "1.1.1.1", "1.1.2.1", "1.1.2.1.1", "1.1.2.1.1.1", "1.1.2.1.2", "1.1.2.1.2.1" }.Select(Regla)));
        Assert.Equal("q", Buscar(Prueba.getTree(), "1.1.1.1").Item1.getFormula().ToString());
        Assert.Equal("s∨t", Buscar(Prueba.getTree(), "1.1.2.1.1.1.1").Item1.ToString());
        // The node on which EqIntro was applied prints as ⊥↔v, which contains the v typed for
        // EqElim.
        Assert.Equal("⊥↔v", Buscar(Prueba.getTree(), "1.1.2.1.2.1").Item1.ToString());
        Assert.Contains(dialogos.Mensajes, m => m.Contains("debe ser una disyunción"));
    }

    [Fact]
    public void WrongTargetsShowTheProgramsMessagesAndChangeNothing()
    {
        NuevaPrueba("p∨q");
        // With no node selected, the rule only reports that a formula must be chosen.
        Click(ventana, "buttonAndIntro_Click");
        Assert.Contains("Debe seleccionarse una fórmula en el arbol", dialogos.Mensajes.Last());
        Regla("1", "buttonAndIntro_Click");
        Assert.Contains("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea ∧", dialogos.Mensajes.Last());
        Assert.True(Prueba.getTree().Item2.IsEmpty);
        Regla("1", "buttonOrIntro_Click", f => Aceptar(f));
        // After I∨ the root has one child and is no longer a leaf, so E→ is refused and the child
        // count stays 1.
        Regla("1", "buttonImpElim_Click");
        Assert.Contains("debe seleccionarse una hoja del árbol principal", dialogos.Mensajes.Last());
        Assert.Equal(1, Prueba.getTree().Item2.Length);
    }

    [Fact]
    public void EmptyConclusionKeepsTheNewProofDialogOpen()
    {
        bool abierta = false;
        // Presses Aceptar with no conclusion typed and records whether the dialog is still
        // visible. It then sets Cancel so that the dialog closes and the click returns.
        dialogos.Responder(f => { Aceptar(f); abierta = f.Visible; f.DialogResult = DialogResult.Cancel; });
        Click(ventana, "nuevaPruebaToolStripMenuItem_Click");
        Assert.True(abierta);
        // The dialog was cancelled, so no proof exists.
        Assert.Null(Prueba);
    }

    [Fact]
    public void ImplicationIsProvedBackwardWithItsHypothesis()
    {
        NuevaPrueba("p→p");
        Regla("1", "buttonImpIntro_Click");
        // The closing hypothesis comes from node 1.1's own list, not from the premises, because
        // the proof was started with none.
        CerrarConHipotesis("1.1", Buscar(Prueba.getTree(), "1.1").Item1.getHipotesis().Head);
        Assert.True(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
        Assert.Contains(dialogos.Mensajes, m => m.Contains("Felicitaciones! Prueba Finalizada."));
    }
}
