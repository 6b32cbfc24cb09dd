/*
 * A package tied to a custom template that lists possible control types, accepts part updates and
 * saves into a LibraryDocument.
 */
using System.Collections.Generic;

namespace Almevan.Shared {
  public interface IPackage {
    List<PossibleCustomControlType> AllCustomControlTypes { get; }

    string CustomTemplateId { get; set; }

    CustomTemplateType CustomTemplateType { get; }

    void UpdatePart(object part);

    void SavePackage(LibraryDocument libraryDocument);
  }
}
