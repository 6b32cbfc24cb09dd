using System;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	public class CxDataColumn : IXmlSerializable
	{
		public const string XML_ATTRIBUTE_COLUMN_NAME = "ColumnName";
		public const string XML_ATTRIBUTE_COLUMN_INDEX = "ColumnIndex";
		public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
		public const string XML_ATTRIBUTE_DEFAULT_VALUE = "DefaultValue";

		public CxDataColumn()
		{
		}

		public CxDataColumn(CxDataTable table, DataColumn column, int columnIndex)
		{
			this.Table = table;
			ColumnIndex = columnIndex;
			if (column != null)
			{
				this.ColumnName = column.ColumnName;

				this.DataType = column.DataType;
				this.DefaultValue = column.DefaultValue != null ? column.DefaultValue.ToString() : string.Empty;
			}
		}

		/// <summary>
		/// Obtient ou définit le nom de la colonne de la table de données.
		/// </summary>
		public string ColumnName { get; set; }
		/// <summary>
		/// Obtient ou définit l'index de la colonne dans la table de données.
		/// </summary>
		public int ColumnIndex { get; set; }
		/// <summary>
		/// Obtient ou définit le type de la colonne de la table de données.
		/// </summary>
		public Type DataType { get; set; }
		/// <summary>
		/// Obtient ou définit la valeur par défaut de la colonne de la table de données.
		/// </summary>
		public string DefaultValue { get; set; }
		/// <summary>
		/// Obtient ou définit le parent de cet objet de colonne.
		/// </summary>
		public CxDataTable Table { get; set; }

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool isEmptyElement = reader.IsEmptyElement;
				ColumnName = reader[XML_ATTRIBUTE_COLUMN_NAME];

				ColumnIndex = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COLUMN_INDEX]);
				DataType = !string.IsNullOrEmpty(reader[XML_ATTRIBUTE_DATA_TYPE]) ? System.Type.GetType(reader[XML_ATTRIBUTE_DATA_TYPE]) : null;
				DefaultValue = reader[XML_ATTRIBUTE_DEFAULT_VALUE];
				reader.ReadStartElement();

				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}

					reader.ReadEndElement();
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_NAME, this.ColumnName);
			writer.WriteAttributeString(XML_ATTRIBUTE_COLUMN_INDEX, this.ColumnIndex.ToString());
			if (this.DataType != null)
			{
				writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, this.DataType.ToString());
			}
			writer.WriteAttributeString(XML_ATTRIBUTE_DEFAULT_VALUE, this.DefaultValue);
		}
	}
}
