// Stand-in for the Google Mobile Ads plug-in: the two Api types that its client interfaces name.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public readonly int width, height;

		public AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString() { return width + "x" + height; }
	}

	public class AdRequest
	{
	}
}
