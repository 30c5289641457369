/*
 * Immutable, serializable record of a formula, a list of hypotheses, a boolean flag, a rule and a
 * string id, built through the NewNP factory or the internal constructor and never changed
 * afterwards. Each field is exposed twice, once as an ItemN property and once as a get-style
 * method returning that property. Equality and hashing use the id and the formula, while ordering
 * uses only the formula.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Tree;

namespace NodoPrueba
{
       [Serializable]
      public class NodoPrueba: IComparable
      {
          internal readonly Formula.Formula item1;
          internal readonly FSharpList<Hipotesis.Hipotesis> item2;
          internal readonly bool item3;
          internal readonly Regla.Regla item4;
          internal readonly string item5;

          public static NodoPrueba NewNP(Formula.Formula item1,
                    FSharpList<Hipotesis.Hipotesis> item2,
                    bool item3, 
                    Regla.Regla item4,
                    string item5)
          {
              // Public entry point for creating nodes from outside the assembly, since the
              // constructor is internal; it forwards the five values unchanged.
              return new NodoPrueba(item1, item2, item3, item4, item5);
          }

          internal NodoPrueba(Formula.Formula item1,
                    FSharpList<Hipotesis.Hipotesis> item2,
                    bool item3, 
                    Regla.Regla item4,
                    string item5)
          {
              this.item1 = item1;
              this.item2 = item2;
              this.item3 = item3;
              this.item4 = item4;
              this.item5 = item5;
          }

          public Formula.Formula Item1
          {
              get
              {
                  return item1;
              }
          }


          public FSharpList<Hipotesis.Hipotesis> Item2
          {
              get
              {
                  return item2;
              }
          }


          public bool Item3
          {
              get
              {
                  return item3;
              }
          }


          public Regla.Regla Item4
          {
              get
              {
                  return item4;
              }
          }


          public string Item5
          {
              get
              {
                  return item5;
              }
          }


          public Formula.Formula getFormula() { return Item1; }
          public FSharpList<Hipotesis.Hipotesis> getHipotesis(){ return Item2; }
          
          /// <summary>
          /// Returns the flag stored as item3.
          /// </summary>
          public bool esCompleta() { return Item3; }
          
          public Regla.Regla getRegla() { return Item4; }
          
          public string Id() { return Item5; }

        
          public override bool Equals(object o)
          {
              NodoPrueba other = o as NodoPrueba;
              if (other != null)
              {
                    // Only the id and the formula decide equality, so nodes differing in
                    // hypotheses, flag or rule are equal; the static string.Equals also accepts
                    // null ids, but item1 must be non-null here.
                    if (string.Equals(this.item5, other.item5) && this.item1.Equals(other.item1))
                    {
                        return  true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
           
          }

          public override int GetHashCode()
          {
              // XOR of the formula and id hashes keeps equal nodes hashing alike; both fields must
              // be non-null.
              return this.item1.GetHashCode() ^ this.item5.GetHashCode();
          }

          public override string ToString()
          {
              // Only the formula appears; the id and other fields are left out.
              return this.item1.ToString();
          } 

          #region IComparable Members
          //comparamos los nodos por su formula
          int IComparable.CompareTo(object yobj)
          {
              NodoPrueba y = yobj as NodoPrueba;

              if (y != null)
              {
                  // Ignores the id, so two nodes with the same formula but different ids compare
                  // as 0 yet are not Equal; a null or non-NodoPrueba argument throws
                  // ArgumentException.
                  return this.item1.CompareTo(y.item1);
              }
              else
                  throw new System.ArgumentException("No se pueden comparar objetos de distinto tipo", "yobj");
          }
          #endregion
      }
    
}
