/*
 * Dialog that asks for the formula missing from a biconditional and which side of ↔ it goes on,
 * shows a preview, and returns a rule call for the caller to apply. The constructor shows the
 * node's formula. The formula-entry event and both radio handlers rebuild the preview from the
 * same three labels. On Aceptar with a valid formula, the formula is captured in a closure calling
 * ReglasProposicional.elimEqBackDer or elimEqBackIzq. The caller reads Funcion after
 * DialogResult.OK; it stays null otherwise.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using static Tree;

using ReglasProposicional = PrisaNex.ReglasProposicional;


namespace Velnefen
{
  public class FormElimEqBack : Form
  {
      private NodoPrueba.NodoPrueba _nodo;
      /// <summary>
      /// Stays null until Aceptar succeeds; takes a node and a tree and returns the tree produced
      /// by the chosen rule.
      /// </summary>
      private Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> _funcion;
      private System.ComponentModel.IContainer components;
      private Label labelDescripcion;
      private ControlIngresoFormula controlIngresoFormula;
      private RadioButton radioDerecha;
      private RadioButton radioIzquierda;
      private Button buttonAceptar;
      private Button buttonCancelar;
      private Label labelOriginal;
      private Label labelResultado;
      private Label labelElegido;
      private TableLayoutPanel tableLayoutPanel1;
      /// <summary>
      /// Leaves _nodo null and subscribes to no events, so the preview labels keep their designer
      /// text.
      /// </summary>
      public FormElimEqBack()
      {
        this._nodo = null;
        this._funcion = null;
        this.InitializeComponent();
      }

      public FormElimEqBack(NodoPrueba.NodoPrueba nodo)
      {
        this._nodo = nodo;
        this._funcion = null;
        this.InitializeComponent();
        this.labelOriginal.Text = this._nodo.getFormula().ToString();
        this.labelResultado.Text = "   ???   ";
        this.labelElegido.Text = "   ???   ";
        // Subscriptions come after InitializeComponent because the controls are created there.
        this.controlIngresoFormula.eventoFormula += new FormulaValueChanged(this.controlIngresoFormula_eventoFormula);
        this.tableLayoutPanel1.CellPaint += new TableLayoutCellPaintEventHandler(tableLayoutPanel1_CellPaint);
      }

        void tableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            // CellPaint fires per cell, so drawing on each row-1 cell's top edge gives one line
            // across the table between the result row and the original formula.
            if (e.Row == 1)
            {
                Pen pen = new Pen(Color.Black, 1F);
                pen.DashStyle = DashStyle.Solid;
                Point pt1 = new Point(e.CellBounds.Left, e.CellBounds.Top);
                Point pt2 = new Point(e.CellBounds.Right, e.CellBounds.Top);
                e.Graphics.DrawLine(pen, pt1, pt2);
                pen.Dispose();
            }
        }


        private void controlIngresoFormula_eventoFormula(Formula.Formula f)
        {
            if (f != null)
            {
                if (this.radioDerecha.Checked)
                {
                    // Example: original "p", entered "q": Derecha gives "p↔q", Izquierda gives
                    // "q↔p".
                    this.labelResultado.Text = this.labelOriginal.Text + "↔" + f.ToString();
                }
                else if (this.radioIzquierda.Checked)
                {
                    this.labelResultado.Text = f.ToString() + "↔" + this.labelOriginal.Text;
                }
                this.labelElegido.Text = f.ToString();

            }
            else
            {
                // A null formula means the entry is not a valid formula, so both previews reset to
                // the placeholder.
                this.labelResultado.Text = "   ???   ";
                this.labelElegido.Text = "   ???   ";
            }
        }

      public Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion
      {
        get
        {
          return this._funcion;
        }
      }

      private void radioDerecha_CheckedChanged(object sender, EventArgs e)
      {
        // CheckedChanged also fires on the button being unchecked; returning there avoids
        // rebuilding the preview twice per switch.
        if (!((RadioButton) sender).Checked)
          return;
        if (this.controlIngresoFormula.Formula != null)
        {
            this.labelResultado.Text = this.labelOriginal.Text + "↔" + this.controlIngresoFormula.Formula.ToString();
        }
        else
        {
            this.labelResultado.Text = "   ???   ";
        }
      }

      private void radioIzquierda_CheckedChanged(object sender, EventArgs e)
      {
        if (!((RadioButton) sender).Checked)
          return;
        if (this.controlIngresoFormula.Formula != null)
        {
            this.labelResultado.Text = this.controlIngresoFormula.Formula.ToString() + "↔" + this.labelOriginal.Text;
        }
        else
        {
            this.labelResultado.Text = "   ???   ";
        }
      }

      private void buttonAceptar_Click(object sender, EventArgs e)
      {
        if (this.controlIngresoFormula.Formula != null)
        {
          Formula.Formula formula = this.controlIngresoFormula.Formula;
          Func<Formula.Formula, Func<NodoPrueba.NodoPrueba, NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>>> func = null;
          // radioDerecha starts checked, so one branch applies unless both are cleared.
          if (this.radioDerecha.Checked)
            func = form => (n, a) => ReglasProposicional.elimEqBackDer(form, n, a);
          else if (this.radioIzquierda.Checked)
            func = form => (n, a) => ReglasProposicional.elimEqBackIzq(form, n, a);
          // The closure is built over the formula read here, so later edits in the entry control
          // do not change the returned function.
          this._funcion = func(formula);
          this.DialogResult = DialogResult.OK;
          this.Close();
        }
        else
        {
            // An invalid entry keeps the dialog open with Funcion unchanged.
            MessageBox.Show("La fórmula ingresada no es válida", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }

      private void buttonCancelar_Click(object sender, EventArgs e)
      {
        // buttonCancelar is also the form's CancelButton, so Escape takes this path too.
        this.DialogResult = DialogResult.Cancel;
        this.Close();
      }

      private void FormElimEqBack_HelpButtonClicked(object sender, CancelEventArgs e)
      {
        try
        {
          // Opens the help topic whose file and id come from application settings; any failure is
          // shown in a message box instead of propagating.
          Help.ShowHelp(this, Properties.Settings.Default.HelpFileLocation, HelpNavigator.TopicId, Properties.Settings.Default.TopicoEEqB);
        }
        catch (Exception ex)
        {
          MessageBox.Show("Ocurrió un error al abrir el archivo de ayuda:" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }

      protected override void Dispose(bool disposing)
      {
        if (disposing && this.components != null)
          this.components.Dispose();
        base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
        this.labelDescripcion = new Label();
        this.radioDerecha = new RadioButton();
        this.radioIzquierda = new RadioButton();
        this.buttonAceptar = new Button();
        this.buttonCancelar = new Button();
        this.labelOriginal = new Label();
        this.labelResultado = new Label();
        this.labelElegido = new Label();
        this.tableLayoutPanel1 = new TableLayoutPanel();
        this.controlIngresoFormula = new ControlIngresoFormula();
        this.tableLayoutPanel1.SuspendLayout();
        this.SuspendLayout();
        this.labelDescripcion.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.labelDescripcion.Location = new Point(6, 6);
        this.labelDescripcion.Name = "labelDescripcion";
        this.labelDescripcion.Size = new Size(350, 37);
        this.labelDescripcion.TabIndex = 0;
        this.labelDescripcion.Text = "Ingresar la fórmula faltante y su posicion en relación al operador ↔";
        this.radioDerecha.AutoSize = true;
        this.radioDerecha.Checked = true;
        this.radioDerecha.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.radioDerecha.Location = new Point(12, 114);
        this.radioDerecha.Name = "radioDerecha";
        this.radioDerecha.Size = new Size(69, 19);
        this.radioDerecha.TabIndex = 3;
        this.radioDerecha.TabStop = true;
        this.radioDerecha.Text = "Derecha";
        this.radioDerecha.UseVisualStyleBackColor = true;
        this.radioDerecha.CheckedChanged += new EventHandler(this.radioDerecha_CheckedChanged);
        this.radioIzquierda.AutoSize = true;
        this.radioIzquierda.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.radioIzquierda.Location = new Point(102, 114);
        this.radioIzquierda.Name = "radioIzquierda";
        this.radioIzquierda.Size = new Size(75, 19);
        this.radioIzquierda.TabIndex = 4;
        this.radioIzquierda.Text = "Izquierda";
        this.radioIzquierda.UseVisualStyleBackColor = true;
        this.radioIzquierda.CheckedChanged += new EventHandler(this.radioIzquierda_CheckedChanged);
        this.buttonAceptar.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.buttonAceptar.Location = new Point(188, 203);
        this.buttonAceptar.Name = "buttonAceptar";
        this.buttonAceptar.Size = new Size(75, 25);
        this.buttonAceptar.TabIndex = 5;
        this.buttonAceptar.Text = "Aceptar";
        this.buttonAceptar.UseVisualStyleBackColor = true;
        this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
        this.buttonCancelar.DialogResult = DialogResult.Cancel;
        this.buttonCancelar.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.buttonCancelar.Location = new Point(269, 203);
        this.buttonCancelar.Name = "buttonCancelar";
        this.buttonCancelar.Size = new Size(75, 25);
        this.buttonCancelar.TabIndex = 6;
        this.buttonCancelar.Text = "Cancelar";
        this.buttonCancelar.UseVisualStyleBackColor = true;
        this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
        this.labelOriginal.AutoSize = true;
        this.labelOriginal.Dock = DockStyle.Bottom;
        this.labelOriginal.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.labelOriginal.Location = new Point(55, 34);
        this.labelOriginal.Name = "labelOriginal";
        this.labelOriginal.Size = new Size(46, 16);
        this.labelOriginal.TabIndex = 7;
        this.labelOriginal.Text = "label2";
        this.labelOriginal.TextAlign = ContentAlignment.BottomCenter;
        this.labelResultado.AutoSize = true;
        this.labelResultado.Dock = DockStyle.Fill;
        this.labelResultado.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.labelResultado.Location = new Point(3, 0);
        this.labelResultado.Name = "labelResultado";
        this.labelResultado.Size = new Size(46, 25);
        this.labelResultado.TabIndex = 8;
        this.labelResultado.Text = "label3";
        this.labelResultado.TextAlign = ContentAlignment.MiddleCenter;
        this.labelElegido.AutoSize = true;
        this.labelElegido.Dock = DockStyle.Fill;
        this.labelElegido.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.labelElegido.Location = new Point(107, 0);
        this.labelElegido.Name = "labelElegido";
        this.labelElegido.Size = new Size(46, 25);
        this.labelElegido.TabIndex = 9;
        this.labelElegido.Text = "label4";
        this.labelElegido.TextAlign = ContentAlignment.MiddleCenter;
        this.tableLayoutPanel1.AutoSize = true;
        this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanel1.ColumnCount = 3;
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
        this.tableLayoutPanel1.Controls.Add(this.labelElegido, 2, 0);
        this.tableLayoutPanel1.Controls.Add(this.labelResultado, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.labelOriginal, 1, 1);
        this.tableLayoutPanel1.Location = new Point(24, 144);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 2;
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
        this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
        this.tableLayoutPanel1.Size = new Size(156, 50);
        this.tableLayoutPanel1.TabIndex = 11;
        this.controlIngresoFormula.Location = new Point(8, 36);
        this.controlIngresoFormula.Name = "controlIngresoFormula";
        this.controlIngresoFormula.Size = new Size(344, 81);
        this.controlIngresoFormula.TabIndex = 1;
        this.AcceptButton = this.buttonAceptar;
        this.AutoScaleDimensions = new SizeF(7f, 15f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.CancelButton = this.buttonCancelar;
        this.ClientSize = new Size(350, 233);
        this.Controls.Add(this.tableLayoutPanel1);
        this.Controls.Add(this.buttonCancelar);
        this.Controls.Add(this.buttonAceptar);
        this.Controls.Add(this.radioIzquierda);
        this.Controls.Add(this.radioDerecha);
        this.Controls.Add(this.controlIngresoFormula);
        this.Controls.Add(this.labelDescripcion);
        this.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormElimEqBack";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Aplicar E↔ Backwards";
        this.HelpButtonClicked += new CancelEventHandler(this.FormElimEqBack_HelpButtonClicked);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
      }
  }
}
