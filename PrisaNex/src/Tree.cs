using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core.CompilerServices;

/// <summary>
/// Árbol n-ario inmutable, al estilo de un módulo F#: NTree es Node(valor, hijos) y las funciones
/// devuelven árboles nuevos. Los nodos se buscan por igualdad de su valor.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Tree
{
    [Serializable]
    public class NTree<T>
    {
        internal readonly T item1;
        internal readonly FSharpList<NTree<T>> item2;

        internal NTree(T item1, FSharpList<NTree<T>> item2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        public static NTree<T> NewNode(T item1, FSharpList<NTree<T>> item2)
        {
            return new NTree<T>(item1, item2);
        }

        public int Tag { get { return 0; } }
        public T Item1 { get { return item1; } }
        public FSharpList<NTree<T>> Item2 { get { return item2; } }

        public override bool Equals(object obj)
        {
            NTree<T> other = obj as NTree<T>;
            return other != null && item1.Equals(other.item1) && item2.Equals(other.item2);
        }

        public override int GetHashCode()
        {
            return item1.GetHashCode();
        }
    }

    public static T root<T>(NTree<T> t)
    {
        return t.item1;
    }

    /// <summary>
    /// Agrega hijo como última hoja de los hijos del nodo igual a padre.
    /// </summary>
    public static NTree<T> add<T>(T padre, T hijo, NTree<T> t)
    {
        FSharpList<NTree<T>> hijos = ListModule.Map(FSharpFunc<NTree<T>, NTree<T>>.FromConverter(h => add(padre, hijo, h)), t.item2);
        if (t.item1.Equals(padre))
            hijos = ListModule.Append(hijos, FSharpList<NTree<T>>.Cons(NTree<T>.NewNode(hijo, FSharpList<NTree<T>>.Empty), FSharpList<NTree<T>>.Empty));
        return NTree<T>.NewNode(t.item1, hijos);
    }

    /// <summary>
    /// Reemplaza por nuevo el valor del nodo igual a viejo, conservando sus hijos.
    /// </summary>
    public static NTree<T> sustituirNodo<T>(T viejo, T nuevo, NTree<T> t)
    {
        return NTree<T>.NewNode(t.item1.Equals(viejo) ? nuevo : t.item1,
            ListModule.Map(FSharpFunc<NTree<T>, NTree<T>>.FromConverter(h => sustituirNodo(viejo, nuevo, h)), t.item2));
    }

    /// <summary>
    /// Pliega el árbol: los resultados de los hijos se combinan con g partiendo de seed, y f
    /// recibe el valor del nodo con esa combinación.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
    public static R fold<T, R>(FSharpFunc<T, FSharpFunc<R, R>> f, FSharpFunc<R, FSharpFunc<R, R>> g, R seed, NTree<T> t)
    {
        R acc = seed;
        foreach (NTree<T> hijo in t.item2)
            acc = FSharpFunc<R, R>.InvokeFast(g, fold(f, g, seed, hijo), acc);
        return FSharpFunc<T, R>.InvokeFast(f, t.item1, acc);
    }
}
