using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Tree;
using F = Formula.Formula;

public static class Matching
{
    /// <summary>
    /// Encaja la subprueba sub sobre el nodo nodoBase: la fórmula de su raíz debe ser la del nodo,
    /// o una instancia suya que se obtiene sustituyendo sus metavariables, y esa sustitución se
    /// aplica a todas las fórmulas de sub. La raíz toma el id del nodo y los demás nodos se
    /// renumeran bajo él; de la raíz se quitan las hipótesis que el nodo ya tiene.
    /// </summary>
    public static NTree<NodoPrueba.NodoPrueba> instanciarArbol(NodoPrueba.NodoPrueba nodoBase, NTree<NodoPrueba.NodoPrueba> sub)
    {
        Dictionary<string, F> sustitucion = new Dictionary<string, F>();
        if (!encajar(root(sub).Item1, nodoBase.Item1, sustitucion))
            throw new Exception("La fórmula " + root(sub).Item1 + " de la subprueba no puede unirse con la fórmula " + nodoBase.Item1);
        NTree<NodoPrueba.NodoPrueba> instanciado = renumerar(sub, nodoBase.Item5, f => sustituir(f, sustitucion), x => x);
        NodoPrueba.NodoPrueba raiz = root(instanciado);
        FSharpList<Hipotesis.Hipotesis> hipotesis = ListModule.Filter(
            FSharpFunc<Hipotesis.Hipotesis, bool>.FromConverter(h => !nodoBase.Item2.Any(b => b.getFormula().Equals(h.getFormula()))),
            raiz.Item2);
        return NTree<NodoPrueba.NodoPrueba>.NewNode(
            NodoPrueba.NodoPrueba.NewNP(raiz.Item1, hipotesis, raiz.Item3, raiz.Item4, raiz.Item5), instanciado.Item2);
    }

    private static bool encajar(F patron, F formula, Dictionary<string, F> sustitucion)
    {
        if (patron.IsMVar)
        {
            string nombre = ((F.MVar)patron).Item;
            if (!sustitucion.ContainsKey(nombre))
                sustitucion[nombre] = formula;
            return sustitucion[nombre].Equals(formula);
        }
        if (patron.Tag != formula.Tag)
            return false;
        if (patron is F.Binaria)
            return encajar(F.getLeft(patron), F.getLeft(formula), sustitucion)
                && encajar(F.getRight(patron), F.getRight(formula), sustitucion);
        if (patron.IsNot)
            return encajar(((F.Not)patron).Item, ((F.Not)formula).Item, sustitucion);
        return patron.Equals(formula);
    }

    private static F sustituir(F f, Dictionary<string, F> sustitucion)
    {
        switch (f.Tag)
        {
            case F.Tags.MVar:
                return sustitucion.ContainsKey(((F.MVar)f).Item) ? sustitucion[((F.MVar)f).Item] : f;
            case F.Tags.Not:
                return F.NewNot(sustituir(((F.Not)f).Item, sustitucion));
            case F.Tags.And:
                return F.NewAnd(sustituir(F.getLeft(f), sustitucion), sustituir(F.getRight(f), sustitucion));
            case F.Tags.Or:
                return F.NewOr(sustituir(F.getLeft(f), sustitucion), sustituir(F.getRight(f), sustitucion));
            case F.Tags.Imp:
                return F.NewImp(sustituir(F.getLeft(f), sustitucion), sustituir(F.getRight(f), sustitucion));
            case F.Tags.Eq:
                return F.NewEq(sustituir(F.getLeft(f), sustitucion), sustituir(F.getRight(f), sustitucion));
            default:
                return f;
        }
    }

    /// <summary>
    /// Aplica f a cada fórmula del árbol y le da el id id a la raíz; el hijo k del nodo i pasa a
    /// ser i.k. Las hipótesis D abiertas en un paso del árbol llevan el nuevo id de ese paso.
    /// </summary>
    private static NTree<NodoPrueba.NodoPrueba> renumerar(NTree<NodoPrueba.NodoPrueba> t, string id, Func<F, F> f, Func<string, string> ids)
    {
        NodoPrueba.NodoPrueba n = t.Item1;
        Func<string, string> nuevos = x => x == n.Item5 ? id : ids(x);
        return NTree<NodoPrueba.NodoPrueba>.NewNode(
            NodoPrueba.NodoPrueba.NewNP(f(n.Item1),
                ListModule.Map(FSharpFunc<Hipotesis.Hipotesis, Hipotesis.Hipotesis>.FromConverter(h => Regla.Regla.MapHipotesis(h, f, nuevos)), n.Item2),
                n.Item3, n.Item4.MapFormulas(f, nuevos), id),
            ListModule.OfSeq(t.Item2.Select((hijo, k) => renumerar(hijo, id + "." + (k + 1), f, nuevos))));
    }
}
