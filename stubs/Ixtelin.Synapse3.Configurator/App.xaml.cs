// Stand-in for the configurator application that loads the plug-in.
using System.Windows;

namespace Ixtelin.Synapse3.Configurator
{
    public partial class App : Application
    {
    }
}
