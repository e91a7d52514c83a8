/*
 * Registers the app's service implementations as instances in the IOC container, mixing
 * Xamarin-specific classes, library defaults and the three objects the caller passes in. Order
 * matters where later steps use earlier ones. The resource provider and colour palette factory are
 * each built once and shared. The theme factories are built before the refresher that applies the
 * stored theme. The glyph style provider is resolved from the container, so whatever it needs must
 * already be registered. A final ThemeRefresher.Refresh runs once everything is in place.
 */
using SolroRen.Chess.Engines;
using SolroRen.Chess.Strategy;
using SolroRen.Chess.Strategy.Implementations;
using SolroRen.CommandLine;
using SolroRen.CommandLine.Implementations.Default;
using SolroRen.DependencyServices;
using SolroRen.Graphics.Bitmap;
using SolroRen.Graphics.Colors.Palettes;
using SolroRen.Graphics.Colors.Themes.Factories;
using SolroRen.Graphics.Colors.Themes.Menu;
using SolroRen.Graphics.Glyphs;
using SolroRen.Graphics.Resolution;
using SolroRen.Localization.Languages;
using SolroRen.Localization.Languages.Implementations;
using SolroRen.Logging;
using SolroRen.Logging.Implementations;
using SolroRen.Misc;
using SolroRen.Misc.Configuration;
using SolroRen.Misc.Implementations;
using SolroRen.Navigation;
using SolroRen.Security.Cryptography;
using SolroRen.Services;
using SolroRen.Services.Implementations;
using SolroRen.Services.Platforms;
using SolroRen.UserInterface.Popups;
using SolroRen.ViewModels.Pages.MainScreen;
using SolroRen.ViewModels.Pages.MainScreen.Implementations;
using SolroRen.ViewModels.Providers;
using SolroRen.Util;
using SolroRen.Windows;
using AlienForms.CustomControls.Glyphs.Implementations;
using AlienForms.CustomControls.Menu;
using AlienForms.Graphics.Bitmap;
using AlienForms.Graphics.Resolution;
using AlienForms.Graphics.Themes;
using AlienForms.Pages.Util;
using AlienForms.Services;

namespace AlienForms.StartUp.Initializers
{
    internal class ServicesRegistrationInitializer
    {
        public static void Run(IAlertMessage alertMessage, IEngineProvider engineListProvider, IPreferences preferences)
        {
            IOC.RegisterInstance<ISupportedLanguages>(new SimpleSupportedLanguages(preferences));
            IOC.RegisterInstance<ILogger>(new NoLoggingLogger());
            IOC.RegisterInstance<ITempDictionary>(new DefaultTempDictionary());
            IOC.RegisterInstance<IPlatformInfo>(new XamarinPlatformInfo());
            IOC.RegisterInstance<IPagePresenter>(new XamarinPagePresenter());
            IOC.RegisterInstance<IAppLiveCycle>(new DefaultLiveCycle());
            IOC.RegisterInstance<IUserInterfaceRunner>(new XamarinUserInterfaceRunner());

            IOC.RegisterInstance(alertMessage);

            IOC.RegisterInstance<IAppEnabling>(new XamarinApplicationEnabling());

            IOC.RegisterInstance<ILinkOpener>(new XamarinLinkOpener());

            // One provider instance serves both the IResourcesProvider registration and the main
            // page image chooser below.
            ResourceProvider resourceProvider = new ResourceProvider();
            IOC.RegisterInstance<IResourcesProvider>(resourceProvider);
            IOC.RegisterInstance<IResolutionProvider>(new XamarinResolutionProvider());
            IOC.RegisterInstance<IBitmapFactory>(new SkiaBitmapFactory());
            IOC.RegisterInstance<LocalPathProvider>(new XamarinPathProvider());

            ColorPaletteFactory colorPaletteFactory = new ColorPaletteFactory();

            IOC.RegisterInstance<IEmailWriter>(new XamarinEmailWriter());
            IOC.RegisterInstance<IColorPaletteFactory>(colorPaletteFactory);
            IOC.RegisterInstance<ISecureStorage>(new XamarinSecureStorage());

            // All three theme factories read from the same palette factory; each lambda converts a
            // palette value to the factory's colour type.
            IThemeFactory<Xamarin.Forms.Color> xamarinThemeFactory = new DefaultThemeFactory<Xamarin.Forms.Color>(colorPaletteFactory, (val) => val);
            IThemeFactory<System.Drawing.Color> drawingThemeFactory = new DefaultThemeFactory<System.Drawing.Color>(colorPaletteFactory, (val) => val);
            // SkiaSharp gets a new SKColor built from the value's red, green, blue and alpha
            // components, the order its constructor takes them.
            IThemeFactory<SkiaSharp.SKColor> skiaThemeFactory = new DefaultThemeFactory<SkiaSharp.SKColor>(colorPaletteFactory, (val) => new SkiaSharp.SKColor(val.R, val.G, val.B, val.A));

            IOC.RegisterInstance<IThemeFactory<System.Drawing.Color>>(drawingThemeFactory);
            IOC.RegisterInstance<IThemeFactory<Xamarin.Forms.Color>>(xamarinThemeFactory);
            IOC.RegisterInstance<IThemeFactory<SkiaSharp.SKColor>>(skiaThemeFactory);

            // Constructing the refresher reads the stored theme ID, sets it on all three factories
            // and calls ThemeRefresher.Refresh, so it must follow their creation.
            IThemeRefreshing themeRefreshing = new XamarinThemeRefreshing(preferences, drawingThemeFactory, xamarinThemeFactory, skiaThemeFactory);

            IOC.RegisterInstance<IThemeRefreshing>(themeRefreshing);

            IOC.RegisterInstance<IMainPageImageChooser>(new MainPageImageChooserByName(resourceProvider, "Room.jpg"));

            IOC.RegisterInstance(preferences);

            // Resolved rather than constructed, so the container builds it; whatever the container
            // needs for that must be registered above this line.
            IOC.RegisterInstance<IGlyphStyleProvider>(IOC.Resolve<XamarinGlyphStyleProvider>());

            IOC.RegisterInstance<IPopupForResultFactory>(new XamarinPopupForResultFactory());

            IOC.RegisterInstance<IMenuViewModelProvider>(new DefaultMenuViewModelProvider());

            IOC.RegisterInstance<IEngineProvider>(engineListProvider);

            IOC.RegisterInstance<IStrategyProvider>(new DefaultStrategyProvider());

            // The engine provider passed in is shared by the IEngineProvider registration and the
            // integrity check.
            IOC.RegisterInstance<IAppIntegrity>(new DefaultAppIntegrity(engineListProvider));

            IOC.RegisterInstance<IPopupAnimatorFactory>(new XamarinPopupAnimatorFactory());

            IOC.RegisterInstance<IContentSharing>(new XamarinContentSharing());

            IOC.RegisterInstance<ICommandLine>(new DefaultCommandLine());

            // This refresh runs after every registration, in addition to the one triggered inside
            // the XamarinThemeRefreshing constructor.
            ThemeRefresher.Refresh();
        }
    }
}
