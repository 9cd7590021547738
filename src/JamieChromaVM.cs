using Ixtelin.Synapse3.Model;
using System.Collections.ObjectModel;

namespace Ixtelin.Synapse3.ViewModel
{
    /// <summary>
    /// View model of the Jamie Chroma customize view
    /// </summary>
    public class JamieChromaVM
    {
        /// <summary>
        /// The device model, made by this view model
        /// </summary>
        public JamieChroma GetJamieChroma { get; } = new JamieChroma();

        public JamieChromaProfile SelectedProfile { get; set; }

        /// <summary>
        /// The device model's profile list itself
        /// </summary>
        public ObservableCollection<JamieChromaProfile> GetProfileList
        {
            get { return this.GetJamieChroma.GetProfileList; }
        }

        public bool ConsolViewChecked { get; set; }
    }
}
