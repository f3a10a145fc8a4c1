/*
 * Writes tagged diagnostic lines to standard output for five levels, each with two overloads. One
 * overload takes an AssemblyName and prints its FullName, and the other prints the given name as
 * is. Lines take the form "[name - Level] : H:M:S : message", except the error variants, which
 * leave out the time. All members are static and share no state.
 */
namespace Normal.Design
{
    using System;
    using System.Reflection;

    public class ConsoleMessage
    {
        public static void OutputDevelopToConsole(string message, AssemblyName assembly)
        {
            // Time parts are not zero-padded. For example, name "Leader" at 14:03:09 with message
            // "started" prints "[Leader - Develop] : 14:3:9 : started".
            Console.WriteLine("[" + assembly.FullName + " - Develop] : " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + " : " + message);
        }

        public static void OutputDevelopToConsole(string message, string assembly)
        {
            Console.WriteLine("[" + assembly + " - Develop] : " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + " : " + message);
        }

        public static void OutputErrorToConsole(string message, AssemblyName assembly)
        {
            // No timestamp here, unlike the other four levels.
            Console.WriteLine("[" + assembly.FullName + " - Error] : " + message);
        }

        public static void OutputErrorToConsole(string message, string assembly)
        {
            Console.WriteLine("[" + assembly + " - Error] : " + message);
        }

        public static void OutputNormalToConsole(string message, AssemblyName assembly)
        {
            string str = DateTime.Now.Hour.ToString();
            string str2 = DateTime.Now.Minute.ToString();
            string str3 = DateTime.Now.Second.ToString();
            string str4 = str + ":" + str2 + ":" + str3;
            // Builds the same shape of line as the Develop variants, only through string.Concat
            // over an object array.
            Console.WriteLine(string.Concat(new object[] { "[", assembly.FullName, " - Normal] : ", str4, " : ", message }));
        }

        public static void OutputNormalToConsole(string message, string assembly)
        {
            string str = DateTime.Now.Hour.ToString();
            string str2 = DateTime.Now.Minute.ToString();
            string str3 = DateTime.Now.Second.ToString();
            string str4 = str + ":" + str2 + ":" + str3;
            Console.WriteLine(string.Concat(new object[] { "[", assembly, " - Normal] : ", str4, " : ", message }));
        }

        public static void OutputSecurityToConsole(string message, AssemblyName assembly)
        {
            // Same layout as Develop, with "Security" as the tag.
            Console.WriteLine("[" + assembly.FullName + " - Security] : " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + " : " + message);
        }

        public static void OutputSecurityToConsole(string message, string assembly)
        {
            Console.WriteLine("[" + assembly + " - Security] : " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + " : " + message);
        }

        public static void OutputWarningToConsole(string message, AssemblyName assembly)
        {
            Console.WriteLine("[" + assembly.FullName + " - Warning] : " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + " : " + message);
        }

        public static void OutputWarningToConsole(string message, string assembly)
        {
            Console.WriteLine("[" + assembly + " - Warning] : " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + " : " + message);
        }
    }
}
