/*
 * Does its work in PostInitWork only, resolving the link opener or the sharing service from the
 * container each time it runs rather than when it is built.
 */
using System;
using System.Threading.Tasks;
using SolroRen.Services;

namespace SolroRen.UserInterface.Commands.Implementations.SimpleCommanders
{
    /// <summary>
    /// Opens a link, or, given a title too, shares the link.
    /// </summary>
    public class SimpleCommanderForLink : ICommander
    {
        /// <summary>
        /// Null, so nothing runs before the clean animation.
        /// </summary>
        public Func<ICommanderDictionary, Task> FastInit => null;
        public Func<ICommanderDictionary, Task> PostInitWork { get; }

        public SimpleCommanderForLink(string link)
        {
            PostInitWork = _ => IOC.Resolve<ILinkOpener>().OpenLinkAsync(link);
        }

        public SimpleCommanderForLink(string title, string uri)
        {
            PostInitWork = _ => IOC.Resolve<IContentSharing>().ShareLink(title, uri);
        }
    }
}
