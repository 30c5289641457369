using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Tree;
using F = Formula.Formula;
using Nodo = NodoPrueba.NodoPrueba;

/// <summary>
/// Operaciones sobre una prueba que usan la ventana y el persistidor. Las pruebas son inmutables:
/// cada operación devuelve una prueba o un árbol nuevo.
/// </summary>
public static class HandlerPrueba
{
    public static Prueba.Prueba iniciarPrueba(string conclusion, FSharpList<string> premisas)
    {
        Nodo raiz = Nodo.NewNP(ParseFormula.parseFormula(conclusion), FSharpList<Hipotesis.Hipotesis>.Empty, false, Regla.Regla.SR, "1");
        return Prueba.Prueba.NewP(NTree<Nodo>.NewNode(raiz, FSharpList<NTree<Nodo>>.Empty),
            FSharpList<NTree<Nodo>>.Empty,
            ListModule.OfSeq(premisas.Select(p => Hipotesis.Hipotesis.NewT(ParseFormula.parseFormula(p)))));
    }

    /// <summary>
    /// "h1, h2 ⊢ c"
    /// </summary>
    public static string enunciadoPrueba(Prueba.Prueba p)
    {
        return (string.Join(", ", p.getHipotesis().Select(h => h.getFormula().ToString())) + " ⊢ " + root(p.getTree()).getFormula()).Trim();
    }

    /// <summary>
    /// Una hoja está completa si la cierra una hipótesis (Hip) y su marca es verdadera; un nodo
    /// interno, si lo están todos sus hijos.
    /// </summary>
    public static bool esPruebaCompleta(NTree<Nodo> t)
    {
        if (t.Item2.IsEmpty)
            return t.Item1.Item4.IsHip && t.Item1.Item3;
        return t.Item2.All(esPruebaCompleta);
    }

    /// <summary>
    /// Recalcula la marca de completitud de cada nodo interno a partir de sus hijos.
    /// </summary>
    public static NTree<Nodo> propagaDemostracion(NTree<Nodo> t)
    {
        if (t.Item2.IsEmpty)
            return t;
        FSharpList<NTree<Nodo>> hijos = ListModule.OfSeq(t.Item2.Select(propagaDemostracion));
        Nodo n = t.Item1;
        return NTree<Nodo>.NewNode(Nodo.NewNP(n.Item1, n.Item2, hijos.All(esPruebaCompleta), n.Item4, n.Item5), hijos);
    }

    public static bool esHojaEnPrueba(Nodo n, NTree<Nodo> t)
    {
        NTree<Nodo> encontrado = buscar(n, t);
        return encontrado != null && encontrado.Item2.IsEmpty;
    }

    /// <summary>
    /// Un lema no tiene variables (Var) en su árbol principal, sólo metavariables.
    /// </summary>
    public static bool esLema(Prueba.Prueba p)
    {
        return !fold(FSharpFunc<Nodo, FSharpFunc<bool, bool>>.FromConverter(n => FSharpFunc<bool, bool>.FromConverter(b => b || tieneVar(n.Item1))),
            FSharpFunc<bool, FSharpFunc<bool, bool>>.FromConverter(a => FSharpFunc<bool, bool>.FromConverter(b => a || b)),
            false, p.getTree());
    }

    public static Prueba.Prueba aplicarReglaBackward(Nodo n, Func<Nodo, NTree<Nodo>, NTree<Nodo>> regla, Prueba.Prueba p)
    {
        if (!esHojaAbierta(n, p.getTree()))
            throw new Exception("Para aplicar una regla backward debe seleccionarse una hoja del árbol principal");
        return modificarArbolPrincipal(regla(n, p.getTree()), p);
    }

    public static Prueba.Prueba aplicarReglaForward(int index, Func<NTree<Nodo>, NTree<Nodo>> regla, Prueba.Prueba p)
    {
        return modificarArbolBosque(regla(getSubPruebaEn(p, index)), index, p);
    }

    public static NTree<Nodo> getSubPruebaEn(Prueba.Prueba p, int index)
    {
        return ListModule.Item(index, p.getForest());
    }

    public static Prueba.Prueba modificarArbolPrincipal(NTree<Nodo> t, Prueba.Prueba p)
    {
        return Prueba.Prueba.NewP(t, p.getForest(), p.getHipotesis());
    }

    public static Prueba.Prueba modificarArbolBosque(NTree<Nodo> t, int index, Prueba.Prueba p)
    {
        return Prueba.Prueba.NewP(p.getTree(), ListModule.OfSeq(p.getForest().Select((s, i) => i == index ? t : s)), p.getHipotesis());
    }

    public static Prueba.Prueba eliminarSubPrueba(NTree<Nodo> t, Prueba.Prueba p)
    {
        int index = p.getForest().ToList().IndexOf(t);
        return Prueba.Prueba.NewP(p.getTree(), ListModule.OfSeq(p.getForest().Where((s, i) => i != index)), p.getHipotesis());
    }

    public static Prueba.Prueba agregarLema(NTree<Nodo> t, Prueba.Prueba p)
    {
        return Prueba.Prueba.NewP(p.getTree(), ListModule.Append(p.getForest(), ListModule.Singleton(t)), p.getHipotesis());
    }

    /// <summary>
    /// Agrega al bosque la hoja completa que usa la premisa h.
    /// </summary>
    public static Prueba.Prueba agregarHipADerivacion(Hipotesis.Hipotesis h, Prueba.Prueba p)
    {
        string id = "H" + (p.getForest().Length + 1);
        return agregarLema(hoja(Nodo.NewNP(h.getFormula(), FSharpList<Hipotesis.Hipotesis>.Empty, true, Regla.Regla.NewHip(h), id)), p);
    }

    /// <summary>
    /// Agrega al bosque una hoja que supone f; el supuesto S queda en sus hipótesis hasta que se
    /// cancele o se una la subprueba donde f está disponible.
    /// </summary>
    public static Prueba.Prueba agregarSupuestoADerivacion(F f, Prueba.Prueba p)
    {
        string id = "H" + (p.getForest().Length + 1);
        Hipotesis.Hipotesis s = Hipotesis.Hipotesis.NewS(f, id);
        return agregarLema(hoja(Nodo.NewNP(f, ListModule.Singleton(s), true, Regla.Regla.NewHip(s), id)), p);
    }

    /// <summary>
    /// Cierra la hoja abierta con la hipótesis h, que debe tener su misma fórmula.
    /// </summary>
    public static NTree<Nodo> aplicarHipotesis(Nodo hoja, Hipotesis.Hipotesis h, NTree<Nodo> t)
    {
        if (!esHojaAbierta(hoja, t))
            throw new Exception("La regla Hipótesis sólo se aplica a una hoja abierta");
        if (!hoja.Item1.Equals(h.getFormula()))
            throw new Exception("La fórmula de la hipótesis no coincide con la fórmula del nodo");
        return propagaDemostracion(sustituirNodo(hoja, Nodo.NewNP(hoja.Item1, hoja.Item2, true, Regla.Regla.NewHip(h), hoja.Item5), t));
    }

    /// <summary>
    /// Cancela el supuesto S(f, id) de un nodo cuya regla descarga f (I→ de f, I¬ de ¬f, RAA con
    /// f = ¬g): en la lista del nodo pasa a ser D(f, id, true).
    /// </summary>
    public static NTree<Nodo> cancelarHipotesis(Nodo nodo, Hipotesis.Hipotesis h, NTree<Nodo> t)
    {
        NTree<Nodo> encontrado = buscar(nodo, t);
        if (encontrado == null || !h.IsS || !encontrado.Item1.Item2.Contains(h))
            throw new Exception("Sólo puede cancelarse un supuesto de la subprueba seleccionada");
        Nodo n = encontrado.Item1;
        F f = h.getFormula();
        Regla.Regla r = n.Item4;
        bool descarga = (r is Regla.Regla.IImpF && ((Regla.Regla.IImpF)r).Item.Equals(f))
            || (r is Regla.Regla.INegF && ((Regla.Regla.INegF)r).Item.Equals(F.NewNot(f)))
            || (r is Regla.Regla.RAAF && f.Equals(F.NewNot(((Regla.Regla.RAAF)r).Item)));
        if (!descarga)
            throw new Exception("La regla del nodo seleccionado no permite cancelar el supuesto " + f);
        Hipotesis.Hipotesis cancelada = Hipotesis.Hipotesis.NewD(f, ((Hipotesis.Hipotesis.S)h).Item2, true);
        return sustituirNodo(n, Nodo.NewNP(n.Item1, ListModule.OfSeq(n.Item2.Select(x => x.Equals(h) ? cancelada : x)), n.Item3, r, n.Item5), t);
    }

    /// <summary>
    /// Une la subprueba sub en la hoja abierta hoja de t. Se rechaza si queda en su raíz un
    /// supuesto que la hoja no tiene disponible.
    /// </summary>
    public static NTree<Nodo> unirPruebas(Nodo hoja, NTree<Nodo> sub, NTree<Nodo> t)
    {
        if (!esHojaAbierta(hoja, t))
            throw new Exception("La subprueba debe soltarse sobre una hoja abierta");
        NTree<Nodo> instanciado = Matching.instanciarArbol(hoja, sub);
        Hipotesis.Hipotesis supuesto = instanciado.Item1.Item2.FirstOrDefault(h => h.IsS);
        if (supuesto != null)
            throw new Exception("El supuesto " + supuesto + " no está disponible en la hoja; debe cancelarse antes de unir la subprueba");
        Nodo raiz = instanciado.Item1;
        NTree<Nodo> unido = NTree<Nodo>.NewNode(Nodo.NewNP(raiz.Item1, hoja.Item2, raiz.Item3, raiz.Item4, raiz.Item5), instanciado.Item2);
        return propagaDemostracion(reemplazar(hoja, unido, t));
    }

    private static NTree<Nodo> hoja(Nodo n)
    {
        return NTree<Nodo>.NewNode(n, FSharpList<NTree<Nodo>>.Empty);
    }

    private static bool esHojaAbierta(Nodo n, NTree<Nodo> t)
    {
        NTree<Nodo> encontrado = buscar(n, t);
        return encontrado != null && encontrado.Item2.IsEmpty && !esPruebaCompleta(encontrado);
    }

    private static NTree<Nodo> buscar(Nodo n, NTree<Nodo> t)
    {
        return t.Item1.Equals(n) ? t : t.Item2.Select(h => buscar(n, h)).FirstOrDefault(x => x != null);
    }

    private static NTree<Nodo> reemplazar(Nodo n, NTree<Nodo> nuevo, NTree<Nodo> t)
    {
        return t.Item1.Equals(n) ? nuevo : NTree<Nodo>.NewNode(t.Item1, ListModule.OfSeq(t.Item2.Select(h => reemplazar(n, nuevo, h))));
    }

    private static bool tieneVar(F f)
    {
        return f.IsVar || (f is F.Binaria && (tieneVar(F.getLeft(f)) || tieneVar(F.getRight(f))))
            || (f.IsNot && tieneVar(((F.Not)f).Item));
    }
}
