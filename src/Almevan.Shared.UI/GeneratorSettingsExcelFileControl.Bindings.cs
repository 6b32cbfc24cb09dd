/*
 * Binds the Excel file generator settings to the control's inputs. Every settings object gets the
 * file path. The mapping panels are shown only for a GeneratorSettingsMappingFileModel. The
 * random, limitation and sequence options are bound only for a GeneratorSettingsExcelFileModel.
 * ResetGeneratorSettingsBindings clears the old bindings first, so it can run again whenever the
 * settings change. Bindings that drive Enabled or Visible use DataSourceUpdateMode.Never, so they
 * only flow from the model to the control.
 */
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    public partial class GeneratorSettingsExcelFileControl
    {
        #region Bindings

        /// <summary>
        /// Bind the controls to the generator settings: the file, and for an Excel file generator the way values
        /// are picked (randomly within limits, or in sequence); the worksheet and column lists are bound when they are filled.
        /// </summary>
        private void ResetGeneratorSettingsBindings()
        {
            // Clearing first is needed because adding a second binding for the same property of a
            // control throws, so a repeated reset would fail without it.
            ClearGeneratorSettingsBindings();

            // With no settings the controls stay unbound after the clear, and Enabled and panel
            // visibility keep their last values.
            if (GeneratorSettings == null)
            {
                return;
            }

            // A read-only settings object disables the whole control, child inputs included.
            Enabled = !GeneratorSettings.IsReadOnly;
            // OnValidation writes the path to the model only when the box is validated, such as on
            // leaving it, not on each keystroke as the bindings below do.
            txtFilePath.DataBindings.Add("Text", GeneratorSettings, BaseGeneratorSettingsExcelModel.PROPERTY_FILE_PATH, false, DataSourceUpdateMode.OnValidation);

            // The key and value columns and the row range are a mapping table's only.
            bool mappingFile = GeneratorSettings is GeneratorSettingsMappingFileModel;
            panMappingColumns.Visible = mappingFile;
            flpRowMinMax.Visible = mappingFile;

            // Settings that are not a GeneratorSettingsExcelFileModel stop here, with only the
            // file path bound.
            GeneratorSettingsExcelFileModel excelFile = GeneratorSettings as GeneratorSettingsExcelFileModel;
            if (excelFile == null)
            {
                return;
            }

            //General
            rdbRandomly.DataBindings.Add("Checked", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_IS_RANDOM, false, DataSourceUpdateMode.OnPropertyChanged);
            // One-way (Never): the model alone decides whether random picking is offered.
            rdbRandomly.DataBindings.Add("Visible", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_IS_RANDOM_VISIBLE, false, DataSourceUpdateMode.Never);
            rdbSequentially.DataBindings.Add("Checked", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_IS_SEQUENCE, false, DataSourceUpdateMode.OnPropertyChanged);
            chkUseLimitation.DataBindings.Add("Checked", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_USE_LIMITATION, false, DataSourceUpdateMode.OnPropertyChanged);
            // The min and max boxes follow the same flag as the limitation box, so unchecking it
            // disables both.
            txtLimitationMin.DataBindings.Add("Enabled", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_USE_LIMITATION, false, DataSourceUpdateMode.Never);
            txtLimitationMin.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, excelFile, GeneratorSettingsExcelFileModel.PROPERTY_LIMITATION_MIN, false, DataSourceUpdateMode.OnPropertyChanged);
            txtLimitationMax.DataBindings.Add("Enabled", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_USE_LIMITATION, false, DataSourceUpdateMode.Never);
            txtLimitationMax.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, excelFile, GeneratorSettingsExcelFileModel.PROPERTY_LIMITATION_MAX, false, DataSourceUpdateMode.OnPropertyChanged);
            chkAllowNulls.DataBindings.Add("Checked", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_ALLOW_NULL, false, DataSourceUpdateMode.OnPropertyChanged);

            //Sequence
            panSequence.DataBindings.Add("Visible", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_IS_SEQUENCE, false, DataSourceUpdateMode.Never);
            rdbIsSequenceNew.DataBindings.Add("Checked", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_IS_SEQUENCE_NEW, false, DataSourceUpdateMode.OnPropertyChanged);
            rdbIsSequenceContinue.DataBindings.Add("Checked", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_IS_SEQUENCE_CONTINUE, false, DataSourceUpdateMode.OnPropertyChanged);
            panPreviousValue.DataBindings.Add("Enabled", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_IS_SEQUENCE_CONTINUE, false, DataSourceUpdateMode.Never);
            // All three sequence panels share the visibility flag
            // PROPERTY_SEQUENCE_CONTINUE_ENABLED, while panPreviousValue is also enabled only when
            // an existing sequence is continued.
            panIsSequenceNew.DataBindings.Add("Visible", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);
            panIsSequenceContinue.DataBindings.Add("Visible", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);
            panPreviousValue.DataBindings.Add("Visible", excelFile, GeneratorSettingsExcelFileModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);

            // The constraints are assigned, not bound, so they are read from this model only when
            // the bindings are reset.
            txtLimitationMin.ValidationConstraint = excelFile.LimitationMinConstraint;
            txtLimitationMax.ValidationConstraint = excelFile.LimitationMaxConstraint;
        }

        #endregion
    }
}
