/*
 * Builds sample values for one generator model and hands them to a view, regenerating whenever
 * that model raises PropertyChanged. ListPreviewValues moves the event subscription to the new
 * model, stores it with the full generator list, and calls RefreshPreview. RefreshPreview bumps a
 * version counter and starts a background thread. Worker threads share one lock, so generation
 * runs one at a time, and a run's results reach the view only if no newer refresh began meanwhile.
 */
namespace Almevan.Shared.UI.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Resources;
    using System.Threading;
    using Almevan.Shared.Util;

    public class VariablePreviewControlPresenter : PresenterBase
    {
        #region Delegates

        /// <summary>
        /// Matches UpdatePreviewValues so that method can pass itself to the view's InvokeMethod.
        /// </summary>
        protected delegate void DelegateUpdatePreviewValues(List<string> previewValues);

        #endregion

        #region Properties

        private IVariablePreviewControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Replaced on the caller's thread while worker threads read it.
        /// </summary>
        private volatile GeneratorModel _generator;
        private List<GeneratorModel> _generators;
        private Random _rand = new Random();
        /// <summary>
        /// Serializes worker threads so two generation runs never overlap.
        /// </summary>
        private readonly object _previewLock = new object();
        /// <summary>
        /// Incremented on each refresh; a run publishes only if the value it read still matches
        /// when it finishes.
        /// </summary>
        private int _previewVersion;

        #endregion

        #region Methods for view members

        public void RegisterView(IVariablePreviewControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // References are kept only when the base class accepted the registration.
                if (this.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
            }
            catch
            { 
            }
        }

        public void ListPreviewValues(GeneratorModel generator, List<GeneratorModel> generators)
        {
            try
            {
                // Detaching from the previous model stops it from triggering refreshes once it has
                // been replaced.
                if (_generator != null)
                {
                    _generator.PropertyChanged -= Generator_PropertyChanged;
                }

                _generator = generator;
                _generator.PropertyChanged += Generator_PropertyChanged;

                _generators = generators;

                RefreshPreview();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void Generator_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                RefreshPreview();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Error, ex);
            }
        }

        private void RefreshPreview()
        {
            // Example: thread A reads version 1, then a new refresh makes it 2 while A runs; A's
            // results are discarded at the check below, and thread B later reads 2 and publishes.
            Interlocked.Increment(ref _previewVersion);
            Thread spawn = new Thread(GeneratePreviewValueThread)
            {
                IsBackground = true
            };
            spawn.Start();
        }

        private void GeneratePreviewValueThread()
        {
            lock (_previewLock)
            {
                // The version is read after the lock is taken, so a thread that waited behind
                // another run picks up the latest counter.
                GeneratePreviewValues(Thread.VolatileRead(ref _previewVersion));
            }
        }

        private void GeneratePreviewValues(int version)
        {
            List<string> results = new List<string>();

            try
            {
                List<Generator> otherGenerators =
                    _generators.Select(entry => entry.GetObjectFromModel()).ToList();
                // The context is filled from the other generators' objects before the previewed
                // generator is instantiated against them.
                VariableContext variableContext = new VariableContext();
                variableContext.AddRecyclingSequenceVariables(otherGenerators);

                try
                {
                    Generator generator = new Generator(_generator.GetObjectFromModel(), false);

                    int previewCount = _view.PreviewCount;
                    // File content is instantiated once and split into lines, then cut to
                    // PreviewCount. For example, 10 lines with a count of 5 give the first 5, and
                    // 3 lines give all 3. A count of 0 keeps every line. A null object yields one
                    // empty line.
                    if (_generator.ValueType == GeneratorValueType.FileContent)
                    {
                        generator.Instantiate(otherGenerators, null, variableContext);
                        results = generator.InstantiatedObject != null ? generator.InstantiatedObject.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList() : string.Empty.Split(new string[] { Environment.NewLine }, StringSplitOptions.None).ToList();
                        previewCount = results.Count > previewCount ? previewCount : results.Count;
                        results = previewCount > 0 ? results.GetRange(0, previewCount) : results;
                    }
                    else
                    {
                        for (int i = 0; i < previewCount; i++)
                        {
                            // The context's sequences and the loaded-entry row index are reset
                            // before every sample.
                            variableContext.ResetSequences();
                            LoadedValues.ResetRowIndexForLoadedEntries();
                            generator.Instantiate(otherGenerators, null, variableContext);
                            string result = generator.GetValue();

                            // A null value becomes a localized placeholder, so every sample still
                            // occupies a row.
                            if (result != null)
                            {
                                results.Add(result);
                            }
                            else
                            {
                                results.Add(
                                    ResourceUtil.GetResource(_resourceManager, "lblVariableValuePreviewNullValue"));
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure here appends a localized "cannot generate" text after any
                    // samples already produced.
                    results.Add(
                        ResourceUtil.GetResource(_resourceManager, "lblVariableValuePreviewCannotGenerate"));
                }
            }
            catch (Exception ex)
            {
                // If building the other generators or the context fails, the empty list is still
                // published when the version matches.
                this.ManageException(ex);
            }

            // Drops results superseded by a later refresh.
            if (version == Thread.VolatileRead(ref _previewVersion))
            {
                UpdatePreviewValues(results);
            }
        }

        private void UpdatePreviewValues(List<string> previewValues)
        {
            try
            {
                // On the wrong thread, the method re-invokes itself through the view. Any
                // exceptions are swallowed.
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new DelegateUpdatePreviewValues(UpdatePreviewValues), previewValues);
                }
                else
                {
                    _view.UpdatePreviewValues(previewValues);
                }
            }
            catch
            { 
            
            }
        }

        #endregion
    }
}
