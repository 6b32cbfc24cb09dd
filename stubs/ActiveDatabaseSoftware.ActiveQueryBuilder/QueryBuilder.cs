// Stand-in for ActiveDatabaseSoftware.ActiveQueryBuilder..QueryBuilder (Active Query Builder, a commercial library not served by a package registry):
// the visual query builder control. Here it holds the SQL text given (SQL), shows it in an editable text
// box, lists the tables and views its metadata provider reads (RefreshMetadata), writes
// "SELECT * FROM <table>" in the provider's dialect when a table is double-clicked, and raises
// SQLUpdated whenever the SQL text changes.
namespace ActiveDatabaseSoftware.ActiveQueryBuilder
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Visual SQL query builder.
    /// </summary>
    public class QueryBuilder : UserControl
    {
        #region Fields

        private readonly ListBox _objectList = new ListBox();
        private readonly TextBox _sqlText = new TextBox();
        private readonly MetadataContainer _metadataContainer = new MetadataContainer();
        private string _sql = string.Empty;
        private Font _treeFont;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryBuilder"/> class.
        /// </summary>
        public QueryBuilder()
        {
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 60 };

            this._objectList.Dock = DockStyle.Fill;
            this._objectList.IntegralHeight = false;
            this._objectList.DoubleClick += this.ObjectList_DoubleClick;
            split.Panel1.Controls.Add(this._objectList);

            this._sqlText.Dock = DockStyle.Fill;
            this._sqlText.Multiline = true;
            this._sqlText.ScrollBars = ScrollBars.Both;
            this._sqlText.WordWrap = false;
            this._sqlText.Validated += this.SqlText_Validated;
            split.Panel2.Controls.Add(this._sqlText);

            this.Controls.Add(split);
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Occurs when the SQL text of the query changed.
        /// </summary>
        public event EventHandler SQLUpdated;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets the SQL text of the query.
        /// </summary>
        public string SQL
        {
            get
            {
                return this._sql;
            }

            set
            {
                if ((value ?? string.Empty) == this._sql)
                {
                    return;
                }

                this._sql = value ?? string.Empty;
                this._sqlText.Text = this._sql;
                this.SQLUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the provider that reads the database objects.
        /// </summary>
        public BaseMetadataProvider MetadataProvider { get; set; }

        /// <summary>
        /// Gets or sets the SQL dialect of the database.
        /// </summary>
        public BaseSyntaxProvider SyntaxProvider { get; set; }

        /// <summary>
        /// Gets the database objects read by <see cref="RefreshMetadata"/>.
        /// </summary>
        public MetadataContainer MetadataContainer
        {
            get { return this._metadataContainer; }
        }

        /// <summary>Gets the options of the add-object dialog.</summary>
        public AddObjectFormOptions AddObjectFormOptions { get; } = new AddObjectFormOptions();

        /// <summary>Gets the options of the criteria list.</summary>
        public CriteriaListOptions CriteriaListOptions { get; } = new CriteriaListOptions();

        /// <summary>Gets the options of the field lists.</summary>
        public FieldListOptions FieldListOptions { get; } = new FieldListOptions();

        /// <summary>Gets the options of the metadata tree.</summary>
        public MetadataTreeOptions MetadataTreeOptions { get; } = new MetadataTreeOptions();

        /// <summary>Gets the options of the query structure tree.</summary>
        public QueryStructureTreeOptions QueryStructureTreeOptions { get; } = new QueryStructureTreeOptions();

        /// <summary>Gets or sets the background colour of the diagram objects.</summary>
        public Color DiagramObjectColor { get; set; }

        /// <summary>Gets or sets the font of the diagram objects.</summary>
        public Font DiagramObjectFont { get; set; }

        /// <summary>Gets or sets the expression editor (none in this stand-in).</summary>
        public object ExpressionEditor { get; set; }

        /// <summary>Gets or sets the text shown while the builder is inactive.</summary>
        public string SleepModeText { get; set; }

        /// <summary>Gets or sets the grid of the diagram.</summary>
        public Size SnapSize { get; set; }

        /// <summary>
        /// Gets or sets the font of the object list.
        /// </summary>
        public Font TreeFont
        {
            get
            {
                return this._treeFont;
            }

            set
            {
                this._treeFont = value;
                if (value != null)
                {
                    this._objectList.Font = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads the database objects again from the metadata provider and lists them.
        /// </summary>
        public void RefreshMetadata()
        {
            this._metadataContainer.Clear();
            if (this.MetadataProvider != null)
            {
                this._metadataContainer.AddRange(this.MetadataProvider.LoadObjectNames());
            }

            this._objectList.BeginUpdate();
            this._objectList.Items.Clear();
            foreach (string name in this._metadataContainer.ObjectNames)
            {
                this._objectList.Items.Add(name);
            }

            this._objectList.EndUpdate();
        }

        #endregion Methods

        #region Event handlers

        /// <summary>
        /// Takes the SQL text typed by the user.
        /// </summary>
        /// <param name="sender">The text box.</param>
        /// <param name="e">The event arguments.</param>
        private void SqlText_Validated(object sender, EventArgs e)
        {
            if (this._sqlText.Text != this._sql)
            {
                this.SQL = this._sqlText.Text;
            }
        }

        /// <summary>
        /// Writes a query selecting every column of the double-clicked object.
        /// </summary>
        /// <param name="sender">The object list.</param>
        /// <param name="e">The event arguments.</param>
        private void ObjectList_DoubleClick(object sender, EventArgs e)
        {
            string name = this._objectList.SelectedItem as string;
            if (name != null)
            {
                this.SQL = "SELECT * FROM " + (this.SyntaxProvider != null ? this.SyntaxProvider.QuoteIdentifier(name) : name);
            }
        }

        #endregion Event handlers
    }
}
