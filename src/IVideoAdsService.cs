/*
 * Declares the Setup contract for a video ads service.
 */
namespace Stores.Services.Interfaces
{
    public interface IVideoAdsService
    {
        void Setup();
    }
}
