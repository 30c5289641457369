/*
 * Drives sub-proofs in the panel beside the main tree. Each sub-proof is a ControlArbol made by
 * dragging a hypothesis (ArrastrarHipotesis) or by typing an assumption (AgregarSupuesto). Node
 * ids run H1, H2, … in creation order, and their children are named like H1.1. A forward rule is
 * applied by clicking a node and then a rule button. Modal rules take their answer from dialogos.
 * The window's owned rule forms instead stay open while a node in another sub-proof is clicked,
 * and then take Aceptar. Unir drops a sub-proof onto a node of another tree. getSubPruebaEn reads
 * a sub-proof by its forest index.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Velnefen;
using Xunit;
using static Dialogos;

/// <summary>
/// Sub-proofs: assumptions, forward rules, joining, cancelling and deleting, through the window.
/// </summary>
public class VentanaForwardTests : VentanaTestBase
{
    [Fact]
    public void ConjunctionIsCommutedForwardAndJoined()
    {
        NuevaPrueba("q∧p", "p∧q");
        Hipotesis.Hipotesis premisa = Prueba.getHipotesis().Head;
        // The same premise is dragged twice at different x positions, which gives two separate
        // trees, H1 and H2.
        ControlArbol izquierda = ArrastrarHipotesis(premisa, 40);
        ControlArbol derecha = ArrastrarHipotesis(premisa, 400);
        ClickEn(izquierda, "H1");
        dialogos.Responder(f => Aceptar(f));
        Click(ventana, "buttonAndElim_Click");
        ClickEn(derecha, "H2");
        dialogos.Responder(f => { Campo<RadioButton>(f, "radioDerecha").Checked = true; Aceptar(f); });
        Click(ventana, "buttonAndElim_Click");
        Assert.Equal("p", HandlerPrueba.getSubPruebaEn(Prueba, 0).Item1.ToString());
        Assert.Equal("q", HandlerPrueba.getSubPruebaEn(Prueba, 1).Item1.ToString());
        ClickEn(derecha, "H2.2");
        // The conjunction form stays open. Clicking H1.1 in the other tree supplies the second
        // conjunct, and radioDerecha puts it on the right, giving q∧p.
        Click(ventana, "buttonAndIntro_Click");
        FormIntroAndForw conjuncion = ventana.OwnedForms.OfType<FormIntroAndForw>().Single();
        ClickEn(izquierda, "H1.1");
        Campo<RadioButton>(conjuncion, "radioDerecha").Checked = true;
        Aceptar(conjuncion);
        // The result lands in the tree where the rule started, at index 1.
        Assert.Equal("q∧p", HandlerPrueba.getSubPruebaEn(Prueba, 1).Item1.ToString());
        // Dropping q∧p on leaf 1, whose goal is q∧p, finishes the proof.
        Unir(derecha, Principal, "1");
        Assert.True(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
        Assert.Contains(dialogos.Mensajes, m => m.Contains("Felicitaciones! Prueba Finalizada."));
    }

    [Fact]
    public void AssumptionIsDischargedByCancellingItThenJoined()
    {
        NuevaPrueba("p→p", "q");
        ControlArbol supuesto = AgregarSupuesto("p");
        ClickEn(supuesto, "H1");
        dialogos.Responder(f => { Escribir(f, "p"); Aceptar(f); });
        Click(ventana, "buttonImpIntro_Click");
        // The join is refused with "no está disponible" while the assumption p is still open.
        Unir(supuesto, Principal, "1");
        Assert.Contains("no está disponible", dialogos.Mensajes.Last());
        ClickEn(supuesto, "H1.1");
        // The first context-menu item starts cancelling an assumption through the window's
        // ventanaSeleccion form.
        supuesto.ContextMenuStrip.Items[0].PerformClick();
        ListBox lista = Campo<ListBox>(ventana, "listBox1");
        FormSeleccionFormula cancelacion = Campo<FormSeleccionFormula>(ventana, "ventanaSeleccion");
        // List item 1 is not an assumption, so the cancellation is refused. The hypothesis group
        // stays enabled so that another choice can be made.
        cancelacion.Hipotesis = (Hipotesis.Hipotesis)lista.Items[1];
        Aceptar(cancelacion);
        Assert.Contains("Sólo puede cancelarse un supuesto", dialogos.Mensajes.Last());
        Assert.True(Campo<GroupBox>(ventana, "groupBoxHipotesis").Enabled);
        cancelacion.Hipotesis = (Hipotesis.Hipotesis)lista.Items[0];
        Aceptar(cancelacion);
        // After item 0 is cancelled, the root's first hypothesis is marked IsD. The joined
        // messages serve as the failure text.
        Assert.True(HandlerPrueba.getSubPruebaEn(Prueba, 0).Item1.getHipotesis().Head.IsD, string.Join("|", dialogos.Mensajes));
        Unir(supuesto, Principal, "1");
        Assert.True(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
    }

    [Fact]
    public void ForwardRuleStillAppliesAfterAnotherSubProofIsDeleted()
    {
        NuevaPrueba("s");
        ControlArbol primero = AgregarSupuesto("r");
        ControlArbol segundo = AgregarSupuesto("s∧t");
        ClickEn(primero, "H1");
        // The second context-menu item deletes a sub-proof. The forest shrinks to one entry, and
        // the remaining control's TreeIndex drops from 1 to 0 while its node keeps the id H2.
        primero.ContextMenuStrip.Items[1].PerformClick();
        Assert.Equal(1, Prueba.getForest().Length);
        Assert.Equal(0, segundo.TreeIndex);
        ClickEn(segundo, "H2");
        dialogos.Responder(f => Aceptar(f));
        Click(ventana, "buttonAndElim_Click");
        Assert.Equal("s", HandlerPrueba.getSubPruebaEn(Prueba, 0).Item1.ToString());
        // The rule reaches the shifted tree: both the forest entry at 0 and the control's own copy
        // show s.
        Assert.Equal("s", segundo.ArbolDerivacion.Item1.ToString());
    }

    [Fact]
    public void UndoAfterADeletionRestoresTheBoxTheChangeWasMadeOn()
    {
        NuevaPrueba("s");
        ControlArbol primero = AgregarSupuesto("r∧u");
        ControlArbol segundo = AgregarSupuesto("s∧t");
        Forward(primero, "buttonAndElim_Click", f => Aceptar(f));
        Forward(segundo, "buttonAndElim_Click", f => Aceptar(f));
        primero.ContextMenuStrip.Items[1].PerformClick();
        // After primero is deleted, undo restores segundo, now at index 0, to s∧t in both the
        // forest and its control.
        Click(ventana, "toolStripButtonUndo_Click");
        Assert.Equal("s∧t", Raiz(segundo).ToString());
        Assert.Equal("s∧t", segundo.ArbolDerivacion.Item1.ToString());
        Click(ventana, "toolStripButtonUndo_Click");
        // A second undo has nothing left to revert and reports so.
        Assert.Contains("No hay más cambios para deshacer", dialogos.Mensajes.Last());
    }

    [Fact]
    public void NonModalRulesTakeTheClickedSubProofs()
    {
        // The conclusion is r, with premises p∨q, p→r and q→r, in list order.
        NuevaPrueba("r", "p∨q", "p→r", "q→r");
        var premisas = Prueba.getHipotesis().ToList();
        ControlArbol disyuncion = ArrastrarHipotesis(premisas[0], 20);
        ControlArbol casoP = AgregarSupuesto("p");
        ControlArbol casoQ = AgregarSupuesto("q");
        ControlArbol pr = ArrastrarHipotesis(premisas[1], 250);
        ControlArbol qr = ArrastrarHipotesis(premisas[2], 500);
        ClickEn(pr, "H4");
        Click(ventana, "buttonImpElim_Click");
        ClickEn(casoP, "H2");
        Aceptar(ventana.OwnedForms.OfType<FormElimImpForw>().Single());
        ClickEn(qr, "H5");
        Click(ventana, "buttonImpElim_Click");
        ClickEn(casoQ, "H3");
        Aceptar(ventana.OwnedForms.OfType<FormElimImpForw>().Single());
        Assert.Equal("r", pr.ArbolDerivacion.Item1.ToString());
        ClickEn(disyuncion, "H1");
        Click(ventana, "buttonOrElim_Click");
        FormElimOrForw casos = ventana.OwnedForms.OfType<FormElimOrForw>().Single();
        ClickEn(pr, "H4.2");
        // The first Aceptar opens a dialog that is answered OK. The window then asks for the
        // "segundo caso", which is taken from qr.
        dialogos.Responder(f => f.DialogResult = DialogResult.OK);
        Aceptar(casos);
        Assert.Contains("segundo caso", dialogos.Mensajes.Last());
        ClickEn(qr, "H5.2");
        Aceptar(casos);
        // The E∨ conclusion r lands in tree 0, the disjunction's tree, so that tree is the one
        // joined to the main tree.
        NodoPrueba.NodoPrueba raiz = HandlerPrueba.getSubPruebaEn(Prueba, 0).Item1;
        Assert.Equal("r", raiz.ToString());
        Assert.Equal("E∨", raiz.getRegla().ToString());
        Unir(disyuncion, Principal, "1");
        Assert.True(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
    }

    /// <summary>
    /// Reads the root through the control's current TreeIndex, so it follows index shifts after
    /// deletions.
    /// </summary>
    private NodoPrueba.NodoPrueba Raiz(ControlArbol c)
    {
        return HandlerPrueba.getSubPruebaEn(Prueba, c.TreeIndex).Item1;
    }

    /// <summary>
    /// Selects the control's root by its current id, hands the dialog answer to dialogos, and then
    /// clicks the rule.
    /// </summary>
    private void Forward(ControlArbol c, string manejador, Action<Form> respuesta)
    {
        ClickEn(c, Raiz(c).Id());
        dialogos.Responder(respuesta);
        Click(ventana, manejador);
    }

    /// <summary>
    /// For rules whose form stays open: the root of c starts the rule, and the root of otra is
    /// clicked as the second sub-proof. radioDerecha is always set, to false unless derecha is
    /// passed.
    /// </summary>
    private void NoModal<T>(ControlArbol c, string manejador, ControlArbol otra, bool derecha = false) where T : FormReglaForward
    {
        ClickEn(c, Raiz(c).Id());
        Click(ventana, manejador);
        T form = ventana.OwnedForms.OfType<T>().Single();
        ClickEn(otra, Raiz(otra).Id());
        Campo<RadioButton>(form, "radioDerecha").Checked = derecha;
        Aceptar(form);
    }

    [Fact]
    public void EveryOtherForwardRuleBuildsItsConclusionFromTheWindow()
    {
        // premisas[0] is p, [1] is ¬p and [2] is p↔q, so each new tree below starts from one of
        // them.
        NuevaPrueba("x", "p", "¬p", "p↔q");
        var premisas = Prueba.getHipotesis().ToList();
        ControlArbol disyuncion = ArrastrarHipotesis(premisas[0], 10);
        Forward(disyuncion, "buttonOrIntro_Click", f => { Escribir(f, "r"); Aceptar(f); });
        ControlArbol equivalencia = ArrastrarHipotesis(premisas[2], 120);
        Forward(equivalencia, "buttonEqElim_Click", f => Aceptar(f));
        ControlArbol absurdo = ArrastrarHipotesis(premisas[0], 230);
        NoModal<FormElimNotForw>(absurdo, "buttonNegElim_Click", ArrastrarHipotesis(premisas[1], 340));
        Forward(absurdo, "buttonNegIntro_Click", f => { Escribir(f, "¬p"); Aceptar(f); });
        ControlArbol reduccion = ArrastrarHipotesis(premisas[0], 450);
        NoModal<FormElimNotForw>(reduccion, "buttonNegElim_Click", ArrastrarHipotesis(premisas[1], 560));
        Forward(reduccion, "buttonRAA_Click", f => { Escribir(f, "p"); Aceptar(f); });
        ControlArbol exFalso = ArrastrarHipotesis(premisas[0], 670);
        ClickEn(exFalso, "H7");
        Click(ventana, "buttonNegElim_Click");
        Aceptar(ventana.OwnedForms.OfType<FormElimNotForw>().Single());
        Forward(exFalso, "buttonAbsElim_Click", f => { Escribir(f, "s"); Aceptar(f); });
        // The y value of 450 puts these two trees in a second row below the others.
        ControlArbol bicondicional = ArrastrarHipotesis(premisas[0], 10, 450);
        NoModal<FormIntroEqForw>(bicondicional, "buttonEqIntro_Click", ArrastrarHipotesis(premisas[1], 200, 450), true);
        // Each root is printed with its rule, in the order the trees were built.
        Assert.Equal("p∨r I∨|p→q E↔|¬p I¬|p RAA|s E⊥|p↔¬p I↔",
            string.Join("|", new[] { disyuncion, equivalencia, absurdo, reduccion, exFalso, bicondicional }.Select(c => Raiz(c) + " " + Raiz(c).getRegla())));
        Unir(ArrastrarHipotesis(premisas[1], 10), exFalso, "H7.2");
        // Filling H7.2 with ¬p makes the exFalso sub-proof complete on its own.
        Assert.True(HandlerPrueba.esPruebaCompleta(HandlerPrueba.getSubPruebaEn(Prueba, exFalso.TreeIndex)));
        // Dropping the control itself on the panel moves it, so its Left no longer equals 670.
        Soltar(Campo<Panel>(ventana, "panelPruebas"), exFalso, new System.Drawing.Point(500, 150), "panelPruebas_DragDrop", ventana);
        Assert.NotEqual(670, exFalso.Left);
    }
}
