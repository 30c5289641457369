/*
 * Saves proofs to XML files and rebuilds them from those files, storing hypotheses, rules, proof
 * nodes and n-ary trees as elements and attributes. Writing goes top-down: persistirPrueba or
 * persistirLema builds a Prueba root, persistirNTree recurses over each tree, persistirNodo stores
 * a node's fields as attributes with its rule encoded by persistirRegla, and persistirHips adds
 * the node's hypotheses. Reading mirrors this by element position: leerArbol takes a Tree
 * element's first child as the node and its last child as the children, and parseRegla splits the
 * rule string so leerRegla can index its tokens. Formulas are written with ToString and read back
 * with ParseLib.topLevel and ParseFormula.parseImply, so the two must stay inverse.
 * XMLProofHandler exposes writing, reading of proofs and lemmas, and a metadata scan of a folder.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Prueba;
using Regla;
using static Tree;
using Formula;
using System.Xml;

public static partial class XMLPersister
{
    /// <summary>
    /// Writes one hypothesis as an empty "hip" element under padre, with Tipo set to T, D or S and
    /// the remaining union fields as attributes; both hypothesis readers choose the constructor by
    /// Tipo and expect exactly these attribute names.
    /// </summary>
    internal static void persistirHip(Hipotesis.Hipotesis h , System.Xml.XmlNode padre, System.Xml.XmlDocument doc){
        XmlElement hip = doc.CreateElement("hip");
        padre.AppendChild(hip);
        if (h is Hipotesis.Hipotesis.T){
            Hipotesis.Hipotesis.T hh = ((Hipotesis.Hipotesis.T)h);
            Formula.Formula f = hh.Item;
            hip.SetAttribute("Tipo", "T");
            hip.SetAttribute("Formula",f.ToString());
        }else if (h is Hipotesis.Hipotesis.D){
            Hipotesis.Hipotesis.D hh = ((Hipotesis.Hipotesis.D) h);
            Formula.Formula f = hh.Item1;
            string d = hh.Item2;
            // Boolean.ToString gives "True" or "False", which Boolean.Parse accepts when Cancelado
            // is read back.
            Boolean c = hh.Item3;
            hip.SetAttribute("Tipo", "D");
            hip.SetAttribute("Formula",f.ToString());
            hip.SetAttribute("ID",d);
            hip.SetAttribute("Cancelado",c.ToString());
        }else{
            // Neither T nor D is handled as the S case, which has a formula and an id but no
            // Cancelado flag.
            Hipotesis.Hipotesis.S ss = (Hipotesis.Hipotesis.S) h;
            Formula.Formula f = ss.Item1;
            string d = ss.Item2;
            hip.SetAttribute("Tipo", "S");
            hip.SetAttribute("Formula",f.ToString());
            hip.SetAttribute("ID",d);
        }
    }

    /// <summary>
    /// Wraps the list in one "hipotesis" element appended under padre, with one "hip" child per
    /// item in list order; an empty list still yields the empty wrapper, which the readers turn
    /// back into an empty list. The returned document is the doc argument, and the callers here
    /// ignore it.
    /// </summary>
    internal static XmlDocument persistirHips(FSharpList<Hipotesis.Hipotesis> l, XmlNode padre, XmlDocument doc){
        XmlElement hijo = doc.CreateElement("hipotesis");
        padre.AppendChild(hijo);
        ListModule.Iterate<Hipotesis.Hipotesis>(
            FuncConvert.ToFSharpFunc<Hipotesis.Hipotesis>(h =>
            XMLPersister.persistirHip(h,hijo,doc)),
            l);
        return doc;
    }

    /// <summary>
    /// Encodes a rule as a name followed by its arguments, separated by single spaces, e.g. "Hip D
    /// &lt;formula&gt; &lt;id&gt; True" or "IOrF &lt;formula&gt; Der". The reader in leerRegla indexes
    /// tokens by these positions. Changing the order or the separator here requires the same change
    /// there.
    /// </summary>
    internal static string persistirRegla(Regla.Regla regla){
     // Cases without fields are matched on Tag; cases that carry a formula or a position are
     // matched by type so their Item can be read after the cast.
     if (regla.Tag == Regla.Regla.Tags.SR){
         return "SR";
     }else if (regla is Regla.Regla.Hip){
         Regla.Regla.Hip hip = ((Regla.Regla.Hip)regla);
         Hipotesis.Hipotesis i = hip.Item;
         if (i is Hipotesis.Hipotesis.T){
             Hipotesis.Hipotesis.T hip1 = (Hipotesis.Hipotesis.T)i;
             Formula.Formula f = hip1.Item;
             return "Hip T "+f.ToString();
         }else if (i is Hipotesis.Hipotesis.D){
             Hipotesis.Hipotesis.D hip1 = (Hipotesis.Hipotesis.D)i;
             Formula.Formula f = hip1.Item1;
             string id = hip1.Item2;
             Boolean cancelado = hip1.Item3;
             // The three fields after the formula become tokens[2], tokens[3] and tokens[4] once
             // leerRegla splits the string, and the last is read with Boolean.Parse.
             return "Hip D "+f.ToString()+" "+id.ToString()+" "+cancelado.ToString();
         }else{
             Hipotesis.Hipotesis.S hip1 = (Hipotesis.Hipotesis.S)i;
             Formula.Formula f = hip1.Item1;
             string s = hip1.Item2;
             return "Hip S "+f.ToString()+" "+s;
         }
     }else if (regla.Tag == Regla.Regla.Tags.IImpB){
         return "IImpB";
     }else if (regla is Regla.Regla.EImpB){
         Regla.Regla.EImpB eip = (Regla.Regla.EImpB)regla;
         Formula.Formula f = eip.Item;
         return "EImpB"+" "+f.ToString();
     }else if (regla is Regla.Regla.IOrB){
         Regla.Regla.IOrB iorb = (Regla.Regla.IOrB)regla;
         Regla.Posicion pos = iorb.Item;
         // Posicion is written with ToString, giving the case name Der or Izq, the only position
         // spellings leerRegla accepts.
         return "IOrB"+" "+pos.ToString();
     }else if (regla is Regla.Regla.EOrB){
         Regla.Regla.EOrB eo = (Regla.Regla.EOrB)regla;
         Formula.Formula f = eo.Item;
         return "EOrB"+" "+f.ToString();
     }else if (regla.Tag == Regla.Regla.Tags.IAndB){
         return "IAndB";
     }else if (regla is Regla.Regla.EAndB){
         Regla.Regla.EAndB eand = (Regla.Regla.EAndB)regla;
         Regla.Posicion pos = eand.Item;
         return "EAndB"+" "+pos.ToString();
     }else if (regla.Tag == Regla.Regla.Tags.IEqB){
         return "IEqB";
     }else if (regla is Regla.Regla.EEqB){
         Regla.Regla.EEqB eeq = (Regla.Regla.EEqB) regla;
         Regla.Posicion pos = eeq.Item;
         return "EEqB"+" "+pos.ToString();
     }else if (regla.Tag == Regla.Regla.Tags.INegB){
         return "INegB";
     }else if (regla is Regla.Regla.ENegB){
         Regla.Regla.ENegB neg = (Regla.Regla.ENegB) regla;
         Formula.Formula f = neg.Item;
         return "ENegB"+" "+f.ToString();
     }else if (regla.Tag == Regla.Regla.Tags.RAAB){
         return "RAAB";
     }else if (regla.Tag == Regla.Regla.Tags.EBotB){
         return "EBotB";
     }else if (regla is Regla.Regla.IImpF){
         Regla.Regla.IImpF iimp = (Regla.Regla.IImpF)regla;
         Formula.Formula f = iimp.Item;
         return "IImpF"+" "+f.ToString();
     }else if (regla.Tag == Regla.Regla.Tags.EImpF){
         return "EImpF";
     }else if (regla is Regla.Regla.IOrF){
         Regla.Regla.IOrF iorf = (Regla.Regla.IOrF)regla;
         Regla.Posicion pos = iorf.Item2;
         Formula.Formula f = iorf.Item1;
         // The formula comes before the position, so the reader takes the formula from tokens[1]
         // and the position from tokens[2]; IAndF below uses the same layout.
         return "IOrF" +" "+f.ToString()+" "+pos.ToString();
     }else if (regla is Regla.Regla.EOrF){
         Regla.Regla.EOrF eorf = (Regla.Regla.EOrF)regla;
         Formula.Formula f = eorf.Item;
         return "EOrF"+" "+f.ToString();
     }else if (regla is Regla.Regla.IAndF){
         Regla.Regla.IAndF iandf = (Regla.Regla.IAndF)regla;
         Regla.Posicion pos = iandf.Item2;
         Formula.Formula f = iandf.Item1;
         return "IAndF"+" "+f.ToString()+" "+pos.ToString();
     }else if (regla is Regla.Regla.EAndF){
         Regla.Regla.EAndF eandf = (Regla.Regla.EAndF) regla;
         Regla.Posicion pos = eandf.Item;
         return "EAndF"+" "+ pos.ToString();
     }else if (regla is Regla.Regla.IEqF){
         Regla.Regla.IEqF ieqf = (Regla.Regla.IEqF) regla;
         Formula.Formula f = ieqf.Item;
         return "IEqF"+" "+f.ToString();
     }else if (regla is Regla.Regla.EEqF){
         Regla.Regla.EEqF eeqf = (Regla.Regla.EEqF) regla;
         Regla.Posicion pos = eeqf.Item;
         return "EEqF"+" "+ pos.ToString();
     }else if (regla is Regla.Regla.INegF){
         Regla.Regla.INegF inegf = (Regla.Regla.INegF) regla;
         Formula.Formula f = inegf.Item;
         return "INegF"+" "+f.ToString();
     }else if (regla.Tag == Regla.Regla.Tags.ENegF){
         return "ENegF";
     }else if (regla is Regla.Regla.RAAF){
         Regla.Regla.RAAF raaf = (Regla.Regla.RAAF)regla;
         Formula.Formula f = raaf.Item;
         return "RAAF" +" "+f.ToString();
     }else{
         // Every rule not matched above is written as EBotF, its name followed by its formula.
         Regla.Regla.EBotF ebot = (Regla.Regla.EBotF) regla;
         Formula.Formula f = ebot.Item;
         return "EBotF"+" "+f.ToString();
     }
    }

    /// <summary>
    /// Stores one proof node as a "Nodo" element: formula, completion flag, encoded rule and id as
    /// attributes, and its hypotheses as the element's only child. leerArbol reads the hypotheses
    /// through the Nodo's FirstChild, so no other child may be appended before persistirHips runs.
    /// </summary>
    internal static void persistirNodo(NodoPrueba.NodoPrueba n , System.Xml.XmlNode padre, System.Xml.XmlDocument doc){
        XmlElement nodo = doc.CreateElement("Nodo");
        padre.AppendChild(nodo);
        string id = n.Item5;
        Regla.Regla regla = n.Item4;
        Boolean completo = n.Item3;
        FSharpList<Hipotesis.Hipotesis> l = n.Item2;
        Formula.Formula f = n.Item1;
        nodo.SetAttribute("Formula", f.ToString());
        nodo.SetAttribute("Completo",completo.ToString());
        nodo.SetAttribute("Regla", XMLPersister.persistirRegla(regla));
        nodo.SetAttribute("Id",id.ToString());
        XMLPersister.persistirHips(l,nodo,doc);
    }

    /// <summary>
    /// Writes a tree as a "Tree" element holding the root's Nodo first and a "hijos" element
    /// second, with each subtree appended recursively to hijos in list order; a leaf gets an empty
    /// hijos. leerArbol finds these through FirstChild and LastChild, so the two must keep this
    /// order and nothing may follow hijos. Recursion depth equals tree depth.
    /// </summary>
    internal static void persistirNTree(Tree.NTree<NodoPrueba.NodoPrueba> tree, XmlNode padre, XmlDocument doc){
        FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>> hijo = tree.Item2;
        NodoPrueba.NodoPrueba n = tree.Item1;
        XmlElement nTree = doc.CreateElement("Tree");
        padre.AppendChild(nTree);
        XMLPersister.persistirNodo(n,nTree,doc);
        XmlElement hijos = doc.CreateElement("hijos");
        nTree.AppendChild(hijos);
        ListModule.Iterate<Tree.NTree<NodoPrueba.NodoPrueba>>(
             FuncConvert.ToFSharpFunc<Tree.NTree<NodoPrueba.NodoPrueba>>(x =>
             XMLPersister.persistirNTree(x,hijos,doc)),
             hijo);
    }

    /// <summary>
    /// Builds the full document for a proof. The root "Prueba" carries status, which records
    /// whether the main tree Item1 is complete, and enunciado; its children are ArbolPrincipal with
    /// the main tree, Forest with each tree of Item2, and HipotesisDePrueba with the hypothesis
    /// list Item3, and ReadProof finds them by name. Returns true after Save; any failure,
    /// including I/O errors from Save, is rethrown as a new Exception with a prefixed message, so
    /// false is never returned.
    /// </summary>
    internal static Boolean persistirPrueba(Prueba.Prueba prueba, string path){
        Boolean b;
        try{
        XmlDocument doc = new XmlDocument();
        XmlElement pss = doc.CreateElement("Prueba");
        // The status text is "True" or "False", which leerMetadato reads back with Boolean.Parse.
        pss.SetAttribute("status", HandlerPrueba.esPruebaCompleta(prueba.Item1).ToString());
        pss.SetAttribute("enunciado", HandlerPrueba.enunciadoPrueba(prueba));
        XmlElement pssWP = doc.CreateElement("ArbolPrincipal");
        XmlElement pssNTs = doc.CreateElement("Forest");
        XmlElement pssHip = doc.CreateElement("HipotesisDePrueba");
        doc.AppendChild(pss);
        pss.AppendChild(pssWP);
        pss.AppendChild(pssNTs);
        pss.AppendChild(pssHip);
        // The main tree becomes the first child of ArbolPrincipal, which is where ReadProof and
        // ReadLemma look for it.
        XMLPersister.persistirNTree(prueba.Item1,pssWP,doc);
        ListModule.Iterate<Tree.NTree<NodoPrueba.NodoPrueba>>(
               FuncConvert.ToFSharpFunc<Tree.NTree<NodoPrueba.NodoPrueba>>(arbol =>
               XMLPersister.persistirNTree(arbol,pssNTs,doc)),
               prueba.Item2);
        XMLPersister.persistirHips(prueba.Item3, pssHip, doc);
        doc.Save(path);
        b = true;
        }catch(Exception e){
        throw new Exception("Error al guardar prueba: "+e.Message);
        }
        return b;

    }

    /// <summary>
    /// Saves a proof as a lemma only when the main tree is complete and esLema holds, writing just
    /// the main tree under status "Lema"; otherwise it throws. Because "Lema" is not a Boolean
    /// string, leerMetadato turns such a file into the failure marker and leerMetadatos drops it
    /// from folder listings.
    /// </summary>
    internal static Boolean persistirLema(Prueba.Prueba prueba , string path){
        Boolean b;
        try{
            if (HandlerPrueba.esPruebaCompleta(prueba.Item1) && HandlerPrueba.esLema(prueba)){
                XmlDocument doc = new XmlDocument();
                XmlElement pss = doc.CreateElement("Prueba");
                pss.SetAttribute("status", "Lema");
                pss.SetAttribute("enunciado", HandlerPrueba.enunciadoPrueba(prueba));
                XmlElement pssWP = doc.CreateElement("ArbolPrincipal");
                doc.AppendChild(pss);
                pss.AppendChild(pssWP);
                XMLPersister.persistirNTree(prueba.Item1,pssWP,doc);
                doc.Save(path);
                b = true;
            }else{
                // The catch below wraps this exception, so the caller's message reads "Error al
                // guardar prueba: Error al guardar el lema. ..." with both prefixes.
                throw new Exception("Error al guardar el lema. La prueba no está completa o contiene variables ground");
            }
        }catch(Exception e){
            throw new Exception("Error al guardar prueba: "+e.Message);
        }
        return b;
    }

    /// <summary>
    /// Reads the proof-level hypotheses. nodo is the HipotesisDePrueba element, its first child is
    /// the "hipotesis" wrapper written by persistirHips, and each "hip" under that wrapper becomes
    /// one hypothesis. A missing wrapper, or any failing entry (unknown Tipo, absent attribute,
    /// unparsable formula or Cancelado), gives an empty list rather than a partial one.
    /// </summary>
    internal static FSharpList<Hipotesis.Hipotesis> leerHipotesisEnPrueba(System.Xml.XmlNode nodo){
        XmlNodeList l = nodo.ChildNodes;
        if (l.Count > 0){
            XmlNode n = l.Item(0);
            XmlNodeList nodos = n.ChildNodes;
            Func<XmlNode,Hipotesis.Hipotesis> f =
                a => {
                    // Indexing a missing attribute returns null, so the following .Value access
                    // throws and the whole read falls into the catch below.
                    XmlAttributeCollection cs = a.Attributes;
                    XmlAttribute att = cs["Tipo"];
                    string tipo = att.Value;
                    if (string.Equals(tipo,"T")){
                        string formula = cs["Formula"].Value;
                        // topLevel parses the whole character list with parseImply; the stored
                        // text came from Formula.ToString, so that output must stay parsable here.
                        return Hipotesis.Hipotesis.NewT(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(formula)));
                    }else if (string.Equals(tipo,"S")){
                        string formula =  cs["Formula"].Value;
                        return Hipotesis.Hipotesis.NewS(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(formula)), cs["ID"].Value);
                    }else if (string.Equals(tipo,"D")){
                        string formula = cs["Formula"].Value;
                        return Hipotesis.Hipotesis.NewD(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(formula)), cs["ID"].Value, Boolean.Parse(cs["Cancelado"].Value));
                    }else{
                        throw new Exception("Error de parsing de hipotesis. El archivo origen puede estar corrupto.");
                    }
               };
            // ListModule.OfSeq enumerates the lazy Select inside this try, so exceptions from f
            // are raised and caught here and not later.
            try{
            return ListModule.OfSeq((from n1 in nodos.Cast<XmlNode>() select n1).Select<XmlNode,Hipotesis.Hipotesis>(f));
            }catch(Exception){
                return (FSharpList<Hipotesis.Hipotesis>.Empty);
            }
        }else{
            return (FSharpList<Hipotesis.Hipotesis>.Empty);
        }
    }

    /// <summary>
    /// Same mapping as leerHipotesisEnPrueba, but nodo is the "hipotesis" wrapper itself, the first
    /// child of a Nodo, and errors are not caught, so one bad hypothesis makes the whole tree read
    /// fail. A wrapper with no children gives an empty list.
    /// </summary>
    internal static FSharpList<Hipotesis.Hipotesis> leerHipotesisEnArbol(System.Xml.XmlNode nodo){
        XmlNodeList nodos = nodo.ChildNodes;
        if (nodos.Count > 0){
            Func<XmlNode,Hipotesis.Hipotesis> f =
                a => {
                    XmlAttributeCollection cs = a.Attributes;
                    XmlAttribute att = cs["Tipo"];
                    string tipo = att.Value;
                    if (string.Equals(tipo,"T")){
                        string formula = cs["Formula"].Value;
                        return Hipotesis.Hipotesis.NewT(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(formula)));
                    }else if (string.Equals(tipo,"S")){
                        string formula =  cs["Formula"].Value;
                        return Hipotesis.Hipotesis.NewS(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(formula)), cs["ID"].Value);
                    }else if (string.Equals(tipo,"D")){
                        string formula = cs["Formula"].Value;
                        return Hipotesis.Hipotesis.NewD(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(formula)), cs["ID"].Value, Boolean.Parse(cs["Cancelado"].Value));
                    }else{
                        throw new Exception("Error de parsing de hipotesis. El archivo origen puede estar corrupto.");
                    }
               };
            return ListModule.OfSeq((from n1 in nodos.Cast<XmlNode>() select n1).Select<XmlNode,Hipotesis.Hipotesis>(f));
        }else{
            return (FSharpList<Hipotesis.Hipotesis>.Empty);
        }
    }

    /// <summary>
    /// Inverse of persistirRegla: tokens[0] names the rule and the following tokens are read by
    /// fixed position, so each formula must fit in a single token. An unknown name or position
    /// spelling throws, and a missing token raises IndexOutOfRangeException. Example: tokens
    /// "IOrF", f, "Izq" give NewIOrF of the parsed f with Posicion.Izq.
    /// </summary>
    internal static Regla.Regla leerRegla(string[] tokens){
        string a = tokens[0];
        if (string.Equals(a, "SR")){
            return Regla.Regla.SR;
        }else if(string.Equals(a, "Hip")){
            string tipo = tokens[1];
            if (string.Equals(tipo,"T")){
                string f = tokens[2];
                return Regla.Regla.NewHip(
                    Hipotesis.Hipotesis.NewT(
                        ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f))));
            }else if (string.Equals(tipo,"D")){
                string f = tokens[2];
                return Regla.Regla.NewHip(
                    Hipotesis.Hipotesis.NewD(
                        ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)),
                        tokens[3],
                        Boolean.Parse(tokens[4])));
            }else if(string.Equals(tipo,"S")){
                string f = tokens[2];
                return Regla.Regla.NewHip(
                    Hipotesis.Hipotesis.NewS(
                        ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)),
                        tokens[3]));
            }else{
                throw new Exception("Error de parsing. El archivo origen puede estar corrupto.");
            }
        }else if (string.Equals(a, "IImpB")){
            return Regla.Regla.IImpB;
        }else if (string.Equals(a, "EImpB")){
            string f = tokens[1];
            return Regla.Regla.NewEImpB(
                ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f))
                );
        }else if (string.Equals(a, "IOrB")){
            string pos = tokens[1];
            // string.Equals compares ordinally, so position names must match exactly, case
            // included.
            if (string.Equals(pos, "Der")){
                return Regla.Regla.NewIOrB(Posicion.Der);
            }else if (string.Equals(pos, "Izq")){
                return Regla.Regla.NewIOrB(Posicion.Izq);
            }else{
                throw new Exception( "Error de parsing. El archivo origen puede estar corrupto.");
            }
        }else if (string.Equals(a, "EOrB")){
            string f = tokens[1];
            return Regla.Regla.NewEOrB(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)));
        }else if (string.Equals(a, "IAndB")){
            return Regla.Regla.IAndB;
        }else if (string.Equals(a, "EAndB")){
            string pos = tokens[1];
            if (string.Equals(pos, "Der")){
                return Regla.Regla.NewEAndB(Posicion.Der);
            }else if (string.Equals(pos, "Izq")){
                return Regla.Regla.NewEAndB(Posicion.Izq);
            }else{
                throw new Exception("Error de parsing. El archivo origen puede estar corrupto.");
            }
        }else if (string.Equals(a, "IEqB")){
            return Regla.Regla.IEqB;
        }else if (string.Equals(a, "EEqB")){
            string pos = tokens[1];
            if (string.Equals(pos, "Der")){
                return Regla.Regla.NewEEqB(Posicion.Der);
            }else if (string.Equals(pos, "Izq")){
                return Regla.Regla.NewEEqB(Posicion.Izq);
            }else{
                throw new Exception("Error de parsing. El archivo origen puede estar corrupto.");
            }
        }else if (string.Equals(a, "INegB")){
            return Regla.Regla.INegB;
        }else if (string.Equals(a, "ENegB")){
            string f = tokens[1];
            return Regla.Regla.NewENegB(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)));
        }else if (string.Equals(a, "RAAB")){
            return Regla.Regla.RAAB;
        }else if (string.Equals(a, "EBotB")){
            return Regla.Regla.EBotB;
        }else if (string.Equals(a, "IImpF")){
            string f = tokens[1];
            return Regla.Regla.NewIImpF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)));
        }else if (string.Equals(a, "EImpF")){
            return Regla.Regla.EImpF;
        }else if (string.Equals(a, "IOrF")){
            // The position sits at tokens[2] here because the formula, written first by
            // persistirRegla, takes tokens[1].
            string pos = tokens[2];
            if (string.Equals(pos, "Der")){
            string f = tokens[1];
                return Regla.Regla.NewIOrF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)), Posicion.Der);
            }else if (string.Equals(pos, "Izq")){
            string f = tokens[1];
                return Regla.Regla.NewIOrF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)), Posicion.Izq);
            }else{
                throw new Exception("Error de parsing. El archivo origen puede estar corrupto.");
            }
        }else if (string.Equals(a, "EOrF")){
            string f = tokens[1];
            return Regla.Regla.NewEOrF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)));
        }else if (string.Equals(a, "IAndF")){
            string pos = tokens[2];
            if (string.Equals(pos, "Der")){
                string f = tokens[1];
                return Regla.Regla.NewIAndF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)), Posicion.Der);
            }else if (string.Equals(pos, "Izq")){
                string f = tokens[1];
                return Regla.Regla.NewIAndF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)), Posicion.Izq);
            }else{
                throw new Exception("Error de parsing. El archivo origen puede estar corrupto.");
            }
        }else if (string.Equals(a, "EAndF")){
            string pos = tokens[1];
            if (string.Equals(pos, "Der")){
                return Regla.Regla.NewEAndF(Posicion.Der);
            }else if (string.Equals(pos, "Izq")){
                return Regla.Regla.NewEAndF(Posicion.Izq);
            }else{
                throw new Exception( "Error de parsing. El archivo origen puede estar corrupto.");
            }
        }else if (string.Equals(a, "IEqF")){
            string f = tokens[1];
             return Regla.Regla.NewIEqF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)));
        }else if (string.Equals(a, "EEqF")){
            string pos = tokens[1];
            if (string.Equals(pos, "Der")){
                return Regla.Regla.NewEEqF(Posicion.Der);
            }else if (string.Equals(pos, "Izq")){
                return Regla.Regla.NewEEqF(Posicion.Izq);
            }else{
                throw new Exception("Error de parsing. El archivo origen puede estar corrupto.");
            }
        }else if (string.Equals(a, "INegF")){
            string f = tokens[1];
            return Regla.Regla.NewINegF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)));
        }else if (string.Equals(a, "ENegF")){
            return Regla.Regla.ENegF;
        }else if (string.Equals(a, "RAAF")){
            string f = tokens[1];
            return Regla.Regla.NewRAAF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)));
        }else if (string.Equals(a, "EBotF")){
            string f = tokens[1];
            return Regla.Regla.NewEBotF(ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(f)));
        }else{
            throw new Exception("Error de parsing de la regla: La regla no existe. El archivo puede estar corrupto");
        }
    }

    /// <summary>
    /// Rebuilds a tree from a "Tree" element. FirstChild is the Nodo: its attributes give formula,
    /// completion flag, rule and id, and its own FirstChild is the hypotheses wrapper. LastChild is
    /// hijos, whose children are read recursively in document order to form the subtree list.
    /// </summary>
    internal static Tree.NTree<NodoPrueba.NodoPrueba> leerArbol(System.Xml.XmlNode nodo){
        XmlNode unicoHijo = nodo.FirstChild;
        string fo = unicoHijo.Attributes["Formula"].Value;
        Formula.Formula formula = ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(fo));
        FSharpList<Hipotesis.Hipotesis> hipotesis = leerHipotesisEnArbol(unicoHijo.FirstChild);
        Boolean completo = Boolean.Parse(unicoHijo.Attributes["Completo"].Value);
        // The rule attribute goes through parseRegla, so it must keep the space-separated layout
        // produced by persistirRegla.
        Regla.Regla regla = parseRegla(unicoHijo.Attributes["Regla"].Value);
        string id = unicoHijo.Attributes["Id"].Value;
        NodoPrueba.NodoPrueba np = NodoPrueba.NodoPrueba.NewNP(formula,hipotesis,completo,regla,id);
        return Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(np,
            ListModule.OfSeq((from n in nodo.LastChild.Cast<XmlNode>() select n)
            .Select<XmlNode,Tree.NTree<NodoPrueba.NodoPrueba>>(leerArbol)));
    }

    /// <summary>
    /// Lemma variant of leerArbol with the same layout, reading the children first. A node whose
    /// rule is Hip with a T hypothesis is rebuilt as an incomplete node justified by Hip S with the
    /// same formula and an empty id; every other node keeps its stored rule and flag. Example: a
    /// leaf stored with Completo "True" and rule "Hip T &lt;formula&gt;" comes back with completo
    /// false and rule Hip S of that formula and "".
    /// </summary>
    internal static Tree.NTree<NodoPrueba.NodoPrueba> leerArbolLema(System.Xml.XmlNode nodo){
        XmlNode unicoHijo = nodo.FirstChild;
        string fo = unicoHijo.Attributes["Formula"].Value;
        Formula.Formula formula = ParseLib.topLevel<char,Formula.Formula>(ParseFormula.parseImply,SeqModule.ToList(fo));
        FSharpList<Hipotesis.Hipotesis> hipotesis = leerHipotesisEnArbol(unicoHijo.FirstChild);
        Boolean completo = Boolean.Parse(unicoHijo.Attributes["Completo"].Value);
        Regla.Regla regla = parseRegla(unicoHijo.Attributes["Regla"].Value);
        string id = unicoHijo.Attributes["Id"].Value;
        FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>> l = ListModule.OfSeq((from n in nodo.LastChild.Cast<XmlNode>() select n)
                .Select<XmlNode,Tree.NTree<NodoPrueba.NodoPrueba>>(leerArbolLema));
        if (regla.Tag == Regla.Regla.Tags.Hip){
            Regla.Regla.Hip reglaHip = (Regla.Regla.Hip) regla;
            if (reglaHip.Item is Hipotesis.Hipotesis.T){
                Formula.Formula ff = ((Hipotesis.Hipotesis.T)reglaHip.Item).Item;
                return Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(NodoPrueba.NodoPrueba.NewNP(formula,hipotesis,false,Regla.Regla.NewHip(Hipotesis.Hipotesis.NewS(ff,"")),id),l);
            }else{
                return Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(NodoPrueba.NodoPrueba.NewNP(formula,hipotesis,completo,regla,id),l);
            }
        }else{
            return Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(NodoPrueba.NodoPrueba.NewNP(formula,hipotesis,completo,regla,id),l);
        }
    }

    /// <summary>
    /// Summarises one document as status, enunciado and file name. A null DocumentElement from an
    /// unreadable file, a missing status (GetAttribute then returns an empty string, which
    /// Boolean.Parse rejects) or a status of "Lema" all end in the marker (false, "", "").
    /// </summary>
    internal static Tuple<Boolean,string,string> leerMetadato(string archivo, System.Xml.XmlDocument documento){
        Tuple<Boolean,string,string> r;
        try{
            XmlElement pss = documento.DocumentElement;
            string status = pss.GetAttribute("status");
            string enunciado = pss.GetAttribute("enunciado");
            r = new Tuple<bool,string,string>(Boolean.Parse(status),enunciado,archivo);
        }catch(Exception){
            r = new Tuple<bool,string,string>(false,"","");
        }
        return r;
    }

    /// <summary>
    /// Lists metadata for each .pdn file directly inside path: each file is loaded with
    /// cargarDocumento, summarised with leerMetadato, and failure markers are filtered out. A real
    /// entry always carries its file path, so (false, "", "a.pdn") is kept while (false, "", "") is
    /// dropped.
    /// </summary>
    internal static FSharpList<Tuple<Boolean,string,string>> leerMetadatos(string path){
        string[] files = System.IO.Directory.GetFiles(path, "*.pdn");
        Tuple<string,XmlDocument>[] docs =
            files.Select(f => cargarDocumento(f)).ToArray();
        Tuple<Boolean,string,string>[] metadata =
            docs.Select(tt => leerMetadato(tt.Item1,tt.Item2)).ToArray();
        FSharpFunc<Tuple<Boolean,string,string>,Boolean> f2 =
            FSharpFunc<Tuple<Boolean,string,string>,Boolean>.FromConverter(tupledArg => {
                Boolean status = tupledArg.Item1;
                string enunciado = tupledArg.Item2;
                string archivo = tupledArg.Item3;
                // True unless all three fields equal the failure marker built by leerMetadato.
                return !(!status && string.Equals(enunciado,"") && string.Equals(archivo, ""));
            });
        FSharpList<Tuple<Boolean,string,string>> fslmetadata = ListModule.OfArray<Tuple<bool,string,string>>(metadata);
        return ListModule.Filter<Tuple<Boolean,string,string>>(f2, fslmetadata);
    }

    internal static Regla.Regla parseRegla(string regla){
        // Splits at each single space, so two spaces in a row produce an empty token that shifts
        // the positions leerRegla reads.
        return leerRegla(regla.Split(' '));
    }

    /// <summary>
    /// Pairs a file with its loaded document; a file that cannot be read gives an empty document,
    /// which leerMetadato turns into the failure marker.
    /// </summary>
    internal static Tuple<string,XmlDocument> cargarDocumento(string archivo){
        XmlDocument documento = new XmlDocument();
        try{
            documento.Load(archivo);
        }catch(Exception){
            // A fresh document replaces whatever Load left behind, so callers see a null
            // DocumentElement after any load failure.
            documento = new XmlDocument();
        }
        return new Tuple<string,XmlDocument>(archivo, documento);
    }

    /// <summary>
    /// Exposes the static helpers through Persistencia.IProofPersister; the handler holds no state
    /// of its own.
    /// </summary>
    [Serializable]
    public sealed class XMLProofHandler : Persistencia.IProofPersister
    {

        public XMLProofHandler()
        {

        }

        /// <summary>
        /// Returns true on success; a failure arrives as the exception from persistirPrueba and
        /// never as false.
        /// </summary>
        public bool WriteProof(Prueba.Prueba prueba, string path){
            return XMLPersister.persistirPrueba(prueba, path);
        }

        public Prueba.Prueba ReadProof(string path){
            XmlElement pss = cargarDocumento(path).Item2.DocumentElement;
            // An unreadable or non-XML file gives a null root here. A well-formed file without
            // ArbolPrincipal, Forest or HipotesisDePrueba instead fails below, because the name
            // lookup returns null.
            if (pss == null){
                throw new Exception("Error al cargar prueba: el archivo no es una prueba");
            }
            // The first child of ArbolPrincipal is the main Tree element, and each child of Forest
            // is a separate Tree.
            return Prueba.Prueba.NewP(leerArbol(pss["ArbolPrincipal"].FirstChild),
                ListModule.OfSeq(pss["Forest"].ChildNodes.Cast<XmlNode>().Select(leerArbol)),
                leerHipotesisEnPrueba(pss["HipotesisDePrueba"]));
        }

        /// <summary>
        /// Reads only the main tree, through leerArbolLema, so Hip T leaves become open Hip S
        /// nodes; the forest and the proof hypotheses are always empty. It also accepts a file
        /// written by persistirPrueba, and ignores its other sections.
        /// </summary>
        public Prueba.Prueba ReadLemma(string path){
            XmlElement pss = cargarDocumento(path).Item2.DocumentElement;
            if (pss == null){
                throw new Exception("Error al cargar lema: el archivo no es una prueba");
            }
            return Prueba.Prueba.NewP(leerArbolLema(pss["ArbolPrincipal"].FirstChild),
                FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty,
                FSharpList<Hipotesis.Hipotesis>.Empty);
        }

        /// <summary>
        /// Delegates to leerMetadatos; Directory.GetFiles throws if the folder does not exist.
        /// </summary>
        public FSharpList<Tuple<bool,string,string>> ReadMetadata(string folder){
            return leerMetadatos(folder);
        }

    }

}
