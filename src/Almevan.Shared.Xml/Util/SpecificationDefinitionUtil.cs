/*
 * Loads and saves specification definitions as System.IO.Packaging packages. A package holds
 * "/packageInfo.xml", which marks its type, then "/specificationDefinition.xml", one "<Path>.xml"
 * part per schema reference and one "schematrons/<Id>.sch" part per schematron. The file-path and
 * DocumentPackage overloads both forward to the stream overload. Saving writes the same part names
 * that loading reads, so the two must be changed together. After loading, schemas that refer to
 * each other are linked by matching paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.Util
{
	/// <summary>
	/// Class SpecificationDefinitionUtil
	/// </summary>
	public class SpecificationDefinitionUtil
	{

		#region Methods

		#region Public

		/// <summary>
		/// Load a specification definition package
		/// </summary>
		/// <param name="pathSource">full path of the source</param>
		/// <returns>Specification definition</returns>
		public static SpecificationDefinitionXml LoadSpecificationDefinitionPackage(string pathSource)
		{
			// Returns null without throwing when the path is empty or the file does not exist.
			SpecificationDefinitionXml specificationDefinitionXml = null;

			if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
			{
				using (Stream stream = StreamUtil.LoadFromFile(pathSource))
				{
					specificationDefinitionXml = LoadSpecificationDefinitionPackage(stream);
				}
			}

			return specificationDefinitionXml;
		}

		/// <summary>
		/// Load a specification definition package
		/// </summary>
		/// <param name="documentPackage">document package</param>
		/// <returns>Specification definition</returns>
		public static SpecificationDefinitionXml LoadSpecificationDefinitionPackage(DocumentPackage documentPackage)
		{
			// Returns null when the package or its stream is null.
			SpecificationDefinitionXml specificationDefinitionXml = null;

			if (documentPackage != null && documentPackage.Stream != null)
			{
				specificationDefinitionXml = LoadSpecificationDefinitionPackage(documentPackage.Stream);
			}

			return specificationDefinitionXml;
		}

		/// <summary>
		/// Load a specification definition package
		/// </summary>
		/// <exception cref="PackageException">Throw if a problem occur during the loading</exception>
		/// <param name="stream">source  stream</param>
		/// <returns>Specification definition</returns>
		public static SpecificationDefinitionXml LoadSpecificationDefinitionPackage(Stream stream)
		{
			SpecificationDefinitionXml specificationDefinitionXml = null;

			try
			{
				// The package is opened read-only; parts are only read, never written.
				using (Package package = Package.Open(stream, FileMode.Open, FileAccess.Read))
				{
					PackagePart packagePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("/packageInfo.xml"));
					var packageInfo = packagePart != null ? StreamUtil.GetObjectFromStream<PackageInfo>(packagePart.GetStream()) : null;

					// A missing packageInfo part and a package of another type both end in the
					// same BadPackageType exception, which passes through the catch below
					// unchanged.
					if (packageInfo == null || packageInfo.PackageType != PackageType.SpecificationDefinition)
					{
						throw new PackageException("Package not a SpecificationDefinitionXml", PackageExceptionType.BadPackageType);
					}

					packageInfo.GetVersion("1.0");

					packagePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri(@"/specificationDefinition.xml"));
					specificationDefinitionXml = packagePart != null ? StreamUtil.GetObjectFromStream<SpecificationDefinitionXml>(packagePart.GetStream(), true) : null;

					if (specificationDefinitionXml != null)
					{
						if (specificationDefinitionXml.ContainsSchema)
						{
							foreach (var specificationSchemaReference in specificationDefinitionXml.Schemas)
							{
								// The part name is the reference's Path plus ".xml"; a missing
								// part leaves that reference's SpecificationSchema null.
								packagePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri(string.Format("{0}.xml", specificationSchemaReference.Path)));
								specificationSchemaReference.SpecificationSchema = packagePart != null ? StreamUtil.GetObjectFromStream<SpecificationSchema>(packagePart.GetStream()) : null;
							}

							// Runs only after every schema part has been read, because a schema
							// can refer to one that appears later in the list.
							LoadInnerReferencedSchemas(specificationDefinitionXml);
						}

						if (specificationDefinitionXml.SchematronLibrary.ContainsSchematron)
						{
							// Uses an index loop because each placeholder entry is replaced in the
							// list by the schematron loaded from its part; a missing part puts
							// null into the list.
							for (var i = 0; i < specificationDefinitionXml.SchematronLibrary.Schematrons.Count; i++ )
							{
								packagePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri(string.Format("schematrons/{0}.sch", specificationDefinitionXml.SchematronLibrary.Schematrons[i].Id)));
								specificationDefinitionXml.SchematronLibrary.Schematrons[i] = packagePart != null ? StreamUtil.GetObjectFromStream<Schematron>(packagePart.GetStream()) : null;
							}
						}
					}
				}
			}
			catch (FileFormatException fileFormatException)
			{
				// Only FileFormatException, raised for a stream that is not a valid package, is
				// converted to BadPackageType; other exceptions propagate as they are.
				throw new PackageException(fileFormatException.Message, PackageExceptionType.BadPackageType);
			}
			
			return specificationDefinitionXml;
		}

		/// <summary>
		/// Save a specification definition package
		/// </summary>
		/// <exception cref="PackageException">Throw if a problem occur during the creation</exception>
		/// <param name="specificationDefinition">specification definition</param>
		/// <param name="stream">destination  stream</param>
		public static void SaveSpecificationDefinitionPackage(SpecificationDefinitionXml specificationDefinition, Stream stream)
		{
			// When either argument is null, the method does nothing and throws nothing.
			if (specificationDefinition != null && stream != null)
			{
				try
				{
					// FileMode.Create starts a new package in the stream instead of adding to
					// existing content.
					using (Package package = Package.Open(stream, FileMode.Create))
					{
						
						PackageInfo packageInfo = new PackageInfo(PackageType.SpecificationDefinition);
						// The type marker is written first; loading rejects any package whose
						// packageInfo part is missing or of another type.
						PackageUtil.CreatePackagePart(package, "/packageInfo.xml", packageInfo);

						PackageUtil.CreatePackagePart(package, "/specificationDefinition.xml", specificationDefinition);

						if (specificationDefinition.ContainsSchema)
						{
							foreach (var specificationSchemaReference in specificationDefinition.Schemas)
							{
								// Uses the same "<Path>.xml" naming that loading looks up.
								PackageUtil.CreatePackagePart(package, string.Format("{0}.xml", specificationSchemaReference.Path), specificationSchemaReference.SpecificationSchema);
							}
						}

						if(specificationDefinition.SchematronLibrary.ContainsSchematron)
						{

							foreach (var schematron in specificationDefinition.SchematronLibrary.Schematrons)
							{
								PackageUtil.CreatePackagePart(package, string.Format("schematrons/{0}.sch", schematron.Id), schematron);
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Every failure is logged and then rethrown as a PackageException of type
					// Unknown, with the original exception kept as the inner exception.
					ErrorUtil.LogError(ex);
					throw new PackageException(ex.Message, ex, PackageExceptionType.Unknown);
				}
			}
		}

		#endregion Public

		#region Private

		/// <summary>
		/// Builds a lookup from path to loaded schema, then fills in each referenced schema whose
		/// path matches an entry; references without a match keep their current value. ToDictionary
		/// throws if two schema references share a path.
		/// </summary>
		private static void LoadInnerReferencedSchemas(SpecificationDefinitionXml specificationDefinition)
		{
			Dictionary<string, SpecificationSchema> referencedSchemas = specificationDefinition.Schemas.ToDictionary(p => p.Path, p => p.SpecificationSchema);

			foreach (var specificationSchemaReference in specificationDefinition.Schemas)
			{
				if (specificationSchemaReference.SpecificationSchema != null && specificationSchemaReference.SpecificationSchema.ContainsReferencedSchema)
				{
					foreach (var referencedSchema in specificationSchemaReference.SpecificationSchema.ReferencedSchemas)
					{
						if (referencedSchemas.ContainsKey(referencedSchema.Path))
							referencedSchema.SpecificationSchema = referencedSchemas[referencedSchema.Path];
					}
				}
			}
		}

		#endregion Private

		#endregion Methods
	}
}
