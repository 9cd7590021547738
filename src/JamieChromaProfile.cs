using Contract.Common;
using System.Collections.ObjectModel;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// A Jamie Chroma profile, wrapping the configurator's <see cref="Profile"/>
    /// </summary>
    public class JamieChromaProfile
    {
        public Profile DeviceProfile { get; set; }

        public string ProfileNameLocal { get; set; }

        public bool IsDualMode { get; set; }

        /// <summary>
        /// The wrapped profile's button groups
        /// </summary>
        public ObservableCollection<ButtonGroup> GetSetButtonGroup
        {
            get { return this.DeviceProfile.ButtonGroups; }
        }

        /// <summary>
        /// The wrapped profile's gaming mode
        /// </summary>
        public GamingMode GetGamingMode
        {
            get { return this.DeviceProfile.GamingMode; }
        }
    }
}
