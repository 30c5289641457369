using System;
using Microsoft.FSharp.Collections;

namespace Persistencia
{
    /// <summary>
    /// Guarda y lee pruebas; el programa usa una sola instancia (Program.Persistencia).
    /// </summary>
    public interface IProofPersister
    {
        bool WriteProof(Prueba.Prueba prueba, string path);
        Prueba.Prueba ReadProof(string path);
        /// <summary>
        /// Lee sólo el árbol principal; sus hojas cerradas por premisas quedan como supuestos
        /// abiertos.
        /// </summary>
        Prueba.Prueba ReadLemma(string path);
        /// <summary>
        /// (completa, enunciado, archivo) de cada prueba guardada en la carpeta.
        /// </summary>
        FSharpList<Tuple<bool, string, string>> ReadMetadata(string folder);
    }
}
