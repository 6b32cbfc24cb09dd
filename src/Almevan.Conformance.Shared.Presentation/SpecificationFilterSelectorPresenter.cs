/*
 * Hosts a specification filter control inside a selector view and passes the filter changes it
 * reports on to this presenter's own subscribers. RegisterView must run first: it stores the view
 * and gets the inner control presenter from it. DisplayData then sets the title and loads a filter
 * model into that control. Change events are forwarded only after a DisplayFilter call has
 * subscribed to them, and UnregisterView detaches that subscription. Most failures are reported
 * through ManageException as warnings instead of being thrown to the caller.
 */
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared.Presentation
{
    public class SpecificationFilterSelectorPresenter : PresenterBase
    {
        private ISpecificationFilterSelectorView _view;
        private ResourceManager _resourceManager;
        private SpecificationFilterControlPresenter _specificationFilterControlPresenter;

        /// <summary>
        /// Raised with the inner control's event args passed on unchanged, and with this presenter
        /// as the sender.
        /// </summary>
        public event EventHandler<SimpleSpecificationFilterChangedEventArgs> Filter_Seleted;

        public void RegisterView(ISpecificationFilterSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view, resource manager and inner presenter are stored only when the base
                // registration succeeded, so a failed registration leaves all three null.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _specificationFilterControlPresenter = _view.ShowSpecificationFilterControl();
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Warning, exception);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Exceptions here are swallowed without being reported, unlike the other methods.
                if (_specificationFilterControlPresenter != null)
                {
                    _specificationFilterControlPresenter.SpecificationFilter_DataChanged -= SpecificationFilterControlPresenter_SpecificationFilter_DataChanged;
                }
            }
            catch{}
        }

        public void DisplayData(string title, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, List<SpecificationFilterType> specificationFilterTypes, bool exportOptionsEnabled, bool importModeEnabled)
        {
            try
            {
                // If RegisterView never stored a view, this throws, and the catch below reports it
                // as a warning.
                _view.Title = title;

                DisplayFilter(libraryDocument, specificationDefinition, specificationFilterTypes, exportOptionsEnabled, importModeEnabled);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Warning, exception);
            }
        }

        public void Close()
        {
            try
            {
                _view.CloseSpecificationFilterSeletor();
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Warning, exception);
            }
        }

        private void SpecificationFilterControlPresenter_SpecificationFilter_DataChanged(object sender, SimpleSpecificationFilterChangedEventArgs e)
        {
            try
            {
                OnFilter_Seleted(this, e);
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Warning, exception);
            }
        }

        private void OnFilter_Seleted(object sender, SimpleSpecificationFilterChangedEventArgs e)
        {
            // The null-conditional call makes raising the event a no-op when nothing is
            // subscribed.
            Filter_Seleted?.Invoke(this, e);
        }

        private void DisplayFilter(LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, List<SpecificationFilterType> specificationFilterTypes, bool exportOptionsEnabled, bool importModeEnabled)
        {
            try
            {
                // Without a definition or an inner presenter, nothing is displayed and no change
                // subscription is made.
                if (specificationDefinition != null
                    && _specificationFilterControlPresenter != null)
                {
                    SimpleSpecificationFilter inputSpecificationFilter = new SimpleSpecificationFilter(libraryDocument, specificationDefinition, false);

                    SimpleSpecificationFilterModel displayModel = new SimpleSpecificationFilterModel(inputSpecificationFilter, specificationFilterTypes, exportOptionsEnabled, importModeEnabled);

                    // The handler is detached while the new model loads, so change events raised
                    // synchronously during DisplayData are not forwarded. Removing a handler that
                    // is not attached does nothing, so the first call is fine. Reattaching
                    // afterwards keeps exactly one subscription however often this runs.
                    _specificationFilterControlPresenter.SpecificationFilter_DataChanged -= SpecificationFilterControlPresenter_SpecificationFilter_DataChanged;
                    _specificationFilterControlPresenter.DisplayData(displayModel);
                    _specificationFilterControlPresenter.SpecificationFilter_DataChanged += SpecificationFilterControlPresenter_SpecificationFilter_DataChanged;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Warning, exception);
            }
        }
    }
}
