namespace SolneVel
{
	/// <summary>
	/// One page of a UICarousel.
	/// </summary>
	public abstract class AUICarouselElement : AUIBehaviour
	{
	}
}
