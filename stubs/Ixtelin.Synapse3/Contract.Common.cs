// Stand-in for the configurator's Contract.Common assembly, which can't be had: only the members
// that the view and the plug-in's own classes call.
using Ixtelin.Synapse3.Model;
using System;
using System.Collections.ObjectModel;

namespace Contract.Common
{
    /// <summary>
    /// A device profile as the configurator hands it to a plug-in
    /// </summary>
    public class Profile
    {
        public Guid ProfileId { get; set; }

        public string Name { get; set; }

        public ObservableCollection<ButtonGroup> ButtonGroups { get; set; } = new ObservableCollection<ButtonGroup>();

        public GamingMode GamingMode { get; set; } = new GamingMode();
    }

    /// <summary>
    /// A device that a key can be assigned to
    /// </summary>
    public class Device
    {
        public int Product_ID { get; set; }

        public int Edition_ID { get; set; }

        public string Name { get; set; }
    }
}
