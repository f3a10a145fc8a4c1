/*
 * Turns a message code into "code - text" by looking it up in an INI file that has one section per
 * language. A code with no entry is written into that file under the current language with the
 * value <Undefined>.
 */
namespace Wealth.Files
{
    public class MessageCodeManager
    {
        public enum LanguageType
        {
            Chinese = 0,
            English
        }

        public static string FileName = @".\MessageCode.ini";
        public static LanguageType Language = LanguageType.English;

        private static INIFile CodeFile = null;

        public static string GetCodeMsg(string CodeNumber)
        {
            // The INI file is opened on the first call only, so changing FileName afterwards has
            // no effect.
            if (CodeFile == null)
                CodeFile = new INIFile(FileName);

            string msg = CodeFile.ReadString(Language.ToString(), CodeNumber, string.Empty);
            if ( msg == string.Empty )
            {
                CodeFile.WriteString(Language.ToString(), CodeNumber, "<Undefined>");
                msg = "<Undefined>";
            }

            // For example, code E001 with no entry in the English section gives "E001 -
            // <Undefined>".
            return string.Format("{0} - {1}", CodeNumber, msg);
        } //GetCodeMsg

    } //class MessageCodeManager
}
