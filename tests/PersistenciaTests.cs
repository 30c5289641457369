/*
 * Round-trips proofs through XMLProofHandler. Each test instance makes its own temporary folder
 * and deletes it with everything in it on Dispose. The tests write a proof, then read it back as a
 * proof, as metadata for a whole folder, or as a lemma.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using PrisaNex;
using Xunit;
using static Tree;
using Nodo = NodoPrueba.NodoPrueba;

public class PersistenciaTests : IDisposable
{
    /// <summary>
    /// A new GUID per instance keeps tests that run side by side from sharing files.
    /// </summary>
    private readonly string carpeta = Path.Combine(Path.GetTempPath(), "velnefen-" + Guid.NewGuid());
    private readonly Persistencia.IProofPersister persistidor = new XMLPersister.XMLProofHandler();

    public PersistenciaTests() { Directory.CreateDirectory(carpeta); }

    public void Dispose() { Directory.Delete(carpeta, true); }

    /// <summary>
    /// Compares two trees field by field and child by child, in order. The child counts are
    /// compared first, so Zip cannot silently drop extra children.
    /// </summary>
    private static void Iguales(NTree<Nodo> a, NTree<Nodo> b)
    {
        Assert.Equal(a.Item1.Item1, b.Item1.Item1);
        Assert.Equal(a.Item1.Item2.ToList(), b.Item1.Item2.ToList());
        Assert.Equal(a.Item1.Item3, b.Item1.Item3);
        Assert.Equal(a.Item1.Item4, b.Item1.Item4);
        Assert.Equal(a.Item1.Item5, b.Item1.Item5);
        Assert.Equal(a.Item2.Length, b.Item2.Length);
        foreach (var par in a.Item2.Zip(b.Item2, Tuple.Create))
            Iguales(par.Item1, par.Item2);
    }

    [Fact]
    public void ProofReadsBackEqual()
    {
        Prueba.Prueba p = HandlerPruebaTests.ConmutarConjuncion();
        // Adding a forest sub-proof as well means the forest's round trip is checked along with
        // the main tree.
        p = HandlerPrueba.agregarSupuestoADerivacion(ReglasTests.P("r"), p);
        p = HandlerPrueba.aplicarReglaForward(0, t => ReglasProposicional.introOrForwIzq(ReglasTests.P("s→¬t"), t), p);
        string archivo = Path.Combine(carpeta, "prueba.pdn");
        Assert.True(persistidor.WriteProof(p, archivo));
        Prueba.Prueba leida = persistidor.ReadProof(archivo);
        Iguales(p.getTree(), leida.getTree());
        Iguales(p.getForest().Head, leida.getForest().Head);
        Assert.Equal(p.getHipotesis().ToList(), leida.getHipotesis().ToList());
    }

    [Fact]
    public void MetadataListsSavedProofsAndSkipsUnreadableFiles()
    {
        persistidor.WriteProof(HandlerPruebaTests.ConmutarConjuncion(), Path.Combine(carpeta, "completa.pdn"));
        persistidor.WriteProof(HandlerPrueba.iniciarPrueba("p→p", FSharpList<string>.Empty), Path.Combine(carpeta, "abierta.pdn"));
        File.WriteAllText(Path.Combine(carpeta, "rota.pdn"), "no es xml");
        // Each entry is (complete, statement, path). Sorting by path gives a fixed order, abierta
        // before completa, and the non-XML file yields no entry, which gives the count of 2.
        var metadatos = persistidor.ReadMetadata(carpeta).OrderBy(m => m.Item3).ToList();
        Assert.Equal(2, metadatos.Count);
        // With no premises the statement starts directly with ⊢.
        Assert.Equal(Tuple.Create(false, "⊢ p→p", Path.Combine(carpeta, "abierta.pdn")), metadatos[0]);
        Assert.Equal(Tuple.Create(true, "p∧q ⊢ q∧p", Path.Combine(carpeta, "completa.pdn")), metadatos[1]);
    }

    [Fact]
    public void LemmaTurnsPremiseLeavesIntoOpenAssumptions()
    {
        string archivo = Path.Combine(carpeta, "lema.pdn");
        persistidor.WriteProof(HandlerPruebaTests.ConmutarConjuncion(), archivo);
        // As a lemma, the proof comes back without forest or hypotheses.
        Prueba.Prueba lema = persistidor.ReadLemma(archivo);
        Assert.True(lema.getForest().IsEmpty && lema.getHipotesis().IsEmpty);
        // The first child of the root, then that child's first child: the leaf that the premise
        // closed in the saved proof.
        NTree<Nodo> hoja = lema.getTree().Item2.Head.Item2.Head;
        // The premise leaf is now justified by an S hypothesis of the same formula and is no
        // longer closed, so the lemma as read is incomplete.
        Assert.Equal(Regla.Regla.NewHip(Hipotesis.Hipotesis.NewS(ReglasTests.P("p∧q"), "")), hoja.Item1.Item4);
        Assert.False(hoja.Item1.Item3);
        Assert.False(HandlerPrueba.esPruebaCompleta(lema.getTree()));
    }
}
