/*
 * Banner contract: initialise from a BulletinBanner, then handle clicks.
 */
namespace BulletinTool{
	public interface BannerInterface
	{
		void onInitBanner(BulletinBanner banner);

		void onClickBanner();
	}
}
