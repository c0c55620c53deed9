using System;
using System.Collections.Generic;

namespace DALNONIX.AsyncAI {

	/// <summary>
	/// Algoritmo di Dijkstra tramite il quale trovare il percorso più breve da un nodo a tutti gli altri nodi di un grafo.
	/// </summary>
	public class Dijkstra<T> where T : class {

		/// <summary>
		/// Istanza del nodo di origine.
		/// </summary>
		T startCell;

		/// <summary>
		/// Oggetto temporaneo di calcolo.
		/// </summary>
		List<T> queue = new List<T>();

		/// <summary>
		/// Crea un nuovo calcolatore di Dijkstra; bisogna dichiarare l'istanza del nodo di origine, un insieme di tutti i nodi del grafo, e il metodo utilizzato per determinare se un nodo e' un adiacente di un secondo nodo.
		/// </summary>
		public Dijkstra(T start, List<T> G, Func<T, T, bool> reachableCondition) {
			// Every edge costs 1, so distances count hops.
			this.startCell = start;
			Initialize(startCell, G);
			while (queue.Count > 0) {
				var u = GetNextVertex();
				// Each extracted node tests reachability against every node, so the cost is
				// quadratic in graph size.
				foreach (var v in G) {
					if (reachableCondition(u, v))
						if (dist[v] > dist[u] + 1) {
							dist[v] = dist[u] + 1;
							path[v] = u;
						}
				}
			}
		}

		/// <summary>
		/// Oggetto con le distanze da ciascun nodo.
		/// </summary>
		public Dictionary<Object, double> dist { get; private set; }

		/// <summary>
		/// Percorsi per ogni nodo del grafo sulla base del nodo di origine.
		/// </summary>
		public Dictionary<T, T> path { get; private set; }

		/// <summary>
		/// Inizializzazione della funzione.
		/// </summary>
		void Initialize(T s, List<T> G) {
			dist = new Dictionary<Object, double>(); path = new Dictionary<T, T>();
			foreach (var v in G) {
				// Start must be in G; otherwise it is never queued and its neighbours keep
				// infinite distance.
				dist[v] = double.PositiveInfinity;
				queue.Add(v);
			}
			dist[s] = 0;
			path[s] = null;
		}

		/// <summary>
		/// Restituisci il prossimo vertice.
		/// </summary>
		T GetNextVertex() {
			var cost = double.PositiveInfinity; T u = null;
			foreach (var d in queue) {
				// The <= makes an infinite-distance node selectable once only unreachable ones
				// remain; they keep infinity and have no path entry.
				if (dist[d] <= cost) {
					cost = dist[d]; u = d;
				}
			}
			queue.Remove(u);
			return u;
		}

	}

}
