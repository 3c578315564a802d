/// <summary>
/// What the player chose for the current hand: nail shape, handedness and friend-hand outline.
/// </summary>
public class HandData
{
	public const string DEFAULT_SHAPE_ID = "Nail03";

	public string ShapeID { get; set; } = DEFAULT_SHAPE_ID;
	/// <summary>
	/// Left by default, as the saved OUTLINE_IS_LEFT flag is.
	/// </summary>
	public bool IsLeft { get; set; } = true;
	public bool IsFriendHand { get; set; }
}
