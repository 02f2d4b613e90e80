/*
 * Declares caching, presence checks and retrieval of virtual fare cards.
 */
namespace SytaRio.Core.Services;

public interface IBarcodeService
{
    Task CacheVirtualCards();

    Task<bool?> HasVirtualCard();

    Task<Tuple<object, TimeSpan>> GetVirtualCard(bool transferOrCreate);
}
