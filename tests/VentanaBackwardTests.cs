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
public class VentanaBackwardTests : IDisposable
{
    internal readonly VentanaPrincipal ventana = new VentanaPrincipal();
    internal readonly Dialogos dialogos = new Dialogos();

    public VentanaBackwardTests()
    {
        ventana.Show();
        Application.DoEvents();
    }

    public void Dispose()
    {
        dialogos.Dispose();
        ventana.Dispose();
    }

    internal ControlArbol Principal { get { return Campo<ControlArbol>(ventana, "controlArbol1"); } }

    /// <summary>
    /// "Nueva prueba": the conclusion and premises typed in IngresoFormula, then confirmed.
    /// </summary>
    internal void NuevaPrueba(string conclusion, params string[] premisas)
    {
        dialogos.Responder(f =>
        {
            Campo<TextBox>(f, "textBoxFormula").Text = conclusion;
            for (int i = 0; i < premisas.Length; i++)
            {
                if (i > 0)
                    Campo<Button>(f, "buttonAddHip").PerformClick();
                ((TableLayoutPanel)Campo<TableLayoutPanel>(f, "tableLayoutPanel")).Controls[2 * (i == 0 ? 0 : i + 1) + 1].Text = premisas[i];
            }
            Aceptar(f);
        }, f => f.DialogResult = DialogResult.Yes);
        Click(ventana, "nuevaPruebaToolStripMenuItem_Click");
    }

    /// <summary>
    /// The Hipótesis rule on a leaf of the main tree, with the hypothesis picked in the list.
    /// </summary>
    internal void CerrarConHipotesis(string id, Hipotesis.Hipotesis h)
    {
        ClickEn(Principal, id);
        Click(ventana, "buttonHipotesis_Click");
        FormSeleccionFormula seleccion = Campo<FormSeleccionFormula>(ventana, "ventanaSeleccion");
        seleccion.Hipotesis = h;
        Aceptar(seleccion);
        Application.DoEvents();
    }

    internal Prueba.Prueba Prueba { get { return ventana.Prueba; } }

    [Fact]
    public void ConjunctionIsCommutedBackwardToTheEnd()
    {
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
        Hipotesis.Hipotesis premisa = Prueba.getHipotesis().Head;
        CerrarConHipotesis("1.2.1", premisa);
        Assert.False(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
        CerrarConHipotesis("1.1.1", premisa);
        Application.DoEvents();
        Assert.True(HandlerPrueba.esPruebaCompleta(Prueba.getTree()));
        Assert.Contains(dialogos.Mensajes, m => m.StartsWith("Prueba Completa!"));
    }
}
