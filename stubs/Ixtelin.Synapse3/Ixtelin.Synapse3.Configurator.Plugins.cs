// Stand-in for the configurator's Ixtelin.Synapse3.Configurator.Plugins assembly, which can't be
// had: the contract through which the configurator drives a customize view.
using Contract.Common;
using System;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Configurator.Plugins
{
    /// <summary>
    /// A device's customize view as the configurator loads it
    /// </summary>
    public interface ICustomizeView
    {
        void AssignmentBinding();

        void ShowPanels();

        void HidePanels();

        void SetIsFromMacro(bool isFromMacro, object datacontext);

        void SetMacroName(string macroName);

        UserControl GetUserContrl();

        void ClearProfileList();

        void SetSelectedProfile(Profile objProfile, object datacontext);

        void SetDataContext(object objDataContext);

        Profile GetSelectedProfile();

        object GetDeviceObject();

        void AddProfileInProfileList(Profile objProfile, object datacontext);

        bool GetIsFromMacro(object datacontext);

        string GetButtonActionName(object datacontext);

        object GetSetButtonGroup(object datacontext);

        void SetIsDual(bool isDual, object datacontext);

        void SetProfileOnProfileChangeMapping(Guid profileID, object datacontext);
    }
}
