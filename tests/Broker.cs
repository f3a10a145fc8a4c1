using System.Configuration;

namespace Tests
{
    // The broker stand-in (stubs/Broker) that .ci/run and the README start before the tests.
    public static class Broker
    {
        // The code reads and writes Data\, Logs\ ... relative to the working folder, as in a run folder.
        static Broker()
        {
            System.IO.Directory.SetCurrentDirectory(System.AppDomain.CurrentDomain.BaseDirectory);
        }

        public static string LoginServerURI
        {
            get { return Config("LoginServerURI"); }
        }

        // A setting of the run folder's configuration (Robot.exe.config's appSettings).
        public static string Config(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
