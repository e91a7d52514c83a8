/*
 * Finds chess engine executables installed on the device and hands out engine instances built from
 * them. Refresh asks the package manager for activities that answer a fixed intent. It scans each
 * one's native library directory and names every file by its package's entry in
 * SupportedEnginesList. It then adds up to three fixed library files from one fixed package, sorts
 * everything by name and publishes the result as AvailableEngines. The chosen engine is tracked by
 * name: it is read from preferences before the first Refresh, saved by SetNewDesiredEngine, and
 * replaced by the first entry when Refresh cannot find it. GetEngine frees and rebuilds one cached
 * engine per creation reason.
 */
using System.Collections.Generic;
using System.IO;
using SolroRen.Chess.Engines;
using SolroRen.Localization.Texts;
using SolroRen.Services;
using Android.Content;
using Android.Content.PM;

namespace AlienForms.Droid.Services.UCI
{
    internal class EngineListAndroid : IEngineProvider
    {
        /// <summary>
        /// Preference key under which the chosen engine's display name is stored between runs.
        /// </summary>
        private const string PREFERENCES_KEY = "global_DesiredEngine";

        private readonly Context _context;
        private readonly IPreferences _preferences;
        /// <summary>
        /// One cached engine per creation reason; GetEngine frees the old instance before storing a
        /// new one here.
        /// </summary>
        private IEngine _standardEngine;
        private IEngine _heumasEngine;
        private IEngine _candidatesEngine;
        
        public List<IInstalledEngine> AvailableEngines { get; private set; }
        /// <summary>
        /// Stored as a name rather than an index, so the choice still matches after Refresh
        /// rebuilds and re-sorts the list.
        /// </summary>
        public string DesiredEngineName { get; private set; }

        public EngineListAndroid(Context context, IPreferences preferences)
        {
            _context = context;
            _preferences = preferences;
            // Read before Refresh so that Refresh can look for the stored name in the freshly
            // built list.
            DesiredEngineName = _preferences.ReadString(PREFERENCES_KEY, "");
            Refresh();
        }
        
        public void SetNewDesiredEngine(int index)
        {
            // Out-of-range indexes, including every index while the list is empty, are ignored and
            // nothing is saved.
            if(index < 0 || index >= AvailableEngines.Count) return;
            DesiredEngineName = AvailableEngines[index].Name;
            _preferences.WriteString(PREFERENCES_KEY, DesiredEngineName);
        }

        public void Refresh()
        {
            var intent = new Intent("intent.chess.provider.ENGINE");
            var list = _context.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchAll);
            List<EngineResolve> resolves = new List<EngineResolve>();
            SupportedEnginesList supportedEnginesList = new SupportedEnginesList();
            
            AvailableEngines = new List<IInstalledEngine>();

            for (int i = 0; i < list.Count; i++)
            {
                try
                {
                    // The empty catch below skips any activity whose directory cannot be read, so
                    // one failure does not stop the scan.
                    var subfiles = Directory.GetFiles(list[i].ActivityInfo.ApplicationInfo.NativeLibraryDir);
                    foreach (var file in subfiles)
                    {
                        if (!file.Contains(','))
                        {
                            FileInfo fileInfo = new FileInfo(file);
                            int length = (int) fileInfo.Length;
                            // The display name comes from the package, not the file, so every
                            // qualifying file in one package's directory gets the same name.
                            if (supportedEnginesList.GetEngineInfo(list[i].ActivityInfo.PackageName, out var expectedName))
                            {
                                resolves.Add(new EngineResolve(file, expectedName));
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            
            try
            {
                // GetPackageInfo throws when the package is not installed; the empty catch then
                // keeps whatever the intent scan found.
                PackageInfo packageInfo = _context.PackageManager.GetPackageInfo("com.alienchess.engines", PackageInfoFlags.Activities);
                string engineFilePath = Path.Combine(packageInfo.ApplicationInfo.NativeLibraryDir, "libethereal.so");
                if (File.Exists(engineFilePath))
                {
                    resolves.Add(new EngineResolve(engineFilePath, CommonTexts.EngineNameEthereal));
                }
                
                engineFilePath = Path.Combine(packageInfo.ApplicationInfo.NativeLibraryDir, "liblczero.so");
                if (File.Exists(engineFilePath))
                {
                    resolves.Add(new EngineResolve(engineFilePath, CommonTexts.EngineNameLc0));
                }
                
                engineFilePath = Path.Combine(packageInfo.ApplicationInfo.NativeLibraryDir, "libstockfish.so");
                if (File.Exists(engineFilePath))
                {
                    resolves.Add(new EngineResolve(engineFilePath, CommonTexts.EngineNameStockfish));
                }
            }
            catch { }
            
            // After sorting by name, index 0 is the alphabetically first engine, which GetEngine
            // always uses for the Heumas reason.
            resolves.Sort(new EngineTrustComparer());

            // Only tells whether the stored name was found; if several entries share it, the last
            // match wins.
            int desiredIndex = -1;
            for (int i = 0; i < resolves.Count; i++)
            {
                if (resolves[i].Name == DesiredEngineName)
                {
                    desiredIndex = i;
                }

                AvailableEngines.Add(resolves[i]);
            }

            // This fallback only changes the in-memory name; only SetNewDesiredEngine writes to
            // preferences.
            if (desiredIndex == -1)
            {
                if (AvailableEngines.Count > 0)
                {
                    DesiredEngineName = AvailableEngines[0].Name;
                }
            }
        }

        /// <summary>
        /// Linear search by name that returns -1 when no entry matches.
        /// </summary>
        private int GetDesiredEngineIndex()
        {
            for (int i = 0; i < AvailableEngines.Count; i++)
            {
                if (AvailableEngines[i].Name == DesiredEngineName)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Each call frees and replaces the cached engine for its reason and stops the new one
        /// before returning it; an unknown reason returns null and leaves every cached engine as it
        /// is.
        /// </summary>
        public IEngine GetEngine(EngineCreationReason creationReason)
        {
            if (creationReason == EngineCreationReason.Standard)
            {
                _standardEngine?.Free();
                // When no engines are installed, the engine is built with a null installed engine.
                _standardEngine = new AndroidUCIEngine(System.Diagnostics.ProcessPriorityClass.Normal, AvailableEngines.Count > 0 ? AvailableEngines[GetDesiredEngineIndex()] : null);
                _standardEngine.Stop();
                return _standardEngine;
            }
            else if (creationReason == EngineCreationReason.Heumas)
            {
                _heumasEngine?.Free();
                // Ignores the chosen engine and always takes the first entry of the sorted list.
                _heumasEngine = new AndroidUCIEngine(System.Diagnostics.ProcessPriorityClass.Normal, AvailableEngines.Count > 0 ? AvailableEngines[0] : null);
                _heumasEngine.Stop();
                return _heumasEngine;
            }
            else if (creationReason == EngineCreationReason.Candidates)
            {
                _candidatesEngine?.Free();
                _candidatesEngine = new AndroidUCIEngine(System.Diagnostics.ProcessPriorityClass.Normal, AvailableEngines.Count > 0 ? AvailableEngines[GetDesiredEngineIndex()] : null);
                _candidatesEngine.Stop();
                return _candidatesEngine;
            }

            return null;
        }
    }
}
