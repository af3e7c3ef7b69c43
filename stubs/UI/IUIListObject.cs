// Stand-in for the UI library (EZ GUI): IUIListObject, a row of a UIScrollList.
public interface IUIListObject
{
	object Data { get; set; }

	string Text { get; set; }
}
