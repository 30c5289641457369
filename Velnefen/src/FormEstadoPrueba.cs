/*
 * Read-only status window built on FormRegla, with neither a formula input nor a side choice. Its
 * description is the proof statement. It says whether the main tree is complete and lists the open
 * leaves, which a recursive walk collects. With no proof it shows only a message. Only Aceptar
 * remains, and the base Aplicar returns true, so Aceptar just closes the window.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Tree;

namespace Velnefen
{
    /// <summary>
    /// Muestra el enunciado de la prueba, si está completa y las hojas abiertas de su árbol
    /// principal.
    /// </summary>
    public class FormEstadoPrueba : FormRegla
    {
        private ListBox listBoxHojas;

        public FormEstadoPrueba(Prueba.Prueba prueba)
            : base("Estado de la prueba", prueba == null ? "No hay ninguna prueba en curso." : HandlerPrueba.enunciadoPrueba(prueba), "", false, false, Properties.Settings.Default.TopicoEstado)
        {
            // Cancel is hidden because nothing here can be applied or undone.
            this.buttonCancelar.Visible = false;
            // With no proof the description already says so, and the list is never created.
            if (prueba == null)
                return;
            this.labelDescripcion.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.labelOriginal.Text = HandlerPrueba.esPruebaCompleta(prueba.getTree())
                ? "La prueba está completa." : "Hojas abiertas del árbol principal:";
            // The label is moved up into the space of the hidden formula input.
            this.labelOriginal.Location = new Point(12, 44);
            this.listBoxHojas = new ListBox();
            this.listBoxHojas.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.listBoxHojas.Location = new Point(8, 70);
            this.listBoxHojas.Size = new Size(340, 130);
            this.Controls.Add(this.listBoxHojas);
            agregarHojasAbiertas(prueba.getTree());
        }

        private void agregarHojasAbiertas(NTree<NodoPrueba.NodoPrueba> t)
        {
            // A node is listed only when it has no children and esPruebaCompleta is false for it.
            // It is shown as its Id, a colon, two spaces and the node text.
            if (t.Item2.IsEmpty && !HandlerPrueba.esPruebaCompleta(t))
                this.listBoxHojas.Items.Add(t.Item1.Id() + ":  " + t.Item1);
            // Recursion visits every child in Item2 order, so leaves at any depth are listed in
            // depth-first, left-to-right order.
            foreach (NTree<NodoPrueba.NodoPrueba> hijo in t.Item2)
                agregarHojasAbiertas(hijo);
        }
    }
}
