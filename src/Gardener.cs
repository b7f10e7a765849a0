using UnityEngine;

/// <summary>
/// A gardener waits unseen at the castle tile, walks to the object it is given, plants there until
/// the object frees it (build or removal done), then walks home and fades out.
/// </summary>
public class Gardener : MonoBehaviour
{
	public delegate void OperacaoGardenerVaiFazer(Gardener gardener);

	public delegate void OperacaoGardenerVaiFazerNaoTiver();

	public BaseSprite ObjetoAcaoAtual;
	public MovePathGrid Path;
	public Vector3 spriteOffSet = Vector3.zero;

	private MultipleAnimation animationControl;
	private CTile Casa;

	void Awake()
	{
		Path = GetComponent<MovePathGrid>();
		animationControl = GetComponent<MultipleAnimation>();
		animationControl.Alpha = 0f;

		GameObject casa = GameObject.Find("PlanoGrid (25 11)");
		if (casa != null)
		{
			Casa = casa.GetComponent<CTile>();
			Path.LastValidGridTile = Casa.GridPosition;
			Path.Position = Casa.transform.position;
		}
		Path.Destino = Path.LastValidGridTile;
		transform.position = Path.Position + spriteOffSet;
	}

	/// <summary>
	/// Free when it has no object to work on, even on its way home.
	/// </summary>
	public bool LivrePraTrabalhar()
	{
		return ObjetoAcaoAtual == null;
	}

	public void MoveTo(Vector2 pos)
	{
		animationControl.FadeIn();
		Path.MoveTo(pos, false);
	}

	void Update()
	{
		if (ObjetoAcaoAtual == null && Casa != null)
		{
			if (Path.Destino != Casa.GridPosition)
				Path.MoveTo(Casa.GridPosition, false);
			else if (!Path.Playing && animationControl.Visibility == Visibility.Idle && animationControl.Alpha > 0f)
				animationControl.FadeOut();
		}

		transform.position = Path.Position + spriteOffSet;
		if (Path.CTileNow != null)
			animationControl.Animation.Sprite.SortingOrder = (25 - (int)Path.CTileNow.GridPosition.x) * 100 + (int)Path.CTileNow.GridPosition.y * 2 + 1;

		// Walk clips while moving, the plant clip of the same side once at the object.
		string lado = Path.Direction.ToString();
		animationControl.ActiveAnimation = !Path.Playing && ObjetoAcaoAtual != null ? "Plant_" + lado : lado;
	}
}
