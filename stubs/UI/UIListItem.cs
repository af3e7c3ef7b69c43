// Stand-in for the UI library (EZ GUI): UIListItem, a row of a UIScrollList with its text and data.
public class UIListItem : SpriteText, IUIListObject
{
	public object data;

	public object Data
	{
		get { return data; }
		set { data = value; }
	}
}
