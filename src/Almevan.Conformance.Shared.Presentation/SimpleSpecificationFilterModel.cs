using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// A model class to display a <see cref="SimpleSpecificationFilter">SimpleSpecificationFilter</see> Object.
	/// </summary>
	public class SimpleSpecificationFilterModel
    {
        #region Fields

        /// <summary>
        /// Indicates that a property has been changed on the instance of SimpleSpecificationFilter. 
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

		#endregion

		// --------------------------------------------------------------------------------------------------

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleSpecificationFilterModel"/> class.
        /// The default constructor to initialize default values.
        /// </summary>
        public SimpleSpecificationFilterModel()
        {
            this.SimpleSpecificationFilter = new SimpleSpecificationFilter();
        }


		/// <summary>
		/// Initiate the SimpleSpecificationFilterModel with all required data.
		/// </summary>
		/// <param name="specificationFilter"></param>
		/// <param name="specificationFilterTypes"></param>
		/// <param name="exportOptionsEnabled"></param>
		/// <param name="importModeEnabled"></param>
        public SimpleSpecificationFilterModel(SimpleSpecificationFilter specificationFilter, List<SpecificationFilterType> specificationFilterTypes, bool exportOptionsEnabled, bool importModeEnabled)
		{
            this.SimpleSpecificationFilter = specificationFilter;
            this.SpecificationFilterTypes = specificationFilterTypes;
            this.ExportOptionsEnabled = exportOptionsEnabled;
            this.ImportModeEnabled = importModeEnabled;
		}

		#endregion

		// --------------------------------------------------------------------------------------------------

		#region Properties

		/// <summary>
        /// Gets the Specification Filter object.
		/// </summary>
        /// <value>The specification filter.</value>
        public SimpleSpecificationFilter SimpleSpecificationFilter { get; set; }

		/// <summary>
		/// Gets the specification filter types.
		/// </summary>
		/// <value>The specification filter types.</value>
		public List<SpecificationFilterType> SpecificationFilterTypes { get; set; }
        
		/// <summary>
		/// Gets a value indicating whether the export options are enabled.
		/// </summary>
		/// <value>A value indicating whether the export options are enabled.</value>
		public bool ExportOptionsEnabled { get; set; }
		
		/// <summary>
		/// Gets a value indicating whether the import mode is enabled.
		/// </summary>
		/// <value>A value indicating whether the import mode is enabled.</value>
		public bool ImportModeEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether contains selected element.
        /// </summary>
        /// <value>A value indicating whether contains selected element.</value>
        public bool ContainsSelectedElement
        {
            get
            {
                if (this.SimpleSpecificationFilter == null)
                {
                    return false;
                }

                return this.SimpleSpecificationFilter.ContainsSelectedElement;
            }
        }

		/// <summary>
		/// Gets a value indicating whether [is Filter Type Single select].
		/// </summary>
		/// <value>
		/// <c>true</c> if [is Filter Type Single select]; otherwise, <c>false</c>.
		/// </value>
		public bool IsSingleFilterTypeSelection
		{
			get
			{
				return ((this.SpecificationFilterTypes != null) 
                    && (this.SpecificationFilterTypes.Count == 1));
			}
		}

		/// <summary>
		/// Gets the library document.
		/// </summary>
		/// <value>The library document.</value>
		public LibraryDocument LibraryDocument
		{
			get
			{
				if (this.SimpleSpecificationFilter == null)
				{
					return null;
				}

				return this.SimpleSpecificationFilter.LibraryDocument;
			}
		}
        
        /// <summary>
		/// Gets the library document Id.
		/// </summary>
		/// <value>The library document Id.</value>
        public string LibraryDocumentId
        {
            get
            {
                if (this.SimpleSpecificationFilter == null ||
					this.SimpleSpecificationFilter.LibraryDocument == null)
                {
                    return string.Empty;
                }
                return this.SimpleSpecificationFilter.LibraryDocument.Id;
            }
        }

		/// <summary>
		/// Gets the library document name.
		/// </summary>
		/// <value>The library document name.</value>
		public string LibraryDocumentName
		{
			get
			{
                if (this.SimpleSpecificationFilter == null ||
					this.SimpleSpecificationFilter.LibraryDocument == null)
				{
					return string.Empty;
				}
				return this.SimpleSpecificationFilter.LibraryDocument.Name;
			}
		}

		/// <summary>
		/// Gets the specification definition.
		/// </summary>
		/// <value>The specification definition.</value>
		public SpecificationDefinition SpecificationDefinition
		{
			get
			{
				if (this.SimpleSpecificationFilter == null)
				{
					return null;
				}
                return this.SimpleSpecificationFilter.SpecificationDefinition;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [export description].
		/// </summary>
		/// <value>
		/// <c>true</c> if [export description]; otherwise, <c>false</c>.
		/// </value>
		public bool ExportDescription
		{
			get
			{
				if (this.SimpleSpecificationFilter == null)
				{
					return false;
				}

                return this.SimpleSpecificationFilter.ExportDescription;
			}

			set
			{
				if (this.SimpleSpecificationFilter != null)
				{
                    this.SimpleSpecificationFilter.ExportDescription = value;
				}
            }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [include components and sub components in segment table].
		/// </summary>
		/// <value>
		/// <c>true</c> if [include comps and sub comps]; otherwise, <c>false</c>.
		/// </value>
		public bool IncludeComponentsAndSubComponentsInSegmentTable
		{
			get
			{
                if (this.SimpleSpecificationFilter == null) 
				{ 
					return false; 
				}

                return this.SimpleSpecificationFilter.IncludeComponentsAndSubComponentsInSegmentTable;
			}
            
            set
			{
				if (this.SimpleSpecificationFilter != null)
				{
                    this.SimpleSpecificationFilter.IncludeComponentsAndSubComponentsInSegmentTable = value;
				}
			}
        }


		/// <summary>
		/// Gets or sets a value indicating whether [exclude ignored elements].
		/// </summary>
		/// <value>
		/// <c>true</c> if [exclude ignored elements]; otherwise, <c>false</c>.
		/// </value>
		public bool ExcludeIgnoredElements
		{
			get
			{   
				if (this.SimpleSpecificationFilter == null) 
				{ 
					return false; 
				}

                return this.SimpleSpecificationFilter.ExcludeIgnoredElements;
			}
            
            set
			{
                if (this.SimpleSpecificationFilter != null)
				{
                    this.SimpleSpecificationFilter.ExcludeIgnoredElements = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether [append extra content columns to main grid].
        /// </summary>
        /// <value>
        /// <c>true</c> if [append extra content columns to main grid]; otherwise, <c>false</c>.
        /// </value>
        public bool AppendExtraContentColumnsToMainGrid
        {
            get
            {
                if (this.SimpleSpecificationFilter == null)
                {
                    return false;
                }

                return this.SimpleSpecificationFilter.AppendExtraContentColumnsToMainGrid;
            }

            set
            {
                if (this.SimpleSpecificationFilter != null)
                {
                    this.SimpleSpecificationFilter.AppendExtraContentColumnsToMainGrid = value;
                }
            }
        }

		/// <summary>
		/// Gets or sets the import mode.
		/// </summary>
		/// <value>The import mode.</value>
		public ImportElementMode ImportMode
		{
			get
			{
                if (this.SimpleSpecificationFilter == null) 
				{ 
					return ImportElementMode.Undefined; 
				}
                return this.SimpleSpecificationFilter.ImportMode;
			}

			set
			{
                if (this.SimpleSpecificationFilter != null)
				{
                    this.SimpleSpecificationFilter.ImportMode = value;
				}
			}
        }

		/// <summary>
		/// Gets or sets the messages filters.
		/// </summary>
		/// <value>The messages.</value>
        public Dictionary<string, SimpleMessageFilter> Messages
        {
            get
            {
                if (this.SimpleSpecificationFilter == null)
                {
                    return new Dictionary<string, SimpleMessageFilter>();
                }

                return this.SimpleSpecificationFilter.Messages;
            }

            set
            {
                value = value == null ? new Dictionary<string, SimpleMessageFilter>() : value;

                if (this.SimpleSpecificationFilter != null &&
                    !Object.ReferenceEquals(this.SimpleSpecificationFilter.Messages, value))
                {
                    this.SimpleSpecificationFilter.Messages = value;
                    this.OnDataChanged("Messages", null);
                }
            }
        }


		/// <summary>
		/// Gets or sets the segment filters.
		/// </summary>
		/// <value>The segments.</value>
		public Dictionary<string, SimpleSegmentFilter> Segments
		{
			get
			{
				if (this.SimpleSpecificationFilter == null)
				{
					return new Dictionary<string, SimpleSegmentFilter>();
				}
				return this.SimpleSpecificationFilter.Segments;
			}

			set
			{
				value = value == null ? new Dictionary<string, SimpleSegmentFilter>() : value;

                if (this.SimpleSpecificationFilter != null &&
                    !Object.ReferenceEquals(this.SimpleSpecificationFilter.Segments, value))
				{
                    this.SimpleSpecificationFilter.Segments = value;
                    this.OnDataChanged("Segments", null);
				}
			}
        }

		/// <summary>
		/// Gets or sets the data type filters.
		/// </summary>
		/// <value>The data types.</value>
        public Dictionary<string, SimpleDataTypeFilter> DataTypes
        {
            get
            {
                if (this.SimpleSpecificationFilter == null)
                {
                    return new Dictionary<string, SimpleDataTypeFilter>();
                }
                return this.SimpleSpecificationFilter.DataTypes;
            }

            set
            {
                value = value == null ? new Dictionary<string, SimpleDataTypeFilter>() : value;

                if (this.SimpleSpecificationFilter != null &&
                    !Object.ReferenceEquals(this.SimpleSpecificationFilter.DataTypes, value))
                {
                    this.SimpleSpecificationFilter.DataTypes= value;
                    this.OnDataChanged("DataTypes", null);
                }
            }
        }

		/// <summary>
		/// Gets or sets the table filters.
		/// </summary>
		/// <value>The tables.</value>
        public Dictionary<string, SimpleTableFilter> Tables
        {
            get
            {
                if (this.SimpleSpecificationFilter == null)
                {
                    return new Dictionary<string, SimpleTableFilter>();
                }
                return this.SimpleSpecificationFilter.Tables;
            }

            set
            {
                value = value == null ? new Dictionary<string, SimpleTableFilter>() : value;

                if (this.SimpleSpecificationFilter != null && 
                    !Object.ReferenceEquals(this.SimpleSpecificationFilter.Tables, value))
                {
                    this.SimpleSpecificationFilter.Tables = value;
                    this.OnDataChanged("Tables", null);
                }
            }
        }
        

		#endregion

		// --------------------------------------------------------------------------------------------------

		#region Events

		private void OnDataChanged(object sender, EventArgs e)
		{
			if (DataChanged != null)
			{
				DataChanged(sender, e);
			}
        }
		#endregion
	}
}
