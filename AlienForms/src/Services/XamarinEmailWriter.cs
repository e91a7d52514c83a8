/*
 * Opens the platform email composer with one recipient filled in.
 */
using SolroRen.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace AlienForms.Services
{
    internal class XamarinEmailWriter : IEmailWriter
    {
        public async Task ComposeAsync(string email)
        {
            // Any exception from the composer is swallowed, so the returned task completes
            // normally and callers never see a failure.
            try
            {
                await Email.ComposeAsync(new EmailMessage { To = new List<string> { email } });
            }
            catch
            {
                return;
            }
        }
    }
}
