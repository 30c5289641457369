/*
 * Declares the delegate signatures used for events. Most take a ControlArbol, the four mouse
 * handlers share a sender and NodoMouseEventArgs pair, and the last two take a tree of NodoPrueba
 * with an index and point.
 */
using Formula;

namespace Velnefen
{
    //Declaración de tipo delegado
    public delegate void ArbolValueChanged(ControlArbol c);
    public delegate void NodoClickHandler(object sender, NodoMouseEventArgs e);
    public delegate void NodoMouseUpHandler(object sender, NodoMouseEventArgs e);
    public delegate void NodoMouseDownHandler(object sender, NodoMouseEventArgs e);
    public delegate void NodoMouseMoveHandler(object sender, NodoMouseEventArgs e);
    public delegate void BorrarControl(ControlArbol c);
    public delegate void SeleccionChanged(FormSeleccionEventArgs e);
    public delegate void HipotesisChanged(FormSeleccionEventArgs e);
    public delegate void EventoTimer(ControlArbol c);
    /// <summary>
    /// The parameter is fully qualified because Formula alone names the imported namespace.
    /// </summary>
    public delegate void FormulaValueChanged(Formula.Formula f);
    public delegate void CancelacionS(ControlArbol c);
/// <summary>
/// Has the same parameters as AplicacionOK, but the two delegate types still can't be assigned to
/// each other.
/// </summary>
public delegate void UnionPruebas(Tree.NTree<NodoPrueba.NodoPrueba> tree, int index, System.Drawing.Point p);
public delegate void AplicacionOK(Tree.NTree<NodoPrueba.NodoPrueba> tree, int index,System.Drawing.Point p);
}
