using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velnefen;

/// <summary>
/// Drives the program's windows in tests: answers each modal dialog as it opens (the queued
/// answer, or Aceptar/OK when none is queued) and records what the dialogs said, so no person is
/// needed at a modal dialog.
/// </summary>
public sealed class Dialogos : IDisposable
{
    private readonly Queue<Action<Form>> respuestas = new Queue<Action<Form>>();
    private readonly Dictionary<Form, DateTime> vistos = new Dictionary<Form, DateTime>();
    private readonly Timer timer = new Timer();
    public readonly List<string> Mensajes = new List<string>();

    public Dialogos()
    {
        timer.Interval = 50;
        timer.Tick += (s, e) => Revisar();
        timer.Start();
    }

    public void Responder(params Action<Form>[] acciones)
    {
        foreach (Action<Form> a in acciones)
            respuestas.Enqueue(a);
    }

    private void Revisar()
    {
        // A dialog that is shown again (Mono reuses a file dialog's form) is answered again.
        foreach (Form f in vistos.Keys.Where(f => !f.Visible).ToList())
            vistos.Remove(f);
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            if (!f.Modal || !f.Visible)
                continue;
            if (vistos.ContainsKey(f))
            {
                // A dialog that the test left waiting is closed, so a failing test cannot hang.
                if (DateTime.Now - vistos[f] > TimeSpan.FromSeconds(15))
                    f.DialogResult = DialogResult.Abort;
                continue;
            }
            vistos.Add(f, DateTime.Now);
            FieldInfo texto = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Mensajes.Add(f.Text + ": " + (texto != null ? texto.GetValue(f) : ""));
            Action<Form> accion = respuestas.Count > 0 ? respuestas.Dequeue() : (x => x.DialogResult = DialogResult.OK);
            f.BeginInvoke(new Action(() => accion(f)));
        }
    }

    public void Dispose()
    {
        timer.Dispose();
    }

    public static T Campo<T>(object o, string nombre)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance);
            if (f != null)
                return (T)f.GetValue(o);
        }
        throw new ArgumentException(nombre);
    }

    public static object Llamar(object o, string metodo, params object[] argumentos)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == metodo && x.GetParameters().Length == argumentos.Length);
            if (m != null)
                return m.Invoke(o, argumentos);
        }
        throw new ArgumentException(metodo);
    }

    /// <summary>
    /// A menu or button handler of the window, as a click runs it.
    /// </summary>
    public static void Click(Form ventana, string manejador)
    {
        Llamar(ventana, manejador, null, EventArgs.Empty);
        Application.DoEvents();
    }

    /// <summary>
    /// Types a formula into a form's ControlIngresoFormula.
    /// </summary>
    public static void Escribir(Form f, string formula)
    {
        ControlIngresoFormula c = Campo<ControlIngresoFormula>(f, "controlIngresoFormula");
        Campo<TextBox>(c, "textBoxFormula").Text = formula;
    }

    public static void Aceptar(Form f)
    {
        Campo<Button>(f, "buttonAceptar").PerformClick();
    }

    /// <summary>
    /// The point, in the control, where the node with this id is drawn.
    /// </summary>
    public static Point PuntoDe(ControlArbol c, string id)
    {
        foreach (object u in Campo<System.Collections.IList>(c, "_ubicaciones"))
        {
            NodoPrueba.NodoPrueba n = (NodoPrueba.NodoPrueba)u.GetType().GetField("Nodo").GetValue(u);
            Rectangle r = (Rectangle)u.GetType().GetField("Texto").GetValue(u);
            if (n.Id() == id)
                return new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
        }
        throw new ArgumentException(id);
    }

    /// <summary>
    /// A left click on a node of the control, as the mouse gives it.
    /// </summary>
    public static void ClickEn(ControlArbol c, string id)
    {
        Point p = PuntoDe(c, id);
        MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
        Llamar(c, "OnMouseDown", e);
        Llamar(c, "OnMouseUp", e);
        Llamar(c, "OnMouseClick", e);
        Application.DoEvents();
    }

    /// <summary>
    /// Drops data on a control at a point of that control, as a drag and drop ends.
    /// </summary>
    public static void Soltar(Control destino, object datos, Point enDestino, string manejador = "OnDragDrop", object receptor = null)
    {
        Point pantalla = destino.PointToScreen(enDestino);
        DragEventArgs e = new DragEventArgs(new DataObject(datos), 0, pantalla.X, pantalla.Y, DragDropEffects.Move, DragDropEffects.Move);
        if (receptor == null)
            Llamar(destino, manejador, e);
        else
            Llamar(receptor, manejador, destino, e);
        Application.DoEvents();
    }
}
