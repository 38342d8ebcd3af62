/// <summary>
/// An item that ItemList puts in a list and hands its datum to.
/// </summary>
public interface IListItem
{
	void SetData(object dataObject);

	void IsActive();
}
