/// <summary>
/// An item of a tray the player drags (the colour tray of the polish view).
/// </summary>
public class DraggableScrollDataItem : ScrollDataItem
{
}
