/*
 * Represents one file extension whose IsRegistred property controls whether this application is
 * associated with it. The constructor reads the current state from the registry. Setting the
 * property writes or removes the association through FileAssociationHelper, re-reads the real
 * state and raises a change notification.
 */
using SoltaRia.BookService.Core.Interfaces;
using MeltaDex.Helper;
using Caliburn.Micro;

namespace MeltaDex.Models
{
    public class Extension : PropertyChangedBase
    {
        private bool isRegistred;

        public Extension(string name)
        {
            Name = name;
            isRegistred =
                FileAssociationHelper.IsRegistred(IoC.Get<IApplicationInfo>().AppId, Name);
        }

        public string Name { get; set; }

        public bool IsRegistred
        {
            get { return isRegistred; }
            set
            {
                if (value == isRegistred)
                    return;
                isRegistred = value;
                if (isRegistred)
                    RegisterFileAssociation();
                else
                    UnregisterFileAssociation();
                // Re-reading the registry means a failed write leaves the property showing the
                // actual state rather than the requested one.
                isRegistred = FileAssociationHelper.IsRegistred(IoC.Get<IApplicationInfo>().AppId, Name);
                NotifyOfPropertyChange(nameof(IsRegistred));
            }
        }

        private void RegisterFileAssociation()
        {
            string appId = IoC.Get<IApplicationInfo>().AppId;
            string startupPath = IoC.Get<IApplicationInfo>().StartupPath;
            // The same AppId serves as both the ProgID and the value IsRegistred compares, and the
            // command quotes the executable path and the "%1" file argument.
            FileAssociationHelper.Register(appId, appId, "\"" + startupPath + "\" \"%1\"", Name);
        }

        private void UnregisterFileAssociation()
        {
            FileAssociationHelper.Unregister(IoC.Get<IApplicationInfo>().AppId, Name);
        }
    }
}
