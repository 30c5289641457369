/*
 * A dialog collects a conclusion formula and up to ten hypothesis formulas, colours each box by
 * whether it parses as it is typed, and on confirmation builds a proof that callers read through
 * the Prueba property. All boxes sit in tableLayoutPanel, and the order of its child controls
 * matters: a hypothesis row r has its label at index 2r and its box at 2r+1. The exceptions are
 * the conclusion row 0, at 2 and 3, and the first hypothesis row 1, at 0 and 1. The symbol buttons
 * write into the box that indexTextBox names, and focus handlers keep that index current. Adding
 * or removing rows must keep this layout, because the accept handler reads the boxes at 2i+1.
 */
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Velnefen
{
    public class IngresoFormula : Form
    {
        /// <summary>
        /// Holds the three tooltips so Dispose can release them together.
        /// </summary>
        private IContainer components;
        private TextBox textBoxFormula;
        private Button buttonOr;
        private Button buttonAbs;
        private Button buttonNot;
        private Button buttonEq;
        private Button buttonAnd;
        private Button buttonAceptar;
        private Button buttonCancelar;
        private Button buttonAddHip;
        private Label labelConclusion;
        private ToolTip toolTipAgrHip;
        private Button buttonLessHip;
        private ToolTip toolTipLessHip;
        /// <summary>
        /// Stays null until the user confirms a proof in buttonAceptar_Click.
        /// </summary>
        private Prueba.Prueba _prueba;
        private TableLayoutPanel tableLayoutPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private Button buttonParentClose;
        private Button buttonParentOpen;
        private Button buttonImp;
        private ToolTip toolTipErrorParsing;
        private Label label1;
        private TextBox textBox1;
        /// <summary>
        /// Pixels the form grows or shrinks for each hypothesis row added or removed.
        /// </summary>
        private const int AlturaBotonTexto = 39;
        /// <summary>
        /// Row 0 is the conclusion, so tableLayoutPanel.RowCount never exceeds MaxHipotesis + 1.
        /// </summary>
        private const int MaxHipotesis = 10;
        /// <summary>
        /// Index in tableLayoutPanel.Controls of the box the symbol buttons write to: 1 is
        /// textBox1, 3 is textBoxFormula, and added boxes record their own position.
        /// </summary>
        private int indexTextBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the Controls.Add calls on tableLayoutPanel fixes the indices label1 0,
        /// textBox1 1, labelConclusion 2, textBoxFormula 3, buttonAddHip 4 and buttonLessHip 5,
        /// which the handlers below depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.textBoxFormula = new TextBox();
            this.buttonOr = new Button();
            this.buttonAbs = new Button();
            this.buttonNot = new Button();
            this.buttonEq = new Button();
            this.buttonAnd = new Button();
            this.buttonAceptar = new Button();
            this.buttonCancelar = new Button();
            this.buttonAddHip = new Button();
            this.labelConclusion = new Label();
            this.toolTipAgrHip = new ToolTip(this.components);
            this.buttonLessHip = new Button();
            this.toolTipLessHip = new ToolTip(this.components);
            this.tableLayoutPanel = new TableLayoutPanel();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.buttonParentClose = new Button();
            this.buttonParentOpen = new Button();
            this.buttonImp = new Button();
            this.toolTipErrorParsing = new ToolTip(this.components);
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            this.textBoxFormula.Dock = DockStyle.Fill;
            this.textBoxFormula.Font = new Font("Lucida Sans Unicode", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.textBoxFormula.Location = new Point(80, 3);
            this.textBoxFormula.Name = "textBoxFormula";
            this.textBoxFormula.Size = new Size(314, 32);
            this.textBoxFormula.TabIndex = 0;
            this.textBoxFormula.GotFocus += new EventHandler(this.textBoxFormula_GotFocus);
            this.buttonOr.Dock = DockStyle.Fill;
            this.buttonOr.FlatStyle = FlatStyle.Flat;
            this.buttonOr.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonOr.Location = new Point(53, 3);
            this.buttonOr.Name = "buttonOr";
            this.buttonOr.Size = new Size(44, 29);
            this.buttonOr.TabIndex = 1;
            this.buttonOr.Text = "∨";
            this.buttonOr.UseVisualStyleBackColor = true;
            this.buttonOr.Click += new EventHandler(this.buttonOr_Click);
            this.buttonAbs.FlatStyle = FlatStyle.Flat;
            this.buttonAbs.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonAbs.Location = new Point(153, 3);
            this.buttonAbs.Name = "buttonAbs";
            this.buttonAbs.Size = new Size(44, 29);
            this.buttonAbs.TabIndex = 3;
            this.buttonAbs.Text = "⊥";
            this.buttonAbs.UseVisualStyleBackColor = true;
            this.buttonAbs.Click += new EventHandler(this.buttonAbs_Click);
            this.buttonNot.FlatStyle = FlatStyle.Flat;
            this.buttonNot.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonNot.Location = new Point(253, 3);
            this.buttonNot.Name = "buttonNot";
            this.buttonNot.Size = new Size(44, 29);
            this.buttonNot.TabIndex = 4;
            this.buttonNot.Text = "¬";
            this.buttonNot.UseVisualStyleBackColor = true;
            this.buttonNot.Click += new EventHandler(this.buttonNot_Click);
            this.buttonEq.FlatStyle = FlatStyle.Flat;
            this.buttonEq.Font = new Font("Lucida Sans Unicode", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonEq.Location = new Point(203, 3);
            this.buttonEq.Name = "buttonEq";
            this.buttonEq.Size = new Size(44, 29);
            this.buttonEq.TabIndex = 5;
            this.buttonEq.Text = "↔";
            this.buttonEq.UseVisualStyleBackColor = true;
            this.buttonEq.Click += new EventHandler(this.buttonEq_Click);
            this.buttonAnd.FlatStyle = FlatStyle.Flat;
            this.buttonAnd.Font = new Font("Lucida Sans Unicode", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonAnd.Location = new Point(103, 3);
            this.buttonAnd.Name = "buttonAnd";
            this.buttonAnd.Size = new Size(44, 29);
            this.buttonAnd.TabIndex = 7;
            this.buttonAnd.Text = "∧";
            this.buttonAnd.TextAlign = ContentAlignment.TopCenter;
            this.buttonAnd.UseVisualStyleBackColor = true;
            this.buttonAnd.Click += new EventHandler(this.buttonAnd_Click);
            this.buttonAceptar.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
            this.tableLayoutPanel1.SetColumnSpan(this.buttonAceptar, 2);
            this.buttonAceptar.Location = new Point(257, 42);
            this.buttonAceptar.Margin = new Padding(7);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(86, 25);
            this.buttonAceptar.TabIndex = 9;
            this.buttonAceptar.Text = "Aceptar";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.buttonCancelar.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top);
            this.tableLayoutPanel1.SetColumnSpan(this.buttonCancelar, 2);
            this.buttonCancelar.DialogResult = DialogResult.Cancel;
            this.buttonCancelar.Location = new Point(357, 42);
            this.buttonCancelar.Margin = new Padding(7);
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.Size = new Size(81, 25);
            this.buttonCancelar.TabIndex = 10;
            this.buttonCancelar.Text = "Cancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler(this.buttonCancelar_Click);
            this.buttonAddHip.Anchor = AnchorStyles.Left;
            this.buttonAddHip.Location = new Point(400, 42);
            this.buttonAddHip.Name = "buttonAddHip";
            this.buttonAddHip.Size = new Size(32, 30);
            this.buttonAddHip.TabIndex = 11;
            this.buttonAddHip.Text = "+";
            this.toolTipAgrHip.SetToolTip(this.buttonAddHip, "Agregar hipotesis");
            this.buttonAddHip.UseVisualStyleBackColor = true;
            this.buttonAddHip.Click += new EventHandler(this.buttonAddHip_Click);
            this.labelConclusion.AutoSize = true;
            this.labelConclusion.Dock = DockStyle.Fill;
            this.labelConclusion.Location = new Point(3, 0);
            this.labelConclusion.Name = "labelConclusion";
            this.labelConclusion.Size = new Size(71, 38);
            this.labelConclusion.TabIndex = 13;
            this.labelConclusion.Text = "Conclusión:";
            this.labelConclusion.TextAlign = ContentAlignment.MiddleCenter;
            this.buttonLessHip.Anchor = AnchorStyles.Left;
            this.buttonLessHip.Location = new Point(438, 42);
            this.buttonLessHip.Margin = new Padding(1);
            this.buttonLessHip.Name = "buttonLessHip";
            this.buttonLessHip.Size = new Size(32, 30);
            this.buttonLessHip.TabIndex = 17;
            this.buttonLessHip.Text = "-";
            this.toolTipLessHip.SetToolTip(this.buttonLessHip, "Quitar hipotesis ");
            this.buttonLessHip.UseVisualStyleBackColor = true;
            this.buttonLessHip.Visible = false;
            this.buttonLessHip.Click += new EventHandler(this.buttonLessHip_Click);
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 77f));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 320f));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40f));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.textBox1, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.labelConclusion, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.textBoxFormula, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonAddHip, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonLessHip, 3, 1);
            this.tableLayoutPanel.Location = new Point(12, 12);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel.Size = new Size(487, 77);
            this.tableLayoutPanel.TabIndex = 18;
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(3, 38);
            this.label1.Name = "label1";
            this.label1.Size = new Size(71, 39);
            this.label1.TabIndex = 19;
            this.label1.Text = "Hipótesis 1:";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.textBox1.Dock = DockStyle.Fill;
            this.textBox1.Font = new Font("Lucida Sans Unicode", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.textBox1.Location = new Point(80, 41);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(314, 32);
            this.textBox1.TabIndex = 18;
            this.tableLayoutPanel1.ColumnCount = 10;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 50f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 45f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 59f));
            this.tableLayoutPanel1.Controls.Add(this.buttonOr, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonParentClose, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonParentOpen, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonImp, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonNot, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonEq, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonAbs, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonAnd, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancelar, 7, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonAceptar, 5, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new Point(0, 100);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.Size = new Size(507, 74);
            this.tableLayoutPanel1.TabIndex = 19;
            this.buttonParentClose.FlatStyle = FlatStyle.Flat;
            this.buttonParentClose.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonParentClose.Location = new Point(403, 3);
            this.buttonParentClose.Name = "buttonParentClose";
            this.buttonParentClose.Size = new Size(39, 29);
            this.buttonParentClose.TabIndex = 21;
            this.buttonParentClose.Text = ")";
            this.buttonParentClose.UseVisualStyleBackColor = true;
            this.buttonParentClose.Click += new EventHandler(this.buttonParentClose_Click);
            this.buttonParentOpen.FlatStyle = FlatStyle.Flat;
            this.buttonParentOpen.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonParentOpen.Location = new Point(353, 3);
            this.buttonParentOpen.Name = "buttonParentOpen";
            this.buttonParentOpen.Size = new Size(44, 29);
            this.buttonParentOpen.TabIndex = 21;
            this.buttonParentOpen.Text = "(";
            this.buttonParentOpen.UseVisualStyleBackColor = true;
            this.buttonParentOpen.Click += new EventHandler(this.buttonParentOpen_Click);
            this.buttonImp.FlatStyle = FlatStyle.Flat;
            this.buttonImp.Font = new Font("Lucida Sans Unicode", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonImp.Location = new Point(303, 3);
            this.buttonImp.Name = "buttonImp";
            this.buttonImp.Size = new Size(44, 29);
            this.buttonImp.TabIndex = 20;
            this.buttonImp.Text = "→ ";
            this.buttonImp.UseVisualStyleBackColor = true;
            this.buttonImp.Click += new EventHandler(this.buttonImp_Click);
            this.AcceptButton = this.buttonAceptar;
            this.AutoScaleDimensions = new SizeF(7f, 15f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new Size(507, 174);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel);
            this.Font = new Font("Lucida Sans Unicode", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = nameof(IngresoFormula);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nueva Prueba";
            this.HelpButtonClicked += new CancelEventHandler(this.IngresoFormula_HelpButtonClicked);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public IngresoFormula()
        {
            this.InitializeComponent();
            this.indexTextBox = 1;
            this._prueba = null;
            // Every box shares textBox_TextChanged, so its back colour records whether it parses,
            // and buttonAceptar_Click reads that colour.
            this.textBoxFormula.TextChanged += new EventHandler(this.textBox_TextChanged);
            this.textBox1.TextChanged += new EventHandler(this.textBox_TextChanged);
            this.textBox1.GotFocus += new EventHandler(this.textBox1_GotFocus);
        }

        /// <summary>
        /// Null unless the dialog closed through a confirmed Aceptar.
        /// </summary>
        public Prueba.Prueba Prueba
        {
            get
            {
                return this._prueba;
            }
        }

        /// <summary>
        /// This handler and the seven below each append their symbol at the end of the active box,
        /// whatever the caret position, then refocus the box and move the caret to the end.
        /// </summary>
        private void buttonAnd_Click(object sender, EventArgs e)
        {
            TextBox controlActivo = (TextBox)this.tableLayoutPanel.Controls[this.indexTextBox];
            controlActivo.Text += "∧";
            // Focus fires the box's GotFocus handler, which sets indexTextBox to the same box
            // again.
            controlActivo.Focus();
            controlActivo.SelectionStart = controlActivo.TextLength;
        }

        private void buttonOr_Click(object sender, EventArgs e)
        {
            TextBox controlActivo = (TextBox)this.tableLayoutPanel.Controls[this.indexTextBox];
            controlActivo.Text += "∨";
            controlActivo.Focus();
            controlActivo.SelectionStart = controlActivo.TextLength;
        }
        private void buttonImp_Click(object sender, EventArgs e)
        {
            TextBox controlActivo = (TextBox)this.tableLayoutPanel.Controls[this.indexTextBox];
            controlActivo.Text += "→";
            controlActivo.Focus();
            controlActivo.SelectionStart = controlActivo.TextLength;
        }

        private void buttonEq_Click(object sender, EventArgs e)
        {
            TextBox controlActivo = (TextBox)this.tableLayoutPanel.Controls[this.indexTextBox];
            controlActivo.Text += "↔";
            controlActivo.Focus();
            controlActivo.SelectionStart = controlActivo.TextLength;
        }

        private void buttonNot_Click(object sender, EventArgs e)
        {
            TextBox controlActivo = (TextBox)this.tableLayoutPanel.Controls[this.indexTextBox];
            controlActivo.Text += "¬";
            controlActivo.Focus();
            controlActivo.SelectionStart = controlActivo.TextLength;
        }

        private void buttonAbs_Click(object sender, EventArgs e)
        {
            TextBox controlActivo = (TextBox)this.tableLayoutPanel.Controls[this.indexTextBox];
            controlActivo.Text += "⊥";
            controlActivo.Focus();
            controlActivo.SelectionStart = controlActivo.TextLength;
        }
        private void buttonParentOpen_Click(object sender, EventArgs e)
        {
            TextBox controlActivo = (TextBox)this.tableLayoutPanel.Controls[this.indexTextBox];
            controlActivo.Text += "(";
            controlActivo.Focus();
            controlActivo.SelectionStart = controlActivo.TextLength;
        }

        private void buttonParentClose_Click(object sender, EventArgs e)
        {
            TextBox controlActivo = (TextBox)this.tableLayoutPanel.Controls[this.indexTextBox];
            controlActivo.Text += ")";
            controlActivo.Focus();
            controlActivo.SelectionStart = controlActivo.TextLength;
        }

        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            // A blank conclusion is refused with a two-second tooltip, and nothing else is
            // checked.
            if (this.textBoxFormula.Text.Trim() != "")
            {
                try
                {
                    var formula = textBoxFormula.Text;
                    List<string> hipotesis = new List<string>();
                    string hipotesisTexto = "";
                    // Walks the box of every row at index 2i+1 in the controls.
                    for (int i = 0; i < this.tableLayoutPanel.RowCount; i++)
                    {
                        // Index 3 is the conclusion box, so only hypotheses are collected; with
                        // RowCount 3 the loop reads indices 1 and 5.
                        if (2 * i + 1 != 3)
                        {
                            TextBox txtBoxActual = (TextBox)this.tableLayoutPanel.Controls[2 * i + 1];
                            // Writing back the trimmed text fires TextChanged when the text
                            // changed, so the colour tested next matches what is kept.
                            txtBoxActual.Text = txtBoxActual.Text.Trim();
                            if (txtBoxActual.Text != "")
                            {
                                // Red is set by textBox_TextChanged on a parse failure; one bad
                                // hypothesis stops the whole accept.
                                if (txtBoxActual.BackColor == Color.Red)
                                {
                                    toolTipErrorParsing.Show("Hay un error de sintáxis en la fórmula!", txtBoxActual, 2000);
                                    return;
                                }
                                else
                                {
                                    hipotesis.Add(txtBoxActual.Text);
                                    hipotesisTexto += ", " + txtBoxActual.Text;
                                }
                            }
                        }
                    }
                    // For hypotheses "p" and "q" the text builds up as ", p, q" and becomes " p,
                    // q"; with no hypotheses it stays empty.
                    if (hipotesisTexto.Length > 1)
                        hipotesisTexto = hipotesisTexto.Remove(0, 1);
                    CustomMessageBox custommessagebox = new CustomMessageBox();
                    // The conclusion is parsed again here, so a conclusion that does not parse
                    // throws into the catch below instead of being caught by a colour check.
                    custommessagebox.Show("¿Iniciar la siguiente prueba?\n          " + hipotesisTexto + '⊢' + ParseFormula.parseFormula(this.textBoxFormula.Text).ToString(), "Confirmar prueba", MessageBoxButtons.YesNo);
                    if (custommessagebox.DialogResult == DialogResult.Yes)
                    {
                        FSharpList<string> hipotesis_fs = ListModule.OfSeq<string>(hipotesis);
                        // Receives the untrimmed conclusion text and the hypotheses in row order.
                        this._prueba = HandlerPrueba.iniciarPrueba(formula, hipotesis_fs);
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Error de parsing. Revisar el formato de las fórmulas", "Error de parsing", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                toolTipErrorParsing.Show("Este campo no puede estar vacio!", textBoxFormula, 2000);
            }
        }

        /// <summary>
        /// White means empty, green means the trimmed text parsed, and red means parseFormula
        /// threw.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            try
            {
                // Only exactly empty text is white; text of spaces only is trimmed and handed to
                // the parser.
                if (txtBox.Text == "") 
                    txtBox.BackColor = System.Drawing.Color.White;
                else
                {
                    ParseFormula.parseFormula(txtBox.Text.Trim());
                    txtBox.BackColor = System.Drawing.Color.Green;
                }
            }
            catch
            {
                txtBox.BackColor = System.Drawing.Color.Red;
            }
        }

        private void buttonAddHip_Click(object sender, EventArgs e)
        {
            // Allows new rows until RowCount reaches 11, the conclusion row plus ten hypotheses.
            if (this.tableLayoutPanel.RowCount < MaxHipotesis + 1)
            {
                this.tableLayoutPanel.RowCount += 1;
                this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                // Since hypothesis 1 is row 1, the new row's index doubles as its hypothesis
                // number; the first added row is 2, labelled "Hipótesis 2".
                int indexNewRow = this.tableLayoutPanel.RowCount - 1;
                TextBox newTxtBox = new TextBox();
                newTxtBox.Font = textBoxFormula.Font;
                newTxtBox.Width = 230;
                newTxtBox.GotFocus += new EventHandler(actualizarFocoEnTxtBox);
                newTxtBox.Dock = DockStyle.Fill;
                newTxtBox.TextChanged += new EventHandler(this.textBox_TextChanged);
                Label newLabel = new Label();
                newLabel.Dock = DockStyle.Fill;
                newLabel.TextAlign = ContentAlignment.MiddleCenter;
                newLabel.Text = "Hipótesis " + indexNewRow;
                this.tableLayoutPanel.Controls.Add(newLabel, 0, indexNewRow);
                this.tableLayoutPanel.Controls.Add(newTxtBox, 1, indexNewRow);
                // Moves both row buttons down beside the new box.
                this.tableLayoutPanel.Controls.Add(this.buttonAddHip, 2, indexNewRow);
                this.tableLayoutPanel.Controls.Add(this.buttonLessHip, 3, indexNewRow);
                // Mono leaves a re-added control where it was, so the new row is put in its place.
                this.tableLayoutPanel.Controls.SetChildIndex(newLabel, 2 * indexNewRow);
                this.tableLayoutPanel.Controls.SetChildIndex(newTxtBox, 2 * indexNewRow + 1);
                // The remove button appears once there is more than one hypothesis.
                if (this.tableLayoutPanel.RowCount > 2)
                    buttonLessHip.Visible = true;
                if (this.tableLayoutPanel.RowCount == MaxHipotesis + 1)
                    buttonAddHip.Visible = false;
                this.Height += AlturaBotonTexto;
                // Focusing the new box fires actualizarFocoEnTxtBox, so the symbol buttons now
                // target it.
                newTxtBox.Focus();
            }
        }

        private void buttonLessHip_Click(object sender, EventArgs e)
        {
            // The button is shown only when RowCount exceeds 2, so this guard does not limit
            // ordinary use.
            if (this.tableLayoutPanel.RowCount > 1)
            {
                int indexLastRow = this.tableLayoutPanel.RowCount - 1;
                // Despite the names, indexLastHipBox is the label at 2r and indexlabelLastHip is
                // the box at 2r+1.
                int indexLastHipBox = indexLastRow * 2;
                int indexlabelLastHip = indexLastRow * 2 + 1;
                // The higher index is removed first so the lower one still points at the label;
                // with RowCount 3 this removes 5, then 4.
                this.tableLayoutPanel.Controls.RemoveAt(indexlabelLastHip);
                this.tableLayoutPanel.Controls.RemoveAt(indexLastHipBox);
                // Moves both row buttons back up to the row above the one removed.
                this.tableLayoutPanel.Controls.Add(this.buttonAddHip, 2, indexLastRow - 1);
                this.tableLayoutPanel.Controls.Add(this.buttonLessHip, 3, indexLastRow - 1);
                this.tableLayoutPanel.RowStyles.RemoveAt(indexLastRow);
                this.tableLayoutPanel.RowCount -= 1;
                this.Height -= AlturaBotonTexto;
                if (this.tableLayoutPanel.RowCount == 2)
                {
                    buttonLessHip.Visible = false;
                }
                this.buttonAddHip.Visible = true;
                // Focus moves to the last added box only while one remains; at RowCount 2 focus is
                // left as it is.
                if (this.tableLayoutPanel.RowCount > 2)
                {
                    tableLayoutPanel.Controls[2 * (this.tableLayoutPanel.RowCount - 1) + 1].Focus();
                }
            }
        }

        private void ingresoFormula_Click(object sender, EventArgs e)
        {
            this.textBoxFormula.Text = this.ActiveControl.Name;
        }

        /// <summary>
        /// Records the focused added box's position in the controls as the target for the symbol
        /// buttons.
        /// </summary>
        private void actualizarFocoEnTxtBox(object sender, EventArgs e)
        {
            this.indexTextBox = this.tableLayoutPanel.Controls.IndexOf(sender as TextBox);
        }

        /// <summary>
        /// The two designer boxes use fixed indices instead of IndexOf; those match the order set
        /// in InitializeComponent.
        /// </summary>
        private void textBoxFormula_GotFocus(object sender, EventArgs e)
        {
            this.indexTextBox = 3;
        }

        private void textBox1_GotFocus(object sender, EventArgs e)
        {
            this.indexTextBox = 1;
        }

        private void buttonCancelar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The help file path and topic come from the application settings, and any failure to open
        /// them is shown in a message box instead of propagating.
        /// </summary>
        private void IngresoFormula_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                Help.ShowHelp
                    (this, Velnefen.Properties.Settings.Default.HelpFileLocation,
                    HelpNavigator.TopicId, Velnefen.Properties.Settings.Default.TopicoIniciarPrueba);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Ocurrió un error al abrir el archivo de ayuda:" + ex.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
