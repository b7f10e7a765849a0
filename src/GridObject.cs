/// <summary>
/// Pairs a string Id with an int count, both set by the constructor.
/// </summary>
public class GridObject
{
	public string Id;
	public int Qtde;

	public GridObject(string _id, int _qtde)
	{
		Id = _id;
		Qtde = _qtde;
	}
}
