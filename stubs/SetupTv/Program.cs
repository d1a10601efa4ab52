// Stands in for the TV server's setup program: loads the plug-ins named on its command line, starts
// each one, shows its setup section in a window and stops it when the window closes.
using System;
using System.Reflection;
using System.Windows.Forms;
using TvLibrary.Interfaces;

namespace SetupTv
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            foreach (string path in args)
            {
                foreach (Type type in Assembly.LoadFrom(path).GetTypes())
                {
                    if (!type.IsClass || !typeof(ITvServerPlugin).IsAssignableFrom(type))
                    {
                        continue;
                    }
                    ITvServerPlugin plugin = (ITvServerPlugin)Activator.CreateInstance(type);
                    plugin.Start(null);
                    SectionSettings section = plugin.Setup;
                    section.Dock = DockStyle.Fill;
                    Form form = new Form { Text = plugin.Name + " " + plugin.Version, ClientSize = section.Size };
                    form.Controls.Add(section);
                    Application.Run(form);
                    plugin.Stop();
                }
            }
        }
    }
}
