using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks a route over the garden grid, tile centre to tile centre, at Velocidade world units a
/// second. Routes follow IsoManager.GridArrayPathFind: 0 and 255 cells are closed, the other codes
/// are the cost of stepping on the cell (1 free, 4 built, 5 where a walker stands).
/// </summary>
public class MovePathGrid : MonoBehaviour
{
	/// <summary>
	/// Every enabled mover, so walkers can avoid each other's tiles and targets.
	/// </summary>
	public static List<MovePathGrid> CoisasAndando = new List<MovePathGrid>();

	public float Velocidade = 128f;
	public Vector3 Position;
	public Vector2 LastValidGridTile;
	public Vector2 Destino;
	public bool Playing;
	public CTile CTileNow;
	public MoveDirection Direction = MoveDirection.Down;

	private readonly List<CTile> rota = new List<CTile>();

	void OnEnable()
	{
		CoisasAndando.Add(this);
	}

	void OnDisable()
	{
		CoisasAndando.Remove(this);
	}

	/// <summary>
	/// Starts a route from LastValidGridTile. With no route the mover stays and Playing is false.
	/// </summary>
	public void MoveTo(Vector2 destino, bool OnlyRoad)
	{
		Destino = destino;
		rota.Clear();

		IsoManager iso = IsoManager.instance;
		CTile inicio = iso.GetCTile(LastValidGridTile);
		CTile fim = iso.GetCTile(destino);
		if (CTileNow == null)
			CTileNow = inicio;

		if (inicio != null && fim != null)
		{
			BuscaRota(iso.GridArrayPathFind(OnlyRoad), inicio, fim);
		}
		Playing = rota.Count > 0;
	}

	/// <summary>
	/// Cheapest route on four neighbours (Dijkstra); the start and end cells are always open.
	/// </summary>
	private void BuscaRota(byte[,] mapa, CTile inicio, CTile fim)
	{
		int w = mapa.GetLength(0), h = mapa.GetLength(1);
		int origem = Indice(inicio, h), alvo = Indice(fim, h);
		int[] custo = new int[w * h];
		int[] anterior = new int[w * h];
		for (int i = 0; i < custo.Length; i++)
		{
			custo[i] = int.MaxValue;
			anterior[i] = -1;
		}

		// Cells reached but not yet settled; the cheapest of them is settled next.
		List<int> abertos = new List<int>();
		custo[origem] = 0;
		abertos.Add(origem);
		int[] dx = { 1, -1, 0, 0 }, dy = { 0, 0, 1, -1 };
		while (abertos.Count > 0)
		{
			int melhor = 0;
			for (int i = 1; i < abertos.Count; i++)
				if (custo[abertos[i]] < custo[abertos[melhor]])
					melhor = i;
			int atual = abertos[melhor];
			abertos.RemoveAt(melhor);
			if (atual == alvo)
				break;
			int c = custo[atual];
			for (int k = 0; k < 4; k++)
			{
				int x = atual / h + dx[k], y = atual % h + dy[k];
				if (x < 0 || y < 0 || x >= w || y >= h || IsoManager.instance.gridTileScripts[x, y] == null)
					continue;
				int vizinho = x * h + y;
				byte code = mapa[x, y];
				if ((code == 0 || code == 255) && vizinho != alvo)
					continue;
				int novo = c + (vizinho == alvo ? 1 : code);
				if (novo < custo[vizinho])
				{
					if (custo[vizinho] == int.MaxValue)
						abertos.Add(vizinho);
					custo[vizinho] = novo;
					anterior[vizinho] = atual;
				}
			}
		}

		if (custo[alvo] == int.MaxValue)
			return;
		// The start cell is the first waypoint, so a mover caught between two tiles goes back to it.
		for (int i = alvo; i != -1; i = anterior[i])
			rota.Insert(0, IsoManager.instance.gridTileScripts[i / h, i % h]);
	}

	private static int Indice(CTile tile, int h)
	{
		return ((int)tile.GridPosition.x - 1) * h + (int)tile.GridPosition.y - 1;
	}

	/// <summary>
	/// Each reached tile becomes CTileNow and LastValidGridTile; Direction follows the step being
	/// walked.
	/// </summary>
	void Update()
	{
		if (!Playing)
			return;

		float passo = Velocidade * Time.deltaTime;
		while (rota.Count > 0)
		{
			CTile proximo = rota[0];
			Vector2 d = proximo.GridPosition - LastValidGridTile;
			if (d.x > 0)
				Direction = MoveDirection.Up;
			else if (d.x < 0)
				Direction = MoveDirection.Down;
			else if (d.y > 0)
				Direction = MoveDirection.Left;
			else if (d.y < 0)
				Direction = MoveDirection.Right;

			Vector3 alvo = proximo.transform.position;
			float distancia = Vector3.Distance(Position, alvo);
			if (distancia > passo)
			{
				Position = Vector3.MoveTowards(Position, alvo, passo);
				break;
			}
			Position = alvo;
			passo -= distancia;
			LastValidGridTile = proximo.GridPosition;
			CTileNow = proximo;
			rota.RemoveAt(0);
		}
		Playing = rota.Count > 0;
	}
}
