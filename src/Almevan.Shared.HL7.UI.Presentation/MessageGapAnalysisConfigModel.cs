using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Options of the message gap analysis: the reference specification, how messages are paired and compared,
    /// the fields identifying a message and the filter of the compared elements.
    /// </summary>
    public class MessageGapAnalysisConfigModel : INotifyPropertyChanged
    {
        #region Members

        private bool _useLocal;
        private bool _useServer;
        private bool _useReferenceSpecification;
        private string _referenceLibraryPath;
        private string _referenceSpecificationId;
        private CompareMessageByType _compareMessageByType;
        private bool _ignoreEmptyFields;
        private bool _ignoreWhiteSpace;
        private bool _caseSensitiveComparison;
        private bool _compareSegmentPosition;
        private bool _includeLeadingZeros;
        private bool _maximumDifferencesEnabled;
        private int _maximumDifferencesCount;
        private bool _isReadOnly;
        private bool _autoApplyChanges;
        private HL7MessageComparisonIdentificationModel _messageComparisonIdentification;
        private HL7MessageComparisonFilterModel _messageComparisonFilter;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public MessageGapAnalysisConfigModel()
        {
            _useLocal = true;
            _compareMessageByType = CompareMessageByType.Position;
            _messageComparisonIdentification = new HL7MessageComparisonIdentificationModel();
            _messageComparisonFilter = new HL7MessageComparisonFilterModel();
        }

        /// <summary>
        /// Creates a copy of the options, to be edited without changing them until accepted.
        /// </summary>
        /// <param name="copy">Options to copy.</param>
        public MessageGapAnalysisConfigModel(MessageGapAnalysisConfigModel copy)
            : this()
        {
            if (copy != null)
            {
                _useLocal = copy.UseLocal;
                _useServer = copy.UseServer;
                _useReferenceSpecification = copy.UseReferenceSpecification;
                _referenceLibraryPath = copy.ReferenceLibraryPath;
                _referenceSpecificationId = copy.ReferenceSpecificationId;
                _compareMessageByType = copy.CompareMessageByType;
                _ignoreEmptyFields = copy.IgnoreEmptyFields;
                _ignoreWhiteSpace = copy.IgnoreWhiteSpace;
                _caseSensitiveComparison = copy.CaseSensitiveComparison;
                _compareSegmentPosition = copy.CompareSegmentPosition;
                _includeLeadingZeros = copy.IncludeLeadingZeros;
                _maximumDifferencesEnabled = copy.MaximumDifferencesEnabled;
                _maximumDifferencesCount = copy.MaximumDifferencesCount;
                _isReadOnly = copy.IsReadOnly;
                _autoApplyChanges = copy.AutoApplyChanges;
                _messageComparisonIdentification = new HL7MessageComparisonIdentificationModel(copy.MessageComparisonIdentification.GetObjectFromModel());
                _messageComparisonFilter = new HL7MessageComparisonFilterModel(copy.MessageComparisonFilter.GetObjectFromModel());
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the reference specification comes from the local library.
        /// </summary>
        public bool UseLocal
        {
            get { return _useLocal; }
            set { SetProperty(ref _useLocal, value, nameof(UseLocal)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the reference specification comes from the library server.
        /// </summary>
        public bool UseServer
        {
            get { return _useServer; }
            set { SetProperty(ref _useServer, value, nameof(UseServer)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether messages are read with a reference specification.
        /// </summary>
        public bool UseReferenceSpecification
        {
            get { return _useReferenceSpecification; }
            set { SetProperty(ref _useReferenceSpecification, value, nameof(UseReferenceSpecification)); }
        }

        /// <summary>
        /// Gets or sets the library of the reference specification.
        /// </summary>
        public string ReferenceLibraryPath
        {
            get { return _referenceLibraryPath; }
            set { SetProperty(ref _referenceLibraryPath, value, nameof(ReferenceLibraryPath)); }
        }

        /// <summary>
        /// Gets or sets the identifier of the reference specification.
        /// </summary>
        public string ReferenceSpecificationId
        {
            get { return _referenceSpecificationId; }
            set { SetProperty(ref _referenceSpecificationId, value, nameof(ReferenceSpecificationId)); }
        }

        /// <summary>
        /// Gets or sets how the messages of both sides are paired.
        /// </summary>
        public CompareMessageByType CompareMessageByType
        {
            get { return _compareMessageByType; }
            set { SetProperty(ref _compareMessageByType, value, nameof(CompareMessageByType)); }
        }

        public bool IgnoreEmptyFields
        {
            get { return _ignoreEmptyFields; }
            set { SetProperty(ref _ignoreEmptyFields, value, nameof(IgnoreEmptyFields)); }
        }

        public bool IgnoreWhiteSpace
        {
            get { return _ignoreWhiteSpace; }
            set { SetProperty(ref _ignoreWhiteSpace, value, nameof(IgnoreWhiteSpace)); }
        }

        public bool CaseSensitiveComparison
        {
            get { return _caseSensitiveComparison; }
            set { SetProperty(ref _caseSensitiveComparison, value, nameof(CaseSensitiveComparison)); }
        }

        public bool CompareSegmentPosition
        {
            get { return _compareSegmentPosition; }
            set { SetProperty(ref _compareSegmentPosition, value, nameof(CompareSegmentPosition)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether identifiers keep their leading zeros.
        /// </summary>
        public bool IncludeLeadingZeros
        {
            get { return _includeLeadingZeros; }
            set { SetProperty(ref _includeLeadingZeros, value, nameof(IncludeLeadingZeros)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the number of differences reported is limited.
        /// </summary>
        public bool MaximumDifferencesEnabled
        {
            get { return _maximumDifferencesEnabled; }
            set { SetProperty(ref _maximumDifferencesEnabled, value, nameof(MaximumDifferencesEnabled)); }
        }

        public int MaximumDifferencesCount
        {
            get { return _maximumDifferencesCount; }
            set { SetProperty(ref _maximumDifferencesCount, value, nameof(MaximumDifferencesCount)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the options are only shown.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { SetProperty(ref _isReadOnly, value, nameof(IsReadOnly)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the logs are compared again as soon as the options change.
        /// </summary>
        public bool AutoApplyChanges
        {
            get { return _autoApplyChanges; }
            set { SetProperty(ref _autoApplyChanges, value, nameof(AutoApplyChanges)); }
        }

        public HL7MessageComparisonIdentificationModel MessageComparisonIdentification
        {
            get { return _messageComparisonIdentification; }
            set { SetProperty(ref _messageComparisonIdentification, value, nameof(MessageComparisonIdentification)); }
        }

        public HL7MessageComparisonFilterModel MessageComparisonFilter
        {
            get { return _messageComparisonFilter; }
            set { SetProperty(ref _messageComparisonFilter, value, nameof(MessageComparisonFilter)); }
        }

        public bool IsCompareByField
        {
            get { return CompareMessageByType == CompareMessageByType.Field || CompareMessageByType == CompareMessageByType.Fields; }
            set
            {
                if (value)
                {
                    CompareMessageByType = CompareMessageByType.Field;
                }
            }
        }

        public bool IsCompareByPosition
        {
            get { return CompareMessageByType == CompareMessageByType.Position; }
            set
            {
                if (value)
                {
                    CompareMessageByType = CompareMessageByType.Position;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a value indicating whether a section of the options can be shown.
        /// </summary>
        /// <param name="section">Section of the options.</param>
        /// <returns>True if the section is available.</returns>
        public bool TabAvailable(MessageComparisonOptionsSection section)
        {
            return section != MessageComparisonOptionsSection.None;
        }

        private void SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                if (propertyName == nameof(CompareMessageByType))
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCompareByField)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCompareByPosition)));
                }
            }
        }

        #endregion
    }
}
