namespace ZalveFen.MiscControls
{
	/// <summary>
	/// The animation types of a Marquee
	/// </summary>
	public enum MarqueeAnimationTypes
	{
		None,
		ScrollLeftRight,
		ScrollRightLeft,
		ScrollTopBottom,
		ScrollBottomTop,
		BounceLeftRight,
		BounceTopBottom
	}
}
