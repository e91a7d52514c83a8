/*
 * Keeps two pieces of static text state: onlineMessage, a public string that starts empty and any
 * code may replace, and a private list of nine fixed greeting lines that the static constructor
 * fills once, in order, before the class is first used.
 */
using System.Collections.Generic;
using SolroRen.Graphics.Glyphs;

namespace SolroRen.Util
{
    class AlienMessage
    {
        public static string onlineMessage = "";

        /// <summary>
        /// Private, so only code inside this class can read these lines; list order is insertion
        /// order.
        /// </summary>
        static List<string> defaultMessages = new List<string>();

        static AlienMessage()
        {
            defaultMessages.Add("Hi! How are you today?");
            defaultMessages.Add("It seems like a good day for training, huh?");
            defaultMessages.Add("Will we look at some chess today?");
            defaultMessages.Add("Hi! Did you already rate the app?");
            defaultMessages.Add("Hi! Today we could check some opening line.");
            defaultMessages.Add("Hi! Don't you feel like couple of diagrams could make the day better?");
            defaultMessages.Add("Hi! Do you know how far is it to my home planet?");
            defaultMessages.Add("Hi! I don't feel very much to chess today but feel free to work on your own...");
            defaultMessages.Add("Great, let's make a little training!");
        }
    }
}
