using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace PrisaNex
{
	public static class ReglasProposicional
	{	
		/// <summary>
		/// Recibe un nodo y lo deriva a una implicacion, poniendo en el nuevo nodo hijo el consecuente y en las
		/// hipotesis que tiene que cumplir el antecedente
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> introImplicaBack(NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			// Despite its name, this local is the whole selected formula. Only an implication A→B
			// can be introduced backwards.
			var antecedente = n.Item1;
			Formula.dq f2, h2;
			if(antecedente.Tag == Formula.dq.Tags.Imp)
			{
 				// Item2 of Imp is the consequent, which becomes the new goal. Item1 is the
 				// antecedent, which is assumed as a hypothesis labelled with this node's step.
 				f2 = ((Formula.dq.Imp)antecedente).Item2;
				h2 = ((Formula.dq.Imp)antecedente).Item1;
				// The hypothesis is consed onto the front of the inherited list, so it is visible
				// only inside the new subtree. The child step is the parent's label plus ".1",
				// e.g. "2" becomes "2.1".
				NodoPrueba.bn nodoNuevo1 =
					NodoPrueba.bn.NewNP(f2, 
					                    FSharpList<Hipotesis.cj>.Cons(Hipotesis.cj.NewD(h2, n.Item5, false), n.Item2),
					                    false,
					                    Regla.bp.SR,
					                    n.Item5 + ".1");
				// The parent keeps its formula, hypotheses, label and third field. Only its rule
				// changes to IImpB.
				NodoPrueba.bn nodoNuevo2 =
					NodoPrueba.bn.NewNP(n.Item1,
										n.Item2,
										n.Item3,
										Regla.bp.IImpB,
										n.Item5);
				// The node is replaced first, so add can locate the parent by its new value when
				// attaching the child.
				return Tree.add(nodoNuevo2, nodoNuevo1, Tree.sustituirNodo(n, nodoNuevo2, t));
			}
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea →");
		}
		
		/// <summary>
		/// Recibe un nodo y una formula, y lo deriva a una implicacion, donde en el nuevo nodo hijo
		/// pone como antecedente la formula que recibe como parámetro y como consecuente el
		/// anterior contenido del nodo
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> elimImplicaBack(Formula.dq f, NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{			
			// Backward →-elimination asks the user for f. The goal B then needs two subgoals: f→B
			// at ".1" and f at ".2", both under the unchanged hypotheses.
			NodoPrueba.bn nodoNuevo1 =
				NodoPrueba.bn.NewNP(Formula.dq.NewImp(f, n.Item1),
									n.Item2,
									false,
									Regla.bp.SR,
									n.Item5 + ".1");
				
			NodoPrueba.bn nodoNuevo2 =
				NodoPrueba.bn.NewNP(f,
									n.Item2,
									false,
									Regla.bp.SR,
									n.Item5 + ".2");
			NodoPrueba.bn nodoNuevo3 =
				NodoPrueba.bn.NewNP(n.Item1,
									n.Item2,
									n.Item3,
									Regla.bp.NewEImpB(f),
									n.Item5);
			// Children are added ".1" first, then ".2", onto the already replaced parent. The
			// order of these add calls fixes the order of the children.
			return Tree.add(nodoNuevo3, nodoNuevo2, Tree.add(nodoNuevo3, nodoNuevo1, Tree.sustituirNodo(n, nodoNuevo3, t)));
		}
		
		/// <summary>
		/// Recibe un nodo y lo deriva a una disyuncion por su parte izquierda
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> introOrBackIzq(NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			var conectiva = n.Item1;
			Formula.dq f1;
			if(conectiva.Tag == Formula.dq.Tags.Or)
			{
 				f1 = ((Formula.dq.Or)conectiva).Item1;
 							
			NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(f1,
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.NewIOrB(Regla.Posicion.Izq),
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
			}
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea ∨");
		}
		
		/// <summary>
		/// Recibe un nodo y lo deriva a una disyuncion por su parte derecha
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> introOrBackDer(NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			var conectiva = n.Item1;
			Formula.dq f1;
			if(conectiva.Tag == Formula.dq.Tags.Or)
			{
 				f1 = ((Formula.dq.Or)conectiva).Item2;
 							
			NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(f1,
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 						  	
											Regla.bp.NewIOrB(Regla.Posicion.Der),
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
			}
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea ∨");
		}
		
		/// <summary>
		/// Backward ∨-elimination on a user-given disjunction f = A∨B. The goal is proved by
		/// showing f (".1"), the goal assuming A (".2"), and the goal assuming B (".3"). Both case
		/// hypotheses carry this node's label.
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> elimOrBack(Formula.dq f, NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			if(f.Tag == Formula.dq.Tags.Or){
				// f1 is the right disjunct and f2 the left. h1 therefore assumes the left disjunct
				// for case ".2", and h2 the right for case ".3".
				Formula.dq f1 = ((Formula.dq.Or)f).Item2;
				Formula.dq f2 = ((Formula.dq.Or)f).Item1;
				FSharpList<Hipotesis.cj> hs = n.Item2;
				NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(f, 
											 hs, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
				Hipotesis.cj h1 = Hipotesis.cj.NewD(f2, n.Item5, false);
				Hipotesis.cj h2 = Hipotesis.cj.NewD(f1, n.Item5, false);
				NodoPrueba.bn subarbol2 = NodoPrueba.bn.NewNP(n.Item1, 
												FSharpList<Hipotesis.cj>.Cons(h1, hs),
												false,
												Regla.bp.SR,
												n.Item5 + ".2");
				NodoPrueba.bn subarbol3 = NodoPrueba.bn.NewNP(n.Item1,
												FSharpList<Hipotesis.cj>.Cons(h2, hs),
												false,
												Regla.bp.SR,
												n.Item5 + ".3");
				NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1,
											n.Item2,
											n.Item3,
											Regla.bp.NewEOrB(f),
											n.Item5);
				// The nested add calls attach ".1", then ".2", then ".3" to the same replaced
				// root.
				return Tree.add(raiz, subarbol3,
				                 Tree.add(raiz, subarbol2,
				                           Tree.add(raiz, subarbol1, 
				                                     Tree.sustituirNodo(n, raiz, t))));				
				}
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea ∨");
		}
		
		/// <summary>
		/// Recibe un nodo, y lo deriva a una conjuncion
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> introAndBack(NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			var conectiva = n.Item1;
			Formula.dq f1,f2;
			if(conectiva.Tag == Formula.dq.Tags.And)
			{
 				// f1 is the right conjunct and f2 the left. The left conjunct gets step ".2" and
 				// the right gets ".1", and ".2" is attached first.
 				f1 = ((Formula.dq.And)conectiva).Item2;
				f2 = ((Formula.dq.And)conectiva).Item1;
				
				NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(f2,
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".2");
			NodoPrueba.bn subarbol2 = NodoPrueba.bn.NewNP(f1, 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.IAndB, 
											n.Item5);
			return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
			}
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea ∧");
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimAndBackIzq(Formula.dq f, NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			// Backward ∧-elimination: the goal C is obtained from f∧C. That single subgoal keeps
			// the goal's hypotheses.
			NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(Formula.dq.NewAnd(f, n.Item1), 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.NewEAndB(Regla.Posicion.Izq),
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimAndBackDer(Formula.dq f, NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			// The goal is placed on the left of the conjunction here, giving C∧f.
			NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(Formula.dq.NewAnd(n.Item1, f), 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.NewEAndB(Regla.Posicion.Izq),
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
		}
		
		public static Tree.NTree<NodoPrueba.bn> introEqBack(NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			var conectiva = n.Item1;
			Formula.dq f1,f2;
			if(conectiva.Tag == Formula.dq.Tags.Eq)
			{
 				// Proving A↔B backwards opens two subproofs. Subproof ".1" proves A assuming B,
 				// and ".2" proves B assuming A. Both hypotheses carry this node's label.
 				f1 = ((Formula.dq.Eq)conectiva).Item2;
				f2 = ((Formula.dq.Eq)conectiva).Item1;
				Hipotesis.cj h1 = Hipotesis.cj.NewD(f1, n.Item5, false);
				Hipotesis.cj h2 = Hipotesis.cj.NewD(f2, n.Item5, false);
				NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(f2, 
											 FSharpList<Hipotesis.cj>.Cons(h1, n.Item2), 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
				NodoPrueba.bn subarbol2 = NodoPrueba.bn.NewNP(f1, 
											 FSharpList<Hipotesis.cj>.Cons(h2, n.Item2), 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".2");
				NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.IEqB, 
											n.Item5);
			return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
			}
			throw new System.Exception("Para aplicar esta regla, debe seleccionarse una fórmula cuya conectiva principal sea ↔");
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimEqBackIzq(Formula.dq f, NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			// Backward ↔-elimination: the goal C needs f↔C at ".1" and f at ".2". The Der variant
			// builds C↔f instead.
			NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(Formula.dq.NewEq(f, n.Item1), 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
			NodoPrueba.bn subarbol2 = NodoPrueba.bn.NewNP(f, 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".2");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.NewEEqB(Regla.Posicion.Izq),
											n.Item5);
			return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimEqBackDer(Formula.dq f, NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(Formula.dq.NewEq(n.Item1, f), 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
			NodoPrueba.bn subarbol2 = NodoPrueba.bn.NewNP(f, 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".2");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.NewEEqB(Regla.Posicion.Der),
											n.Item5);
			return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
		}
		
		public static Tree.NTree<NodoPrueba.bn> introNotBack(NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			var conectiva = n.Item1;
			Formula.dq f;
			if(conectiva.Tag == Formula.dq.Tags.Not)
			{
 				// Proving ¬A backwards: the new goal is ⊥ under the extra hypothesis A.
 				f = ((Formula.dq.Not)conectiva).Item;
 				Hipotesis.cj h = Hipotesis.cj.NewD(f, n.Item5, false);
 				NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(Formula.dq.Bottom, 
											 FSharpList<Hipotesis.cj>.Cons(h, n.Item2), 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
				NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.INegB, 
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
			}
			throw new System.Exception("Para aplicar ésta regla debe seleccionarse una fórmula cuya conectiva principal sea la negación");
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimNotBack(Formula.dq f, NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			// Only ⊥ can be reached by ¬-elimination. The user's f must then be proved at ".1" and
			// ¬f at ".2".
			if(n.Item1.Tag == Formula.dq.Tags.Bottom){
				NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(f, 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
				NodoPrueba.bn subarbol2 = NodoPrueba.bn.NewNP(Formula.dq.NewNot(f), 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".2");
				NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.NewENegB(f),
											n.Item5);
				return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
				}
			throw new System.Exception("Para aplicar ésta regla debe seleccionarse una fórmula cuya conectiva principal sea ⊥");
		}
		
		/// <summary>
		/// Ex falso, applied backwards: any goal may be reduced to proving ⊥ under the same
		/// hypotheses. No check is made on the goal's form.
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> elimAbsBack(NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(Formula.dq.Bottom, 
											 n.Item2, 
											 false, 
											 Regla.bp.SR, 
											 n.Item5 + ".1");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.bp.EBotB, 
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
		}
		
		/// <summary>
		/// Reduction to the absurd, applied backwards: assume ¬goal, labelled with this node's
		/// step, and prove ⊥.
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> raaBack(NodoPrueba.bn n, Tree.NTree<NodoPrueba.bn> t)
		{
			Hipotesis.cj h = Hipotesis.cj.NewD(Formula.dq.NewNot(n.Item1), n.Item5, false);
 			NodoPrueba.bn subarbol1 = NodoPrueba.bn.NewNP(Formula.dq.Bottom, 
										 FSharpList<Hipotesis.cj>.Cons(h, n.Item2), 
										 false, 
										 Regla.bp.SR, 
										 n.Item5 + ".1");
			NodoPrueba.bn raiz = NodoPrueba.bn.NewNP(n.Item1, 
										n.Item2, 
										n.Item3, 
										Regla.bp.RAAB, 
										n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
		}

		
		/// <summary>
		/// Toma un subarbol que es una implicación p->q y deriva q, creando un nuevo árbol que
		/// tiene a q como raiz y con dos hijos: un nodo con p y el subarbol con p->q.
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> elimImpForw(Tree.NTree<NodoPrueba.bn> t)
		{
			// Forward →-elimination with an open premise. The p leaf starts with no hypotheses and
			// is left for the user to prove. Non-implications throw.
			NodoPrueba.bn raiz = t.Item1;
			var conectiva = raiz.Item1; 
			Formula.dq consecuente,antecedente;
			if(conectiva.Tag == Formula.dq.Tags.Imp)
			{
				consecuente = ((Formula.dq.Imp)conectiva).Item2;
 				antecedente = ((Formula.dq.Imp)conectiva).Item1;
 				NodoPrueba.bn nodoNuevo1 = NodoPrueba.bn.NewNP(antecedente, 
 				                                               FSharpList<Hipotesis.cj>.Empty, 
																false, 
																Regla.bp.SR,
																raiz.Item5 + ".1");
 				Tree.NTree<NodoPrueba.bn> subarbol1 = Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevo1, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty);
 				NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(consecuente,
 				                                                  raiz.Item2,
																 false,
																 Regla.bp.EImpF,
																 raiz.Item5 + ".2");
 				// Children are the p leaf first, then the given tree. The new root takes only the
 				// implication's hypotheses, because the leaf has none yet.
 				Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz,FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(subarbol1,FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));
				return arbolNuevo;
			}
			throw new System.Exception("No es implicacion");
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimImpForwV2(Tree.NTree<NodoPrueba.bn> treeAplicado, Tree.NTree<NodoPrueba.bn> treeSubPrueba)
		{
			NodoPrueba.bn raiz = treeAplicado.Item1;
			var conectiva = raiz.Item1; 
			
			if(conectiva.Tag == Formula.dq.Tags.Imp)
			{
				Formula.dq consecuente = ((Formula.dq.Imp)conectiva).Item2;
 				Formula.dq antecedente = ((Formula.dq.Imp)conectiva).Item1;
				NodoPrueba.bn nodoNuevo1 = NodoPrueba.bn.NewNP(antecedente,
				                                               FSharpList<Hipotesis.cj>.Empty,
				                                               false,
				                                               Regla.bp.SR,
				                                               raiz.Item5 + ".1");
				// The subproof supplying the antecedent is fitted to a fresh node for p at step
				// ".1". Its root's hypotheses are then joined to those of p→q.
				Tree.NTree<NodoPrueba.bn> tratado = Matching.instanciarArbol(nodoNuevo1, treeSubPrueba);
				NodoPrueba.bn raizTratado = tratado.Item1;
				var hiposNuevo = FuncAuxiliares.appendNoRep(raiz.Item2, raizTratado.Item2);
				// The conclusion q gets step ".2" and its boolean third field set to true. Its
				// children are ordered as the subproof for p first, then the tree for p→q.
				NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(consecuente,
				                                                  hiposNuevo,
				                                                  true,
				                                                  Regla.bp.EImpF,
				                                                  raiz.Item5 + ".2");
				Tree.NTree<NodoPrueba.bn> arbolNuevo =
					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(tratado,
					                                                                FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));
				return arbolNuevo;
			}
			throw new System.Exception("No es implicacion");
		}
		
		public static Tree.NTree<NodoPrueba.bn> introImpForw(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			// Forward →-introduction builds f→A over the given tree, keeping A's hypotheses as
			// they are.
			NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.NewImp(f, raiz.Item1),
			                                                  raiz.Item2,
															 true,
															 Regla.bp.NewIImpF(f),
															 raiz.Item5 + ".1");
 			Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz,FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> introOrForwIzq(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			// Forward ∨-introduction adds f as the right disjunct (A∨f). The new root copies the
			// tree's third field rather than setting it.
			NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.NewOr(raiz.Item1, f),
			                                                  raiz.Item2,
			                                                  raiz.Item3,
															 Regla.bp.NewIOrF(f, Regla.Posicion.Izq),
															 raiz.Item5 + ".1");
 			Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> introOrForwDer(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			// The Der variant puts f on the left (f∨A).
			NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.NewOr(f, raiz.Item1),
			                                                  raiz.Item2,
			                                                  raiz.Item3,
															 Regla.bp.NewIOrF(f, Regla.Posicion.Der),
															 raiz.Item5 + ".1");
 			Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
			return arbolNuevo;
		}
		
		/// <summary>
		/// Forward ∨-elimination with open cases. The two case leaves hold f, each with only its
		/// disjunct as hypothesis. Children are ordered disjunction, ".2", ".3" here, unlike in the
		/// V2 form.
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> elimOrForw(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			var conectiva = raiz.Item1; 
			if(conectiva.Tag == Formula.dq.Tags.Or)
			{
				Formula.dq f1 = ((Formula.dq.Or)conectiva).Item2;
 				Formula.dq f2 = ((Formula.dq.Or)conectiva).Item1;
				Hipotesis.cj h1 = Hipotesis.cj.NewD(f2, raiz.Item5 + ".1", false);
				Hipotesis.cj h2 = Hipotesis.cj.NewD(f1, raiz.Item5 + ".1", false);
				NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(f,
				                                                  raiz.Item2,
																 false,
																 Regla.bp.NewEOrF(f),
																 raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.bn> subarbol1 = Tree.NTree<NodoPrueba.bn>.NewNode(
					NodoPrueba.bn.NewNP(f,FSharpList<Hipotesis.cj>.Cons(h1, FSharpList<Hipotesis.cj>.Empty),false,Regla.bp.SR, raiz.Item5 + ".2"),
					FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty);
				Tree.NTree<NodoPrueba.bn> subarbol2 = Tree.NTree<NodoPrueba.bn>.NewNode(
					NodoPrueba.bn.NewNP(f,FSharpList<Hipotesis.cj>.Cons(h2, FSharpList<Hipotesis.cj>.Empty),false,Regla.bp.SR, raiz.Item5 + ".3"),
					FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty);
				
				Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(subarbol1, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(subarbol2, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty))));
				return arbolNuevo;
				}
			throw new System.Exception("No es una disyuncion");
		}
		
		/// <summary>
		/// Shared body of elimOrForwV2. matchValue must already be known to be an Or, because it is
		/// cast without a check. The result has children in the order second case, first case,
		/// disjunction. Its hypotheses merge both case roots with the disjunction's own, without
		/// repeats.
		/// </summary>
		internal static Tree.NTree<NodoPrueba.bn> elimOrForwAux(Formula.dq f, Tree.NTree<NodoPrueba.bn> treeAplicado, Tree.NTree<NodoPrueba.bn> subArbol1, Tree.NTree<NodoPrueba.bn> subArbol2, NodoPrueba.bn raizAplicado, Formula.dq matchValue)
		{
			Formula.dq f1 = ((Formula.dq.Or)matchValue).Item2;
 			Formula.dq f2 = ((Formula.dq.Or)matchValue).Item1;
				
				// Each case node assumes one disjunct, discharged under label root+".1". Its step
				// is ".2" for the left disjunct and ".3" for the right. With root "1" and A∨B, the
				// A case is step "1.2" under hypothesis A@"1.1".
				NodoPrueba.bn nodoBase1 = NodoPrueba.bn.NewNP(f,
				                                              FSharpList<Hipotesis.cj>.Cons(Hipotesis.cj.NewD(f2, raizAplicado.Item5 + ".1", false), FSharpList<Hipotesis.cj>.Empty),
															 false,
															 Regla.bp.SR,
															 raizAplicado.Item5 + ".2");
				NodoPrueba.bn nodoBase2 = NodoPrueba.bn.NewNP(f,
				                                              FSharpList<Hipotesis.cj>.Cons(Hipotesis.cj.NewD(f1, raizAplicado.Item5 + ".1", false), FSharpList<Hipotesis.cj>.Empty),
															 false,
															 Regla.bp.SR,
															 raizAplicado.Item5 + ".3");
				// instanciarArbol fits the user's subproof onto the base node. The hypotheses are
				// then read from the instantiated roots, not from the base nodes.
				Tree.NTree<NodoPrueba.bn> instanciado1 = Matching.instanciarArbol(nodoBase1,subArbol1);
				Tree.NTree<NodoPrueba.bn> instanciado2 = Matching.instanciarArbol(nodoBase2,subArbol2);
				
				NodoPrueba.bn raizObtenidoDel1 = instanciado1.Item1;
				NodoPrueba.bn raizObtenidoDel2 = instanciado2.Item1;
				// The merge is built in two stages. Case 1 joins the disjunction first, then case
				// 2 joins that result. appendNoRep keeps each hypothesis only once.
				FSharpList<Hipotesis.cj> hiposNuevo2 = FuncAuxiliares.appendNoRep(raizObtenidoDel1.Item2, raizAplicado.Item2);
				FSharpList<Hipotesis.cj> hiposNuevo1 = FuncAuxiliares.appendNoRep(raizObtenidoDel2.Item2, hiposNuevo2);
				NodoPrueba.bn nodoNuevo = NodoPrueba.bn.NewNP(f,
				                                              hiposNuevo1,
															 true,
															 Regla.bp.NewEOrF(f),
															 raizAplicado.Item5 + ".1");
				return Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevo, 
				                                FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(instanciado2, 
				                                                        FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(instanciado1, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty))));
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimOrForwV2(Formula.dq f, Tree.NTree<NodoPrueba.bn> treeAplicado, Tree.NTree<NodoPrueba.bn> subArbol1, Tree.NTree<NodoPrueba.bn> subArbol2)
		{
			NodoPrueba.bn raizAplicado = treeAplicado.Item1;
			
       		var matchValue = raizAplicado.Item1;
			if(matchValue.Tag == Formula.dq.Tags.Or)
			{
				return elimOrForwAux(f, treeAplicado, subArbol1, subArbol2, raizAplicado, matchValue);
			}
			throw new System.Exception("No es una disyuncion");
		}
		
		public static Tree.NTree<NodoPrueba.bn> introAndForwIzq(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			// The new conjunct f is left as an open leaf at ".1" with no hypotheses. The result
			// f∧A is at ".2" with children ordered tree first, then leaf.
			Tree.NTree<NodoPrueba.bn> nodoNuevoIzq = Tree.NTree<NodoPrueba.bn>.NewNode
					(NodoPrueba.bn.NewNP(f, FSharpList<Hipotesis.cj>.Empty, false, Regla.bp.SR, raiz.Item5 + ".1"),
					                                  FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty);
			NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.NewAnd(f, raiz.Item1),
			                                                  raiz.Item2,
															 false,
															 Regla.bp.NewIAndF(f, Regla.Posicion.Izq),
															 raiz.Item5 + ".2");
 			Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(nodoNuevoIzq, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));
			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> introAndForwIzqV2(Formula.dq f, Tree.NTree<NodoPrueba.bn> treeAplicado, Tree.NTree<NodoPrueba.bn> subArbol)
		{
			NodoPrueba.bn raizAplicado = treeAplicado.Item1;
			NodoPrueba.bn nodoBase = NodoPrueba.bn.NewNP(f, FSharpList<Hipotesis.cj>.Empty, false, Regla.bp.SR, raizAplicado.Item5 + ".1");
			// The user's subproof for f is fitted to the ".1" node. Its hypotheses come first in
			// the merged list, ahead of the tree's own.
			Tree.NTree<NodoPrueba.bn> tratado = Matching.instanciarArbol(nodoBase, subArbol);
			NodoPrueba.bn raizTratado = tratado.Item1;
			
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizTratado.Item2, raizAplicado.Item2);
			Tree.NTree<NodoPrueba.bn> arbolNuevo = Tree.NTree<NodoPrueba.bn>.NewNode
					(NodoPrueba.bn.NewNP(Formula.dq.NewAnd(f, raizAplicado.Item1), hipsNuevas, true, Regla.bp.NewIAndF(f, Regla.Posicion.Izq), raizAplicado.Item5 + ".2"),
					                                  FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(tratado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));

			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> introAndForwDer(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			Tree.NTree<NodoPrueba.bn> nodoNuevoIzq = Tree.NTree<NodoPrueba.bn>.NewNode
					(NodoPrueba.bn.NewNP(f, FSharpList<Hipotesis.cj>.Empty, false, Regla.bp.SR, raiz.Item5 + ".1"),
					                                  FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty);
			NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.NewAnd(raiz.Item1, f),
			                                                  raiz.Item2,
															 false,
															 Regla.bp.NewIAndF(f, Regla.Posicion.Der),
															 raiz.Item5 + ".2");
 			Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(nodoNuevoIzq, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));
			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> introAndForwDerV2(Formula.dq f, Tree.NTree<NodoPrueba.bn> treeAplicado, Tree.NTree<NodoPrueba.bn> subArbol)
		{
			NodoPrueba.bn raizAplicado = treeAplicado.Item1;
			NodoPrueba.bn nodoBase = NodoPrueba.bn.NewNP(f, FSharpList<Hipotesis.cj>.Empty, false, Regla.bp.SR, raizAplicado.Item5 + ".1");
			Tree.NTree<NodoPrueba.bn> tratado = Matching.instanciarArbol(nodoBase, subArbol);
			NodoPrueba.bn raizTratado = tratado.Item1;
			
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizTratado.Item2, raizAplicado.Item2);
			Tree.NTree<NodoPrueba.bn> arbolNuevo = Tree.NTree<NodoPrueba.bn>.NewNode
					(NodoPrueba.bn.NewNP(Formula.dq.NewAnd(raizAplicado.Item1, f), hipsNuevas, true, Regla.bp.NewIAndF(f, Regla.Posicion.Der), raizAplicado.Item5 + ".2"),
					                                  FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(tratado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));

			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimAndForwIzq(Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			var conectiva = raiz.Item1; 
			if(conectiva.Tag == Formula.dq.Tags.And)
			{
				// Item1 is the left conjunct and gets step ".1". The Der variant takes Item2 and
				// gets ".2".
				Formula.dq f = ((Formula.dq.And)conectiva).Item1;
				NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(f,
				                                                  raiz.Item2,
																 true,
																 Regla.bp.NewEAndF(Regla.Posicion.Izq),
																 raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("No es conjuncion");
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimAndForwDer(Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			var conectiva = raiz.Item1; 
			if(conectiva.Tag == Formula.dq.Tags.And)
			{
				Formula.dq f = ((Formula.dq.And)conectiva).Item2;
				NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(f,
				                                                  raiz.Item2,
																 true,
																 Regla.bp.NewEAndF(Regla.Posicion.Der),
																 raiz.Item5 + ".2");
				Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("No es conjuncion");
		}

		/// <summary>
		/// Recibe una formula y dos subarboles, el arbolAplicado y un nodo con la otra formula de la equivalencia,
		/// instancia el nodo y crea el arbol nuevo haciendo id ↔ f, se espera que la formula que se pases por f 
		/// sea la formula que no es conocida por la raiz del subarbol.
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> introEqForwDer(Formula.dq f, Tree.NTree<NodoPrueba.bn> treeAplicado, Tree.NTree<NodoPrueba.bn> subArbol)
		{
			NodoPrueba.bn raizAplicado = treeAplicado.Item1;
			// The subproof for f is fitted to a node that assumes the tree's formula at ".1". This
			// hypothesis discharges A when proving f. The merged hypotheses list the tree's own
			// first.
			NodoPrueba.bn nodoBase = NodoPrueba.bn.NewNP(f, FSharpList<Hipotesis.cj>.Cons(Hipotesis.cj.NewD(raizAplicado.Item1, raizAplicado.Item5 +".1", false), FSharpList<Hipotesis.cj>.Empty), false, Regla.bp.SR, raizAplicado.Item5 + ".2");
			Tree.NTree<NodoPrueba.bn> tratado = Matching.instanciarArbol(nodoBase, subArbol);
			NodoPrueba.bn raizTratado = tratado.Item1;
				
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizAplicado.Item2, raizTratado.Item2);
			Tree.NTree<NodoPrueba.bn> arbolNuevo =
				Tree.NTree<NodoPrueba.bn>.NewNode(NodoPrueba.bn.NewNP(Formula.dq.NewEq(raizAplicado.Item1, f), hipsNuevas, true, Regla.bp.NewIEqF(f), raizAplicado.Item5 + ".1"),
				                         FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(tratado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));
				
		return arbolNuevo;
		}
		
		/// <summary>
		/// Recibe una formula y dos subarboles, el arbolAplicado y un nodo con la otra formula de la equivalencia,
		/// instancia el nodo y crea el arbol nuevo haciendo f ↔ id, se espera que la formula que se pases por f 
		/// sea la formula que no es conocida por la raiz del subarbol.
		/// </summary>
		public static Tree.NTree<NodoPrueba.bn> introEqForwIzq(Formula.dq f, Tree.NTree<NodoPrueba.bn> treeAplicado, Tree.NTree<NodoPrueba.bn> subArbol)
		{
			NodoPrueba.bn raizAplicado = treeAplicado.Item1;
			NodoPrueba.bn nodoBase = NodoPrueba.bn.NewNP(f, FSharpList<Hipotesis.cj>.Cons(Hipotesis.cj.NewD(raizAplicado.Item1, raizAplicado.Item5 +".1", false), FSharpList<Hipotesis.cj>.Empty), false, Regla.bp.SR, raizAplicado.Item5 + ".2");
			Tree.NTree<NodoPrueba.bn> tratado = Matching.instanciarArbol(nodoBase, subArbol);
			NodoPrueba.bn raizTratado = tratado.Item1;
			
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizAplicado.Item2, raizTratado.Item2);
			
			
			Tree.NTree<NodoPrueba.bn> arbolNuevo = Tree.NTree<NodoPrueba.bn>.NewNode
					(NodoPrueba.bn.NewNP(Formula.dq.NewEq(f, raizAplicado.Item1), hipsNuevas, true, Regla.bp.NewIEqF(f), raizAplicado.Item5 + ".1"),
					                                  FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(tratado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));

			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimEqForwIzq(Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			var conectiva = raiz.Item1; 
			Formula.dq f1,f2;
			if(conectiva.Tag == Formula.dq.Tags.Eq)
			{
				f1 = ((Formula.dq.Eq)conectiva).Item2;
 				f2 = ((Formula.dq.Eq)conectiva).Item1;
				// A↔B yields A→B here (Izq) and B→A in the Der variant, with the same hypotheses.
				NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.NewImp(f2, f1),
				                                                  raiz.Item2,
																 true,
																 Regla.bp.NewEEqF(Regla.Posicion.Izq),
																 raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("La formula en la raiz no tiene la forma (A <-> B)");
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimEqForwDer(Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			var conectiva = raiz.Item1; 
			Formula.dq f1,f2;
			if(conectiva.Tag == Formula.dq.Tags.Eq)
			{
				f1 = ((Formula.dq.Eq)conectiva).Item2;
 				f2 = ((Formula.dq.Eq)conectiva).Item1;
				NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.NewImp(f1, f2),
				                                                  raiz.Item2,
																 true,
																 Regla.bp.NewEEqF(Regla.Posicion.Der),
																 raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("La formula en la raiz no tiene la forma (A <-> B)");
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimNotForw(Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			
			// Forward ¬-elimination: from A and ¬A, ⊥ is derived. ¬A is left as an open leaf at
			// ".2" with no hypotheses.
			NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.Bottom,
			                                                  raiz.Item2,
															 false,
															 Regla.bp.ENegF,
															 raiz.Item5 + ".1");
			Tree.NTree<NodoPrueba.bn> nodoNuevo = Tree.NTree<NodoPrueba.bn>.NewNode
					(NodoPrueba.bn.NewNP(Formula.dq.NewNot(raiz.Item1), FSharpList<Hipotesis.cj>.Empty, false, Regla.bp.SR, raiz.Item5 + ".2"),
					                                  FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty);
			Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(nodoNuevo, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));
			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimNotForwV2(Tree.NTree<NodoPrueba.bn> treeAplicado, Tree.NTree<NodoPrueba.bn> subTree)
		{
			NodoPrueba.bn raizAplicado = treeAplicado.Item1;
			// V2 fits the user's proof of ¬A to the ".2" node. Its hypotheses are merged after the
			// tree's own.
			NodoPrueba.bn nodoBase = NodoPrueba.bn.NewNP(Formula.dq.NewNot(raizAplicado.Item1), FSharpList<Hipotesis.cj>.Empty, false, Regla.bp.SR, raizAplicado.Item5 + ".2");
			
			Tree.NTree<NodoPrueba.bn> tratado = Matching.instanciarArbol(nodoBase, subTree);
			NodoPrueba.bn raizTratado = tratado.Item1;
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizAplicado.Item2, raizTratado.Item2);
			NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(Formula.dq.Bottom,
			                                                  hipsNuevas,
															 true,
															 Regla.bp.ENegF,
															 raizAplicado.Item5 + ".1");
			Tree.NTree<NodoPrueba.bn> arbolNuevo = Tree.NTree<NodoPrueba.bn>.NewNode
					(nodoNuevoRaiz,
					 FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(tratado,
					                         FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty)));
			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.bn> introNotForw(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			// The checks run in order: the subtree root must be ⊥, f must be a negation ¬A, and A
			// must occur in the subtree. Each failure throws its own message.
			if(raiz.Item1.Tag == Formula.dq.Tags.Bottom)
			{
				if(f.Tag == Formula.dq.Tags.Not)
				{
					var exp = ((Formula.dq.Not)f).Item;
					// Tree.fold with this pair returns true if any node in t carries exp. The
					// false seed means a tree with no match gives false, and the rule is then
					// refused.
					var existe = Tree.fold<NodoPrueba.bn, bool>(new ContieneFormula(exp), new Disyuncion(), false, t);
					if(existe)
					{
						var nodoNuevoRaiz = NodoPrueba.bn.NewNP(f,
						                                                  raiz.Item2,
																		 true,
																		 Regla.bp.NewINegF(f),
																		 raiz.Item5 + ".1");
						Tree.NTree<NodoPrueba.bn> arbolNuevo =
 							Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
						return arbolNuevo;
					}
					throw new System.Exception("Para derivar una formula del tipo ¬A, en el subarbol debe aparecer la formula A");
				}
				throw new System.Exception("La formula en la nueva raiz debe ser de la forma ¬A");
			}
			throw new System.Exception("La formula en la raiz del subarbol debe ser el absurdo");
		}
		
		public static Tree.NTree<NodoPrueba.bn> elimAbsForw(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			// Forward ex falso: from a ⊥ root, any f may be concluded under the same hypotheses.
			if(raiz.Item1.Tag == Formula.dq.Tags.Bottom)
			{
				
				NodoPrueba.bn nodoNuevoRaiz = NodoPrueba.bn.NewNP(f, raiz.Item2, true, Regla.bp.NewEBotF(f), raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.bn> arbolNuevo =
 					Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("La formula en la raiz del arbol debe ser el absurdo");
		}
		
		public static Tree.NTree<NodoPrueba.bn> raaForw(Formula.dq f, Tree.NTree<NodoPrueba.bn> t)
		{
			NodoPrueba.bn raiz = t.Item1;
			if(raiz.Item1.Tag == Formula.dq.Tags.Bottom)
			{
				// Classical reduction to the absurd needs ¬f to appear somewhere in the subtree
				// that ends in ⊥. Without that, the step is refused.
				if(Tree.fold<NodoPrueba.bn, bool>(new ContieneNegacion(f), new DisyuncionRaa(), false, t))
				{
					var nodoNuevoRaiz = NodoPrueba.bn.NewNP(f,
					                                                  raiz.Item2,
																	 true,
																	 Regla.bp.NewRAAF(f),
																	 raiz.Item5 + ".1");
					Tree.NTree<NodoPrueba.bn> arbolNuevo =
 						Tree.NTree<NodoPrueba.bn>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.bn>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.bn>>.Empty));
						return arbolNuevo;
				}
				throw new System.Exception("Para derivar una formula del tipo A, en el subarbol debe aparecer la formula ¬A");
			}
			throw new System.Exception("La formula en la raiz del subarbol debe ser el absurdo");
		}

		/// <summary>
		/// Fold step for introNotForw: it reports whether any node of the subtree holds exactly the
		/// given formula. Once a true has been seen it stays true, so later nodes are not compared.
		/// </summary>
		private class ContieneFormula : OptimizedClosures.FSharpFunc<NodoPrueba.bn, bool, bool>
		{
			private readonly Formula.dq formula;
			
			internal ContieneFormula(Formula.dq formula)
			{
				this.formula = formula;
			}
			
			public override bool Invoke(NodoPrueba.bn x, bool b)
			{
				if(b)
				{
					return true;
				}
				return x.Item1.Equals((object)formula, LanguagePrimitives.GenericEqualityComparer);
			}
		}
		
		/// <summary>
		/// Combines the folded results as a plain logical or. Whichever argument is true makes the
		/// result true.
		/// </summary>
		private class Disyuncion : OptimizedClosures.FSharpFunc<bool, bool, bool>
		{
			public override bool Invoke(bool e1, bool e2)
			{
				if(e1)
				{
					return true;
				}
				return e2;
			}
		}
		
		/// <summary>
		/// Fold step for raaForw: it builds ¬formula for each node it visits and reports whether
		/// any node holds exactly that negation. Structural F# equality is used, so a differently
		/// shaped but equivalent formula does not count.
		/// </summary>
		private class ContieneNegacion : OptimizedClosures.FSharpFunc<NodoPrueba.bn, bool, bool>
		{
			private readonly Formula.dq formula;
			
			internal ContieneNegacion(Formula.dq formula)
			{
				this.formula = formula;
			}
			
			public override bool Invoke(NodoPrueba.bn x, bool b)
			{
				if(b)
				{
					return true;
				}
				Formula.dq actual = x.Item1;
				Formula.dq negada = Formula.dq.NewNot(formula);
				return actual.Equals((object)negada, LanguagePrimitives.GenericEqualityComparer);
			}
		}
		
		/// <summary>
		/// Same or-combination as Disyuncion, kept as a separate class for the raaForw fold.
		/// </summary>
		private class DisyuncionRaa : OptimizedClosures.FSharpFunc<bool, bool, bool>
		{
			public override bool Invoke(bool e1, bool e2)
			{
				if(e1)
				{
					return true;
				}
				return e2;
			}
		}

	}
}
