/*
 * Implements the inference rules of propositional natural deduction as functions over proof trees
 * of NodoPrueba values, in a backward and a forward direction. A backward rule takes a goal node n
 * and the whole tree t. It swaps n, via Tree.sustituirNodo, for a copy that records the rule. It
 * then adds new subgoal children with Tree.add, whose ids extend n's id with .1, .2 or .3; new
 * assumptions are D hypotheses tagged with an id. A forward rule takes an already built subtree
 * and returns a new tree with the derived formula as root and that subtree, plus any new leaf or
 * instantiated side proof, as children. The V2 forward variants pass a base node and a side proof
 * to Matching.instanciarArbol and merge the hypotheses of the resulting root with
 * FuncAuxiliares.appendNoRep.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace PrisaNex
{
	/// <summary>
	/// Only static rule functions live here; NodoPrueba.NewNP takes, in order, the formula (Item1),
	/// the hypothesis list (Item2), a bool flag (Item3), the rule (Item4) and the string id
	/// (Item5), and every method reads nodes positionally in that order.
	/// </summary>
	public static class ReglasProposicional
	{	
		/// <summary>
		/// Recibe un nodo y lo deriva a una implicacion, poniendo en el nuevo nodo hijo el consecuente y en las
		/// hipotesis que tiene que cumplir el antecedente
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introImplicaBack(NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			// Only an implication A→B can be introduced backwards.
			var conectiva = n.Item1;
			Formula.Formula f2, h2;
			// Only the outermost connective is inspected: for p→(q→r) the tag is Imp and the split
			// happens at the outer arrow, giving consequent q→r and antecedent p.
			if(conectiva.Tag == Formula.Formula.Tags.Imp)
			{
 				// Item2 of Imp is the consequent, which becomes the new goal; Item1 is the
 				// antecedent, which becomes an assumption.
 				f2 = ((Formula.Formula.Imp)conectiva).Item2;
				h2 = ((Formula.Formula.Imp)conectiva).Item1;
				// Example: n = NP(p→q, hs, b, r, "1") gives the child NP(q, D(p, "1", false) ::
				// hs, false, SR, "1.1"). The new hypothesis is tagged with the parent's id and
				// prepended, so the inherited list hs follows it unchanged.
				NodoPrueba.NodoPrueba nodoNuevo1 =
					NodoPrueba.NodoPrueba.NewNP(f2, 
					                    FSharpList<Hipotesis.Hipotesis>.Cons(Hipotesis.Hipotesis.NewD(h2, n.Item5, false), n.Item2),
					                    false,
					                    Regla.Regla.SR,
					                    n.Item5 + ".1");
				// The goal is rebuilt with the same formula, hypotheses, flag and id, and only the
				// rule changes to IImpB; sustituirNodo still looks for the original n.
				NodoPrueba.NodoPrueba nodoNuevo2 =
					NodoPrueba.NodoPrueba.NewNP(n.Item1,
										n.Item2,
										n.Item3,
										Regla.Regla.IImpB,
										n.Item5);
				// sustituirNodo runs first. add then receives nodoNuevo2, the node now sitting in
				// the tree, as the parent of the new child.
				return Tree.add(nodoNuevo2, nodoNuevo1, Tree.sustituirNodo(n, nodoNuevo2, t));
			}
			// Reached for any goal whose outer tag is not Imp; no tree is returned.
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea →");
		}
		
		/// <summary>
		/// Recibe un nodo y una formula, y lo deriva a una implicacion, donde en el nuevo nodo hijo
		/// pone como antecedente la formula que recibe como parámetro y como consecuente el
		/// anterior contenido del nodo
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimImplicaBack(Formula.Formula f, NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{			
			// No connective check is made here, because any formula f can be chosen as the
			// antecedent. Example: goal q with id "2" and f = p gives child p→q at "2.1" and child
			// p at "2.2". Both children keep the goal's hypotheses unchanged.
			NodoPrueba.NodoPrueba nodoNuevo1 =
				NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewImp(f, n.Item1),
									n.Item2,
									false,
									Regla.Regla.SR,
									n.Item5 + ".1");
				
			NodoPrueba.NodoPrueba nodoNuevo2 =
				NodoPrueba.NodoPrueba.NewNP(f,
									n.Item2,
									false,
									Regla.Regla.SR,
									n.Item5 + ".2");
			// EImpB(f) stores the chosen antecedent inside the rule of the replaced goal.
			NodoPrueba.NodoPrueba nodoNuevo3 =
				NodoPrueba.NodoPrueba.NewNP(n.Item1,
									n.Item2,
									n.Item3,
									Regla.Regla.NewEImpB(f),
									n.Item5);
			// The implication child (.1) is added first and the antecedent child (.2) second, both
			// under nodoNuevo3 in the tree returned by sustituirNodo.
			return Tree.add(nodoNuevo3, nodoNuevo2, Tree.add(nodoNuevo3, nodoNuevo1, Tree.sustituirNodo(n, nodoNuevo3, t)));
		}
		
		/// <summary>
		/// Recibe un nodo y lo deriva a una disyuncion por su parte izquierda
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introOrBackIzq(NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			var conectiva = n.Item1;
			Formula.Formula f1;
			// The goal must be a disjunction; a goal whose outer tag is anything else falls
			// through to the exception.
			if(conectiva.Tag == Formula.Formula.Tags.Or)
			{
 				// Item1 of Or is the left disjunct, so for goal p∨q the single subgoal is p.
 				f1 = ((Formula.Formula.Or)conectiva).Item1;
 							
			// The subgoal keeps every hypothesis of the goal, because no new assumption is
			// introduced; its id is the goal's id plus .1.
			NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(f1,
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
			// Position Izq inside IOrB records that the left disjunct was the one kept.
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.NewIOrB(Regla.Posicion.Izq),
											n.Item5);
			// The replacement happens before the child is added, so add receives raiz, the node
			// now present in the tree.
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
			}
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea ∨");
		}
		
		/// <summary>
		/// Recibe un nodo y lo deriva a una disyuncion por su parte derecha
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introOrBackDer(NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			var conectiva = n.Item1;
			Formula.Formula f1;
			if(conectiva.Tag == Formula.Formula.Tags.Or)
			{
 				// Same as introOrBackIzq, except that Item2, the right disjunct, becomes the
 				// subgoal and the rule records Der; for goal p∨q the subgoal is q at suffix .1.
 				f1 = ((Formula.Formula.Or)conectiva).Item2;
 							
			NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(f1,
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 						  	
											Regla.Regla.NewIOrB(Regla.Posicion.Der),
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
			}
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea ∨");
		}
		
		/// <summary>
		/// Backward disjunction elimination with a disjunction f chosen by the caller. The goal is
		/// split into three subgoals: prove f, prove the goal with the left disjunct assumed, and
		/// prove the goal with the right disjunct assumed.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimOrBack(Formula.Formula f, NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			// The tag check is on the parameter f, not on the goal, which may have any shape.
			if(f.Tag == Formula.Formula.Tags.Or){
				// f1 holds the right disjunct (Item2) and f2 the left one (Item1).
				Formula.Formula f1 = ((Formula.Formula.Or)f).Item2;
				Formula.Formula f2 = ((Formula.Formula.Or)f).Item1;
				FSharpList<Hipotesis.Hipotesis> hs = n.Item2;
				NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(f, 
											 hs, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
				// Example: goal r with id "3" and f = p∨q gives h1 = D(p, "3", false) and h2 =
				// D(q, "3", false); both are tagged with the goal's id.
				Hipotesis.Hipotesis h1 = Hipotesis.Hipotesis.NewD(f2, n.Item5, false);
				Hipotesis.Hipotesis h2 = Hipotesis.Hipotesis.NewD(f1, n.Item5, false);
				// Subgoal .2 is the goal with the left disjunct assumed, and .3 is the goal with
				// the right disjunct assumed. Each prepends one hypothesis to the shared list hs.
				NodoPrueba.NodoPrueba subarbol2 = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
												FSharpList<Hipotesis.Hipotesis>.Cons(h1, hs),
												false,
												Regla.Regla.SR,
												n.Item5 + ".2");
				NodoPrueba.NodoPrueba subarbol3 = NodoPrueba.NodoPrueba.NewNP(n.Item1,
												FSharpList<Hipotesis.Hipotesis>.Cons(h2, hs),
												false,
												Regla.Regla.SR,
												n.Item5 + ".3");
				NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1,
											n.Item2,
											n.Item3,
											Regla.Regla.NewEOrB(f),
											n.Item5);
				// Children are added innermost first: .1 (prove f), then .2, then .3, all under
				// raiz once it has replaced n.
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
		public static Tree.NTree<NodoPrueba.NodoPrueba> introAndBack(NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			var conectiva = n.Item1;
			Formula.Formula f1,f2;
			// Only a conjunction goal is split; any other outer tag falls through to the
			// exception.
			if(conectiva.Tag == Formula.Formula.Tags.And)
			{
 				// f1 is the right conjunct and f2 the left one, so for goal p∧q, f2 = p and f1 =
 				// q.
 				f1 = ((Formula.Formula.And)conectiva).Item2;
				f2 = ((Formula.Formula.And)conectiva).Item1;
				
				// The left conjunct p goes into subarbol1 with suffix .2, and the right conjunct q
				// into subarbol2 with suffix .1. Both subgoals keep the goal's hypotheses.
				NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(f2,
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".2");
			NodoPrueba.NodoPrueba subarbol2 = NodoPrueba.NodoPrueba.NewNP(f1, 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.IAndB, 
											n.Item5);
			// Add order and id suffixes do not match here: the .2 child (left conjunct) is added
			// before the .1 child (right conjunct).
			return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
			}
			throw new System.Exception("Para aplicar esta regla debe seleccionarse una fórmula cuya conectiva principal sea ∧");
		}
		
		/// <summary>
		/// Backward conjunction elimination. The caller's f becomes the left conjunct and the goal
		/// the right one, so goal q with f = p gives the single subgoal p∧q at .1. Neither formula
		/// is checked.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimAndBackIzq(Formula.Formula f, NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewAnd(f, n.Item1), 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.NewEAndB(Regla.Posicion.Izq),
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
		}
		
		/// <summary>
		/// Mirror of elimAndBackIzq: the goal is the left conjunct and f the right one, so goal p
		/// with f = q gives subgoal p∧q.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimAndBackDer(Formula.Formula f, NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewAnd(n.Item1, f), 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.NewEAndB(Regla.Posicion.Der),
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
		}
		
		/// <summary>
		/// Backward introduction of A↔B. It creates two subgoals, each proving one side with the
		/// other side as a new hypothesis tagged with the goal's id.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introEqBack(NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			var conectiva = n.Item1;
			Formula.Formula f1,f2;
			if(conectiva.Tag == Formula.Formula.Tags.Eq)
			{
 				// f1 is the right side (Item2) and f2 the left side (Item1).
 				f1 = ((Formula.Formula.Eq)conectiva).Item2;
				f2 = ((Formula.Formula.Eq)conectiva).Item1;
				Hipotesis.Hipotesis h1 = Hipotesis.Hipotesis.NewD(f1, n.Item5, false);
				Hipotesis.Hipotesis h2 = Hipotesis.Hipotesis.NewD(f2, n.Item5, false);
				// Example: goal p↔q with id "4" gives subgoal p with hypothesis D(q, "4", false)
				// at "4.1", and subgoal q with hypothesis D(p, "4", false) at "4.2".
				NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(f2, 
											 FSharpList<Hipotesis.Hipotesis>.Cons(h1, n.Item2), 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
				NodoPrueba.NodoPrueba subarbol2 = NodoPrueba.NodoPrueba.NewNP(f1, 
											 FSharpList<Hipotesis.Hipotesis>.Cons(h2, n.Item2), 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".2");
				NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.IEqB, 
											n.Item5);
			// Subgoal .1 is added first, then .2, both under raiz.
			return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
			}
			throw new System.Exception("Para aplicar esta regla, debe seleccionarse una fórmula cuya conectiva principal sea ↔");
		}
		
		/// <summary>
		/// Backward biconditional elimination. From a chosen f and the goal, the subgoals are
		/// f↔goal (.1) and f (.2), both with the goal's hypotheses. Neither formula is checked.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimEqBackIzq(Formula.Formula f, NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewEq(f, n.Item1), 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
			NodoPrueba.NodoPrueba subarbol2 = NodoPrueba.NodoPrueba.NewNP(f, 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".2");
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.NewEEqB(Regla.Posicion.Izq),
											n.Item5);
			return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
		}
		
		/// <summary>
		/// Same pattern with the biconditional written goal↔f: goal p with f = q gives subgoals p↔q
		/// and q.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimEqBackDer(Formula.Formula f, NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewEq(n.Item1, f), 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
			NodoPrueba.NodoPrueba subarbol2 = NodoPrueba.NodoPrueba.NewNP(f, 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".2");
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.NewEEqB(Regla.Posicion.Der),
											n.Item5);
			return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
		}
		
		public static Tree.NTree<NodoPrueba.NodoPrueba> introNotBack(NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			var conectiva = n.Item1;
			Formula.Formula f;
			// To prove ¬A backwards, the only subgoal is ⊥, with A added as a hypothesis tagged
			// with the goal's id.
			if(conectiva.Tag == Formula.Formula.Tags.Not)
			{
 				// Not has a single field, Item, which holds the negated formula; for goal ¬p it is
 				// p.
 				f = ((Formula.Formula.Not)conectiva).Item;
 				Hipotesis.Hipotesis h = Hipotesis.Hipotesis.NewD(f, n.Item5, false);
 				// Example: goal ¬p with id "5" and hypotheses hs gives the child NP(⊥, D(p, "5",
 				// false) :: hs, false, SR, "5.1").
 				NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.Bottom, 
											 FSharpList<Hipotesis.Hipotesis>.Cons(h, n.Item2), 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
				NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.INegB, 
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
			}
			throw new System.Exception("Para aplicar ésta regla debe seleccionarse una fórmula cuya conectiva principal sea la negación");
		}
		
		/// <summary>
		/// Backward negation elimination. Only a ⊥ goal qualifies, and the caller's f picks the
		/// pair that contradicts. The subgoals are f (.1) and ¬f (.2), both with the goal's
		/// hypotheses.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimNotBack(Formula.Formula f, NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			// The check is on the goal; f itself may be any formula.
			if(n.Item1.Tag == Formula.Formula.Tags.Bottom){
				NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(f, 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
				NodoPrueba.NodoPrueba subarbol2 = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewNot(f), 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".2");
				NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.NewENegB(f),
											n.Item5);
				return Tree.add(raiz, subarbol2, Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t)));
				}
			throw new System.Exception("Para aplicar ésta regla debe seleccionarse una fórmula cuya conectiva principal sea ⊥");
		}
		
		/// <summary>
		/// Any goal, whatever its shape, is reduced to proving ⊥ from the same hypotheses; this
		/// method makes no tag check of its own.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimAbsBack(NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.Bottom, 
											 n.Item2, 
											 false, 
											 Regla.Regla.SR, 
											 n.Item5 + ".1");
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
											n.Item2, 
											n.Item3, 
											Regla.Regla.EBotB, 
											n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
		}
		
		/// <summary>
		/// The goal A becomes the subgoal ⊥ with ¬A assumed. Example: goal p with id "6" gives a ⊥
		/// child at "6.1" whose hypotheses start with D(¬p, "6", false). There is no connective
		/// check, so a goal ¬q yields the assumption ¬¬q.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> raaBack(NodoPrueba.NodoPrueba n, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			Hipotesis.Hipotesis h = Hipotesis.Hipotesis.NewD(Formula.Formula.NewNot(n.Item1), n.Item5, false);
 			NodoPrueba.NodoPrueba subarbol1 = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.Bottom, 
										 FSharpList<Hipotesis.Hipotesis>.Cons(h, n.Item2), 
										 false, 
										 Regla.Regla.SR, 
										 n.Item5 + ".1");
			NodoPrueba.NodoPrueba raiz = NodoPrueba.NodoPrueba.NewNP(n.Item1, 
										n.Item2, 
										n.Item3, 
										Regla.Regla.RAAB, 
										n.Item5);
			return Tree.add(raiz, subarbol1, Tree.sustituirNodo(n, raiz, t));
		}

		
		/// <summary>
		/// Toma un subarbol que es una implicación p->q y deriva q, creando un nuevo árbol que
		/// tiene a q como raiz y con dos hijos: un nodo con p y el subarbol con p->q.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimImpForw(Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			var conectiva = raiz.Item1; 
			Formula.Formula consecuente,antecedente;
			if(conectiva.Tag == Formula.Formula.Tags.Imp)
			{
				consecuente = ((Formula.Formula.Imp)conectiva).Item2;
 				antecedente = ((Formula.Formula.Imp)conectiva).Item1;
 				// Example: t rooted at NP(p→q, hs, b, r, "7") gives the childless leaf NP(p, [],
 				// false, SR, "7.1"). The new root is NP(q, hs, false, EImpF, "7.2") with children
 				// [leaf, t].
 				NodoPrueba.NodoPrueba nodoNuevo1 = NodoPrueba.NodoPrueba.NewNP(antecedente, 
 				                                               FSharpList<Hipotesis.Hipotesis>.Empty, 
																false, 
																Regla.Regla.SR,
																raiz.Item5 + ".1");
 				Tree.NTree<NodoPrueba.NodoPrueba> subarbol1 = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevo1, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty);
 				// The new root takes only the hypotheses of t's root; the leaf's empty list adds
 				// nothing to them.
 				NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(consecuente,
 				                                                  raiz.Item2,
																 false,
																 Regla.Regla.EImpF,
																 raiz.Item5 + ".2");
 				// Children are listed with the antecedent leaf first and the implication subtree
 				// second.
 				Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz,FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(subarbol1,FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));
				return arbolNuevo;
			}
			throw new System.Exception("No es implicacion");
		}
		
		/// <summary>
		/// Like elimImpForw, except that the antecedent is backed by a given proof. treeSubPrueba
		/// is instantiated against the base node, and the result takes the place of the empty leaf.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimImpForwV2(Tree.NTree<NodoPrueba.NodoPrueba> treeAplicado, Tree.NTree<NodoPrueba.NodoPrueba> treeSubPrueba)
		{
			NodoPrueba.NodoPrueba raiz = treeAplicado.Item1;
			var conectiva = raiz.Item1; 
			
			if(conectiva.Tag == Formula.Formula.Tags.Imp)
			{
				Formula.Formula consecuente = ((Formula.Formula.Imp)conectiva).Item2;
 				Formula.Formula antecedente = ((Formula.Formula.Imp)conectiva).Item1;
				// The base node holds the antecedent, an empty hypothesis list and id suffix .1;
				// instanciarArbol receives it together with treeSubPrueba.
				NodoPrueba.NodoPrueba nodoNuevo1 = NodoPrueba.NodoPrueba.NewNP(antecedente,
				                                               FSharpList<Hipotesis.Hipotesis>.Empty,
				                                               false,
				                                               Regla.Regla.SR,
				                                               raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.NodoPrueba> tratado = Matching.instanciarArbol(nodoNuevo1, treeSubPrueba);
				NodoPrueba.NodoPrueba raizTratado = tratado.Item1;
				// The implication root's hypotheses are the first argument and the instantiated
				// root's the second. Unlike elimImpForw, the side proof's hypotheses reach the new
				// root.
				var hiposNuevo = FuncAuxiliares.appendNoRep(raiz.Item2, raizTratado.Item2);
				// The flag is true here, while elimImpForw passes false. The id is still the
				// implication root's id plus .2.
				NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(consecuente,
				                                                  hiposNuevo,
				                                                  true,
				                                                  Regla.Regla.EImpF,
				                                                  raiz.Item5 + ".2");
				// Children are the instantiated antecedent proof first and the implication subtree
				// second, the same order as elimImpForw.
				Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(tratado,
					                                                                FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));
				return arbolNuevo;
			}
			throw new System.Exception("No es implicacion");
		}
		
		/// <summary>
		/// Forward implication introduction places t under f→A, where A is t's root formula.
		/// Example: t rooted at NP(q, hs, b, r, "8") with f = p gives root NP(p→q, hs, true,
		/// IImpF(p), "8.1") with t as the only child. The hypothesis list is copied as is and f is
		/// not checked.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introImpForw(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewImp(f, raiz.Item1),
			                                                  raiz.Item2,
															 true,
															 Regla.Regla.NewIImpF(f),
															 raiz.Item5 + ".1");
 			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz,FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
			return arbolNuevo;
		}
		
		/// <summary>
		/// With the proved formula on the left, A becomes A∨f. Item3 is copied from t's root,
		/// whereas most other forward rules set it to a fixed value.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introOrForwIzq(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewOr(raiz.Item1, f),
			                                                  raiz.Item2,
			                                                  raiz.Item3,
															 Regla.Regla.NewIOrF(f, Regla.Posicion.Izq),
															 raiz.Item5 + ".1");
 			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
			return arbolNuevo;
		}
		
		/// <summary>
		/// Mirror of introOrForwIzq: A becomes f∨A, and Der goes into the rule.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introOrForwDer(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewOr(f, raiz.Item1),
			                                                  raiz.Item2,
			                                                  raiz.Item3,
															 Regla.Regla.NewIOrF(f, Regla.Posicion.Der),
															 raiz.Item5 + ".1");
 			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
			return arbolNuevo;
		}
		
		/// <summary>
		/// Forward disjunction elimination, from a proved A∨B to a conclusion f chosen by the
		/// caller. Both case branches are added as childless leaves whose formula is f.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimOrForw(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			var conectiva = raiz.Item1; 
			if(conectiva.Tag == Formula.Formula.Tags.Or)
			{
				// f1 is the right disjunct and f2 the left disjunct.
				Formula.Formula f1 = ((Formula.Formula.Or)conectiva).Item2;
 				Formula.Formula f2 = ((Formula.Formula.Or)conectiva).Item1;
				// Both case hypotheses are tagged x.1, the id the new root receives, and not with
				// t's own id x.
				Hipotesis.Hipotesis h1 = Hipotesis.Hipotesis.NewD(f2, raiz.Item5 + ".1", false);
				Hipotesis.Hipotesis h2 = Hipotesis.Hipotesis.NewD(f1, raiz.Item5 + ".1", false);
				// Example: t rooted at p∨q with id "9" and f = r gives root NP(r, hs, false,
				// EOrF(r), "9.1"). It also gives leaf r with [D(p, "9.1", false)] at "9.2" and
				// leaf r with [D(q, "9.1", false)] at "9.3".
				NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(f,
				                                                  raiz.Item2,
																 false,
																 Regla.Regla.NewEOrF(f),
																 raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.NodoPrueba> subarbol1 = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(
					NodoPrueba.NodoPrueba.NewNP(f,FSharpList<Hipotesis.Hipotesis>.Cons(h1, FSharpList<Hipotesis.Hipotesis>.Empty),false,Regla.Regla.SR, raiz.Item5 + ".2"),
					FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty);
				Tree.NTree<NodoPrueba.NodoPrueba> subarbol2 = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(
					NodoPrueba.NodoPrueba.NewNP(f,FSharpList<Hipotesis.Hipotesis>.Cons(h2, FSharpList<Hipotesis.Hipotesis>.Empty),false,Regla.Regla.SR, raiz.Item5 + ".3"),
					FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty);
				
				// The disjunction subtree comes first, then the left-case leaf, then the
				// right-case leaf; elimOrForwAux orders its children differently.
				Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(subarbol1, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(subarbol2, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty))));
				return arbolNuevo;
				}
			throw new System.Exception("No es una disyuncion");
		}
		
		/// <summary>
		/// Shared body of elimOrForwV2. conectiva must already be known to be an Or, because it is
		/// cast without a check. The result has children in the order second case, first case,
		/// disjunction. Its hypotheses merge both case roots with the disjunction's own, without
		/// repeats.
		/// </summary>
		internal static Tree.NTree<NodoPrueba.NodoPrueba> elimOrForwAux(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> treeAplicado, Tree.NTree<NodoPrueba.NodoPrueba> subArbol1, Tree.NTree<NodoPrueba.NodoPrueba> subArbol2, NodoPrueba.NodoPrueba raizAplicado, Formula.Formula conectiva)
		{
			// For p∨q, f1 = q (Item2) and f2 = p (Item1).
			Formula.Formula f1 = ((Formula.Formula.Or)conectiva).Item2;
 			Formula.Formula f2 = ((Formula.Formula.Or)conectiva).Item1;
				
				// nodoBase1 is the left case: f under the single hypothesis D(p, x.1), with id
				// x.2. nodoBase2 is the right case with D(q, x.1) and id x.3. Here x is the
				// disjunction root's id.
				NodoPrueba.NodoPrueba nodoBase1 = NodoPrueba.NodoPrueba.NewNP(f,
				                                              FSharpList<Hipotesis.Hipotesis>.Cons(Hipotesis.Hipotesis.NewD(f2, raizAplicado.Item5 + ".1", false), FSharpList<Hipotesis.Hipotesis>.Empty),
															 false,
															 Regla.Regla.SR,
															 raizAplicado.Item5 + ".2");
				NodoPrueba.NodoPrueba nodoBase2 = NodoPrueba.NodoPrueba.NewNP(f,
				                                              FSharpList<Hipotesis.Hipotesis>.Cons(Hipotesis.Hipotesis.NewD(f1, raizAplicado.Item5 + ".1", false), FSharpList<Hipotesis.Hipotesis>.Empty),
															 false,
															 Regla.Regla.SR,
															 raizAplicado.Item5 + ".3");
				// Each case proof is instantiated against its own base, so subArbol1 pairs with
				// the left disjunct and subArbol2 with the right one.
				Tree.NTree<NodoPrueba.NodoPrueba> instanciado1 = Matching.instanciarArbol(nodoBase1,subArbol1);
				Tree.NTree<NodoPrueba.NodoPrueba> instanciado2 = Matching.instanciarArbol(nodoBase2,subArbol2);
				
				NodoPrueba.NodoPrueba raizObtenidoDel1 = instanciado1.Item1;
				NodoPrueba.NodoPrueba raizObtenidoDel2 = instanciado2.Item1;
				// The merge runs in two steps. Case-1 root hypotheses are merged with the
				// disjunction root's. Then case-2 root hypotheses are merged, as the first
				// argument, with that result.
				FSharpList<Hipotesis.Hipotesis> hiposNuevo2 = FuncAuxiliares.appendNoRep(raizObtenidoDel1.Item2, raizAplicado.Item2);
				FSharpList<Hipotesis.Hipotesis> hiposNuevo1 = FuncAuxiliares.appendNoRep(raizObtenidoDel2.Item2, hiposNuevo2);
				// The flag is true, and the id x.1 equals the tag carried by both case hypotheses.
				NodoPrueba.NodoPrueba nodoNuevo = NodoPrueba.NodoPrueba.NewNP(f,
				                                              hiposNuevo1,
															 true,
															 Regla.Regla.NewEOrF(f),
															 raizAplicado.Item5 + ".1");
				return Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevo, 
				                                FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(instanciado2, 
				                                                        FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(instanciado1, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty))));
		}
		
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimOrForwV2(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> treeAplicado, Tree.NTree<NodoPrueba.NodoPrueba> subArbol1, Tree.NTree<NodoPrueba.NodoPrueba> subArbol2)
		{
			NodoPrueba.NodoPrueba raizAplicado = treeAplicado.Item1;
			
       		var conectiva = raizAplicado.Item1;
			// This check is what makes the unchecked cast inside elimOrForwAux hold; any other
			// outer tag throws before the cast.
			if(conectiva.Tag == Formula.Formula.Tags.Or)
			{
				return elimOrForwAux(f, treeAplicado, subArbol1, subArbol2, raizAplicado, conectiva);
			}
			throw new System.Exception("No es una disyuncion");
		}
		
		/// <summary>
		/// With the new formula on the left, A becomes f∧A. f sits in a childless leaf with empty
		/// hypotheses at x.1. The new root, at x.2, keeps t's root hypotheses and gets flag false.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introAndForwIzq(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			Tree.NTree<NodoPrueba.NodoPrueba> nodoNuevoIzq = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode
					(NodoPrueba.NodoPrueba.NewNP(f, FSharpList<Hipotesis.Hipotesis>.Empty, false, Regla.Regla.SR, raiz.Item5 + ".1"),
					                                  FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty);
			NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewAnd(f, raiz.Item1),
			                                                  raiz.Item2,
															 false,
															 Regla.Regla.NewIAndF(f, Regla.Posicion.Izq),
															 raiz.Item5 + ".2");
 			// Children are t first and then the f leaf, although f is the left conjunct in the
 			// formula.
 			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(nodoNuevoIzq, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));
			return arbolNuevo;
		}
		
		/// <summary>
		/// Differs from introAndForwIzq in that the f side is a proof from instanciarArbol on
		/// subArbol instead of an empty leaf, and the flag is true.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introAndForwIzqV2(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> treeAplicado, Tree.NTree<NodoPrueba.NodoPrueba> subArbol)
		{
			NodoPrueba.NodoPrueba raizAplicado = treeAplicado.Item1;
			NodoPrueba.NodoPrueba nodoBase = NodoPrueba.NodoPrueba.NewNP(f, FSharpList<Hipotesis.Hipotesis>.Empty, false, Regla.Regla.SR, raizAplicado.Item5 + ".1");
			Tree.NTree<NodoPrueba.NodoPrueba> tratado = Matching.instanciarArbol(nodoBase, subArbol);
			NodoPrueba.NodoPrueba raizTratado = tratado.Item1;
			
			// The instantiated root's hypotheses are the first argument and the applied root's the
			// second, the reverse of elimImpForwV2.
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizTratado.Item2, raizAplicado.Item2);
			// Children are the instantiated proof and then treeAplicado, the reverse of the order
			// in introAndForwIzq.
			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode
					(NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewAnd(f, raizAplicado.Item1), hipsNuevas, true, Regla.Regla.NewIAndF(f, Regla.Posicion.Izq), raizAplicado.Item5 + ".2"),
					                                  FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(tratado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));

			return arbolNuevo;
		}
		
		/// <summary>
		/// Same as introAndForwIzq, but the conjunction is A∧f and the rule records Der; t rooted
		/// at p with f = q gives root p∧q.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introAndForwDer(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			Tree.NTree<NodoPrueba.NodoPrueba> nodoNuevoIzq = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode
					(NodoPrueba.NodoPrueba.NewNP(f, FSharpList<Hipotesis.Hipotesis>.Empty, false, Regla.Regla.SR, raiz.Item5 + ".1"),
					                                  FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty);
			NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewAnd(raiz.Item1, f),
			                                                  raiz.Item2,
															 false,
															 Regla.Regla.NewIAndF(f, Regla.Posicion.Der),
															 raiz.Item5 + ".2");
 			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(nodoNuevoIzq, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));
			return arbolNuevo;
		}
		
		/// <summary>
		/// Same as introAndForwIzqV2, with A∧f in the root and Der in the rule.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introAndForwDerV2(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> treeAplicado, Tree.NTree<NodoPrueba.NodoPrueba> subArbol)
		{
			NodoPrueba.NodoPrueba raizAplicado = treeAplicado.Item1;
			NodoPrueba.NodoPrueba nodoBase = NodoPrueba.NodoPrueba.NewNP(f, FSharpList<Hipotesis.Hipotesis>.Empty, false, Regla.Regla.SR, raizAplicado.Item5 + ".1");
			Tree.NTree<NodoPrueba.NodoPrueba> tratado = Matching.instanciarArbol(nodoBase, subArbol);
			NodoPrueba.NodoPrueba raizTratado = tratado.Item1;
			
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizTratado.Item2, raizAplicado.Item2);
			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode
					(NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewAnd(raizAplicado.Item1, f), hipsNuevas, true, Regla.Regla.NewIAndF(f, Regla.Posicion.Der), raizAplicado.Item5 + ".2"),
					                                  FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(tratado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));

			return arbolNuevo;
		}
		
		/// <summary>
		/// Keeps the left conjunct. From t rooted at p∧q with id "10", the new root is p at "10.1",
		/// with the same hypotheses, flag true and t as the only child.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimAndForwIzq(Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			var conectiva = raiz.Item1; 
			if(conectiva.Tag == Formula.Formula.Tags.And)
			{
				Formula.Formula f = ((Formula.Formula.And)conectiva).Item1;
				NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(f,
				                                                  raiz.Item2,
																 true,
																 Regla.Regla.NewEAndF(Regla.Posicion.Izq),
																 raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("No es conjuncion");
		}
		
		/// <summary>
		/// Keeps the right conjunct q instead, and the new id ends in .2 rather than .1.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimAndForwDer(Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			var conectiva = raiz.Item1; 
			if(conectiva.Tag == Formula.Formula.Tags.And)
			{
				Formula.Formula f = ((Formula.Formula.And)conectiva).Item2;
				NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(f,
				                                                  raiz.Item2,
																 true,
																 Regla.Regla.NewEAndF(Regla.Posicion.Der),
																 raiz.Item5 + ".2");
				Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("No es conjuncion");
		}

		/// <summary>
		/// Recibe una formula y dos subarboles, el arbolAplicado y un nodo con la otra formula de la equivalencia,
		/// instancia el nodo y crea el arbol nuevo haciendo id ↔ f, se espera que la formula que se pases por f 
		/// sea la formula que no es conocida por la raiz del subarbol.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introEqForwDer(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> treeAplicado, Tree.NTree<NodoPrueba.NodoPrueba> subArbol)
		{
			NodoPrueba.NodoPrueba raizAplicado = treeAplicado.Item1;
			// Example: treeAplicado rooted at p with id "11" and f = q gives the base node q with
			// the single hypothesis D(p, "11.1", false) at "11.2". The result root is p↔q at
			// "11.1", matching that hypothesis tag.
			NodoPrueba.NodoPrueba nodoBase = NodoPrueba.NodoPrueba.NewNP(f, FSharpList<Hipotesis.Hipotesis>.Cons(Hipotesis.Hipotesis.NewD(raizAplicado.Item1, raizAplicado.Item5 +".1", false), FSharpList<Hipotesis.Hipotesis>.Empty), false, Regla.Regla.SR, raizAplicado.Item5 + ".2");
			Tree.NTree<NodoPrueba.NodoPrueba> tratado = Matching.instanciarArbol(nodoBase, subArbol);
			NodoPrueba.NodoPrueba raizTratado = tratado.Item1;
				
			// The applied root's hypotheses are the first argument and the instantiated root's the
			// second.
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizAplicado.Item2, raizTratado.Item2);
			// The root is applied↔f with flag true and rule IEqF(f); the children are the
			// instantiated proof, then treeAplicado.
			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
				Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewEq(raizAplicado.Item1, f), hipsNuevas, true, Regla.Regla.NewIEqF(f), raizAplicado.Item5 + ".1"),
				                         FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(tratado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));
				
		return arbolNuevo;
		}
		
		/// <summary>
		/// Recibe una formula y dos subarboles, el arbolAplicado y un nodo con la otra formula de la equivalencia,
		/// instancia el nodo y crea el arbol nuevo haciendo f ↔ id, se espera que la formula que se pases por f 
		/// sea la formula que no es conocida por la raiz del subarbol.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> introEqForwIzq(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> treeAplicado, Tree.NTree<NodoPrueba.NodoPrueba> subArbol)
		{
			// Builds the same base node, hypotheses and children as introEqForwDer. Only the root
			// formula differs, f↔applied instead of applied↔f, and the rule is IEqF(f) with no
			// position.
			NodoPrueba.NodoPrueba raizAplicado = treeAplicado.Item1;
			NodoPrueba.NodoPrueba nodoBase = NodoPrueba.NodoPrueba.NewNP(f, FSharpList<Hipotesis.Hipotesis>.Cons(Hipotesis.Hipotesis.NewD(raizAplicado.Item1, raizAplicado.Item5 +".1", false), FSharpList<Hipotesis.Hipotesis>.Empty), false, Regla.Regla.SR, raizAplicado.Item5 + ".2");
			Tree.NTree<NodoPrueba.NodoPrueba> tratado = Matching.instanciarArbol(nodoBase, subArbol);
			NodoPrueba.NodoPrueba raizTratado = tratado.Item1;
			
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizAplicado.Item2, raizTratado.Item2);
			
			
			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode
					(NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewEq(f, raizAplicado.Item1), hipsNuevas, true, Regla.Regla.NewIEqF(f), raizAplicado.Item5 + ".1"),
					                                  FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(tratado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));

			return arbolNuevo;
		}
		
		/// <summary>
		/// From t rooted at p↔q this yields p→q, with t's hypotheses, flag true and id x.1.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimEqForwIzq(Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			var conectiva = raiz.Item1; 
			Formula.Formula f1,f2;
			if(conectiva.Tag == Formula.Formula.Tags.Eq)
			{
				// f1 is the right side q and f2 the left side p, so NewImp(f2, f1) is p→q.
				f1 = ((Formula.Formula.Eq)conectiva).Item2;
 				f2 = ((Formula.Formula.Eq)conectiva).Item1;
				NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewImp(f2, f1),
				                                                  raiz.Item2,
																 true,
																 Regla.Regla.NewEEqF(Regla.Posicion.Izq),
																 raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("La formula en la raiz no tiene la forma (A <-> B)");
		}
		
		/// <summary>
		/// Mirror of elimEqForwIzq: NewImp(f1, f2) gives q→p from p↔q, and the id suffix is also
		/// .1.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimEqForwDer(Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			var conectiva = raiz.Item1; 
			Formula.Formula f1,f2;
			if(conectiva.Tag == Formula.Formula.Tags.Eq)
			{
				f1 = ((Formula.Formula.Eq)conectiva).Item2;
 				f2 = ((Formula.Formula.Eq)conectiva).Item1;
				NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewImp(f1, f2),
				                                                  raiz.Item2,
																 true,
																 Regla.Regla.NewEEqF(Regla.Posicion.Der),
																 raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("La formula en la raiz no tiene la forma (A <-> B)");
		}
		
		/// <summary>
		/// From a proved A, the new root is ⊥, and ¬A is added as a childless leaf with empty
		/// hypotheses at x.2. t's root formula is not checked. Example: t rooted at p with id "12"
		/// gives ⊥ at "12.1" with children [t, leaf ¬p at "12.2"].
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimNotForw(Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			
			NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.Bottom,
			                                                  raiz.Item2,
															 false,
															 Regla.Regla.ENegF,
															 raiz.Item5 + ".1");
			Tree.NTree<NodoPrueba.NodoPrueba> nodoNuevo = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode
					(NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewNot(raiz.Item1), FSharpList<Hipotesis.Hipotesis>.Empty, false, Regla.Regla.SR, raiz.Item5 + ".2"),
					                                  FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty);
			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(nodoNuevo, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));
			return arbolNuevo;
		}
		
		/// <summary>
		/// Backs ¬A with a proof. The base ¬A node is instantiated against subTree and hypotheses
		/// are merged with the applied root's first. The flag is true, and the children are the
		/// instantiated proof, then treeAplicado.
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimNotForwV2(Tree.NTree<NodoPrueba.NodoPrueba> treeAplicado, Tree.NTree<NodoPrueba.NodoPrueba> subTree)
		{
			NodoPrueba.NodoPrueba raizAplicado = treeAplicado.Item1;
			NodoPrueba.NodoPrueba nodoBase = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.NewNot(raizAplicado.Item1), FSharpList<Hipotesis.Hipotesis>.Empty, false, Regla.Regla.SR, raizAplicado.Item5 + ".2");
			
			Tree.NTree<NodoPrueba.NodoPrueba> tratado = Matching.instanciarArbol(nodoBase, subTree);
			NodoPrueba.NodoPrueba raizTratado = tratado.Item1;
			var hipsNuevas = FuncAuxiliares.appendNoRep(raizAplicado.Item2, raizTratado.Item2);
			NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(Formula.Formula.Bottom,
			                                                  hipsNuevas,
															 true,
															 Regla.Regla.ENegF,
															 raizAplicado.Item5 + ".1");
			Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo = Tree.NTree<NodoPrueba.NodoPrueba>.NewNode
					(nodoNuevoRaiz,
					 FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(tratado,
					                         FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(treeAplicado, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty)));
			return arbolNuevo;
		}
		
		public static Tree.NTree<NodoPrueba.NodoPrueba> introNotForw(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			// Checks run in order: ⊥ at the root, then f of the form ¬A, then the search for A;
			// each failure throws its own message.
			if(raiz.Item1.Tag == Formula.Formula.Tags.Bottom)
			{
				if(f.Tag == Formula.Formula.Tags.Not)
				{
					var exp = ((Formula.Formula.Not)f).Item;
					// Tree.fold runs ContieneFormula(A) with Disyuncion as combiner and false as
					// start. ContieneFormula returns true for any node whose formula equals A and
					// stays true afterwards. With f = ¬p, a node carrying p makes existe true;
					// with f = ¬r and no r node it is false and the method throws.
					var existe = Tree.fold<NodoPrueba.NodoPrueba, bool>(new ContieneFormula(exp), new Disyuncion(), false, t);
					if(existe)
					{
						// The hypotheses of t's root are copied unchanged; A is not removed from
						// them.
						var nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(f,
						                                                  raiz.Item2,
																		 true,
																		 Regla.Regla.NewINegF(f),
																		 raiz.Item5 + ".1");
						Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 							Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
						return arbolNuevo;
					}
					throw new System.Exception("Para derivar una formula del tipo ¬A, en el subarbol debe aparecer la formula A");
				}
				throw new System.Exception("La formula en la nueva raiz debe ser de la forma ¬A");
			}
			throw new System.Exception("La formula en la raiz del subarbol debe ser el absurdo");
		}
		
		/// <summary>
		/// From a tree ending in ⊥, any caller-chosen f becomes the new root with t's hypotheses,
		/// flag true and rule EBotF(f).
		/// </summary>
		public static Tree.NTree<NodoPrueba.NodoPrueba> elimAbsForw(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			if(raiz.Item1.Tag == Formula.Formula.Tags.Bottom)
			{
				
				NodoPrueba.NodoPrueba nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(f, raiz.Item2, true, Regla.Regla.NewEBotF(f), raiz.Item5 + ".1");
				Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 					Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
			return arbolNuevo;
			}
			throw new System.Exception("La formula en la raiz del arbol debe ser el absurdo");
		}
		
		public static Tree.NTree<NodoPrueba.NodoPrueba> raaForw(Formula.Formula f, Tree.NTree<NodoPrueba.NodoPrueba> t)
		{
			NodoPrueba.NodoPrueba raiz = t.Item1;
			if(raiz.Item1.Tag == Formula.Formula.Tags.Bottom)
			{
				// Passes if some node of t carries ¬f, tested with ContieneNegacion and
				// DisyuncionRaa. Example: t with a node ¬p and f = p passes, while f = ¬p would
				// need a node carrying ¬¬p.
				if(Tree.fold<NodoPrueba.NodoPrueba, bool>(new ContieneNegacion(f), new DisyuncionRaa(), false, t))
				{
					var nodoNuevoRaiz = NodoPrueba.NodoPrueba.NewNP(f,
					                                                  raiz.Item2,
																	 true,
																	 Regla.Regla.NewRAAF(f),
																	 raiz.Item5 + ".1");
					Tree.NTree<NodoPrueba.NodoPrueba> arbolNuevo =
 						Tree.NTree<NodoPrueba.NodoPrueba>.NewNode(nodoNuevoRaiz, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Cons(t, FSharpList<Tree.NTree<NodoPrueba.NodoPrueba>>.Empty));
						return arbolNuevo;
				}
				throw new System.Exception("Para derivar una formula del tipo A, en el subarbol debe aparecer la formula ¬A");
			}
			throw new System.Exception("La formula en la raiz del subarbol debe ser el absurdo");
		}

		/// <summary>
		/// Fold step for introNotForw. It receives a node and the accumulated flag, returns true
		/// once the flag is already true, and otherwise reports whether the node's formula equals
		/// the stored one.
		/// </summary>
		private class ContieneFormula : OptimizedClosures.FSharpFunc<NodoPrueba.NodoPrueba, bool, bool>
		{
			private readonly Formula.Formula formula;
			
			internal ContieneFormula(Formula.Formula formula)
			{
				this.formula = formula;
			}
			
			public override bool Invoke(NodoPrueba.NodoPrueba x, bool b)
			{
				if(b)
				{
					return true;
				}
				// GenericEqualityComparer gives F# structural equality, so two separately built
				// formulas of the same shape compare equal.
				return x.Item1.Equals(formula, LanguagePrimitives.GenericEqualityComparer);
			}
		}
		
		/// <summary>
		/// Combines two booleans as a logical or; passed to Tree.fold in introNotForw.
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
		/// Follows the scheme of ContieneFormula, but compares each node's formula with the
		/// negation of the stored formula.
		/// </summary>
		private class ContieneNegacion : OptimizedClosures.FSharpFunc<NodoPrueba.NodoPrueba, bool, bool>
		{
			private readonly Formula.Formula formula;
			
			internal ContieneNegacion(Formula.Formula formula)
			{
				this.formula = formula;
			}
			
			public override bool Invoke(NodoPrueba.NodoPrueba x, bool b)
			{
				if(b)
				{
					return true;
				}
				Formula.Formula actual = x.Item1;
				// The negation is rebuilt on each call and used only as a value to compare, so the
				// match is structural: stored p matches any node whose formula is ¬p.
				Formula.Formula negada = Formula.Formula.NewNot(formula);
				return actual.Equals(negada, LanguagePrimitives.GenericEqualityComparer);
			}
		}
		
		/// <summary>
		/// Logical or with the same body as Disyuncion; passed to Tree.fold in raaForw.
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
