/*
 * Configuration lookups: main image and link, a random ISponsorData ad, and tournament name, date,
 * info and link.
 */
namespace SolroRen.Misc.Configuration
{
    public interface IConfigData
    {
        string GetMainImage();
        string GetMainLink();
        ISponsorData GetRandomAd();
        string GetTournamentName();
        string GetTournamentDate();
        string GetTournamentInfo();
        string GetTournamentLink();
    }
}
