/*
 * Presents the importer to TV Server as a plugin. It gives a fixed name, version and author, asks
 * to run only on the master server, and logs when started and stopped. Each read of Setup builds a
 * new E2S_Setup settings section.
 */
using TvControl;
using TvLibrary.Interfaces;
using TvLibrary.Log;

namespace TvEngine
{
    public class E2S_Plugin : ITvServerPlugin
    {
        public string Name
        {
            get
            {
                return "Enigma2 Settings";
            }
        }

        public string Version
        {
            get { return "0.1.2.1"; }
        }

        public string Author
        {
            get { return "tvsettingsdev"; }
        }

        public bool MasterOnly
        {
            get { return true; }
        }

        public void Start(IController controller)
        {
            Log.WriteFile("plugin: {0} started", Name);
        }

        public void Stop()
        {
            Log.WriteFile("plugin: {0} stopped", Name);
        }

        public SetupTv.SectionSettings Setup
        {
            get
            {
                return new SetupTv.Sections.E2S_Setup();
            }
        }
    }

}
