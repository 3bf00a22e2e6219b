// Stand-in for Selnevel.ManagementConsole.L10nAssist.IL10nResourceManager of the console (host):
// a source of localised strings, looked up by key in the current UI culture.
namespace Selnevel.ManagementConsole.L10nAssist
{
    public partial interface IL10nResourceManager
    {
        /// <summary>The string for the key in the current UI culture, or null when there is none.</summary>
        string GetL10nString(string i_key);
    }
}
