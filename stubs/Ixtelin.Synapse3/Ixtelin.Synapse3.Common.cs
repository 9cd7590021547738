// Stand-in for the configurator's Ixtelin.Synapse3.Common assembly, which can't be had: only the
// members that the view and the plug-in's own classes call.
using Contract.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Path = System.Windows.Shapes.Path;
using System.Xml.Serialization;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Keys whose string key the view compares with a button's ButtonKey
    /// </summary>
    public enum ButtonKeyType
    {
        MEDIA_PREV,
        MEDIA_PAUSE_PLAY,
        MEDIA_NEXT,
        [Description("DIAL_CLICK")]
        DIAL_KEY,
        DIAL_LEFT_ROTATION,
        DIAL_RIGHT_ROTATION
    }

    /// <summary>
    /// Reasons an assignment is disabled, each the key of its application string resource
    /// </summary>
    public enum DisableAssignmentType
    {
        AssignmentCannotBeMapped
    }

    /// <summary>
    /// The application's settings, saved in the user's local application data
    /// </summary>
    public class ApplicationSetting
    {
        internal static readonly string SettingFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Ixtelin", "Synapse3", "ApplicationSetting.xml");

        private static ApplicationSetting instance;

        /// <summary>
        /// True until the wrist-rest hint has been dismissed
        /// </summary>
        public bool IsWristRestFirstLoad { get; set; } = true;

        /// <summary>
        /// Gets the one instance, read from the settings file when there is one
        /// </summary>
        public static ApplicationSetting GetApplicationSettingInstance()
        {
            if (instance == null)
            {
                if (File.Exists(SettingFile))
                {
                    using (FileStream stream = File.OpenRead(SettingFile))
                    {
                        instance = (ApplicationSetting)new XmlSerializer(typeof(ApplicationSetting)).Deserialize(stream);
                    }
                }
                else
                {
                    instance = new ApplicationSetting();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Helpers that the configurator shares with its device views
    /// </summary>
    public static class UtilityFunctions
    {
        /// <summary>
        /// Gets an enum member's string key: its Description, else its name
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute));
            return description?.Description ?? value.ToString();
        }

        /// <summary>
        /// Gets the application's string resource for an enum member
        /// </summary>
        public static string GetLocalizedValue(Enum value)
        {
            return Application.Current.TryFindResource(GetStringValue(value)) as string;
        }

        /// <summary>
        /// Colours a key from its state. A null key is left alone.
        /// </summary>
        public static void UpdateMappedKeyStyle(Border button, bool dualMode, bool isMapped, bool isFocused, bool isDisabled, bool isDisableAltF4, bool isDisableAltTab, bool isInterDeviceNotConnected)
        {
            if (button != null)
            {
                bool isShownDisabled = IsShownDisabled(button.Name, isDisabled, isDisableAltF4, isDisableAltTab, isInterDeviceNotConnected);
                button.Background = GetKeyFill(dualMode, isMapped, isShownDisabled);
                button.BorderBrush = GetKeyBorder(dualMode, isFocused, isShownDisabled);
            }
        }

        /// <summary>
        /// Colours the Enter key, a <see cref="Path"/> because of its shape, from its state. A null key is left alone.
        /// </summary>
        public static void UpdateMappedKeyStyleForEUEnterKey(Path enterKey, bool dualMode, bool isMapped, bool isFocused, bool isDisabled, bool isDisableAltF4, bool isDisableAltTab, bool isInterDeviceNotConnected)
        {
            if (enterKey != null)
            {
                bool isShownDisabled = IsShownDisabled(enterKey.Name, isDisabled, isDisableAltF4, isDisableAltTab, isInterDeviceNotConnected);
                enterKey.Fill = GetKeyFill(dualMode, isMapped, isShownDisabled);
                enterKey.Stroke = GetKeyBorder(dualMode, isFocused, isShownDisabled);
            }
        }

        /// <summary>
        /// Finds a named element below the parent in its logical tree, so elements of panels that sit in no window are found too
        /// </summary>
        public static DependencyObject FindChild(DependencyObject parent, string childName)
        {
            return LogicalTreeHelper.FindLogicalNode(parent, childName);
        }

        /// <summary>
        /// Finds a named element of the given type in the visual tree below the root, such as the main window
        /// </summary>
        public static T FindElementByName<T>(DependencyObject root, string name) where T : FrameworkElement
        {
            return FindVisualChildren<T>(root).FirstOrDefault(p => p.Name == name);
        }

        /// <summary>
        /// Lists every element of the given type in the visual tree below the parent
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                    if (child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T descendant in FindVisualChildren<T>(child))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        /// <summary>
        /// Converts a colour code such as "#FF44D62C" to a <see cref="Color"/>
        /// </summary>
        public static Color ConvertStringToColor(string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }

        /// <summary>
        /// Adds the device's name as the string resource "{Product_ID}_{Edition_ID}" when it has one
        /// </summary>
        public static void AddDeviceResources(Device device)
        {
            if (!string.IsNullOrEmpty(device.Name))
            {
                Application.Current.Resources[device.Product_ID + "_" + device.Edition_ID] = device.Name;
            }
        }

        /// <summary>
        /// Shows or hides the configurator's assignment panel. A missing panel is left alone.
        /// </summary>
        public static void ShowHideButtonMapping(StackPanel buttonAssignment, bool isShow, bool isButtonListVisible, bool isButtonActionVisible)
        {
            if (buttonAssignment != null)
            {
                buttonAssignment.Visibility = isShow ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Saves the application's settings
        /// </summary>
        public static void UpdateSetting()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(ApplicationSetting.SettingFile));
            using (FileStream stream = File.Create(ApplicationSetting.SettingFile))
            {
                new XmlSerializer(typeof(ApplicationSetting)).Serialize(stream, ApplicationSetting.GetApplicationSettingInstance());
            }
        }

        /// <summary>
        /// A key is shown disabled when it is disabled, its other device is not connected, or gaming mode turns off its shortcut
        /// </summary>
        private static bool IsShownDisabled(string keyName, bool isDisabled, bool isDisableAltF4, bool isDisableAltTab, bool isInterDeviceNotConnected)
        {
            return isDisabled || isInterDeviceNotConnected || (keyName == "F4" && isDisableAltF4) || (keyName == "Key_Tab" && isDisableAltTab);
        }

        private static Brush GetKeyFill(bool dualMode, bool isMapped, bool isShownDisabled)
        {
            if (isShownDisabled)
            {
                return (Brush)new BrushConverter().ConvertFromString("#8E0E0E");
            }

            if (isMapped)
            {
                return (Brush)new BrushConverter().ConvertFromString(dualMode ? "#e59400" : "#7F44D62C");
            }

            return Brushes.Transparent;
        }

        private static Brush GetKeyBorder(bool dualMode, bool isFocused, bool isShownDisabled)
        {
            if (isFocused)
            {
                return (Brush)new BrushConverter().ConvertFromString(dualMode ? "#e59400" : "#FF44D62C");
            }

            return isShownDisabled ? (Brush)new BrushConverter().ConvertFromString("#8E0E0E") : Brushes.Transparent;
        }
    }
}
