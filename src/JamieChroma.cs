using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// Device model of the Jamie Chroma keyboard
    /// </summary>
    public class JamieChroma : INotifyPropertyChanged
    {
        private JamieChromaProfile selectedProfile;

        private string buttonActionName;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The selected profile, which drives bindings
        /// </summary>
        public JamieChromaProfile SelectedProfile
        {
            get
            {
                return this.selectedProfile;
            }

            set
            {
                this.selectedProfile = value;
                this.OnPropertyChanged(nameof(this.SelectedProfile));
            }
        }

        public ObservableCollection<JamieChromaProfile> GetProfileList { get; } = new ObservableCollection<JamieChromaProfile>();

        public bool IsFromMacro { get; set; }

        /// <summary>
        /// The clicked key's name. Every set is raised, so that listeners hear each click.
        /// </summary>
        public string ButtonActionName
        {
            get
            {
                return this.buttonActionName;
            }

            set
            {
                this.buttonActionName = value;
                this.OnPropertyChanged(nameof(this.ButtonActionName));
            }
        }

        public bool IsButtonActionVisible { get; set; }

        public bool IsButtonListVisible { get; set; }

        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
