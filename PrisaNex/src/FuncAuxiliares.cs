using Microsoft.FSharp.Collections;

public static class FuncAuxiliares
{
    /// <summary>
    /// a seguida de los elementos de b que no están ya en a.
    /// </summary>
    public static FSharpList<T> appendNoRep<T>(FSharpList<T> a, FSharpList<T> b)
    {
        return ListModule.Append(a, ListModule.Filter(Microsoft.FSharp.Core.FSharpFunc<T, bool>.FromConverter(x => !ListModule.Contains(x, a)), b));
    }
}
