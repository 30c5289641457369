using System;
namespace Velnefen
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    public partial class VentanaPrincipal
    {
        /// <summary>
        ///Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///Limpiar los recursos que se están utilizando.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created components. Child controls are disposed
            // through the base call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Generated Code

        /// <summary>
        ///Método necesario para admitir el Diseñador. No se puede modificar
        ///el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VentanaPrincipal));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonPrueba = new System.Windows.Forms.ToolStripDropDownButton();
            this.nuevaPruebaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cargarPruebaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.guardarPruebaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.estadoDeLaPruebaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonReiniciar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonLema = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonForward = new System.Windows.Forms.ToolStripSplitButton();
            this.introducciónDeImpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.introducciónDeAndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.introducciónDeOrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.introducciónDeEqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.introducciónDeNotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeImpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeAndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeOrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeEqToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeNotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rAAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBackward = new System.Windows.Forms.ToolStripSplitButton();
            this.introducciónDeImpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.introducciónDeAndToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.introducciónDeOrToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.introducciónDeEqToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.introducciónDeNotToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeImpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeAndToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeOrToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeEqToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeNotToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.eliminaciónDeBottomToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.rAAToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hipótesisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSupuesto = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
            this.manualDeUsuarioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxHipotesis = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.listViewHipotesis = new System.Windows.Forms.ListView();
            this.groupBoxPrueba = new System.Windows.Forms.GroupBox();
            this.panelPruebas = new System.Windows.Forms.Panel();
            this.tablePanelPruebas = new System.Windows.Forms.TableLayoutPanel();
            this.controlArbol1 = new Velnefen.ControlArbol();
            this.groupBoxReglas = new System.Windows.Forms.GroupBox();
            this.buttonNuevaHip = new System.Windows.Forms.Button();
            this.buttonHipotesis = new System.Windows.Forms.Button();
            this.buttonAbsElim = new System.Windows.Forms.Button();
            this.buttonRAA = new System.Windows.Forms.Button();
            this.buttonNegElim = new System.Windows.Forms.Button();
            this.buttonNegIntro = new System.Windows.Forms.Button();
            this.buttonOrElim = new System.Windows.Forms.Button();
            this.buttonOrIntro = new System.Windows.Forms.Button();
            this.buttonEqElim = new System.Windows.Forms.Button();
            this.buttonEqIntro = new System.Windows.Forms.Button();
            this.buttonAndElim = new System.Windows.Forms.Button();
            this.buttonAndIntro = new System.Windows.Forms.Button();
            this.buttonImpElim = new System.Windows.Forms.Button();
            this.buttonImpIntro = new System.Windows.Forms.Button();
            this.abrirPrueba = new System.Windows.Forms.OpenFileDialog();
            this.guardarPrueba = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.groupBoxHipotesis.SuspendLayout();
            this.groupBoxPrueba.SuspendLayout();
            this.panelPruebas.SuspendLayout();
            this.groupBoxReglas.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrueba,
            this.toolStripSeparator1,
            this.toolStripButtonReiniciar,
            this.toolStripSeparator2,
            this.toolStripButtonUndo,
            this.toolStripSeparator3,
            this.toolStripButtonLema,
            this.toolStripSeparator5,
            this.toolStripButtonForward,
            this.toolStripSeparator4,
            this.toolStripButtonBackward,
            this.toolStripSeparator6,
            this.toolStripButtonSupuesto,
            this.toolStripSeparator7,
            this.toolStripSplitButton1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1221, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonPrueba
            // 
            this.toolStripButtonPrueba.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonPrueba.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nuevaPruebaToolStripMenuItem,
            this.cargarPruebaToolStripMenuItem,
            this.guardarPruebaToolStripMenuItem,
            this.estadoDeLaPruebaToolStripMenuItem});
            this.toolStripButtonPrueba.Font = new System.Drawing.Font("Lucida Sans Unicode", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButtonPrueba.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrueba.Image")));
            this.toolStripButtonPrueba.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrueba.Name = "toolStripButtonPrueba";
            this.toolStripButtonPrueba.Size = new System.Drawing.Size(62, 22);
            this.toolStripButtonPrueba.Text = "Prueba";
            this.toolStripButtonPrueba.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // nuevaPruebaToolStripMenuItem
            // 
            this.nuevaPruebaToolStripMenuItem.Name = "nuevaPruebaToolStripMenuItem";
            this.nuevaPruebaToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.nuevaPruebaToolStripMenuItem.Text = "Nueva prueba...";
            this.nuevaPruebaToolStripMenuItem.Click += new System.EventHandler(this.nuevaPruebaToolStripMenuItem_Click);
            // 
            // cargarPruebaToolStripMenuItem
            // 
            this.cargarPruebaToolStripMenuItem.Name = "cargarPruebaToolStripMenuItem";
            this.cargarPruebaToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.cargarPruebaToolStripMenuItem.Text = "Cargar prueba...";
            this.cargarPruebaToolStripMenuItem.Click += new System.EventHandler(this.cargarPruebaToolStripMenuItem_Click);
            // 
            // guardarPruebaToolStripMenuItem
            // 
            this.guardarPruebaToolStripMenuItem.Name = "guardarPruebaToolStripMenuItem";
            this.guardarPruebaToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.guardarPruebaToolStripMenuItem.Text = "Guardar prueba...";
            this.guardarPruebaToolStripMenuItem.Click += new System.EventHandler(this.guardarPruebaToolStripMenuItem_Click);
            // 
            // estadoDeLaPruebaToolStripMenuItem
            // 
            this.estadoDeLaPruebaToolStripMenuItem.Name = "estadoDeLaPruebaToolStripMenuItem";
            this.estadoDeLaPruebaToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.estadoDeLaPruebaToolStripMenuItem.Text = "Estado de la prueba...";
            this.estadoDeLaPruebaToolStripMenuItem.Click += new System.EventHandler(this.estadoDeLaPruebaToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonReiniciar
            // 
            this.toolStripButtonReiniciar.Image = global::Velnefen.Properties.Resources.quickrestart;
            this.toolStripButtonReiniciar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReiniciar.Name = "toolStripButtonReiniciar";
            this.toolStripButtonReiniciar.Size = new System.Drawing.Size(77, 22);
            this.toolStripButtonReiniciar.Text = "Reiniciar";
            this.toolStripButtonReiniciar.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripButtonReiniciar.Click += new System.EventHandler(this.toolStripButtonReiniciar_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.Image = global::Velnefen.Properties.Resources.undo_button;
            this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonLema
            // 
            this.toolStripButtonLema.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonLema.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLema.Image")));
            this.toolStripButtonLema.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLema.Name = "toolStripButtonLema";
            this.toolStripButtonLema.Size = new System.Drawing.Size(98, 22);
            this.toolStripButtonLema.Text = "Cargar Lema...";
            this.toolStripButtonLema.Click += new System.EventHandler(this.toolStripButtonLema_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonForward
            // 
            this.toolStripButtonForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonForward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.introducciónDeImpToolStripMenuItem,
            this.introducciónDeAndToolStripMenuItem,
            this.introducciónDeOrToolStripMenuItem,
            this.introducciónDeEqToolStripMenuItem,
            this.introducciónDeNotToolStripMenuItem,
            this.eliminaciónDeImpToolStripMenuItem,
            this.eliminaciónDeAndToolStripMenuItem,
            this.eliminaciónDeOrToolStripMenuItem,
            this.eliminaciónDeEqToolStripMenuItem,
            this.eliminaciónDeNotToolStripMenuItem,
            this.eliminaciónDeBottomToolStripMenuItem,
            this.rAAToolStripMenuItem});
            this.toolStripButtonForward.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonForward.Image")));
            this.toolStripButtonForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonForward.Name = "toolStripButtonForward";
            this.toolStripButtonForward.Size = new System.Drawing.Size(117, 22);
            this.toolStripButtonForward.Text = "Reglas Forward ";
            // 
            // introducciónDeImpToolStripMenuItem
            // 
            this.introducciónDeImpToolStripMenuItem.Name = "introducciónDeImpToolStripMenuItem";
            this.introducciónDeImpToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeImpToolStripMenuItem.Text = "Introducción →";
            this.introducciónDeImpToolStripMenuItem.Click += new System.EventHandler(this.buttonImpIntro_Click);
            // 
            // introducciónDeAndToolStripMenuItem
            // 
            this.introducciónDeAndToolStripMenuItem.Name = "introducciónDeAndToolStripMenuItem";
            this.introducciónDeAndToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeAndToolStripMenuItem.Text = "Introducción ∧";
            this.introducciónDeAndToolStripMenuItem.Click += new System.EventHandler(this.buttonAndIntro_Click);
            // 
            // introducciónDeOrToolStripMenuItem
            // 
            this.introducciónDeOrToolStripMenuItem.Name = "introducciónDeOrToolStripMenuItem";
            this.introducciónDeOrToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeOrToolStripMenuItem.Text = "Introducción ∨";
            this.introducciónDeOrToolStripMenuItem.Click += new System.EventHandler(this.buttonOrIntro_Click);
            // 
            // introducciónDeEqToolStripMenuItem
            // 
            this.introducciónDeEqToolStripMenuItem.Name = "introducciónDeEqToolStripMenuItem";
            this.introducciónDeEqToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeEqToolStripMenuItem.Text = "Introducción ↔";
            this.introducciónDeEqToolStripMenuItem.Click += new System.EventHandler(this.buttonEqIntro_Click);
            // 
            // introducciónDeNotToolStripMenuItem
            // 
            this.introducciónDeNotToolStripMenuItem.Name = "introducciónDeNotToolStripMenuItem";
            this.introducciónDeNotToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeNotToolStripMenuItem.Text = "Introducción ¬";
            this.introducciónDeNotToolStripMenuItem.Click += new System.EventHandler(this.buttonNegIntro_Click);
            // 
            // eliminaciónDeImpToolStripMenuItem
            // 
            this.eliminaciónDeImpToolStripMenuItem.Name = "eliminaciónDeImpToolStripMenuItem";
            this.eliminaciónDeImpToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeImpToolStripMenuItem.Text = "Eliminación →";
            this.eliminaciónDeImpToolStripMenuItem.Click += new System.EventHandler(this.buttonImpElim_Click);
            // 
            // eliminaciónDeAndToolStripMenuItem
            // 
            this.eliminaciónDeAndToolStripMenuItem.Name = "eliminaciónDeAndToolStripMenuItem";
            this.eliminaciónDeAndToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeAndToolStripMenuItem.Text = "Eliminación  ∧";
            this.eliminaciónDeAndToolStripMenuItem.Click += new System.EventHandler(this.buttonAndElim_Click);
            // 
            // eliminaciónDeOrToolStripMenuItem
            // 
            this.eliminaciónDeOrToolStripMenuItem.Name = "eliminaciónDeOrToolStripMenuItem";
            this.eliminaciónDeOrToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeOrToolStripMenuItem.Text = "Eliminación ∨";
            this.eliminaciónDeOrToolStripMenuItem.Click += new System.EventHandler(this.buttonOrElim_Click);
            // 
            // eliminaciónDeEqToolStripMenuItem
            // 
            this.eliminaciónDeEqToolStripMenuItem.Name = "eliminaciónDeEqToolStripMenuItem";
            this.eliminaciónDeEqToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeEqToolStripMenuItem.Text = "Eliminación ↔";
            this.eliminaciónDeEqToolStripMenuItem.Click += new System.EventHandler(this.buttonEqElim_Click);
            // 
            // eliminaciónDeNotToolStripMenuItem
            // 
            this.eliminaciónDeNotToolStripMenuItem.Name = "eliminaciónDeNotToolStripMenuItem";
            this.eliminaciónDeNotToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeNotToolStripMenuItem.Text = "Eliminación ¬";
            this.eliminaciónDeNotToolStripMenuItem.Click += new System.EventHandler(this.buttonNegElim_Click);
            // 
            // eliminaciónDeBottomToolStripMenuItem
            // 
            this.eliminaciónDeBottomToolStripMenuItem.Name = "eliminaciónDeBottomToolStripMenuItem";
            this.eliminaciónDeBottomToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeBottomToolStripMenuItem.Text = "Eliminación ⊢";
            this.eliminaciónDeBottomToolStripMenuItem.Click += new System.EventHandler(this.buttonAbsElim_Click);
            // 
            // rAAToolStripMenuItem
            // 
            this.rAAToolStripMenuItem.Name = "rAAToolStripMenuItem";
            this.rAAToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.rAAToolStripMenuItem.Text = "RAA";
            this.rAAToolStripMenuItem.Click += new System.EventHandler(this.buttonRAA_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonBackward
            // 
            this.toolStripButtonBackward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonBackward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.introducciónDeImpToolStripMenuItem1,
            this.introducciónDeAndToolStripMenuItem1,
            this.introducciónDeOrToolStripMenuItem1,
            this.introducciónDeEqToolStripMenuItem1,
            this.introducciónDeNotToolStripMenuItem1,
            this.eliminaciónDeImpToolStripMenuItem1,
            this.eliminaciónDeAndToolStripMenuItem1,
            this.eliminaciónDeOrToolStripMenuItem1,
            this.eliminaciónDeEqToolStripMenuItem2,
            this.eliminaciónDeNotToolStripMenuItem1,
            this.eliminaciónDeBottomToolStripMenuItem1,
            this.rAAToolStripMenuItem1,
            this.hipótesisToolStripMenuItem});
            this.toolStripButtonBackward.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonBackward.Image")));
            this.toolStripButtonBackward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonBackward.Name = "toolStripButtonBackward";
            this.toolStripButtonBackward.Size = new System.Drawing.Size(122, 22);
            this.toolStripButtonBackward.Text = "Reglas Backward";
            // 
            // introducciónDeImpToolStripMenuItem1
            // 
            this.introducciónDeImpToolStripMenuItem1.Name = "introducciónDeImpToolStripMenuItem1";
            this.introducciónDeImpToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeImpToolStripMenuItem1.Text = "Introducción →";
            this.introducciónDeImpToolStripMenuItem1.Click += new System.EventHandler(this.buttonImpIntro_Click);
            // 
            // introducciónDeAndToolStripMenuItem1
            // 
            this.introducciónDeAndToolStripMenuItem1.Name = "introducciónDeAndToolStripMenuItem1";
            this.introducciónDeAndToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeAndToolStripMenuItem1.Text = "Introducción  ∧";
            this.introducciónDeAndToolStripMenuItem1.Click += new System.EventHandler(this.buttonAndIntro_Click);
            // 
            // introducciónDeOrToolStripMenuItem1
            // 
            this.introducciónDeOrToolStripMenuItem1.Name = "introducciónDeOrToolStripMenuItem1";
            this.introducciónDeOrToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeOrToolStripMenuItem1.Text = "Introducción ∨";
            this.introducciónDeOrToolStripMenuItem1.Click += new System.EventHandler(this.buttonOrIntro_Click);
            // 
            // introducciónDeEqToolStripMenuItem1
            // 
            this.introducciónDeEqToolStripMenuItem1.Name = "introducciónDeEqToolStripMenuItem1";
            this.introducciónDeEqToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeEqToolStripMenuItem1.Text = "Introducción ↔";
            this.introducciónDeEqToolStripMenuItem1.Click += new System.EventHandler(this.buttonEqIntro_Click);
            // 
            // introducciónDeNotToolStripMenuItem1
            // 
            this.introducciónDeNotToolStripMenuItem1.Name = "introducciónDeNotToolStripMenuItem1";
            this.introducciónDeNotToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.introducciónDeNotToolStripMenuItem1.Text = "Introducción ¬";
            this.introducciónDeNotToolStripMenuItem1.Click += new System.EventHandler(this.buttonNegIntro_Click);
            // 
            // eliminaciónDeImpToolStripMenuItem1
            // 
            this.eliminaciónDeImpToolStripMenuItem1.Name = "eliminaciónDeImpToolStripMenuItem1";
            this.eliminaciónDeImpToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeImpToolStripMenuItem1.Text = "Eliminación →";
            this.eliminaciónDeImpToolStripMenuItem1.Click += new System.EventHandler(this.buttonImpElim_Click);
            // 
            // eliminaciónDeAndToolStripMenuItem1
            // 
            this.eliminaciónDeAndToolStripMenuItem1.Name = "eliminaciónDeAndToolStripMenuItem1";
            this.eliminaciónDeAndToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeAndToolStripMenuItem1.Text = "Eliminación  ∧";
            this.eliminaciónDeAndToolStripMenuItem1.Click += new System.EventHandler(this.buttonAndElim_Click);
            // 
            // eliminaciónDeOrToolStripMenuItem1
            // 
            this.eliminaciónDeOrToolStripMenuItem1.Name = "eliminaciónDeOrToolStripMenuItem1";
            this.eliminaciónDeOrToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeOrToolStripMenuItem1.Text = "Eliminación ∨";
            this.eliminaciónDeOrToolStripMenuItem1.Click += new System.EventHandler(this.buttonOrElim_Click);
            // 
            // eliminaciónDeEqToolStripMenuItem2
            // 
            this.eliminaciónDeEqToolStripMenuItem2.Name = "eliminaciónDeEqToolStripMenuItem2";
            this.eliminaciónDeEqToolStripMenuItem2.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeEqToolStripMenuItem2.Text = "Eliminación ↔";
            this.eliminaciónDeEqToolStripMenuItem2.Click += new System.EventHandler(this.buttonEqElim_Click);
            // 
            // eliminaciónDeNotToolStripMenuItem1
            // 
            this.eliminaciónDeNotToolStripMenuItem1.Name = "eliminaciónDeNotToolStripMenuItem1";
            this.eliminaciónDeNotToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeNotToolStripMenuItem1.Text = "Eliminación ¬";
            this.eliminaciónDeNotToolStripMenuItem1.Click += new System.EventHandler(this.buttonNegElim_Click);
            // 
            // eliminaciónDeBottomToolStripMenuItem1
            // 
            this.eliminaciónDeBottomToolStripMenuItem1.Name = "eliminaciónDeBottomToolStripMenuItem1";
            this.eliminaciónDeBottomToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.eliminaciónDeBottomToolStripMenuItem1.Text = "Eliminación ⊢";
            this.eliminaciónDeBottomToolStripMenuItem1.Click += new System.EventHandler(this.buttonAbsElim_Click);
            // 
            // rAAToolStripMenuItem1
            // 
            this.rAAToolStripMenuItem1.Name = "rAAToolStripMenuItem1";
            this.rAAToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.rAAToolStripMenuItem1.Text = "RAA";
            this.rAAToolStripMenuItem1.Click += new System.EventHandler(this.buttonRAA_Click);
            // 
            // hipótesisToolStripMenuItem
            // 
            this.hipótesisToolStripMenuItem.Name = "hipótesisToolStripMenuItem";
            this.hipótesisToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.hipótesisToolStripMenuItem.Text = "Hipótesis";
            this.hipótesisToolStripMenuItem.Click += new System.EventHandler(this.buttonHipotesis_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonSupuesto
            // 
            this.toolStripButtonSupuesto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSupuesto.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSupuesto.Image")));
            this.toolStripButtonSupuesto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSupuesto.Name = "toolStripButtonSupuesto";
            this.toolStripButtonSupuesto.Size = new System.Drawing.Size(115, 22);
            this.toolStripButtonSupuesto.Text = "Agregar Hipótesis";
            this.toolStripButtonSupuesto.Click += new System.EventHandler(this.buttonNuevaHip_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSplitButton1
            // 
            this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualDeUsuarioToolStripMenuItem});
            this.toolStripSplitButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitButton1.Image")));
            this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButton1.Name = "toolStripSplitButton1";
            this.toolStripSplitButton1.Size = new System.Drawing.Size(60, 22);
            this.toolStripSplitButton1.Text = "Ayuda";
            // 
            // manualDeUsuarioToolStripMenuItem
            // 
            this.manualDeUsuarioToolStripMenuItem.Name = "manualDeUsuarioToolStripMenuItem";
            this.manualDeUsuarioToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.manualDeUsuarioToolStripMenuItem.Text = "Manual de usuario";
            this.manualDeUsuarioToolStripMenuItem.Click += new System.EventHandler(this.manualDeUsuarioToolStripMenuItem_Click);
            // 
            // groupBoxHipotesis
            // 
            this.groupBoxHipotesis.Controls.Add(this.listBox1);
            this.groupBoxHipotesis.Font = new System.Drawing.Font("Lucida Sans Unicode", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxHipotesis.Location = new System.Drawing.Point(958, 37);
            this.groupBoxHipotesis.Name = "groupBoxHipotesis";
            this.groupBoxHipotesis.Size = new System.Drawing.Size(251, 194);
            this.groupBoxHipotesis.TabIndex = 2;
            this.groupBoxHipotesis.TabStop = false;
            this.groupBoxHipotesis.Text = "Hipótesis disponibles";
            // 
            // listBox1
            // 
            this.listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox1.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 20;
            this.listBox1.Location = new System.Drawing.Point(6, 23);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(239, 164);
            this.listBox1.TabIndex = 5;
            this.listBox1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
            this.listBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDown);
            // 
            // listViewHipotesis
            // 
            this.listViewHipotesis.AllowDrop = true;
            this.listViewHipotesis.Enabled = false;
            this.listViewHipotesis.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewHipotesis.Location = new System.Drawing.Point(970, 531);
            this.listViewHipotesis.Name = "listViewHipotesis";
            this.listViewHipotesis.Size = new System.Drawing.Size(239, 102);
            this.listViewHipotesis.TabIndex = 0;
            this.listViewHipotesis.UseCompatibleStateImageBehavior = false;
            this.listViewHipotesis.Visible = false;
            this.listViewHipotesis.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewHipotesis_ItemDrag);
            this.listViewHipotesis.Click += new System.EventHandler(this.listViewHipotesis_Click);
            // 
            // groupBoxPrueba
            // 
            this.groupBoxPrueba.Controls.Add(this.panelPruebas);
            this.groupBoxPrueba.Font = new System.Drawing.Font("Lucida Sans Unicode", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxPrueba.Location = new System.Drawing.Point(12, 37);
            this.groupBoxPrueba.Name = "groupBoxPrueba";
            this.groupBoxPrueba.Size = new System.Drawing.Size(941, 604);
            this.groupBoxPrueba.TabIndex = 3;
            this.groupBoxPrueba.TabStop = false;
            this.groupBoxPrueba.Text = "Panel de Prueba";
            // 
            // panelPruebas
            // 
            this.panelPruebas.AllowDrop = true;
            this.panelPruebas.AutoScroll = true;
            this.panelPruebas.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelPruebas.Controls.Add(this.tablePanelPruebas);
            this.panelPruebas.Controls.Add(this.controlArbol1);
            this.panelPruebas.Location = new System.Drawing.Point(8, 19);
            this.panelPruebas.Margin = new System.Windows.Forms.Padding(5);
            this.panelPruebas.Name = "panelPruebas";
            this.panelPruebas.Size = new System.Drawing.Size(925, 577);
            this.panelPruebas.TabIndex = 1;
            this.panelPruebas.Click += new System.EventHandler(this.panelPruebas_Click);
            this.panelPruebas.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelPruebas_DragDrop);
            this.panelPruebas.DragOver += new System.Windows.Forms.DragEventHandler(this.panelPruebas_DragOver);
            // 
            // tablePanelPruebas
            // 
            this.tablePanelPruebas.AutoSize = true;
            this.tablePanelPruebas.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tablePanelPruebas.ColumnCount = 1;
            this.tablePanelPruebas.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tablePanelPruebas.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.AddColumns;
            this.tablePanelPruebas.Location = new System.Drawing.Point(3, 4);
            this.tablePanelPruebas.Name = "tablePanelPruebas";
            this.tablePanelPruebas.RowCount = 1;
            this.tablePanelPruebas.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tablePanelPruebas.Size = new System.Drawing.Size(0, 0);
            this.tablePanelPruebas.TabIndex = 1;
            // 
            // controlArbol1
            // 
            this.controlArbol1.AllowDrop = true;
            this.controlArbol1.ArbolDerivacion = null;
            this.controlArbol1.AutoSize = true;
            this.controlArbol1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.controlArbol1.BackColor = System.Drawing.Color.Transparent;
            this.controlArbol1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.controlArbol1.Dragging = false;
            this.controlArbol1.Location = new System.Drawing.Point(0, 563);
            this.controlArbol1.Name = "controlArbol1";
            this.controlArbol1.NodoSeleccionado = null;
            this.controlArbol1.Padding = new System.Windows.Forms.Padding(35, 12, 0, 0);
            this.controlArbol1.Size = new System.Drawing.Size(925, 14);
            this.controlArbol1.TabIndex = 0;
            this.controlArbol1.TreeIndex = -1;
            // 
            // groupBoxReglas
            // 
            this.groupBoxReglas.Controls.Add(this.buttonNuevaHip);
            this.groupBoxReglas.Controls.Add(this.buttonHipotesis);
            this.groupBoxReglas.Controls.Add(this.buttonAbsElim);
            this.groupBoxReglas.Controls.Add(this.buttonRAA);
            this.groupBoxReglas.Controls.Add(this.buttonNegElim);
            this.groupBoxReglas.Controls.Add(this.buttonNegIntro);
            this.groupBoxReglas.Controls.Add(this.buttonOrElim);
            this.groupBoxReglas.Controls.Add(this.buttonOrIntro);
            this.groupBoxReglas.Controls.Add(this.buttonEqElim);
            this.groupBoxReglas.Controls.Add(this.buttonEqIntro);
            this.groupBoxReglas.Controls.Add(this.buttonAndElim);
            this.groupBoxReglas.Controls.Add(this.buttonAndIntro);
            this.groupBoxReglas.Controls.Add(this.buttonImpElim);
            this.groupBoxReglas.Controls.Add(this.buttonImpIntro);
            this.groupBoxReglas.Location = new System.Drawing.Point(964, 238);
            this.groupBoxReglas.Name = "groupBoxReglas";
            this.groupBoxReglas.Size = new System.Drawing.Size(245, 257);
            this.groupBoxReglas.TabIndex = 4;
            this.groupBoxReglas.TabStop = false;
            this.groupBoxReglas.Text = "Reglas";
            // 
            // buttonNuevaHip
            // 
            this.buttonNuevaHip.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNuevaHip.Location = new System.Drawing.Point(129, 206);
            this.buttonNuevaHip.Name = "buttonNuevaHip";
            this.buttonNuevaHip.Size = new System.Drawing.Size(83, 41);
            this.buttonNuevaHip.TabIndex = 15;
            this.buttonNuevaHip.Text = "Agregar Hip";
            this.buttonNuevaHip.UseVisualStyleBackColor = true;
            this.buttonNuevaHip.Click += new System.EventHandler(this.buttonNuevaHip_Click);
            // 
            // buttonHipotesis
            // 
            this.buttonHipotesis.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonHipotesis.Location = new System.Drawing.Point(40, 206);
            this.buttonHipotesis.Name = "buttonHipotesis";
            this.buttonHipotesis.Size = new System.Drawing.Size(83, 41);
            this.buttonHipotesis.TabIndex = 14;
            this.buttonHipotesis.Text = "Hipótesis";
            this.buttonHipotesis.UseVisualStyleBackColor = true;
            this.buttonHipotesis.Click += new System.EventHandler(this.buttonHipotesis_Click);
            // 
            // buttonAbsElim
            // 
            this.buttonAbsElim.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAbsElim.Location = new System.Drawing.Point(129, 177);
            this.buttonAbsElim.Name = "buttonAbsElim";
            this.buttonAbsElim.Size = new System.Drawing.Size(83, 23);
            this.buttonAbsElim.TabIndex = 13;
            this.buttonAbsElim.Text = "E ⊥";
            this.buttonAbsElim.UseVisualStyleBackColor = true;
            this.buttonAbsElim.Click += new System.EventHandler(this.buttonAbsElim_Click);
            // 
            // buttonRAA
            // 
            this.buttonRAA.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRAA.Location = new System.Drawing.Point(40, 177);
            this.buttonRAA.Name = "buttonRAA";
            this.buttonRAA.Size = new System.Drawing.Size(83, 23);
            this.buttonRAA.TabIndex = 12;
            this.buttonRAA.Text = "RAA";
            this.buttonRAA.UseVisualStyleBackColor = true;
            this.buttonRAA.Click += new System.EventHandler(this.buttonRAA_Click);
            // 
            // buttonNegElim
            // 
            this.buttonNegElim.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNegElim.Location = new System.Drawing.Point(129, 148);
            this.buttonNegElim.Name = "buttonNegElim";
            this.buttonNegElim.Size = new System.Drawing.Size(83, 23);
            this.buttonNegElim.TabIndex = 9;
            this.buttonNegElim.Text = "E ¬";
            this.buttonNegElim.UseVisualStyleBackColor = true;
            this.buttonNegElim.Click += new System.EventHandler(this.buttonNegElim_Click);
            // 
            // buttonNegIntro
            // 
            this.buttonNegIntro.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNegIntro.Location = new System.Drawing.Point(40, 148);
            this.buttonNegIntro.Name = "buttonNegIntro";
            this.buttonNegIntro.Size = new System.Drawing.Size(83, 23);
            this.buttonNegIntro.TabIndex = 8;
            this.buttonNegIntro.Text = "I ¬";
            this.buttonNegIntro.UseVisualStyleBackColor = true;
            this.buttonNegIntro.Click += new System.EventHandler(this.buttonNegIntro_Click);
            // 
            // buttonOrElim
            // 
            this.buttonOrElim.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOrElim.Location = new System.Drawing.Point(129, 90);
            this.buttonOrElim.Name = "buttonOrElim";
            this.buttonOrElim.Size = new System.Drawing.Size(83, 23);
            this.buttonOrElim.TabIndex = 7;
            this.buttonOrElim.Text = "E ∨";
            this.buttonOrElim.UseVisualStyleBackColor = true;
            this.buttonOrElim.Click += new System.EventHandler(this.buttonOrElim_Click);
            // 
            // buttonOrIntro
            // 
            this.buttonOrIntro.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOrIntro.Location = new System.Drawing.Point(40, 90);
            this.buttonOrIntro.Name = "buttonOrIntro";
            this.buttonOrIntro.Size = new System.Drawing.Size(83, 23);
            this.buttonOrIntro.TabIndex = 6;
            this.buttonOrIntro.Text = "I ∨";
            this.buttonOrIntro.UseVisualStyleBackColor = true;
            this.buttonOrIntro.Click += new System.EventHandler(this.buttonOrIntro_Click);
            // 
            // buttonEqElim
            // 
            this.buttonEqElim.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonEqElim.Location = new System.Drawing.Point(129, 119);
            this.buttonEqElim.Name = "buttonEqElim";
            this.buttonEqElim.Size = new System.Drawing.Size(83, 23);
            this.buttonEqElim.TabIndex = 5;
            this.buttonEqElim.Text = "E ↔";
            this.buttonEqElim.UseVisualStyleBackColor = true;
            this.buttonEqElim.Click += new System.EventHandler(this.buttonEqElim_Click);
            // 
            // buttonEqIntro
            // 
            this.buttonEqIntro.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonEqIntro.Location = new System.Drawing.Point(40, 119);
            this.buttonEqIntro.Name = "buttonEqIntro";
            this.buttonEqIntro.Size = new System.Drawing.Size(83, 23);
            this.buttonEqIntro.TabIndex = 4;
            this.buttonEqIntro.Text = "I ↔";
            this.buttonEqIntro.UseVisualStyleBackColor = true;
            this.buttonEqIntro.Click += new System.EventHandler(this.buttonEqIntro_Click);
            // 
            // buttonAndElim
            // 
            this.buttonAndElim.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAndElim.Location = new System.Drawing.Point(129, 61);
            this.buttonAndElim.Name = "buttonAndElim";
            this.buttonAndElim.Size = new System.Drawing.Size(83, 23);
            this.buttonAndElim.TabIndex = 3;
            this.buttonAndElim.Text = "E ∧";
            this.buttonAndElim.UseVisualStyleBackColor = true;
            this.buttonAndElim.Click += new System.EventHandler(this.buttonAndElim_Click);
            // 
            // buttonAndIntro
            // 
            this.buttonAndIntro.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAndIntro.Location = new System.Drawing.Point(40, 61);
            this.buttonAndIntro.Name = "buttonAndIntro";
            this.buttonAndIntro.Size = new System.Drawing.Size(83, 23);
            this.buttonAndIntro.TabIndex = 2;
            this.buttonAndIntro.Text = "I ∧";
            this.buttonAndIntro.UseVisualStyleBackColor = true;
            this.buttonAndIntro.Click += new System.EventHandler(this.buttonAndIntro_Click);
            // 
            // buttonImpElim
            // 
            this.buttonImpElim.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonImpElim.Location = new System.Drawing.Point(129, 32);
            this.buttonImpElim.Name = "buttonImpElim";
            this.buttonImpElim.Size = new System.Drawing.Size(83, 23);
            this.buttonImpElim.TabIndex = 1;
            this.buttonImpElim.Text = "E →";
            this.buttonImpElim.UseVisualStyleBackColor = true;
            this.buttonImpElim.Click += new System.EventHandler(this.buttonImpElim_Click);
            // 
            // buttonImpIntro
            // 
            this.buttonImpIntro.Font = new System.Drawing.Font("Lucida Sans Unicode", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonImpIntro.Location = new System.Drawing.Point(40, 32);
            this.buttonImpIntro.Name = "buttonImpIntro";
            this.buttonImpIntro.Size = new System.Drawing.Size(83, 23);
            this.buttonImpIntro.TabIndex = 0;
            this.buttonImpIntro.Text = "I →";
            this.buttonImpIntro.UseVisualStyleBackColor = true;
            this.buttonImpIntro.Click += new System.EventHandler(this.buttonImpIntro_Click);
            // 
            // abrirPrueba
            // 
            this.abrirPrueba.DefaultExt = "pdn";
            this.abrirPrueba.FileName = "prueba";
            this.abrirPrueba.Filter = "\"Pruebas en Deducción Natural\"|*.pdn";
            this.abrirPrueba.InitialDirectory = global::Velnefen.Properties.Settings.Default.ProofDefaultDirectory;
            // 
            // guardarPrueba
            // 
            this.guardarPrueba.DefaultExt = "pdn";
            this.guardarPrueba.Filter = "Pruebas en Deducción Natural | *.pdn";
            this.guardarPrueba.InitialDirectory = global::Velnefen.Properties.Settings.Default.ProofDefaultDirectory;
            this.guardarPrueba.FileOk += new System.ComponentModel.CancelEventHandler(this.guardarPrueba_FileOk);
            // 
            // VentanaPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1221, 653);
            this.Controls.Add(this.listViewHipotesis);
            this.Controls.Add(this.groupBoxReglas);
            this.Controls.Add(this.groupBoxPrueba);
            this.Controls.Add(this.groupBoxHipotesis);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "VentanaPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Velnefen";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBoxHipotesis.ResumeLayout(false);
            this.groupBoxPrueba.ResumeLayout(false);
            this.panelPruebas.ResumeLayout(false);
            this.panelPruebas.PerformLayout();
            this.groupBoxReglas.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Controles
        private ToolStrip toolStrip1;        
        private GroupBox groupBoxHipotesis;
        private GroupBox groupBoxPrueba;
        private GroupBox groupBoxReglas;
        private Button buttonAbsElim;
        private Button buttonRAA;
        private Button buttonNegElim;
        private Button buttonNegIntro;
        private Button buttonOrElim;
        private Button buttonOrIntro;
        private Button buttonEqElim;
        private Button buttonEqIntro;
        private Button buttonAndElim;
        private Button buttonAndIntro;
        private Button buttonImpElim;
        private Button buttonImpIntro;
        private Button buttonHipotesis;
        private ToolStripDropDownButton toolStripButtonPrueba;
        private ToolStripMenuItem nuevaPruebaToolStripMenuItem;
        private ToolStripMenuItem guardarPruebaToolStripMenuItem;
        /// <summary>
        /// Hidden and disabled in the layout, yet cargarHipotesis still fills it and its Click
        /// handler still reads it.
        /// </summary>
        private ListView listViewHipotesis;
        /// <summary>
        /// AllowDrop is set so DragOver and DragDrop fire for dropped hypotheses and moved
        /// sub-proofs.
        /// </summary>
        private Panel panelPruebas;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonReiniciar;
        private ToolStripSeparator toolStripSeparator2;  
        private ToolStripButton toolStripButtonUndo;
        private ToolStripSeparator toolStripSeparator3;
        private Button buttonNuevaHip;
        /// <summary>
        /// Both dialogs filter for *.pdn files and start in the directory taken from settings.
        /// </summary>
        private OpenFileDialog abrirPrueba;
        private SaveFileDialog guardarPrueba;
        private ToolStripMenuItem cargarPruebaToolStripMenuItem;
        private ToolStripButton toolStripButtonLema;
        private ToolStripSeparator toolStripSeparator5;
        
        #region Menu Forward/Bacward
        private ToolStripSplitButton toolStripButtonForward;
        private ToolStripMenuItem introducciónDeImpToolStripMenuItem;
        private ToolStripMenuItem introducciónDeAndToolStripMenuItem;
        private ToolStripMenuItem introducciónDeOrToolStripMenuItem;
        private ToolStripMenuItem introducciónDeEqToolStripMenuItem;
        private ToolStripMenuItem introducciónDeNotToolStripMenuItem;
        private ToolStripMenuItem eliminaciónDeImpToolStripMenuItem;
        private ToolStripMenuItem eliminaciónDeAndToolStripMenuItem; 
        private ToolStripMenuItem eliminaciónDeOrToolStripMenuItem;
        private ToolStripMenuItem eliminaciónDeEqToolStripMenuItem;
        private ToolStripMenuItem eliminaciónDeNotToolStripMenuItem;
        private ToolStripMenuItem eliminaciónDeBottomToolStripMenuItem;
        private ToolStripMenuItem rAAToolStripMenuItem;
        private ToolStripSplitButton toolStripButtonBackward;
        private ToolStripMenuItem introducciónDeImpToolStripMenuItem1;
        private ToolStripMenuItem introducciónDeAndToolStripMenuItem1;
        private ToolStripMenuItem introducciónDeOrToolStripMenuItem1;
        private ToolStripMenuItem introducciónDeEqToolStripMenuItem1; 
        private ToolStripMenuItem introducciónDeNotToolStripMenuItem1; 
        private ToolStripMenuItem eliminaciónDeImpToolStripMenuItem1; 
        private ToolStripMenuItem eliminaciónDeAndToolStripMenuItem1;
        private ToolStripMenuItem eliminaciónDeOrToolStripMenuItem1;
        private ToolStripMenuItem eliminaciónDeEqToolStripMenuItem2;
        private ToolStripMenuItem eliminaciónDeNotToolStripMenuItem1;
        private ToolStripMenuItem eliminaciónDeBottomToolStripMenuItem1;
        private ToolStripMenuItem rAAToolStripMenuItem1;
        #endregion

        private ToolStripButton toolStripButtonSupuesto;
        /// <summary>
        /// Docked to the bottom of panelPruebas with GrowAndShrink auto-size, so the main tree
        /// grows upward from the bottom edge. TreeIndex -1 is set both in the designer and in the
        /// constructor.
        /// </summary>
        private ControlArbol controlArbol1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem hipótesisToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSplitButton toolStripSplitButton1;
        private ToolStripMenuItem manualDeUsuarioToolStripMenuItem;
        private ToolStripMenuItem estadoDeLaPruebaToolStripMenuItem;
        /// <summary>
        /// Owner-drawn with fixed 20-pixel items, which listBox1_DrawItem paints one hypothesis at
        /// a time.
        /// </summary>
        private ListBox listBox1;
        /// <summary>
        /// One row with GrowStyle AddColumns, so each sub-proof control added goes into a new
        /// column, side by side. Auto-size shrinks it to nothing when empty.
        /// </summary>
        private TableLayoutPanel tablePanelPruebas;
        #endregion
    }

}
