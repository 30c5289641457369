using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;

namespace Velnefen
{
    /// <summary>
    /// The install utility runs this class because of this attribute; without it the install step
    /// would not be picked up and TargetDir would stay unset.
    /// </summary>
    [RunInstaller(true)]
    public class InstaladorVelnefen : Installer
    {
        /// <summary>
        /// Static, so the value is shared process-wide and is only set while Install runs.
        /// </summary>
        private static string _targetDir;
        public static string TargetDir
        {
            get
            {
                return _targetDir;
            }
            set
            {
                _targetDir = value;
            }
        }

        public InstaladorVelnefen()
        {

        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // Read after base.Install, which runs first; null if the setup passes no TargetDir
            // parameter, or no context at all (Mono's installutil passes none).
            _targetDir=Context == null ? null : Context.Parameters["TargetDir"];
        }

    }
}
