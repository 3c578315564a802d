/// <summary>
/// A button of the hand view that leads to one of the nail views through its action.
/// </summary>
public class HandViewButton : ActionUIButton
{
}
