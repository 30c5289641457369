/*
 * Drives the main window through the helpers of VentanaTestBase, while Dialogos answers each modal
 * dialog with the queued action or with OK. The tests save and reload half-finished proofs, bring
 * in a saved lemma, read the proof state window, step back through undo, and restart. A final test
 * sets the installer's context directly. Answers are queued with Responder before the click that
 * opens the dialog, because the dialog blocks inside Click.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velnefen;
using Xunit;
using static Dialogos;

/// <summary>
/// Saving, loading, lemmas, the proof state, undo, restart, help and the installer.
/// </summary>
public class VentanaArchivosTests : VentanaTestBase
{
    /// <summary>
    /// A separate file per instance, deleted in a finally block even when the test fails.
    /// </summary>
    private readonly string archivo = Path.Combine(Path.GetTempPath(), "velnefen-" + Guid.NewGuid() + ".pdn");

    /// <summary>
    /// Starts q∧p with the premise p∧q, applies I∧ at the root, drags the premise into a forest
    /// box, selects H1, and runs E∧ with the right-hand option chosen in its modal dialog.
    /// </summary>
    private void ConjuncionConSubprueba()
    {
        NuevaPrueba("q∧p", "p∧q");
        Regla("1", "buttonAndIntro_Click");
        ControlArbol sub = ArrastrarHipotesis(Prueba.getHipotesis().Head, 300);
        ClickEn(sub, "H1");
        dialogos.Responder(f => { Campo<RadioButton>(f, "radioDerecha").Checked = true; Aceptar(f); });
        Click(ventana, "buttonAndElim_Click");
    }

    [Fact]
    public void HalfProofIsSavedLoadedInBothBranchesAndFinished()
    {
        try
        {
            ConjuncionConSubprueba();
            // Dialogos records each message box as "title: text", which is the text checked next.
            Guardar(archivo);
            Assert.Contains("Guardado con éxito!!!: La prueba fue guardada con éxito", dialogos.Mensajes);
            // Loading after a restart shows that the forest box comes from the file and not from
            // state left in memory.
            ReiniciarPrograma();
            Cargar(archivo);
            Assert.Equal("H1.2", Bosque.Single().ArbolDerivacion.Item1.Id());
            // Restarting a loaded proof keeps its sub-proof, with the root still H1.2.
            Click(ventana, "toolStripButtonReiniciar_Click");
            Assert.Equal("H1.2", Bosque.Single().ArbolDerivacion.Item1.Id());
            ClickEn(Bosque.Single(), "H1.2");
            // The second item of the box's context menu removes the selected sub-proof, as the
            // empty forest below shows.
            Bosque.Single().ContextMenuStrip.Items[1].PerformClick();
            Assert.True(Prueba.getForest().IsEmpty);
            Cargar(archivo);
            Assert.Equal(1, Prueba.getForest().Length);
            // The reloaded box is joined onto leaf 1.2, and 1.1 is then finished by a backward E∧
            // and the premise.
            Unir(Bosque.Single(), Principal, "1.2");
            Regla("1.1", "buttonAndElim_Click", f => { Escribir(f, "q"); Campo<RadioButton>(f, "radioDerecha").Checked = true; Aceptar(f); });
            CerrarConHipotesis("1.1.1", Prueba.getHipotesis().Head);
            Assert.True(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
        }
        finally
        {
            File.Delete(archivo);
        }
    }

    [Fact]
    public void SavedLemmaClosesAnInstanceOfIt()
    {
        // The test host does not read Velnefen.exe.config, so the proof folder is set as it sets it.
        System.Configuration.ApplicationSettingsBase ajustes = (System.Configuration.ApplicationSettingsBase)Type.GetType("Velnefen.Properties.Settings, Velnefen").GetProperty("Default").GetValue(null);
        string carpeta = Path.Combine(Path.GetTempPath(), "velnefen-" + Guid.NewGuid());
        Directory.CreateDirectory(carpeta);
        ajustes["ProofDefaultDirectory"] = carpeta;
        string lema = Path.Combine(carpeta, "lema.pdn");
        try
        {
            NuevaPrueba("A→A");
            Regla("1", "buttonImpIntro_Click");
            // The leaf closes with the hypothesis A that I→ discharged into it.
            CerrarConHipotesis("1.1", Buscar(Prueba.getTree(), "1.1").Item1.getHipotesis().Head);
            new XMLPersister.XMLProofHandler().WriteProof(Prueba, lema);
            // I∧ on (p→p)∧q leaves 1.2 with p→p and 1.1 with q.
            NuevaPrueba("(p→p)∧q", "q");
            Regla("1", "buttonAndIntro_Click");
            // The lemma dialog lists metadata tuples, and the one whose path is the saved file is
            // selected.
            dialogos.Responder(f =>
            {
                ListBox lemas = (ListBox)f.Controls.OfType<ListBox>().Single();
                lemas.SelectedItem = lemas.Items.Cast<Tuple<bool, string, string>>().Single(m => m.Item3 == lema);
                Aceptar(f);
            });
            Click(ventana, "toolStripButtonLema_Click");
            // If no box appeared, the recorded dialog messages become the failure text.
            Assert.True(Bosque.Count == 1, string.Join("|", dialogos.Mensajes));
            ControlArbol control = Bosque.Single();
            // The box shows the lemma as saved, with its metavariable not yet instantiated.
            Assert.Equal("A→A", control.ArbolDerivacion.Item1.ToString());
            // Joining onto 1.2 instantiates A as p.
            Unir(control, Principal, "1.2");
            CerrarConHipotesis("1.1", Prueba.getHipotesis().Head);
            Assert.True(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
            NodoPrueba.NodoPrueba hoja = Buscar(Prueba.getTree(), "1.2.1").Item1;
            // The discharged assumption now carries the id of the node it was joined onto, 1.2,
            // and closes the leaf under it.
            Assert.Equal("p [1.2]", hoja.getHipotesis().Head.ToString());
            Assert.Equal(global::Regla.Regla.NewHip(hoja.getHipotesis().Head), hoja.getRegla());
        }
        finally
        {
            Directory.Delete(carpeta, true);
        }
    }

    [Fact]
    public void StateWindowListsTheOpenLeaves()
    {
        string descripcion = null;
        // With no proof in progress, the state window still opens and says so.
        dialogos.Responder(f => { descripcion = Campo<Label>(f, "labelDescripcion").Text; Aceptar(f); });
        Click(ventana, "estadoDeLaPruebaToolStripMenuItem_Click");
        Assert.Equal("No hay ninguna prueba en curso.", descripcion);
        NuevaPrueba("q∧p", "p∧q");
        Regla("1", "buttonAndIntro_Click");
        string[] hojas = null;
        dialogos.Responder(f => { descripcion = Campo<Label>(f, "labelDescripcion").Text; hojas = Campo<ListBox>(f, "listBoxHojas").Items.Cast<string>().ToArray(); Aceptar(f); });
        Click(ventana, "estadoDeLaPruebaToolStripMenuItem_Click");
        Assert.Equal("p∧q ⊢ q∧p", descripcion);
        // Each open leaf is listed as "id:  formula", 1.2 before 1.1 as I∧ orders them.
        Assert.Equal(new[] { "1.2:  q", "1.1:  p" }, hojas);
    }

    [Fact]
    public void UndoRestoresEachKindOfChangeAndRestartReturnsToTheStart()
    {
        ConjuncionConSubprueba();
        ControlArbol sub = Bosque.Single();
        // Each undo below goes back one step: the join, then the forest E∧, after which the box
        // shows H1 again, then the main tree back to no children, and finally a message that
        // nothing is left.
        Unir(sub, Principal, "1.2");
        Assert.False(Buscar(Prueba.getTree(), "1.2").Item2.IsEmpty);
        Click(ventana, "toolStripButtonUndo_Click");
        Assert.True(Buscar(Prueba.getTree(), "1.2").Item2.IsEmpty);
        Click(ventana, "toolStripButtonUndo_Click");
        Assert.Equal("H1", HandlerPrueba.getSubPruebaEn(Prueba, 0).Item1.Id());
        Assert.Equal("H1", sub.ArbolDerivacion.Item1.Id());
        Click(ventana, "toolStripButtonUndo_Click");
        Assert.True(Prueba.getTree().Item2.IsEmpty);
        Click(ventana, "toolStripButtonUndo_Click");
        Assert.Contains("No hay más cambios para deshacer", dialogos.Mensajes.Last());
        Regla("1", "buttonAndIntro_Click");
        // Restart empties both the main tree and its control and removes every forest box.
        Click(ventana, "toolStripButtonReiniciar_Click");
        Assert.True(Prueba.getTree().Item2.IsEmpty);
        Assert.True(Principal.ArbolDerivacion.Item2.IsEmpty);
        Assert.Empty(Bosque);
        // A join onto a box made by "Agregar Hipótesis" is undone alone; the rule before it stays.
        ControlArbol supuesto = AgregarSupuesto("(p∧q)→r");
        ClickEn(supuesto, "H1");
        Click(ventana, "buttonImpElim_Click");
        // The E→ window is an owned non-modal form, which Dialogos does not answer, so it is
        // accepted directly.
        Aceptar(ventana.OwnedForms.OfType<FormElimImpForw>().Single());
        // The premise dragged into the forest is joined onto H1.1, the open node that E→ created,
        // which closes it as Hip.
        Unir(ArrastrarHipotesis(Prueba.getHipotesis().Head, 300), supuesto, "H1.1");
        Assert.Equal("Hip", Buscar(HandlerPrueba.getSubPruebaEn(Prueba, 0), "H1.1").Item1.getRegla().ToString());
        Click(ventana, "toolStripButtonUndo_Click");
        Assert.Equal("E→", HandlerPrueba.getSubPruebaEn(Prueba, 0).Item1.getRegla().ToString());
        // After undo, E→ is still at the box's root, and H1.1 is open again with an empty rule
        // text.
        Assert.Equal("", Buscar(HandlerPrueba.getSubPruebaEn(Prueba, 0), "H1.1").Item1.getRegla().ToString());
    }

    [Fact]
    public void InstallerReadsTargetDir()
    {
        InstaladorVelnefen instalador = new InstaladorVelnefen();
        // With no Context set, Install leaves the static TargetDir null.
        instalador.Install(new Hashtable());
        Assert.Null(InstaladorVelnefen.TargetDir);
        instalador.Context = new InstallContext();
        // The TargetDir parameter of the installer context is what ends up in TargetDir.
        instalador.Context.Parameters["TargetDir"] = "/opt/Velnefen";
        instalador.Install(new Hashtable());
        Assert.Equal("/opt/Velnefen", InstaladorVelnefen.TargetDir);
    }
}
