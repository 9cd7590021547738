/*
 * Shows the key-mapping state of a device layout drawn on a canvas, and sends clicks and tooltips
 * on its keys to the selected profile of a JamieChromaVM data context. On load, AssignmentBinding
 * walks every ButtonModel of the selected profile and restyles the canvas element whose Name
 * equals its ButtonKey. The three dial keys go to a separate styler that also fills the dial
 * assignment grid. Clicks, tooltips and the confirmation popup all find their ButtonModel by the
 * sender's Name, so element names and ButtonKey strings must match. Most ICustomizeView members
 * cast DataContext or their argument to JamieChromaVM, so a data context must be set before they
 * run.
 */
using Contract.Common;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Ixtelin.Synapse3.JamieChromaCustomizeView
{
    /// <summary>
    /// Interaction logic for JamieChromaCustomizeViewJP.xaml
    /// </summary>
    public partial class JamieChromaCustomizeViewJP : UserControl, ICustomizeView
    {
        /// <summary>
        /// A <see cref="BrushConverter"/> object for converting a color code to <see cref="Brush"/>
        /// </summary>
        private BrushConverter converter;

        /// <summary>
        /// Creates a new instance of <see cref="JamieChromaCustomizeViewJP"/> class
        /// </summary>
        public JamieChromaCustomizeViewJP()
        {
            // InitializeComponent must run before the handlers below, which reach named elements.
            // WPF can raise Loaded and Unloaded more than once, so key styling and the popup check
            // repeat each time the control enters the tree.
            InitializeComponent();
            // One converter is kept for the control's lifetime and turns the hex colour strings in
            // UpdateMappedKeyStyleForDialMultiFunction into brushes.
            this.converter = new BrushConverter();
            this.Loaded += new RoutedEventHandler(this.JamieChromaCustomizeView_Loaded);
            this.Unloaded += new RoutedEventHandler(this.JamieChromaCustomizeView_Unloaded);
        }

        /// <summary>
        /// If the control leaves the tree while the first-load popup is still showing, that counts
        /// as dismissing it, the same as clicking the popup. Nothing happens if the popup was
        /// already hidden.
        /// </summary>
        private void JamieChromaCustomizeView_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.popupIxtelinPowerUnderglowLED.Visibility == Visibility.Visible)
            {
                this.popupIxtelinPowerUnderglowLED.Visibility = Visibility.Hidden;
                this.animationWristRest.Visibility = Visibility.Hidden;
                // Clearing the setting and then calling UpdateSetting is what keeps the popup from
                // showing on later loads. Without the second call only the in-memory flag would
                // change.
                ApplicationSetting.GetApplicationSettingInstance().IsWristRestFirstLoad = false;
                UtilityFunctions.UpdateSetting();
            }
        }

        /// <summary>
        /// To perform Action on User Control load
        /// </summary>
        /// <param name="sender">Sender instance object</param>
        /// <param name="e">Routed event arguments</param>
        private void JamieChromaCustomizeView_Loaded(object sender, RoutedEventArgs e)
        {
            // Key styles are rebuilt from the selected profile on every load, so a profile
            // switched while the control was hidden shows up correctly.
            AssignmentBinding();
            // The popup and its animation only become visible while the stored flag is true. Both
            // ways of dismissing them set the flag to false and persist it.
            if (ApplicationSetting.GetApplicationSettingInstance().IsWristRestFirstLoad == true)
            {
                this.popupIxtelinPowerUnderglowLED.Visibility = Visibility.Visible;
                this.animationWristRest.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// to update ui on selected profile key mappings
        /// </summary>
        public void AssignmentBinding()
        {
            // The cast needs DataContext to be a JamieChromaVM. A null SelectedProfile leaves
            // every key's current style as it is.
            JamieChromaProfile selectedProfile = ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile;
            if (selectedProfile != null)
            {
                // Dual mode is read once and passed to every styler, so all keys in one pass use
                // the same mode colours.
                bool dualMode = selectedProfile.IsDualMode;
                // Buttons from all groups are flattened into one sequence. A ButtonKey listed in
                // two groups is styled twice, and the later group's state is the one that stays.
                IEnumerable<ButtonModel> keyMappingsForCurrentProfile = selectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList);
                foreach (ButtonModel btn in keyMappingsForCurrentProfile)
                {
                    // The dial's ButtonKey strings come from GetStringValue on the enum values,
                    // not from literals, so they are compared exactly as the model stores them.
                    List<string> multifunctionKeys = new List<string>()
                    {
                        UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_KEY),
                        UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_LEFT_ROTATION),
                        UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_RIGHT_ROTATION)
                    };

                    // Dial entries have no Border of their own among the canvas children. They are
                    // styled by a method that looks them up in the main window instead.
                    if (multifunctionKeys.Contains(btn.ButtonKey))
                    {
                        // That method also refreshes the dial grid text, so each of the three dial
                        // keys triggers one grid refresh per pass.
                        UpdateMappedKeyStyleForDialMultiFunction(btn, dualMode);
                    }
                    else if (btn.ButtonKey == "Key_Enter")
                    {
                        // The Enter key is drawn as a Path instead of a Border, so it is searched
                        // among Path children and styled by the Enter-key variant. If no child
                        // matches, null is passed on.
                        Path enterKey = null;
                        foreach (var item in mainCanvas.Children)
                        {
                            // The exact type comparison skips subclasses of Path. There is no
                            // break, so if several children share the name, the last one found is
                            // used.
                            if (item.GetType() == typeof(Path) && ((Path)item).Name == btn.ButtonKey)
                            {
                                enterKey = (Path)item;
                            }
                        }

                        UtilityFunctions.UpdateMappedKeyStyleForEUEnterKey(enterKey, dualMode, btn.IsMapped, btn.IsFocused, btn.IsDisabled, selectedProfile.GetGamingMode.IsDisableAltF4, selectedProfile.GetGamingMode.IsDisableAltTab, btn.IsInterDeviceNotConnected);
                    }
                    else
                    {
                        // Every other key is a Border named by its ButtonKey. If no Border
                        // matches, null reaches UpdateMappedKeyStyle.
                        Border buttonDevice = null;
                        foreach (var item in mainCanvas.Children)
                        {
                            if (item.GetType() == typeof(Border) && ((Border)item).Name == btn.ButtonKey)
                            {
                                buttonDevice = (Border)item;
                            }
                        }
                        // Besides the per-button flags, the profile's gaming-mode Alt+F4 and
                        // Alt+Tab settings are passed along, so the styler can reflect them.
                        UtilityFunctions.UpdateMappedKeyStyle(buttonDevice, dualMode, btn.IsMapped, btn.IsFocused, btn.IsDisabled, selectedProfile.GetGamingMode.IsDisableAltF4, selectedProfile.GetGamingMode.IsDisableAltTab, btn.IsInterDeviceNotConnected);
                    }
                }
            }
        }

        /// <summary>
        /// assignement information to tooltip control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenTooltip(object sender, ToolTipEventArgs e)
        {
            // The sender is assumed to be a FrameworkElement whose Name is the ButtonKey to
            // describe. Tooltip content is a panel from resources that is filled in place just
            // before it opens.
            FrameworkElement currentUIElement = (FrameworkElement)sender;
            // With no selected profile, the panel keeps whatever text it held from its last use.
            if (((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile != null)
            {
                // The dial gets a three-row tooltip covering its click and both rotations, instead
                // of the single-key layout.
                if (currentUIElement.Name == "DIAL_KEY")
                {
                    // The group is found by comparing GroupName with the localized MULTIMEDIA
                    // resource text. The resource must exist, because ToString is called on the
                    // lookup result.
                    ButtonGroup btnGroup = ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup.Where(p => p.GroupName == Application.Current.TryFindResource("MULTIMEDIA").ToString()).FirstOrDefault();
                    if (btnGroup != null)
                    {
                        // This keeps only the three dial entries of that group. Each row below
                        // then takes the first entry with its key, or null, which
                        // AssignMappingstoTextBlocks ignores.
                        var groupBtnModel = btnGroup.ButtonList.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_KEY) || p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_LEFT_ROTATION) || p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_RIGHT_ROTATION)).ToList();
                        // FindResource searches this control's resources and upward. The panel
                        // found is the content the dial tooltip shows.
                        StackPanel tooltipStackPanel = (StackPanel)this.FindResource("KeyToolTipPanelForDialWheel");
                        if (tooltipStackPanel != null)
                        {
                            // The tooltip row labelled for volume up is filled from the right
                            // rotation entry and volume down from the left rotation entry, as the
                            // dial panel's up and down arrows mark them.
                            AssignMappingstoTextBlocks(GetTextBLock(tooltipStackPanel, "KeyValueSVolumeUp"), GetTextBLock(tooltipStackPanel, "KeyAssignmentSVolumeUp"), groupBtnModel.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_RIGHT_ROTATION)).FirstOrDefault());
                            AssignMappingstoTextBlocks(GetTextBLock(tooltipStackPanel, "KeyValueSDialClick"), GetTextBLock(tooltipStackPanel, "KeyAssignmentSDialClick"), groupBtnModel.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_KEY)).FirstOrDefault());
                            AssignMappingstoTextBlocks(GetTextBLock(tooltipStackPanel, "KeyValueSVolumeDown"), GetTextBLock(tooltipStackPanel, "KeyAssignmentSVolumeDown"), groupBtnModel.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_LEFT_ROTATION)).FirstOrDefault());
                            // The description border is shown when any of the three dial entries
                            // is mapped, and collapsed when none is.
                            var isMapped = groupBtnModel.Any(x => x.IsMapped);

                            TextBlock infoMsg = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "KeyDialAssignementDescription");
                            ((Border)UtilityFunctions.FindChild(tooltipStackPanel, "KeyDialAssignementDescriptionBorder")).Visibility = isMapped ? Visibility.Visible : Visibility.Collapsed;
                            // The message text is only written when the border is visible, so text
                            // left from an earlier opening stays hidden while collapsed.
                            if (isMapped)
                            {
                                infoMsg.Text = (string)Application.Current.TryFindResource("MacroInvalidMessage");
                            }
                        }

                    }
                }
                else
                {
                    // All groups and buttons are scanned with no break. Each ButtonModel whose
                    // ButtonKey equals the element name rewrites the same panel, so with
                    // duplicates the last one's text remains.
                    foreach (ButtonGroup currentBtnGroup in ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup)
                    {
                        foreach (ButtonModel btnDetails in currentBtnGroup.ButtonList)
                        {
                            if (btnDetails.ButtonKey == currentUIElement.Name)
                            {
                                // Every non-dial key shares this one panel. Each opening must
                                // therefore reset every line it might have used before.
                                StackPanel tooltipStackPanel = (StackPanel)this.FindResource("KeyToolTipPanel");
                                if (tooltipStackPanel != null)
                                {
                                    // Enabled buttons get the full description. Disabled ones get
                                    // the shorter branch further down that only explains the
                                    // Windows key or Hypershift/Disable assignments.
                                    if (!btnDetails.IsDisabled)
                                    {
                                        TextBlock KeyValue = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "KeyValue");
                                        TextBlock KeyAssignment = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "KeyAssignment");
                                        TextBlock KeyAssignmentValue = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "KeyAssignmentValue");
                                        TextBlock infoMsg = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "InfoMsg");
                                        TextBlock InterDeviceName = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "InterDeviceName");
                                        TextBlock ErrorMsg = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "ErrorMsg");

                                        // All six lines are hidden first. The later branches show
                                        // only the lines that apply, so lines from the previous
                                        // key do not carry over.
                                        KeyValue.Visibility = Visibility.Hidden;
                                        KeyAssignment.Visibility = Visibility.Hidden;
                                        KeyAssignmentValue.Visibility = Visibility.Hidden;
                                        infoMsg.Visibility = Visibility.Hidden;
                                        InterDeviceName.Visibility = Visibility.Hidden;
                                        ErrorMsg.Visibility = Visibility.Hidden;

                                        // When the button is assigned to another device, the
                                        // tooltip adds a line naming that device.
                                        if (btnDetails.ButtonAssignmentModel is InterdeviceModel)
                                        {
                                            InterDeviceName.Visibility = Visibility.Visible;
                                            var device = ((InterdeviceModel)btnDetails.ButtonAssignmentModel).SelectedDevice.Device;

                                            // The device name resource key is Product_ID, an
                                            // underscore, then Edition_ID; for example, product 5
                                            // edition 2 gives "5_2". If that key is missing and
                                            // the product ID is non-zero, AddDeviceResources is
                                            // called so the repeated lookup below can find it.
                                            if (Application.Current.TryFindResource(device.Product_ID + "_" + device.Edition_ID)?.ToString() == null && device.Product_ID != 0)
                                            {
                                                UtilityFunctions.AddDeviceResources(device);
                                            }

                                            if (!string.IsNullOrEmpty(Application.Current.TryFindResource(device.Product_ID + "_" + device.Edition_ID)?.ToString()))
                                            {
                                                InterDeviceName.Text = Application.Current.TryFindResource(device.Product_ID + "_" + device.Edition_ID)?.ToString();
                                            }
                                            else
                                            {
                                                // FindResource throws when a key is absent, so
                                                // "DeviceNotFound" must be defined for devices whose
                                                // name still cannot be resolved.
                                                InterDeviceName.Text = Application.Current.FindResource("DeviceNotFound").ToString();
                                            }

                                            // The negative offset moves the tooltip 60 units up
                                            // while the device line is shown. The attached value
                                            // stays on the element for later openings until
                                            // something sets it again.
                                            ToolTipService.SetVerticalOffset(currentUIElement, -60);
                                        }

                                        // From here on, the three key lines are visible for every
                                        // enabled button. The branches below only choose their
                                        // text and the extra message.
                                        if (KeyValue != null && KeyAssignment != null && KeyAssignmentValue != null && infoMsg != null)
                                        {
                                            KeyValue.Visibility = Visibility.Visible;
                                            KeyAssignment.Visibility = Visibility.Visible;
                                            KeyAssignmentValue.Visibility = Visibility.Visible;

                                            bool isMapped = false;
                                            // Only the three media keys count as mapped for the
                                            // invalid-macro warning. For any other key, isMapped
                                            // stays false here.
                                            if (btnDetails.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MEDIA_PREV) || btnDetails.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MEDIA_PAUSE_PLAY) || btnDetails.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MEDIA_NEXT))
                                            {
                                                isMapped = btnDetails.IsMapped;
                                            }

                                            // The warning is shown for buttons marked invalid for
                                            // OBM and for mapped media keys. Later branches may
                                            // replace its text but never hide it again.
                                            if (btnDetails.IsInvalidForOBM || isMapped)
                                            {
                                                infoMsg.Visibility = btnDetails.IsInvalidForOBM || isMapped ? Visibility.Visible : Visibility.Collapsed;
                                                infoMsg.Text = string.Empty;
                                                infoMsg.Text = (string)Application.Current.TryFindResource("MacroInvalidMessage");
                                            }

                                            // The branches are checked in this order: Windows key,
                                            // function key, button not visible, device not
                                            // connected, then the normal case. For instance, a
                                            // mapped media key whose device is disconnected shows
                                            // both the macro warning and the error line.
                                            if (btnDetails.ButtonKey == "Key_Window")
                                            {
                                                infoMsg.Visibility = Visibility.Visible;
                                                KeyValue.Text = btnDetails.DefaultValue?.ToUpper();
                                                KeyAssignment.Text = btnDetails.Assignment;
                                                KeyAssignmentValue.Text = btnDetails.DefaultValue;
                                                infoMsg.Text = Application.Current.FindResource("cannotRemapped")?.ToString();
                                            }
                                            else if (btnDetails.ButtonKey == "Key_Function")
                                            {
                                                infoMsg.Visibility = Visibility.Visible;
                                                KeyValue.Text = btnDetails.DefaultValue?.ToUpper();
                                                // The function key shows the Hypershift label on
                                                // both the assignment line and the value line, with
                                                // the cannot-be-remapped note.
                                                KeyAssignment.Text = Application.Current.FindResource("IXTELIN_HYPERSHIFT")?.ToString();
                                                KeyAssignmentValue.Text = Application.Current.FindResource("IXTELIN_HYPERSHIFT")?.ToString();
                                                infoMsg.Text = Application.Current.FindResource("cannotRemapped")?.ToString();
                                            }
                                            else if (btnDetails.IsVisible == false)
                                            {
                                                infoMsg.Visibility = Visibility.Visible;
                                                KeyValue.Text = btnDetails.DefaultValue?.ToUpper();
                                                // Assignment is upper-cased here without a null
                                                // check, so it must be set for buttons that are not
                                                // visible.
                                                KeyAssignment.Text = btnDetails.Assignment.ToUpper();
                                                if (btnDetails.Assignment.ToUpper() == "DEFAULT")
                                                {
                                                    KeyAssignmentValue.Text = btnDetails.AssignmentValue;
                                                }
                                                else
                                                {
                                                    KeyAssignmentValue.Text = btnDetails.DefaultValue;
                                                }

                                                infoMsg.Text = Application.Current.FindResource("cannotRemapped")?.ToString();
                                            }
                                            else if (btnDetails.IsInterDeviceNotConnected)
                                            {
                                                ErrorMsg.Visibility = Visibility.Visible;
                                                KeyValue.Text = btnDetails.DefaultValue?.ToUpper();
                                                KeyAssignment.Text = btnDetails.Assignment;
                                                KeyAssignmentValue.Text = btnDetails.AssignmentValue;
                                                ErrorMsg.Text = Application.Current.FindResource("DeviceNotConnected")?.ToString();
                                                ToolTipService.SetVerticalOffset(currentUIElement, -70);
                                            }
                                            else
                                            {
                                                // For mapped keys, the assignment line keeps its
                                                // case only when it equals AssignmentValue ignoring
                                                // case; otherwise it is upper-cased. For example,
                                                // Assignment "Macro" with AssignmentValue "Macro1"
                                                // shows "MACRO". Both cases show AssignmentValue on
                                                // the value line.
                                                KeyValue.Text = btnDetails.DefaultValue?.ToUpper();
                                                if (btnDetails.IsMapped)
                                                {
                                                    if (btnDetails.AssignmentValue.ToLower() == btnDetails.Assignment.ToLower())
                                                    {
                                                        KeyAssignment.Text = btnDetails.Assignment;
                                                        KeyAssignmentValue.Text = btnDetails.AssignmentValue;
                                                    }
                                                    else
                                                    {
                                                        KeyAssignment.Text = btnDetails.Assignment.ToUpper();
                                                        KeyAssignmentValue.Text = btnDetails.AssignmentValue;
                                                    }
                                                }
                                                else
                                                {
                                                    // Unmapped keys follow the same DEFAULT rule as
                                                    // hidden buttons: AssignmentValue when the
                                                    // assignment is DEFAULT, DefaultValue otherwise.
                                                    KeyAssignment.Text = btnDetails.Assignment.ToUpper();
                                                    if (btnDetails.Assignment.ToUpper() == "DEFAULT")
                                                    {
                                                        KeyAssignmentValue.Text = btnDetails.AssignmentValue;
                                                    }
                                                    else
                                                    {
                                                        KeyAssignmentValue.Text = btnDetails.DefaultValue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Disabled buttons look up the same panel lines and hide
                                        // all six, including the device and error lines, before
                                        // showing the three key lines.
                                        TextBlock KeyValue = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "KeyValue");
                                        TextBlock KeyAssignment = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "KeyAssignment");
                                        TextBlock KeyAssignmentValue = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "KeyAssignmentValue");
                                        TextBlock infoMsg = (TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "InfoMsg");

                                        KeyValue.Visibility = Visibility.Hidden;
                                        KeyAssignment.Visibility = Visibility.Hidden;
                                        KeyAssignmentValue.Visibility = Visibility.Hidden;
                                        infoMsg.Visibility = Visibility.Hidden;
                                        ((TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "InterDeviceName")).Visibility = Visibility.Hidden;
                                        ((TextBlock)UtilityFunctions.FindChild(tooltipStackPanel, "ErrorMsg")).Visibility = Visibility.Hidden;

                                        if (KeyValue != null && KeyAssignment != null && KeyAssignmentValue != null && infoMsg != null)
                                        {
                                            KeyValue.Visibility = Visibility.Visible;
                                            KeyAssignment.Visibility = Visibility.Visible;
                                            KeyAssignmentValue.Visibility = Visibility.Visible;

                                            // The Windows key is only described when the profile's
                                            // gaming mode disables it, in which case the
                                            // gaming-mode message explains why.
                                            if (btnDetails.ButtonKey == "Key_Window")
                                            {
                                                if (((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetGamingMode.IsDisableWindowsKey)
                                                {
                                                    infoMsg.Visibility = Visibility.Visible;
                                                    KeyValue.Text = btnDetails.DefaultValue?.ToUpper();
                                                    KeyAssignment.Text = btnDetails.Assignment;
                                                    KeyAssignmentValue.Text = btnDetails.DefaultValue;
                                                    infoMsg.Text = (string)Application.Current.TryFindResource("WinKeyGamingModeOn");
                                                }
                                            }
                                            else if (btnDetails.ButtonAssignmentModel is HypershiftModel || btnDetails.ButtonAssignmentModel is DisableModel)
                                            {
                                                KeyValue.Text = btnDetails.DefaultValue?.ToUpper();
                                                if (btnDetails.AssignmentValue.ToLower() == btnDetails.Assignment.ToLower())
                                                {
                                                    KeyAssignment.Text = btnDetails.Assignment;
                                                    KeyAssignmentValue.Text = btnDetails.AssignmentValue;
                                                }
                                                else
                                                {
                                                    KeyAssignment.Text = btnDetails.Assignment.ToUpper();
                                                    KeyAssignmentValue.Text = btnDetails.AssignmentValue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to get the textblock from panel
        /// </summary>
        /// <param name="panel">panel to get textblock from</param>
        /// <param name="textBName">Textblock name</param>
        /// <returns>return the TextBlock</returns>
        private static TextBlock GetTextBLock(Panel panel, string textBName)
        {
            // FindChild's result is cast directly. A missing child gives null, which the caller's
            // null checks handle.
            return (TextBlock)UtilityFunctions.FindChild(panel, textBName);
        }

        /// <summary>
        /// Fills one value and assignment line pair from a ButtonModel. Nothing happens when the
        /// value block or the model is null, so rows for missing dial entries keep their old text.
        /// </summary>
        private static void AssignMappingstoTextBlocks(TextBlock KeyValue, TextBlock KeyAssignment, ButtonModel Btn)
        {
            if (KeyValue != null && Btn != null)
            {
                // In this branch KeyAssignment is written without a null check, so callers must
                // supply it for buttons that are not visible.
                if (Btn.IsVisible == false)
                {
                    KeyValue.Text = Btn.DefaultValue;
                    KeyAssignment.Text = Application.Current.FindResource("cannotRemapped")?.ToString();
                }
                else
                {
                    if (Btn.IsMapped)
                    {
                        // Mapped and unmapped buttons both show AssignmentValue on the value line.
                        // They differ only in what the assignment line shows.
                        KeyValue.Text = Btn.AssignmentValue;
                        if (KeyAssignment != null)
                        {
                            AssignFunctionValue(Btn, KeyAssignment);
                        }
                    }
                    else
                    {
                        KeyValue.Text = Btn.AssignmentValue;
                        if (KeyAssignment != null)
                        {
                            // The comparison is case-sensitive against the upper-cased
                            // Function_MULTIMEDIA text, so only an Assignment already stored in
                            // upper case matches. Anything else is shown as the upper-cased
                            // disabled label.
                            if (Btn.Assignment == Application.Current.TryFindResource("Function_MULTIMEDIA").ToString().ToUpper())
                            {
                                KeyAssignment.Text = Application.Current.TryFindResource("Function_MULTIMEDIA").ToString().ToUpper();
                            }
                            else
                            {
                                KeyAssignment.Text = Application.Current.TryFindResource("DisabledAssignmentType").ToString().ToUpper();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to assign the function value to keyassignment value
        /// </summary>
        /// <param name="btnDetails">Button model to get properties from</param>
        /// <param name="KeyAssignment">Textblock to assign the values to </param>
        private static void AssignFunctionValue(ButtonModel btnDetails, TextBlock KeyAssignment)
        {
            // The assignment text is copied as it is, with no case change, unlike the unmapped
            // branch of AssignMappingstoTextBlocks.
            KeyAssignment.Text = btnDetails.Assignment;
        }

        /// <summary>
        /// Mouse click event handler
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e"><see cref="MouseButtonEventArgs"/> object</param>
        private void MouseClick(object sender, MouseButtonEventArgs e)
        {
            // The sender's Name is treated as the ButtonKey for every lookup below.
            FrameworkElement ButtonAction = (FrameworkElement)sender;
            List<string> businessDisabledList = new List<string>() { "Key_Window", "Key_Function" };
            // The Windows and function keys cannot be remapped. Marking the event handled stops it
            // from routing further, and no panel opens.
            if (businessDisabledList.Contains(ButtonAction.Name))
            {
                e.Handled = true;
                return;
            }

            // Null-conditional access lets a click with no data context or no selected profile be
            // ignored quietly.
            JamieChromaProfile selecteProfile = ((JamieChromaVM)this.DataContext)?.GetJamieChroma?.SelectedProfile;
            if (selecteProfile == null)
            {
                return;
            }

            // The key match ignores case here, unlike the exact match used when the assignment
            // panel looks up the group.
            ButtonModel btnDetails = selecteProfile.GetSetButtonGroup.SelectMany(b => b.ButtonList).Where(u => u.ButtonKey.ToLower() == ButtonAction.Name.ToLower()).FirstOrDefault();
            // Clicks are ignored for hidden keys while the profile is in dual mode or the view
            // serves a macro, and the dial is ignored entirely in macro mode.
            if (((selecteProfile.IsDualMode == true || ((JamieChromaVM)this.DataContext).GetJamieChroma.IsFromMacro == true) && btnDetails != null && btnDetails.IsVisible == false) || (ButtonAction.Name == "DIAL_KEY" && ((JamieChromaVM)this.DataContext).GetJamieChroma.IsFromMacro == true))
            {
                return;
            }

            if (ButtonAction.Name == "DIAL_KEY")
            {
                // Each dial click toggles the grid. The grid text is refreshed even when the click
                // collapses it.
                DialKeyAssignmentGrid.Visibility = DialKeyAssignmentGrid.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                this.AssignMappingvaluetoDialWheelGrid();
            }
            else
            {
                // Every other key opens the shared assignment panels for that key.
                this.ShowButtonAssignmentPanels(ButtonAction.Name, ButtonAction);
            }
        }

        /// <summary>
        /// To update mapping value to dial wheel grid
        /// </summary>
        private void AssignMappingvaluetoDialWheelGrid()
        {
            // SelectedProfile is not null-checked here, so callers must only run this with a
            // profile selected. The group is found through the same localized MULTIMEDIA name as
            // the tooltip uses.
            ButtonGroup btnGroup = ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup.Where(p => p.GroupName == Application.Current.TryFindResource("MULTIMEDIA").ToString()).FirstOrDefault();
            if (btnGroup != null)
            {
                var groupBtnModel = btnGroup.ButtonList.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_KEY) || p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_LEFT_ROTATION) || p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_RIGHT_ROTATION)).ToList();

                // The grid rows are named by rotation direction: left rotation, click, then right
                // rotation. Each row is filled from the matching dial entry, or left unchanged
                // when that entry is missing.
                if (this.DialKeyAssignmentGrid != null)
                {
                    AssignMappingstoTextBlocks(GetTextBLock(this.DialKeyAssignmentGrid, "KeyValueLeftRotation"), GetTextBLock(this.DialKeyAssignmentGrid, "KeyAssignmentLeftRotation"), groupBtnModel.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_LEFT_ROTATION)).FirstOrDefault());
                    AssignMappingstoTextBlocks(GetTextBLock(this.DialKeyAssignmentGrid, "KeyValueDialClick"), GetTextBLock(this.DialKeyAssignmentGrid, "KeyAssignmentDialClick"), groupBtnModel.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_KEY)).FirstOrDefault());
                    AssignMappingstoTextBlocks(GetTextBLock(this.DialKeyAssignmentGrid, "KeyValueRightRotation"), GetTextBLock(this.DialKeyAssignmentGrid, "KeyAssignmentRightRotation"), groupBtnModel.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DIAL_RIGHT_ROTATION)).FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// to show assignment panels
        /// </summary>
        /// <param name="ButtonAction"></param>
        /// <param name="CurrentElement"></param>
        private void ShowButtonAssignmentPanels(string ButtonAction, FrameworkElement CurrentElement)
        {
            // Both panels are searched by name in the main window and may come back null. The list
            // is null-checked before use.
            StackPanel buttonAssignment = UtilityFunctions.FindElementByName<StackPanel>(Application.Current.MainWindow, "pnlButtonAssignments");
            ListBox buttonAssignmentList = UtilityFunctions.FindElementByName<ListBox>(Application.Current.MainWindow, "lstButtonList");

            // The group is matched by exact ButtonKey, then the model is matched ignoring case
            // inside that group. A key that differs only in case finds no group and does nothing.
            ButtonGroup btnGroup = ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup.Where(p => p.ButtonList.Any(q => q.ButtonKey == ButtonAction)).FirstOrDefault();
            ButtonModel btnDetails = btnGroup?.ButtonList.Where(u => u.ButtonKey.ToLower() == ButtonAction.ToLower()).FirstOrDefault();
            if (btnDetails != null)
            {
                // In dual mode, a key assigned to Hypershift cannot be edited, so the click stops
                // here.
                if (btnDetails.ButtonAssignmentModel is HypershiftModel && ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.IsDualMode == true)
                {
                    return;
                }

                if (buttonAssignmentList != null)
                {
                    // Scrolling the list to the model keeps the chosen key visible in the button
                    // list.
                    buttonAssignmentList.ScrollIntoView(btnDetails);
                }

                // A disabled left Alt closes the action panel if it is open. Every other key opens
                // it if it is closed, so ShowHideButtonMapping only runs when the visibility
                // actually changes.
                if (btnDetails.IsDisabled && btnDetails.ButtonKey == "Key_Left_ALT")
                {
                    if (((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible)
                    {
                        ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible = false;
                        UtilityFunctions.ShowHideButtonMapping(buttonAssignment, false, ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonListVisible, ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible);
                    }
                }
                else
                {
                    // After the panel is opened, ButtonActionName is set to a placeholder and then
                    // to the real key. This makes the value change even when the same key is
                    // clicked twice in a row.
                    if (((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible == false)
                    {
                        ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible = true;
                        UtilityFunctions.ShowHideButtonMapping(buttonAssignment, true, ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonListVisible, ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible);
                    }

                    ((JamieChromaVM)this.DataContext).GetJamieChroma.ButtonActionName = "dummy";
                    ((JamieChromaVM)this.DataContext).GetJamieChroma.ButtonActionName = ButtonAction;
                }
            }
        }

        /// <summary>
        /// to set ismacro in view model
        /// </summary>
        /// <param name="isFromMacro"></param>
        /// <param name="datacontext"></param>
        public void SetIsFromMacro(bool isFromMacro, object datacontext)
        {
            ((JamieChromaVM)datacontext).GetJamieChroma.IsFromMacro = isFromMacro;
        }

        /// <summary>
        /// to set macro name from macro view
        /// </summary>
        /// <param name="macroName"></param>
        public void SetMacroName(string macroName)
        {
        }

        /// <summary>
        /// interface method
        /// </summary>
        /// <returns></returns>
        public UserControl GetUserContrl()
        {
            return this;
        }

        /// <summary>
        /// Method to clear the profile list
        /// </summary>
        public void ClearProfileList()
        {
            ((JamieChromaVM)this.DataContext).GetProfileList.Clear();
        }

        /// <summary>
        /// to set current profile
        /// </summary>
        /// <param name="objProfile"></param>
        /// <param name="datacontext"></param>
        public void SetSelectedProfile(Profile objProfile, object datacontext)
        {
            // The Profile is wrapped in a new JamieChromaProfile, and that one instance is stored
            // both on the model and on the view model. Later reads from either side see the same
            // object.
            JamieChromaProfile selectedProfile = new JamieChromaProfile()
            {
                DeviceProfile = objProfile,
                ProfileNameLocal = objProfile.Name
            };
            ((JamieChromaVM)datacontext).GetJamieChroma.SelectedProfile = selectedProfile;
            ((JamieChromaVM)datacontext).SelectedProfile = selectedProfile;
        }

        /// <summary>
        /// To set the data context
        /// </summary>
        /// <param name="objDataContext">Data context object</param>
        public void SetDataContext(object objDataContext)
        {
            // AssignmentBinding, the tooltip handlers and most interface members read this
            // DataContext, so the host must call this before the control loads.
            this.DataContext = objDataContext;
        }

        /// <summary>
        /// interface method
        /// </summary>
        /// <returns></returns>
        public Profile GetSelectedProfile()
        {
            // This throws when no profile is selected.
            return ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.DeviceProfile;
        }

        /// <summary>
        /// interface method
        /// </summary>
        /// <returns></returns>
        public object GetDeviceObject()
        {
            // It returns the view model's model object, not the view model itself.
            return ((JamieChromaVM)this.DataContext).GetJamieChroma;
        }

        /// <summary>
        ///  to add profile in profile list
        /// </summary>
        /// <param name="objProfile"></param>
        /// <param name="datacontext"></param>
        public void AddProfileInProfileList(Profile objProfile, object datacontext)
        {
            // A new wrapper is appended for each call, and existing entries with the same
            // ProfileId are not checked, so repeated calls add duplicates.
            JamieChromaProfile selectedProfile = new JamieChromaProfile()
            {
                DeviceProfile = objProfile,
                ProfileNameLocal = objProfile.Name
            };
            ((JamieChromaVM)datacontext).GetJamieChroma.GetProfileList.Add(selectedProfile);
        }

        /// <summary>
        /// to get IsMacro
        /// </summary>
        /// <param name="datacontext"></param>
        /// <returns></returns>
        public bool GetIsFromMacro(object datacontext)
        {
            return ((JamieChromaVM)datacontext).GetJamieChroma.IsFromMacro;
        }

        /// <summary>
        /// to get button action name
        /// </summary>
        /// <param name="datacontext"></param>
        /// <returns></returns>
        public string GetButtonActionName(object datacontext)
        {
            // The argument becomes the DataContext only when none is set yet. The return value is
            // always read from the argument.
            if (this.DataContext == null)
            {
                this.DataContext = datacontext;
            }

            return ((JamieChromaVM)datacontext).GetJamieChroma.ButtonActionName;
        }

        /// <summary>
        /// to get key mappings
        /// </summary>
        /// <param name="datacontext"></param>
        /// <returns></returns>
        public object GetSetButtonGroup(object datacontext)
        {
            // The groups come from this control's current selected profile.
            return ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup;
        }

        /// <summary>
        /// to set isdual flag
        /// </summary>
        /// <param name="isDual"></param>
        /// <param name="datacontext"></param>
        public void SetIsDual(bool isDual, object datacontext)
        {
            ((JamieChromaVM)datacontext).SelectedProfile.IsDualMode = isDual;
        }

        /// <summary>
        /// to set key mapping button using backgrond worker
        /// </summary>
        /// <param name="objGroups"></param>
        /// <param name="isHyperShift"></param>
        private void GetKeyMappings(ObservableCollection<ButtonGroup> objGroups, bool isHyperShift)
        {
        }

        /// <summary>
        /// to set Profile On Change Mapping
        /// </summary>
        /// <param name="profileID"></param>
        /// <param name="datacontext"></param>
        public void SetProfileOnProfileChangeMapping(Guid profileID, object datacontext)
        {
            // Dispatcher.Invoke runs the block on the UI thread and blocks the caller until it
            // finishes, so this can be called from a worker thread. An ID not in the list leaves
            // selectedProfile null, and the next statement throws.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                JamieChromaProfile selectedProfile = ((JamieChromaVM)this.DataContext).GetJamieChroma.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == profileID);
                // A fresh wrapper shares the listed profile's DeviceProfile instead of reusing the
                // list entry. The list item and the selection are therefore separate objects over
                // one Profile.
                JamieChromaProfile objSelectPro = new JamieChromaProfile()
                {
                    DeviceProfile = selectedProfile.DeviceProfile,
                    ProfileNameLocal = selectedProfile.DeviceProfile.Name
                };
                ((JamieChromaVM)datacontext).GetJamieChroma.SelectedProfile = objSelectPro;
                ((JamieChromaVM)datacontext).SelectedProfile = objSelectPro;
            }));
        }

        private void btnCacelConfirmation_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only closes the popup and leaves every focus and selection as it was.
            this.popupConfirmation.IsOpen = false;
        }

        private void btnSaveConfirmation_Click(object sender, RoutedEventArgs e)
        {
            this.popupConfirmation.IsOpen = false;
            // The popup's PlacementTarget must be a Path, and its Name is used as the ButtonKey to
            // focus.
            Path currPath = (Path)this.popupConfirmation.PlacementTarget;
            string actionName = currPath.Name;
            // The group is matched by exact ButtonKey and the model ignoring case, the same
            // two-step lookup used by ShowButtonAssignmentPanels.
            var groupList = ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup.Where(p => p.ButtonList.Any(q => q.ButtonKey == actionName));
            ButtonGroup btnGroup = groupList.FirstOrDefault();
            if (btnGroup == null)
            {
                return;
            }

            ButtonModel btnDetails = btnGroup.ButtonList.Where(u => u.ButtonKey.ToLower() == actionName.ToLower()).FirstOrDefault();
            if (btnDetails != null)
            {
                // Focus is cleared across every group of the view model's SelectedProfile.
                // SetSelectedProfile stores the same instance there as on the model, so exactly
                // one key ends up focused.
                foreach (var groupDetails in ((JamieChromaVM)this.DataContext).SelectedProfile.GetSetButtonGroup)
                {
                    groupDetails.ButtonList.ToList().ForEach(c => c.IsFocused = false);
                }

                // After the focus flag is set, ButtonActionName is set to a placeholder and then
                // to the real key, so the change registers even if that key was already the
                // current action.
                btnDetails.IsFocused = true;
                ((JamieChromaVM)this.DataContext).GetJamieChroma.ButtonActionName = "dummy";
                ((JamieChromaVM)this.DataContext).GetJamieChroma.ButtonActionName = actionName;
            }
        }

        /// <summary>
        /// mouse left click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click on the canvas collapses the dial grid and clears the view model's
            // console-view flag.
            this.DialKeyAssignmentGrid.Visibility = Visibility.Collapsed;
            ((JamieChromaVM)this.DataContext).ConsolViewChecked = false;
        }

        /// <summary>
        /// Show all the panels
        /// </summary>
        public void ShowPanels()
        {
            // The grid text is refreshed every time it is shown, so it reflects any mapping change
            // made while it was hidden.
            this.DialKeyAssignmentGrid.Visibility = Visibility.Visible;
            this.AssignMappingvaluetoDialWheelGrid();
        }

        /// <summary>
        /// Hide all the panels
        /// </summary>
        public void HidePanels()
        {
            this.DialKeyAssignmentGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// To update mapped key on device style
        /// </summary>
        /// <param name="buttonModel">Button model to colour</param>
        /// <param name="dualMode">Is dual mode of profile</param>
        private void UpdateMappedKeyStyleForDialMultiFunction(ButtonModel buttonModel, bool dualMode)
        {
            // Styles the dial for one dial key. It colours the shared DIAL_KEY border, the
            // StackPanel named by this ButtonKey, and the Path named by that panel's Tag, all
            // found in the main window. Each dial key restyles the same border, so the last dial
            // key in the binding pass decides how it looks.
            Border button;
            StackPanel dialControl = null;
            Path path = null;
            // An assignment whose value equals the localized cannot-be-mapped text gets the
            // #8E0E0E colours instead of the mapped colours.
            bool isAssignmentCannotBeMapped = buttonModel.AssignmentValue == UtilityFunctions.GetLocalizedValue(DisableAssignmentType.AssignmentCannotBeMapped);

            // Grid text is refreshed before styling, so the grid and the dial colours come from
            // the same model state.
            this.AssignMappingvaluetoDialWheelGrid();
            button = UtilityFunctions.FindElementByName<Border>(Application.Current.MainWindow, "DIAL_KEY");
            dialControl = UtilityFunctions.FindElementByName<StackPanel>(Application.Current.MainWindow, buttonModel.ButtonKey);
            if (dialControl != null)
            {
                // The panel's Tag must hold the name of its Path. A null Tag throws, and an
                // unknown name leaves the path null and unstyled.
                path = UtilityFunctions.FindElementByName<Path>(Application.Current.MainWindow, dialControl.Tag.ToString());
            }

            if (button != null)
            {
                if (buttonModel.IsMapped)
                {
                    if (!buttonModel.IsDisabled)
                    {
                        // The background and border are reset before a fill is chosen, so a focus
                        // border from an earlier pass does not remain on an unfocused key.
                        button.Background = Brushes.Transparent;
                        button.BorderBrush = Brushes.Transparent;
                        if (isAssignmentCannotBeMapped)
                        {
                            button.Background = converter.ConvertFromString("#8E0E0E") as Brush;
                        }
                        else
                        {
                            button.Background = converter.ConvertFromString("#7F44D62C") as Brush;
                        }

                        button.Opacity = 0.8;

                        if (dialControl != null)
                        {
                            // First throws when the panel has no TextBlock whose Name contains
                            // "Value", so every dial panel must have one.
                            var textBlock = UtilityFunctions.FindVisualChildren<TextBlock>(dialControl).Where(p => p.Name.Contains("Value")).First();
                            if (isAssignmentCannotBeMapped)
                            {
                                textBlock.Foreground = converter.ConvertFromString("#8E0E0E") as Brush;
                            }
                            else
                            {
                                textBlock.Foreground = dualMode ? converter.ConvertFromString("#e59400") as Brush : converter.ConvertFromString("#FF44D62C") as Brush;
                            }

                            dialControl.Background = new SolidColorBrush() { Color = Colors.Transparent };
                            if (path != null)
                            {
                                path.Fill = new SolidColorBrush() { Color = UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidDeviceBorder").ToString()) };
                            }
                        }

                        // In dual mode the background is set again after the general choice above,
                        // replacing #7F44D62C with #e59400 unless the assignment cannot be mapped.
                        if (dualMode)
                        {
                            if (isAssignmentCannotBeMapped)
                            {
                                button.Background = converter.ConvertFromString("#8E0E0E") as Brush;
                            }
                            else
                            {
                                button.Background = converter.ConvertFromString("#e59400") as Brush;
                            }
                        }

                        // A focused dial key also gets the mode's border colour, the
                        // assignment-panel background on its StackPanel, and the mode's fill on
                        // its Path.
                        if (buttonModel.IsFocused)
                        {
                            button.BorderBrush = dualMode ? converter.ConvertFromString("#e59400") as Brush : converter.ConvertFromString("#FF44D62C") as Brush;

                            if (dialControl != null)
                            {
                                dialControl.Background = new SolidColorBrush() { Color = UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidButttonAssignmentPanel").ToString()) };
                                if (path != null)
                                {
                                    path.Fill = dualMode ? converter.ConvertFromString("#e59400") as Brush : converter.ConvertFromString("#7F44D62C") as Brush;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A mapped but disabled dial key gets #8E0E0E on both border and
                        // background at opacity 0.7, and its panel text takes the same colour.
                        button.BorderBrush = converter.ConvertFromString("#8E0E0E") as Brush;
                        button.Background = converter.ConvertFromString("#8E0E0E") as Brush;
                        button.Opacity = 0.7;

                        if (dialControl != null)
                        {
                            var textBlock = UtilityFunctions.FindVisualChildren<TextBlock>(dialControl).Where(p => p.Name.Contains("Value")).First();
                            textBlock.Foreground = converter.ConvertFromString("#8E0E0E") as Brush;
                            dialControl.Background = new SolidColorBrush() { Color = Colors.Transparent };
                            if (path != null)
                            {
                                path.Fill = new SolidColorBrush() { Color = UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidDeviceBorder").ToString()) };
                            }
                        }
                    }
                }
                else
                {
                    // Only enabled unmapped keys are reset to the neutral resource colours.
                    // Unmapped disabled keys are not restyled here.
                    if (!buttonModel.IsDisabled)
                    {
                        button.Background = Brushes.Transparent;
                        button.BorderBrush = Brushes.Transparent;
                        button.Opacity = 0.9;
                        if (dialControl != null)
                        {
                            dialControl.Background = new SolidColorBrush() { Color = Colors.Transparent };
                            var textBlock = UtilityFunctions.FindVisualChildren<TextBlock>(dialControl).Where(p => p.Name.Contains("Value")).First();
                            textBlock.Foreground = new SolidColorBrush() { Color = UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidSecondaryText").ToString()) };
                            if (path != null)
                            {
                                path.Fill = new SolidColorBrush() { Color = UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("colorDeviceBlockBorder").ToString()) };
                            }
                        }

                        if (buttonModel.IsFocused)
                        {
                            button.BorderBrush = dualMode ? converter.ConvertFromString("#e59400") as Brush : converter.ConvertFromString("#FF44D62C") as Brush;
                            button.Opacity = 3;
                            if (dialControl != null)
                            {
                                dialControl.Background = new SolidColorBrush() { Color = UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidButttonAssignmentPanel").ToString()) };
                                if (path != null)
                                {
                                    path.Fill = dualMode ? converter.ConvertFromString("#e59400") as Brush : converter.ConvertFromString("#7F44D62C") as Brush;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        private void popupIxtelinPowerUnderglowLED_MouseLeftButonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the popup dismisses it the same way as unloading does, and saves the
            // cleared first-load flag so it is not shown again.
            this.popupIxtelinPowerUnderglowLED.Visibility = Visibility.Hidden;
            this.animationWristRest.Visibility = Visibility.Hidden;
            ApplicationSetting.GetApplicationSettingInstance().IsWristRestFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }
        
        private void animationIxtelin_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement animationControl = sender as FrameworkElement;
            if (animationControl != null)
            {
                // The sender's Tag must name a BeginStoryboard resource. If it does not,
                // TryFindResource gives null and the visibility change is ignored.
                BeginStoryboard storyBoard = (BeginStoryboard)this.TryFindResource(animationControl.Tag.ToString());
                if (storyBoard == null)
                {
                    return;
                }
                if ((bool)e.NewValue)
                {
                    // The storyboard is started as controllable, which Storyboard.Stop needs in
                    // order to stop it when the element is hidden again.
                    storyBoard.Storyboard.Begin(animationControl, true);
                }
                else
                {
                    storyBoard.Storyboard.Stop(animationControl);
                }
            }
        }
    }
}
