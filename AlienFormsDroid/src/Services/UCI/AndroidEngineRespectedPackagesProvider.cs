using System.Collections.Generic;
using SolroRen.Localization.Texts;

namespace AlienForms.Droid.Services.UCI
{
    /// <summary>
    /// The engine packages whose binaries are accepted from the chess engine intent, with the
    /// names their engines are listed under.
    /// </summary>
    internal static class AndroidEngineRespectedPackagesProvider
    {
        public static List<RespectedPackage> Get()
        {
            return new List<RespectedPackage>
            {
                new RespectedPackage(CommonTexts.EngineNameStockfish, "com.example.engines.stockfish"),
                new RespectedPackage(CommonTexts.EngineNameEthereal, "com.example.engines.ethereal"),
                new RespectedPackage(CommonTexts.EngineNameLc0, "com.example.engines.lczero"),
            };
        }
    }
}
