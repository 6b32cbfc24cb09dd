using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7.Service
{
    public interface IFieldsCreatorService
    {
        /// <summary>
        /// Creates the field entries.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="configuration">The configuration options.</param>
        /// <returns></returns>
        IEnumerable<FieldEntry> CreateFieldsFromText(string text, FieldCreatorConfiguration configuration);
        /// <summary>
        /// Creates the field entry.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="configuration">The configuration options.</param>
        /// <returns></returns>
        FieldEntry CreateFieldFromText(string text, FieldCreatorConfiguration configuration);
        /// <summary>
        /// Gets the position from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        string GetPositionFromText(string text, string defaultValue);
        /// <summary>
        /// Gets the length from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        int GetLengthFromText(string text, int defaultValue);
        /// <summary>
        /// Gets the data type from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        string GetDataTypeFromText(string text, string defaultValue);
        /// <summary>
        /// Gets the usage type from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        Specification.UsageType GetUsageTypeFromText(string text, Specification.UsageType defaultValue);
        /// <summary>
        /// Gets the max from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        string GetMaxFromText(string text, string defaultValue);
        /// <summary>
        /// Gets the table id from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        string GetTableIdFromText(string text, string defaultValue);
        /// <summary>
        /// Gets the name from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        string GetNameFromText(string text, string defaultValue);
        /// <summary>
        /// Gets the description from text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        string GetDescriptionFromText(string text, string defaultValue);
    }
}
