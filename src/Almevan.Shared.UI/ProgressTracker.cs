/*
 * A user control that stacks one ProgressTrackerStep per step, top to bottom, inside the panel
 * panStep. Each step's Top is the running sum of the heights of the steps above it. The list held
 * in _steps drives layout, names and status updates, while the Steps getter reads back what the
 * panel currently shows. Each step's shown name is shortened with "..." until it fits the width
 * less 22 pixels. This fitting runs again when a step is added, when the tracker resizes and when
 * any step changes size. Any ListChanged on the stored list clears the panel and rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;


namespace Almevan.Shared.UI
{
    #region Control

    public partial class ProgressTracker : UserControl
    {
        #region Fields

        private const uint SB_HORZ = 0;
        private const uint SB_VERT = 1;

        /// <summary>
        /// The list last assigned through Steps; StepName, UpdateStepStatus and the layout handlers
        /// read it, and it stays null until a list is assigned or AddStep runs.
        /// </summary>
        private BindingList<ProgressTrackerStep> _steps;

        #endregion

        #region Constructors

        public ProgressTracker()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingList<ProgressTrackerStep> Steps
        {
            // Returns a new list built from the panel's child controls whose exact type is
            // ProgressTrackerStep, so subclasses are skipped and editing the result neither adds
            // controls nor reaches item_ListChanged.
            get
            {
                List<ProgressTrackerStep> oRSPTSs = new List<ProgressTrackerStep>();
                if (panStep.Controls != null && panStep.Controls.Count > 0)
                {
                    oRSPTSs = panStep.Controls.GetEnumerator().GetListFromEnumerator<Control>().Where(c => (c.GetType() == typeof(ProgressTrackerStep))).Select(c => (ProgressTrackerStep)c).ToList<ProgressTrackerStep>();
                }
                return new BindingList<ProgressTrackerStep>(oRSPTSs);
            }
            set
            {
                _steps = value;
                // The value must not be null here; removing the handler before adding it keeps it
                // attached once when the same list is assigned again.
                _steps.ListChanged -= item_ListChanged;
                _steps.ListChanged += item_ListChanged;
                // Clears the panel and lays out the new list from top 0.
                AddTrackerControls(value);
            }
        }

        public List<string> StepName
        {
            get
            {
                // Yields an empty list when nothing has been assigned.
                List<string> Names = new List<string>();
                if (_steps != null)
                {
                    foreach (ProgressTrackerStep step in _steps)
                    {
                        Names.Add(step.Name);
                    }
                }
                return Names;
            }
            set
            {
                // Each name becomes a new NotStarted step; a null value assigns an empty list,
                // which empties the tracker.
                BindingList<ProgressTrackerStep> oSteps = new BindingList<ProgressTrackerStep>();
                if (value != null)
                {
                    foreach (string name in value)
                    {
                        oSteps.Add(new ProgressTrackerStep(ProgressTrackerStepStatus.NotStarted, name));
                    }
                }
                Steps = oSteps;
            }
        }
        #endregion

        #region Functions

        public void UpdateStepStatus(int stepIndex, ProgressTrackerStepStatus status)
        {
            // Passing null keeps the step's current description.
            UpdateStepStatus(stepIndex, status, null);
        }

        public void UpdateStepStatus(int stepIndex, ProgressTrackerStepStatus status, List<StringPart> description)
        {
            // Indexes outside 0..Count-1, or no stored list, are ignored; with three steps, index
            // 3 or -1 does nothing.
            if (_steps != null && _steps.Count > stepIndex && stepIndex >= 0)
            {
                _steps[stepIndex].Status = status;
                if (description != null)
                {
                    _steps[stepIndex].Description = description;
                }
                // Scrolls the panel so the updated step is visible.
                panStep.ScrollControlIntoView(_steps[stepIndex]);
            }
        }

        public void AddStep(ProgressTrackerStepStatus status, string name)
        {
            ProgressTrackerStep oNewStep = new ProgressTrackerStep(status, name);
            if (_steps == null)
            {
                Steps = new BindingList<ProgressTrackerStep>();
            }
            // Events are off during the add so item_ListChanged does not clear and rebuild every
            // control; only the new step is placed.
            _steps.RaiseListChangedEvents = false;
            _steps.Add(oNewStep);
            _steps.RaiseListChangedEvents = true;
            // The panel's preferred height marks the bottom of the existing steps, so the new one
            // goes beneath them.
            int oTop = panStep.PreferredSize.Height;
            AddTrackerControl(oNewStep, ref oTop);
            panStep.ScrollControlIntoView(oNewStep);
        }

        /// <summary>
        /// Sets the step to the tracker width, places it at top, fits its name, adds its height to
        /// top and adds it to the panel; callers pass the same top to successive calls to stack
        /// them.
        /// </summary>
        public void AddTrackerControl(ProgressTrackerStep step, ref int top)
        {
            int Space = 22;
            step.Width = Width;
            step.Top = top;
            Size s = TextRenderer.MeasureText(step.InitialItemName, step.Font);
            // Each round drops four characters and appends "..." (net one shorter) until the text
            // plus 22 pixels fits or only three characters remain: "Download" becomes "Down...",
            // then "Dow...", down to "...".
            if ((s.Width + Space) > step.Width && step.InitialItemName.Length > 3)
            {
                string szText = step.InitialItemName.Substring(0, step.InitialItemName.Length - 4) + "...";
                while (TextRenderer.MeasureText(szText, step.Font).Width + Space > step.Width && szText.Length > 3)
                {
                    szText = szText.Substring(0, szText.Length - 4) + "...";
                }

                step.ItemName = szText;
            }
            else if (step.ItemName != step.InitialItemName)
            {
                step.ItemName = step.InitialItemName;
            }
            top += step.Height;
            // Detaching first keeps one handler per step across repeated layouts.
            step.SizeChanged -= item_SizeChanged;
            step.SizeChanged += item_SizeChanged;
            panStep.Controls.Add(step);
        }

        public void AddTrackerControls(BindingList<ProgressTrackerStep> steps)
        {
            try
            {
                // Clearing first removes controls for steps no longer in the list.
                panStep.Controls.Clear();
                if (steps != null && steps.Count > 0)
                {

                    const int padding = 0;
                    int top = padding;
                    for (int index = 0; index < steps.Count; index++)
                    {
                        AddTrackerControl(steps[index], ref top);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so the panel may hold only the steps placed
                // before the failure.
                ErrorUtil.LogError(e);
            }

        }

        #endregion

        #region Events

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                // Border drawing runs after base painting; failures are logged rather than raised
                // from OnPaint.
                this.PaintControlBorder(BrandedColor.Control_BorderColor);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Re-fits every stored step to the new width and re-truncates its name, measuring with
        /// Font; vertical positions are left as they are.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_steps != null)
            {
                try
                {
                    for (int index = 0; index < _steps.Count; index++)
                    {
                        const int Space = 22;
                        ProgressTrackerStep step = _steps[index];
                        step.Width = Width;
                        if (TextRenderer.MeasureText(step.InitialItemName, step.Font).Width + Space > step.Width && step.InitialItemName.Length > 3)
                        {
                            string szText = step.InitialItemName.Substring(0, step.InitialItemName.Length - 4) + "...";
                            while (TextRenderer.MeasureText(szText, step.Font).Width + Space > step.Width && szText.Length > 3)
                            {
                                szText = szText.Substring(0, szText.Length - 4) + "...";
                            }

                            step.ItemName = szText;
                        }
                        else if (step.ItemName != step.InitialItemName)
                        {
                            step.ItemName = step.InitialItemName;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogError(ex);
                }
            }
        }


        #endregion

        #region Event Handlers
        [DllImport("user32")]
        private static extern long ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);

        private void panStep_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Hides the vertical scrollbar on every panel paint; ScrollControlIntoView still
                // scrolls the content.
                panStep.ShowSpecificScrollBar(ScrollBarType.SB_VERT, false);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void item_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Any change to the stored list rebuilds all step controls from scratch.
            AddTrackerControls(_steps);
        }

        /// <summary>
        /// Runs when any step resizes: re-stacks all stored steps from top 0 by current heights, so
        /// a taller step pushes later ones down, and re-fits names with ItemFont against each
        /// step's existing width.
        /// </summary>
        private void item_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                int top = 0;
                for (int index = 0; index < _steps.Count; index++)
                {
                    const int Space = 22;
                    ProgressTrackerStep step = _steps[index];
                    step.Top = top;
                    if (TextRenderer.MeasureText(step.InitialItemName, step.ItemFont).Width + Space > step.Width && step.InitialItemName.Length > 3)
                    {
                        string szText = step.InitialItemName.Substring(0, step.InitialItemName.Length - 4) + "...";
                        while (TextRenderer.MeasureText(szText, step.ItemFont).Width + Space > step.Width && szText.Length > 3)
                        {
                            szText = szText.Substring(0, szText.Length - 4) + "...";
                        }

                        step.ItemName = szText;
                    }
                    else if (step.ItemName != step.InitialItemName)
                    {
                        step.ItemName = step.InitialItemName;
                    }
                    top += step.Height;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Exceptions during disposal are swallowed so Dispose never throws from here.
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #endregion
    }

    #endregion
}
