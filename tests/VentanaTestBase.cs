using System;
using System.Linq;
using System.Windows.Forms;
using Velnefen;
using static Dialogos;

/// <summary>
/// The main window shown for a test, with the steps a user takes in it.
/// </summary>
public abstract class VentanaTestBase : IDisposable
{
    internal VentanaPrincipal ventana = new VentanaPrincipal();
    internal readonly Dialogos dialogos = new Dialogos();

    protected VentanaTestBase()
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
        if (Prueba != null)
            dialogos.Responder(f => f.DialogResult = DialogResult.OK);
        dialogos.Responder(f =>
        {
            Campo<TextBox>(f, "textBoxFormula").Text = conclusion;
            TableLayoutPanel tabla = Campo<TableLayoutPanel>(f, "tableLayoutPanel");
            for (int i = 0; i < premisas.Length; i++)
            {
                if (i > 0)
                    Campo<Button>(f, "buttonAddHip").PerformClick();
                tabla.GetControlFromPosition(1, i + 1).Text = premisas[i];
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

    internal string Regla(string id)
    {
        return Buscar(Prueba.getTree(), id).Item1.getRegla().ToString();
    }

    internal static Tree.NTree<NodoPrueba.NodoPrueba> Buscar(Tree.NTree<NodoPrueba.NodoPrueba> t, string id)
    {
        return t.Item1.Id() == id ? t : t.Item2.Select(h => Buscar(h, id)).FirstOrDefault(x => x != null);
    }

    internal void Regla(string id, string manejador, Action<Form> respuesta = null)
    {
        ClickEn(Principal, id);
        if (respuesta != null)
            dialogos.Responder(respuesta);
        Click(ventana, manejador);
    }

    internal System.Collections.Generic.List<ControlArbol> Bosque { get { return Campo<System.Collections.Generic.List<ControlArbol>>(ventana, "bosque"); } }

    /// <summary>
    /// A hypothesis dragged from the list and dropped on the proof panel.
    /// </summary>
    internal ControlArbol ArrastrarHipotesis(Hipotesis.Hipotesis h, int x, int y = 300)
    {
        Soltar(Campo<Panel>(ventana, "panelPruebas"), h, new System.Drawing.Point(x, y), "panelPruebas_DragDrop", ventana);
        return Bosque.Last();
    }

    /// <summary>
    /// "Agregar Hipótesis": a new assumption typed in FormIngresoSupuesto.
    /// </summary>
    internal ControlArbol AgregarSupuesto(string formula)
    {
        dialogos.Responder(f => { Escribir(f, formula); Aceptar(f); });
        Click(ventana, "buttonNuevaHip_Click");
        return Bosque.Last();
    }

    /// <summary>
    /// A sub-proof dragged onto a node of another tree.
    /// </summary>
    internal void Unir(ControlArbol subprueba, ControlArbol destino, string id)
    {
        Soltar(destino, subprueba, PuntoDe(destino, id));
    }

    /// <summary>
    /// The program closed and started again.
    /// </summary>
    internal void ReiniciarPrograma()
    {
        ventana.Dispose();
        ventana = new VentanaPrincipal();
        ventana.Show();
        Application.DoEvents();
    }

    /// <summary>
    /// "Guardar prueba...", with the file chosen in the save dialog.
    /// </summary>
    internal void Guardar(string archivo)
    {
        Campo<SaveFileDialog>(ventana, "guardarPrueba").FileName = archivo;
        dialogos.Responder(f => ElegirArchivo(f, "Save"));
        Click(ventana, "guardarPruebaToolStripMenuItem_Click");
    }

    /// <summary>
    /// "Cargar prueba...", with the file chosen in the open dialog; with a proof in course the
    /// window first asks whether to save it, and is told No.
    /// </summary>
    internal void Cargar(string archivo)
    {
        Campo<OpenFileDialog>(ventana, "abrirPrueba").FileName = archivo;
        if (Prueba != null)
            dialogos.Responder(f => f.DialogResult = DialogResult.No);
        dialogos.Responder(f => ElegirArchivo(f, "Open"));
        Click(ventana, "cargarPruebaToolStripMenuItem_Click");
    }

    /// <summary>
    /// Accepts the file that the program put in Mono's file dialog.
    /// </summary>
    private static void ElegirArchivo(Form dialogo, string boton)
    {
        dialogo.Controls.OfType<Button>().Single(b => b.Text == boton).PerformClick();
    }
}
