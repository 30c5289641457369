/*
 * A modal dialog that shows the formula of one proof node and lets the user pick which implication
 * to derive from it: left to right or right to left. Choosing a radio button writes the derived
 * implication, built from the formula's left and right sides, into labelResultado. On Aceptar the
 * dialog sets DialogResult.OK and stores the matching rule function. The caller reads that
 * function through Funcion after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NodoPrueba;
using static Tree;
using PrisaNex;

namespace Velnefen {
    /// <summary>
    /// Aplicar la regla E↔ Forward
    /// </summary>
    public class FormElimEqForw : Form {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private RadioButton radioDerecha;
        private RadioButton radioIzquierda;
        private Button buttonAceptar;
        private Button buttonCancelar;
        private Label labelOriginal;
        private Label labelResultado;
        /// <summary>
        /// Proof node whose formula Formula.Formula.getLeft and getRight split into the two sides
        /// shown in labelResultado.
        /// </summary>
        private NodoPrueba.NodoPrueba _nodo;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Rule chosen on Aceptar. Only buttonAceptar_Click assigns it, so it stays null after
        /// Cancel or any other close.
        /// </summary>
        private Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> _funcion;

        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.radioDerecha = new RadioButton();
            this.radioIzquierda = new RadioButton();
            this.buttonAceptar = new Button();
            this.buttonCancelar = new Button();
            this.labelOriginal = new Label();
            this.labelResultado = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Lucida Sans Unicode", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(1, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(268, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Seleccionar el sentido de la implicación derivada.";
            // 
            // radioDerecha
            // 
            this.radioDerecha.AutoSize = true;
            this.radioDerecha.Font = new Font("Lucida Sans Unicode", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioDerecha.Location = new Point(74, 21);
            this.radioDerecha.Name = "radioDerecha";
            this.radioDerecha.Size = new Size(52, 20);
            this.radioDerecha.TabIndex = 1;
            this.radioDerecha.TabStop = true;
            this.radioDerecha.Text = "<--";
            this.radioDerecha.UseVisualStyleBackColor = true;
            this.radioDerecha.CheckedChanged += new EventHandler( radioDerecha_CheckedChanged );
            // 
            // radioIzquierda
            // 
            this.radioIzquierda.AutoSize = true;
            this.radioIzquierda.Checked = true;
            this.radioIzquierda.Font = new Font("Lucida Sans Unicode", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioIzquierda.Location = new Point(12, 21);
            this.radioIzquierda.Name = "radioIzquierda";
            this.radioIzquierda.Size = new Size(56, 20);
            this.radioIzquierda.TabIndex = 2;
            this.radioIzquierda.TabStop = true;
            this.radioIzquierda.Text = " -->";
            this.radioIzquierda.UseVisualStyleBackColor = true;
            this.radioIzquierda.CheckedChanged += new EventHandler( radioIzquierda_CheckedChanged );
            // 
            // buttonAceptar
            // 
            this.buttonAceptar.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonAceptar.Location = new Point( 109, 110 );
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size( 75, 25 );
            this.buttonAceptar.TabIndex = 3;
            this.buttonAceptar.Text = "Aceptar";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler( buttonAceptar_Click );
            // 
            // buttonCancelar
            // 
            this.buttonCancelar.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancelar.Location = new Point( 190, 110 );
            this.buttonCancelar.Name = "buttonCancelar";
            this.buttonCancelar.Size = new Size( 75, 25 );
            this.buttonCancelar.TabIndex = 4;
            this.buttonCancelar.Text = "Cancelar";
            this.buttonCancelar.UseVisualStyleBackColor = true;
            this.buttonCancelar.Click += new EventHandler( buttonCancelar_Click );
            // 
            // labelOriginal
            // 
            this.labelOriginal.AutoSize = true;
            this.labelOriginal.Dock = DockStyle.Top;
            this.labelOriginal.Font = new Font( "Lucida Sans Unicode", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.labelOriginal.Location = new Point( 3, 0 );
            this.labelOriginal.Name = "labelOriginal";
            this.labelOriginal.Size = new Size( 46, 16 );
            this.labelOriginal.TabIndex = 5;
            this.labelOriginal.Text = "label2";
            this.labelOriginal.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelResultado
            // 
            this.labelResultado.AutoSize = true;
            this.labelResultado.Dock = DockStyle.Bottom;
            this.labelResultado.Font = new Font( "Lucida Sans Unicode", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.labelResultado.Location = new Point( 3, 34 );
            this.labelResultado.Name = "labelResultado";
            this.labelResultado.Size = new Size( 46, 16 );
            this.labelResultado.TabIndex = 7;
            this.labelResultado.Text = "label3";
            this.labelResultado.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
            this.tableLayoutPanel1.Controls.Add( this.labelOriginal, 0, 0 );
            this.tableLayoutPanel1.Controls.Add( this.labelResultado, 0, 1 );
            this.tableLayoutPanel1.Location = new Point( 45, 47 );
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 25F ) );
            this.tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Absolute, 25F ) );
            this.tableLayoutPanel1.Size = new Size( 52, 50 );
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // FormElimEqForw
            // 
            this.AcceptButton = this.buttonAceptar;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancelar;
            this.ClientSize = new System.Drawing.Size( 272, 142 );
            this.Controls.Add( this.tableLayoutPanel1 );
            this.Controls.Add( this.buttonCancelar );
            this.Controls.Add( this.buttonAceptar );
            this.Controls.Add( this.radioIzquierda );
            this.Controls.Add( this.radioDerecha );
            this.Controls.Add( this.label1 );
            this.Font = new System.Drawing.Font( "Lucida Sans Unicode", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormElimEqForw";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Aplicar E↔ Forward";
            this.HelpButtonClicked += new CancelEventHandler( FormElimEqForw_HelpButtonClicked );
            this.tableLayoutPanel1.ResumeLayout( false );
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public FormElimEqForw() {
            this.InitializeComponent();
            if( _nodo != null ) {
                this.labelOriginal.Text = _nodo.getFormula().ToString();
            }
        }

        public FormElimEqForw( NodoPrueba.NodoPrueba nodo ) {
            this._nodo = nodo;
            this._funcion = null;
            this.InitializeComponent();
            this.labelOriginal.Text = _nodo.getFormula().ToString();
            // The placeholder stays until a radio button changes. InitializeComponent checks
            // radioIzquierda before its CheckedChanged handler is attached, so no event fires at
            // start.
            this.labelResultado.Text = "   ???   ";
            // Attached after InitializeComponent, so the separator line is drawn on every repaint
            // of the table.
            this.tableLayoutPanel1.CellPaint += 
                new TableLayoutCellPaintEventHandler( tableLayoutPanel1_CellPaint );
        }

        /// <summary>
        /// Draws a one-pixel black line along the top edge of row 1, separating the original
        /// formula from the derived one. Row 0 gets no line.
        /// </summary>
        private void tableLayoutPanel1_CellPaint( object sender, TableLayoutCellPaintEventArgs e ) {
            switch( e.Row ) {
                case 1:
                    Pen linPen = new Pen( Color.Black, 1 );
                    linPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    Point p1 = new Point( e.CellBounds.Left, e.CellBounds.Top );
                    Point p2 = new Point( e.CellBounds.Right, e.CellBounds.Top );
                    //Draw the line.
                    e.Graphics.DrawLine( linPen, p1, p2 );
                    linPen.Dispose();
                    break;
            }
        }

        /// <summary>
        /// devuelve la función que se debe aplicar.
        /// </summary>
        public Func<NTree<NodoPrueba.NodoPrueba>, NTree<NodoPrueba.NodoPrueba>> Funcion { 
            get { return this._funcion; }
        }

        private void buttonAceptar_Click( object sender, EventArgs e ) {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            // "<--" (radioDerecha) maps to elimEqForwDer and " -->" (radioIzquierda) to
            // elimEqForwIzq. The two checks are independent, so if neither button were checked,
            // _funcion would keep its previous value.
            if( this.radioDerecha.Checked ) {
                _funcion = ReglasProposicional.elimEqForwDer;
            }
            if( this.radioIzquierda.Checked ) {
                _funcion = ReglasProposicional.elimEqForwIzq;
            }
            this.Close();
        }

        private void buttonCancelar_Click( object sender, EventArgs e ) {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Shows the right side, then →, then the left side; for sides A and B this gives B→A. The
        /// unchecked button also raises CheckedChanged, so the Checked test keeps it from
        /// overwriting the text.
        /// </summary>
        private void radioDerecha_CheckedChanged( object sender, EventArgs e ) {
            if( ( (RadioButton)sender ).Checked ) {
                this.labelResultado.Text = 
                    Formula.Formula.getRight( this._nodo.getFormula() ).ToString() + 
                    "→" + 
                    Formula.Formula.getLeft( this._nodo.getFormula() ).ToString();
            }
        }

        /// <summary>
        /// Same pattern as radioDerecha_CheckedChanged with the sides in order, so sides A and B
        /// give A→B.
        /// </summary>
        private void radioIzquierda_CheckedChanged( object sender, EventArgs e ) {
            if( ( (RadioButton)sender ).Checked ) {
                this.labelResultado.Text = 
                    Formula.Formula.getLeft( this._nodo.getFormula() ).ToString() +
                    "→" +
                    Formula.Formula.getRight( this._nodo.getFormula() ).ToString();
            }
        }
        
        /// <summary>
        /// Opens the help topic named by TopicoEEqF in the file at HelpFileLocation. Any exception
        /// is shown in a message box instead of propagating.
        /// </summary>
        private void FormElimEqForw_HelpButtonClicked( object sender, CancelEventArgs e ) {
            try {
                Help.ShowHelp( this, 
                               Properties.Settings.Default.HelpFileLocation, 
                               HelpNavigator.TopicId, 
                               Properties.Settings.Default.TopicoEEqF );
            } catch( Exception ex ) {
                MessageBox.Show( "Ocurrió un error al abrir el archivo de ayuda:" + ex.Message, 
                                 "Error", 
                                 MessageBoxButtons.OK, 
                                 MessageBoxIcon.Stop );
            }
        }
    }
}
