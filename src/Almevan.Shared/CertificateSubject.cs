/*
 * Parses a certificate subject string of comma-separated key=value pairs into named properties and
 * compares two subjects. The constructor passes the string to SetAttributes, which takes the raw
 * pairs from SplitContent's regex and routes each one by its lowercased key into a property. Every
 * organization unit is collected into a list in input order. Equality has a strict form, which
 * compares the whole unit sequence, and a looser form, which compares only the last unit on each
 * side. GetHashCode hashes just that last unit, so it agrees with both forms.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Almevan.Shared
{
    /// <summary>
    /// Certificate subject details can be found here: https://msdn.microsoft.com/en-us/library/ff650746.aspx
    /// </summary>
    public class CertificateSubject
    {
        /// <summary>
        /// Keys are matched against these in lowercase, so "CN", "Cn" and "cn" all select the
        /// common name, and any key not listed here is dropped.
        /// </summary>
        public const string ATTRIBUTE_COMMON_NAME = "cn";
        public const string ATTRIBUTE_TITLE = "t";
        public const string ATTRIBUTE_ORGANIZATION = "o";
        public const string ATTRIBUTE_ORGANIZATION_UNIT = "ou";
        public const string ATTRIBUTE_STREET = "street";
        public const string ATTRIBUTE_LOCALITY = "l";
        public const string ATTRIBUTE_STATE = "s";
        public const string ATTRIBUTE_POSTAL_CODE = "postalcode";
        public const string ATTRIBUTE_COUNTRY = "c";
        public const string ATTRIBUTE_EMAIL = "e";

        private List<string> _organizationUnits; //may contains multiple "ou=" attribute

        public CertificateSubject() { }
        /// <summary>
        /// A null or empty subject leaves every property null and the unit list uncreated.
        /// </summary>
        public CertificateSubject(string subject)
        {
            if (!string.IsNullOrEmpty(subject))
            {
                SetAttributes(subject);
            }
        }

        public string CommonName { get; private set; }
        public string Title { get; private set; }
        public string Organization { get; private set; }
        public string Street { get; private set; }
        public string Locality { get; private set; }
        public string State { get; private set; }
        public string PostalCode { get; private set; }
        public string Country { get; private set; }
        public string Email { get; private set; }
        /// <summary>
        /// The list is created on first read, so reading this property on a subject with no units
        /// allocates an empty list.
        /// </summary>
        public List<string> OrganizationUnits
        {
            get
            {
                if (_organizationUnits == null)
                {
                    _organizationUnits = new List<string>();
                }
                return _organizationUnits;
            }
        }
        /// <summary>
        /// Tests the field first, so asking this never creates the list; a null list and an empty
        /// list both count as having no units.
        /// </summary>
        private bool ContainsOrganizationUnit
        {
            get
            {
                return _organizationUnits != null && OrganizationUnits.Count > 0;
            }
        }

        public override bool Equals(object obj)
        {
            // Uses the strict comparison, which requires the full organization unit lists to match
            // in order.
            return Equals(obj as CertificateSubject, false);
        }
        public bool Equals(CertificateSubject other, bool ignoreIssuerOrganizationUnit)
        {
            if (other == null)
            {
                return false;
            }

            if (CommonName != other.CommonName ||
                Title != other.Title ||
                Organization != other.Organization ||
                Street != other.Street ||
                Locality != other.Locality ||
                State != other.State ||
                PostalCode != other.PostalCode ||
                Country != other.Country ||
                Email != other.Email)
            {
                return false;
            }

            // Only the last unit on each side is compared, and a side with no units counts as an
            // empty string; units [A, B] and [C, B] are equal here but not in the strict branch.
            if (ignoreIssuerOrganizationUnit)
            {
                var issuerOu = ContainsOrganizationUnit ? OrganizationUnits.LastOrDefault() : string.Empty;
                var subjectOu = other.ContainsOrganizationUnit ? other.OrganizationUnits.LastOrDefault() : string.Empty;
                if (issuerOu != subjectOu)
                {
                    return false;
                }
            }
            else
            {
                // Rejects the case where one side has units and the other has none before
                // SequenceEqual runs, since that call needs both lists to exist.
                if (ContainsOrganizationUnit != other.ContainsOrganizationUnit)
                {
                    return false;
                }

                if (ContainsOrganizationUnit && !OrganizationUnits.SequenceEqual(other.OrganizationUnits))
                {
                    return false;
                }
            }

            return true;
        }
        public override int GetHashCode()
        {
            int organizationUnitHashCode = ContainsOrganizationUnit ? OrganizationUnits.LastOrDefault().GetHashCode() : 0; //only the last ou is used, as in the issuer comparing

            // Null and empty strings both add 0, so two subjects that differ only by null versus
            // empty share a hash while Equals still tells them apart.
            return (!string.IsNullOrEmpty(CommonName) ? CommonName.GetHashCode() : 0) ^
                (!string.IsNullOrEmpty(Title) ? Title.GetHashCode() : 0) ^
                (!string.IsNullOrEmpty(Organization) ? Organization.GetHashCode() : 0) ^
                (!string.IsNullOrEmpty(Street) ? Street.GetHashCode() : 0) ^
                (!string.IsNullOrEmpty(Locality) ? Locality.GetHashCode() : 0) ^
                (!string.IsNullOrEmpty(State) ? State.GetHashCode() : 0) ^
                (!string.IsNullOrEmpty(PostalCode) ? PostalCode.GetHashCode() : 0) ^
                (!string.IsNullOrEmpty(Country) ? Country.GetHashCode() : 0) ^
                (!string.IsNullOrEmpty(Email) ? Email.GetHashCode() : 0) ^
                organizationUnitHashCode;
        }

        private List<KeyValuePair<string, string>> SplitContent(string content)
        {
            var result = new List<KeyValuePair<string, string>>();

            // Matches a key of letters, then "=", then either a double-quoted value that may hold
            // commas or a run up to the next comma, with the trailing comma taken into the match.
            // For "CN=Web, O=\"Sales, North\"" the matches are "CN=Web," and "O=\"Sales, North\"".
            MatchCollection matchCollection = Regex.Matches(content, "[a-zA-Z]+=((\"{1}[^\"]*\"{1},?)|([^,]*,?))");

            foreach (Match match in matchCollection)
            {
                var splitedKeyValue = match.Value.Split('=');
                // Every match contains "=", so the split yields a key part and a value part.
                if (splitedKeyValue.Length > 1)
                {
                    // Trimming whitespace first exposes the trailing comma and the surrounding
                    // quotes, so "\"Sales, North\"" becomes Sales, North and "Web," becomes Web.
                    result.Add(new KeyValuePair<string, string>(splitedKeyValue[0], splitedKeyValue[1].Trim().Trim(',', '\"')));
                }
            }

            return result;
        }
        private void SetAttributes(string content)
        {
            var subjectProperties = SplitContent(content);

            foreach (var property in subjectProperties)
            {
                // A repeated key overwrites the earlier value, except organization units, which
                // accumulate.
                switch (property.Key.ToLower())
                {
                    case ATTRIBUTE_COMMON_NAME:
                        CommonName = property.Value;
                        break;
                    case ATTRIBUTE_TITLE:
                        Title = property.Value;
                        break;
                    case ATTRIBUTE_ORGANIZATION:
                        Organization = property.Value;
                        break;
                    case ATTRIBUTE_ORGANIZATION_UNIT:
                        OrganizationUnits.Add(property.Value);
                        break;
                    case ATTRIBUTE_STREET:
                        Street = property.Value;
                        break;
                    case ATTRIBUTE_LOCALITY:
                        Locality = property.Value;
                        break;
                    case ATTRIBUTE_STATE:
                        State = property.Value;
                        break;
                    case ATTRIBUTE_POSTAL_CODE:
                        PostalCode = property.Value;
                        break;
                    case ATTRIBUTE_COUNTRY:
                        Country = property.Value;
                        break;
                    case ATTRIBUTE_EMAIL:
                        Email = property.Value;
                        break;
                }
            }
        }
    }
}
