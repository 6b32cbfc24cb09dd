using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Xunit;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Tests
{
    /// <summary>
    /// Extra content (a custom template) made for profiles and assigned to a profile travels with the profile file.
    /// </summary>
    [Collection(FormsCollection.Name)]
    public class ExtraContentTests
    {
        [Fact]
        public void TemplateMadeAndAssigned_IsSavedWithTheProfile()
        {
            // The template as the editor's OK keeps it: of the type the profile editor's model asks for.
            var template = new CustomTemplate { Id = Guid.NewGuid().ToString(), Name = "Local notes", Type = CustomTemplateType.SpecificationDefinition, LastUpdatedDate = DateTime.Now };
            ApplicationContext.Instance.CommonSettings.CustomTemplates.Add(template);
            try
            {
                // Assigned as the selector's choice sets it on the profile, then the profile saved.
                var profile = new SpecificationDefinition { HL7Version = "2.5", CustomTemplateId = template.Id };
                var stream = new MemoryStream();
                SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(profile, stream);

                using (var package = new ZipArchive(new MemoryStream(stream.ToArray()), ZipArchiveMode.Read))
                {
                    Assert.Contains(package.Entries, entry => entry.FullName == "custom/customTemplate.xml");
                }
            }
            finally
            {
                ApplicationContext.Instance.CommonSettings.CustomTemplates.Remove(template);
            }
        }

        [Fact]
        public void ImportDialog_DataSourceList_OffersExcelAndSql()
        {
            using (var dialog = new ExtraContentImport(new ExtraContentImportPresenter(new CustomControlValueGrid("Table"))))
            {
                dialog.Show();
                ComboBox list = DialogWatcher.WaitFor(() => DialogSteps.Get<ComboBox>(dialog, "cbxDataSourceType").Items.Count > 0 ? DialogSteps.Get<ComboBox>(dialog, "cbxDataSourceType") : null);
                Assert.Equal(new[] { "Excel", "SQL" }, list.Items.Cast<KeyValuePair<string, ImportExtraContentEntryType>>().Select(p => p.Key));
            }
        }
    }
}
