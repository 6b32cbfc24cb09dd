using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// W9: extra content (a custom template) made for profiles and assigned to a profile travels with the profile file.
    /// </summary>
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
    }
}
