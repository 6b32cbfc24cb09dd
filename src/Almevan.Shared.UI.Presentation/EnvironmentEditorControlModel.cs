using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.Entity;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the development environment editor: copies of the environments; a change of the list is notified.
    /// </summary>
    public class EnvironmentEditorControlModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_ENVIRONMENTS = "Environments";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EnvironmentEditorControlModel"/> class.
        /// </summary>
        /// <param name="environments">The development environments.</param>
        public EnvironmentEditorControlModel(IEnumerable<DevelopmentEnvironment> environments)
        {
            Environments = new BindingList<DevelopmentEnvironmentModel>(
                (environments ?? Enumerable.Empty<DevelopmentEnvironment>()).Select(entry => new DevelopmentEnvironmentModel(entry)).ToList());
            Environments.ListChanged += Environments_ListChanged;
        }

        #endregion

        #region Properties

        public BindingList<DevelopmentEnvironmentModel> Environments { get; private set; }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the environments as edited.
        /// </summary>
        public IEnumerable<DevelopmentEnvironment> GetObjectFromModel()
        {
            return Environments.Select(entry => entry.GetObjectFromModel()).ToList();
        }

        private void Environments_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged(PROPERTY_ENVIRONMENTS);
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
