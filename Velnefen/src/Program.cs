/*
 * Entry point that makes sure the configured proof directory exists, then runs the main window.
 * One XML proof persister is created when the class loads and is shared through a read-only
 * property.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Persistencia;
using static XMLPersister;

namespace Velnefen
{
    static class Program
    {
        /// <summary>
        /// Created once with the class, so every caller of Persistencia gets this same instance.
        /// </summary>
        private static IProofPersister _persistencia = new XMLProofHandler();

        public static IProofPersister Persistencia
        {
            get
            {
                return _persistencia;
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                if (!Directory.Exists(Properties.Settings.Default.ProofDefaultDirectory))
                {
                    Directory.CreateDirectory(Properties.Settings.Default.ProofDefaultDirectory);
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new VentanaPrincipal());
            }
            catch (Exception e)
            {
                // An exception from directory creation or from Run is shown here, and then Main
                // returns, which ends the program.
                MessageBox.Show(e.Message, "Error al inicializar", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
