/// <summary>
/// An item's live count with its settings; DataManager keeps one per key.
/// </summary>
public class InGameItem
{
	public int count;
	public InGameItemSettings settings;

	public InGameItem(InGameItemSettings settings, int count)
	{
		this.settings = settings;
		this.count = count;
	}
}
