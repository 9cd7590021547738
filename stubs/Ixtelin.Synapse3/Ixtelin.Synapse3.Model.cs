// Stand-in for the configurator's Ixtelin.Synapse3.Model assembly, which can't be had: only the
// members that the view and the plug-in's own classes call.
using Contract.Common;
using System.Collections.ObjectModel;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// A named group of a profile's keys
    /// </summary>
    public class ButtonGroup
    {
        public string GroupName { get; set; }

        public ObservableCollection<ButtonModel> ButtonList { get; set; } = new ObservableCollection<ButtonModel>();
    }

    /// <summary>
    /// One key of a profile and its assignment
    /// </summary>
    public class ButtonModel
    {
        public string ButtonKey { get; set; }

        public string DefaultValue { get; set; }

        public string Assignment { get; set; }

        public string AssignmentValue { get; set; }

        public bool IsMapped { get; set; }

        public bool IsFocused { get; set; }

        public bool IsDisabled { get; set; }

        public bool IsVisible { get; set; } = true;

        public bool IsInvalidForOBM { get; set; }

        public bool IsInterDeviceNotConnected { get; set; }

        /// <summary>
        /// The kind of assignment: an <see cref="InterdeviceModel"/>, <see cref="HypershiftModel"/> or <see cref="DisableModel"/>
        /// </summary>
        public object ButtonAssignmentModel { get; set; }
    }

    /// <summary>
    /// Assignment of a key to an action on another device
    /// </summary>
    public class InterdeviceModel
    {
        public DeviceItem SelectedDevice { get; set; }
    }

    /// <summary>
    /// A device chosen in an inter-device assignment
    /// </summary>
    public class DeviceItem
    {
        public Device Device { get; set; }
    }

    /// <summary>
    /// Assignment of a key to the hypershift function
    /// </summary>
    public class HypershiftModel
    {
    }

    /// <summary>
    /// Assignment that disables a key
    /// </summary>
    public class DisableModel
    {
    }

    /// <summary>
    /// The keys and shortcuts that a profile's gaming mode turns off
    /// </summary>
    public class GamingMode
    {
        public bool IsDisableAltF4 { get; set; }

        public bool IsDisableAltTab { get; set; }

        public bool IsDisableWindowsKey { get; set; }
    }
}
