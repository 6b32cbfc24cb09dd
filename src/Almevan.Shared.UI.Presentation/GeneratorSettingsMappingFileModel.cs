using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of an Excel file variable used as a mapping table: the key and the value columns.
    /// </summary>
    public class GeneratorSettingsMappingFileModel : BaseGeneratorSettingsExcelModel
    {
        #region Constants

        public const string PROPERTY_COLUMN_ID_KEY = "ColumnIdKey";
        public const string PROPERTY_COLUMN_ID_VALUE = "ColumnIdValue";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsMappingFileModel"/> class.
        /// </summary>
        public GeneratorSettingsMappingFileModel(ExcelFileVariable variable, List<GeneratorModel> generators, bool isReadOnly)
            : base(variable, generators, isReadOnly)
        {
        }

        #endregion

        #region Properties

        public int ColumnIdKey
        {
            get { return _variable.ColumnIdKey; }
            set
            {
                if (!IsReadOnly && value != _variable.ColumnIdKey)
                {
                    _variable.ColumnIdKey = value;
                    OnPropertyChanged(PROPERTY_COLUMN_ID_KEY);
                }
            }
        }

        public int ColumnIdValue
        {
            get { return _variable.ColumnIdValue; }
            set
            {
                if (!IsReadOnly && value != _variable.ColumnIdValue)
                {
                    _variable.ColumnIdValue = value;
                    OnPropertyChanged(PROPERTY_COLUMN_ID_VALUE);
                }
            }
        }

        #endregion
    }
}
