/*
 * Keeps _formula in step with the text box. Each change to the text reparses it, colours the box
 * and raises eventoFormula, and the symbol buttons change the text and so run the same path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velnefen
{
    /// <summary>
    /// Caja de texto para una fórmula con los botones de los símbolos, coloreada como en
    /// IngresoFormula: blanca vacía, verde si la fórmula es válida, roja si no.
    /// </summary>
    public class ControlIngresoFormula : UserControl
    {
        private TextBox textBoxFormula;
        private FlowLayoutPanel panelSimbolos;
        private Formula.Formula _formula;

        public event FormulaValueChanged eventoFormula;

        public ControlIngresoFormula()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// La fórmula ingresada, o null si el campo está vacío o no es una fórmula.
        /// </summary>
        public Formula.Formula Formula
        {
            get { return _formula; }
        }

        private void textBoxFormula_TextChanged(object sender, EventArgs e)
        {
            // Reset first, so that blank or unparsable text leaves null; eventoFormula is raised
            // on every change, with null in those cases.
            _formula = null;
            if (this.textBoxFormula.Text.Trim() == "")
                this.textBoxFormula.BackColor = Color.White;
            else
            {
                try
                {
                    // Any exception from the parser counts as invalid: the box turns red and
                    // _formula stays null.
                    _formula = ParseFormula.parseFormula(this.textBoxFormula.Text);
                    this.textBoxFormula.BackColor = Color.Green;
                }
                catch
                {
                    this.textBoxFormula.BackColor = Color.Red;
                }
            }
            if (eventoFormula != null)
                eventoFormula(_formula);
        }

        private void buttonSimbolo_Click(object sender, EventArgs e)
        {
            // As in IngresoFormula, the symbol is appended at the end and the caret moved past it.
            this.textBoxFormula.Text += ((Button)sender).Text;
            // Assigning Text has already reparsed through textBoxFormula_TextChanged; focus
            // returns to the box so that typing continues after the symbol.
            this.textBoxFormula.Focus();
            this.textBoxFormula.SelectionStart = this.textBoxFormula.TextLength;
        }

        private void InitializeComponent()
        {
            this.textBoxFormula = new TextBox();
            this.panelSimbolos = new FlowLayoutPanel();
            this.SuspendLayout();
            this.textBoxFormula.Font = new Font("Lucida Sans Unicode", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.textBoxFormula.Location = new Point(3, 3);
            this.textBoxFormula.Name = "textBoxFormula";
            this.textBoxFormula.Size = new Size(338, 32);
            this.textBoxFormula.TabIndex = 0;
            this.textBoxFormula.TextChanged += new EventHandler(this.textBoxFormula_TextChanged);
            this.panelSimbolos.Location = new Point(0, 42);
            this.panelSimbolos.Name = "panelSimbolos";
            this.panelSimbolos.Size = new Size(344, 36);
            foreach (string simbolo in new string[] { "∧", "∨", "→", "↔", "¬", "⊥", "(", ")" })
            {
                Button boton = new Button();
                boton.FlatStyle = FlatStyle.Flat;
                boton.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
                boton.Margin = new Padding(2);
                boton.Size = new Size(39, 29);
                boton.TabStop = false;
                boton.Text = simbolo;
                boton.UseVisualStyleBackColor = true;
                boton.Click += new EventHandler(this.buttonSimbolo_Click);
                this.panelSimbolos.Controls.Add(boton);
            }
            this.Controls.Add(this.textBoxFormula);
            this.Controls.Add(this.panelSimbolos);
            this.Name = "ControlIngresoFormula";
            this.Size = new Size(344, 81);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
