/*
 * Runs a console driver for AdControl: it checks the command-line arguments, builds one AdControl
 * for the chosen platform and params name, and attaches one printing handler to every public event
 * through reflection. It then reads standard input line by line. For each line it finds the
 * AdControl method with that name and argument count, converts the words to the parameter types
 * and calls it, printing "done", the returned value or an error. The loop ends at end of input,
 * and the program returns 0.
 */
using System;
using System.Linq;
using System.Reflection;
using PrideDex.Unity.AdControl2;
using PrideDex.Unity.AdControl2.API;
using UnityEngine;

namespace AdControlExample
{
    /// <summary>
    /// Plays the game's part: builds an AdControl, prints each event as it comes, and runs the
    /// AdControl methods typed on standard input, one a line: the name, then the arguments.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exit code 2 means fewer than two arguments were given, or the first is not an
            // AdControlPlatforms name or number.
            if (args.Length < 2 || !Enum.TryParse(args[0], out AdControlPlatforms platform))
            {
                Console.Error.WriteLine("usage: AdControlExample <None|Android|iOS> <paramsName> [test] [editor]");
                return 2;
            }
            // The words "editor" and "test" are matched anywhere in args. isEditor is set before
            // the AdControl is built, so the constructor already sees it.
            Application.isEditor = args.Contains("editor");
            var ads = new AdControl(args[1], platform, args.Contains("test"));
            foreach (EventInfo adEvent in typeof(AdControl).GetEvents())
            {
                // The same EventHandler<EventArgs> type is attached to every event. Because a
                // foreach variable is captured fresh on each pass, each handler prints the name of
                // its own event.
                adEvent.AddEventHandler(ads, new EventHandler<EventArgs>((sender, e) => Console.WriteLine("event " + adEvent.Name + describe(e))));
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Runs of spaces count as one, so "getAdparamInt  maxAds   7" gives three words,
                // and a blank line gives none and is skipped.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                // Only public methods declared on AdControl itself are searched; property and
                // event accessors are excluded because they are special names. Overloads are told
                // apart only by parameter count, and the first match wins.
                MethodInfo method = typeof(AdControl).GetMethods().FirstOrDefault(m => m.DeclaringType == typeof(AdControl) && !m.IsSpecialName
                    && m.Name == words[0] && m.GetParameters().Length == words.Length - 1);
                if (method == null)
                {
                    Console.WriteLine("error: AdControl has no method " + words[0] + " with " + (words.Length - 1) + " arguments");
                    continue;
                }
                try
                {
                    // Enums are parsed by member name or number, and other types go through
                    // Convert.ChangeType. For example, "getAdparamInt maxAds 7" gives the string
                    // "maxAds" and the int 7. A bad word throws one of the exceptions caught
                    // below.
                    object[] values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
                        ? Enum.Parse(p.ParameterType, words[i + 1]) : Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray();
                    object result = method.Invoke(ads, values);
                    // String results are quoted, so an empty string prints as "".
                    Console.WriteLine(method.ReturnType == typeof(void) ? "done" : "returned " + (result is string ? "\"" + result + "\"" : result));
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
                {
                    // An exception thrown inside the called method reaches here wrapped in
                    // TargetInvocationException, which this filter does not match.
                    Console.WriteLine("error: bad argument: " + e.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// A crash event shows its value and key, a data event its JSON, and any other event
        /// nothing extra.
        /// </summary>
        private static string describe(EventArgs e)
        {
            if (e is AdCrashDataEventArgs crash)
            {
                return " value=" + crash.value + " key=" + crash.key;
            }
            return e is AdDataEventArgs data ? " " + data.json : "";
        }
    }
}
