/// <summary>
/// Base of the rate-this-app popup: a view that observes its rate, e-mail and close buttons; the
/// game's popup fills in what they do.
/// </summary>
public class RateThisAppView : View
{
}
