// Stand-in for the configurator's main window: it loads the view through ICustomizeView with one profile.
using Contract.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.JamieChromaCustomizeView;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Ixtelin.Synapse3.Configurator
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Profile profile = new Profile()
            {
                ProfileId = Guid.NewGuid(),
                Name = "Default",
                GamingMode = new GamingMode() { IsDisableWindowsKey = true },
                ButtonGroups = new ObservableCollection<ButtonGroup>()
                {
                    new ButtonGroup()
                    {
                        GroupName = (string)this.FindResource("MULTIMEDIA"),
                        ButtonList = new ObservableCollection<ButtonModel>()
                        {
                            new ButtonModel() { ButtonKey = "MEDIA_PREV", DefaultValue = "Previous track", Assignment = "Keyboard", AssignmentValue = "F13", IsMapped = true },
                            new ButtonModel() { ButtonKey = "MEDIA_PAUSE_PLAY", DefaultValue = "Play / Pause", Assignment = "Default", AssignmentValue = "Play / Pause" },
                            new ButtonModel() { ButtonKey = "MEDIA_NEXT", DefaultValue = "Next track", Assignment = "Default", AssignmentValue = "Next track" },
                            new ButtonModel() { ButtonKey = "DIAL_LEFT_ROTATION", DefaultValue = "Volume down", Assignment = "MULTIMEDIA", AssignmentValue = "Volume down" },
                            new ButtonModel() { ButtonKey = "DIAL_CLICK", DefaultValue = "Mute", Assignment = "Keyboard", AssignmentValue = "F14", IsMapped = true },
                            new ButtonModel() { ButtonKey = "DIAL_RIGHT_ROTATION", DefaultValue = "Volume up", Assignment = "MULTIMEDIA", AssignmentValue = "Volume up" }
                        }
                    },
                    new ButtonGroup()
                    {
                        GroupName = "Keyboard",
                        ButtonList = new ObservableCollection<ButtonModel>()
                        {
                            new ButtonModel() { ButtonKey = "Key_A", DefaultValue = "a", Assignment = "Keyboard", AssignmentValue = "b", IsMapped = true },
                            new ButtonModel() { ButtonKey = "Key_B", DefaultValue = "b", Assignment = "Default", AssignmentValue = "b" },
                            new ButtonModel() { ButtonKey = "Key_Left_ALT", DefaultValue = "Alt", Assignment = "Disabled", AssignmentValue = "Disabled", IsMapped = true, IsDisabled = true, ButtonAssignmentModel = new DisableModel() },
                            new ButtonModel() { ButtonKey = "Key_Window", DefaultValue = "Win", Assignment = "Default", AssignmentValue = "Win", IsDisabled = true },
                            new ButtonModel() { ButtonKey = "Key_Function", DefaultValue = "Fn", Assignment = "Hypershift", AssignmentValue = "Hypershift", IsMapped = true, ButtonAssignmentModel = new HypershiftModel() },
                            new ButtonModel() { ButtonKey = "Key_Enter", DefaultValue = "Enter", Assignment = "Keyboard", AssignmentValue = "Space", IsMapped = true },
                            new ButtonModel() { ButtonKey = "Key_C", DefaultValue = "c", Assignment = "Inter-device", AssignmentValue = "Left click", IsMapped = true, IsInterDeviceNotConnected = true, ButtonAssignmentModel = new InterdeviceModel() { SelectedDevice = new DeviceItem() { Device = new Device() { Product_ID = 5, Edition_ID = 2, Name = "Mouse" } } } }
                        }
                    }
                }
            };

            JamieChromaVM viewModel = new JamieChromaVM();
            ICustomizeView view = new JamieChromaCustomizeViewJP();
            view.SetDataContext(viewModel);
            view.AddProfileInProfileList(profile, viewModel);
            view.SetSelectedProfile(profile, viewModel);
            this.DataContext = viewModel;
            this.lstButtonList.ItemsSource = profile.ButtonGroups.SelectMany(g => g.ButtonList).ToList();
            this.customizeView.Content = view.GetUserContrl();
        }
    }
}
