using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velnefen
{
    /// <summary>
    /// Datos de un evento del mouse sobre un ControlArbol: el punto, relativo al control, y el
    /// botón.
    /// </summary>
    public class NodoMouseEventArgs : EventArgs
    {
        private readonly Point _cursorLocation;
        private readonly MouseButtons _button;

        public NodoMouseEventArgs(Point cursorLocation, MouseButtons button)
        {
            _cursorLocation = cursorLocation;
            _button = button;
        }

        public Point CursorLocation { get { return _cursorLocation; } }
        public MouseButtons Button { get { return _button; } }
    }

    /// <summary>
    /// La hipótesis elegida en FormSeleccionFormula.
    /// </summary>
    public class FormSeleccionEventArgs : EventArgs
    {
        private readonly Hipotesis.Hipotesis _hipotesis;

        public FormSeleccionEventArgs(Hipotesis.Hipotesis hipotesis)
        {
            _hipotesis = hipotesis;
        }

        public Hipotesis.Hipotesis Hipotesis { get { return _hipotesis; } }
    }
}
