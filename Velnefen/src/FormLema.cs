/*
 * Dialog that offers saved proofs as lemmas. It reads metadata tuples from ProofDefaultDirectory,
 * keeps those whose Item1 is true, and lists them by Item2. On Aceptar it reads the proof named by
 * the selected tuple's Item3 into Lema. The null topic means the window has no help button.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Velnefen
{
    /// <summary>
    /// Lista por su enunciado las pruebas completas guardadas en ProofDefaultDirectory; Aceptar
    /// lee la elegida como lema.
    /// </summary>
    public class FormLema : FormRegla
    {
        private ListBox listBoxLemas;

        public FormLema()
            : base("Cargar Lema", "Seleccionar el lema a usar, entre las pruebas completas guardadas", "", false, false, null)
        {
            this.listBoxLemas = new ListBox();
            // Each list item is the whole tuple, and DisplayMember shows only its Item2 text.
            this.listBoxLemas.DisplayMember = "Item2";
            this.listBoxLemas.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.listBoxLemas.Location = new Point(8, 44);
            this.listBoxLemas.Size = new Size(340, 160);
            this.Controls.Add(this.listBoxLemas);
            // The Where filter keeps only entries whose Item1 is true.
            foreach (Tuple<bool, string, string> metadato in Program.Persistencia.ReadMetadata(Properties.Settings.Default.ProofDefaultDirectory).Where(m => m.Item1))
                this.listBoxLemas.Items.Add(metadato);
        }

        public Prueba.Prueba Lema { get; private set; }

        protected override bool Aplicar()
        {
            Tuple<bool, string, string> elegido = this.listBoxLemas.SelectedItem as Tuple<bool, string, string>;
            // If nothing is selected, Aceptar warns and keeps the window open.
            if (elegido == null)
            {
                MessageBox.Show("Debe seleccionarse un lema", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            // An exception from ReadLemma is caught by buttonAceptar_Click and shown, and the
            // window stays open.
            this.Lema = Program.Persistencia.ReadLemma(elegido.Item3);
            return true;
        }
    }
}
