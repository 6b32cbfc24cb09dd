/*
 * Keeps a catalogue of diagram icons keyed by id. On first access the catalogue is seeded with
 * five built-in icons. Callers can add icons from image files or from other catalogues, remove
 * icons, prune unused ones, and round-trip the catalogue through XML. Every addition goes through
 * GetExistingIcon, so an icon whose id or image bytes are already present is not stored twice; the
 * existing one is returned instead. ReadXml hands parsing to DiagramReaderUtil and merges the
 * result into this instance, while WriteXml writes only icons whose ids are not in
 * DiagramItemIcon.StandardIconIds.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class DiagramItemIconManager : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_VERSION = "Version";
        /// <summary>
        /// Element name under which WriteXml writes each non-standard icon.
        /// </summary>
        public const string XML_ELEMENT_ICON = "Icon";

        /// <summary>
        /// Stays null until Icons is first read or SetIcons assigns it; ContainsIcon and
        /// GetExistingIcon read it directly, so they never trigger the seeding.
        /// </summary>
        private Dictionary<string, DiagramItemIcon> _icons;

        public Dictionary<string, DiagramItemIcon> Icons
        {
            get
            {
                // Lazy creation seeds the five built-in icons, so after the first read the
                // dictionary is empty only if entries are removed or SetIcons swaps in an empty
                // one.
                if (_icons == null)
                {
                    _icons = new Dictionary<string, DiagramItemIcon>();
                    _icons[DiagramItemIcon.CommonSystem.Id] = DiagramItemIcon.CommonSystem;
                    _icons[DiagramItemIcon.HL7System.Id] = DiagramItemIcon.HL7System;
                    _icons[DiagramItemIcon.Hospital.Id] = DiagramItemIcon.Hospital;
                    _icons[DiagramItemIcon.Server.Id] = DiagramItemIcon.Server;
                    _icons[DiagramItemIcon.InterfaceEngine.Id] = DiagramItemIcon.InterfaceEngine;
                }
                return _icons;
            }
        }

        public bool ContainsIcon
        {
            // Reads the field, not Icons, so it reports false before first access instead of
            // creating and seeding the dictionary.
            get { return _icons != null && _icons.Count > 0; }
        }

        public Bitmap GetIcon(string id)
        {
            // Unknown ids give null rather than an exception.
            if (Icons.ContainsKey(id))
            {
                return Icons[id].Image;
            }
            return null;
        }

        public DiagramItemIcon AddIcon(OpenSaveEntry openEntry, out bool added)
        {
            added = false;
            DiagramItemIcon returnedIcon = null;
            if (openEntry != null && !string.IsNullOrEmpty(openEntry.LocalFullName) && openEntry.LocalExists)
            {
                Bitmap image = Image.FromFile(openEntry.LocalFullName) as Bitmap;
                // Only images larger than 64 pixels on either side are shrunk, keeping aspect
                // ratio with integer division: 200x100 becomes 64x32, 100x200 becomes 64x128, then
                // height is capped to give 32x64, and 50x100 also ends as 32x64.
                if (image.Height > 64 || image.Width > 64)
                {
                    int newWidth = 64;
                    if (image.Width <= newWidth)
                    {
                        newWidth = image.Width;
                    }
                    int newHeight = image.Height * newWidth / image.Width;
                    if (newHeight > newWidth)
                    {
                        newHeight = 64;
                        newWidth = image.Width * newHeight / image.Height;
                    }
                    // The thumbnail is wrapped in a new Bitmap so the stored image is a Bitmap.
                    image = new Bitmap(image.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero));
                }

                DiagramItemIcon icon = new DiagramItemIcon();
                // A fresh GUID means the new icon never matches an existing one by key, so a
                // repeated file is caught only by its image bytes in GetExistingIcon.
                icon.Id = RandomUtil.GetGUID();
                icon.Name = openEntry.DisplayName;
                icon.Image = image;

                // Returns either this icon or an already stored match; added tells the caller
                // which.
                returnedIcon = AddIcon(icon, out added);
            }
            return returnedIcon;
        }

        public DiagramItemIcon AddIcon(DiagramItemIcon icon)
        {
            bool added;
            return AddIcon(icon, out added);
        }

        public DiagramItemIcon AddIcon(DiagramItemIcon icon, out bool added)
        {
            added = false;
            if (icon != null)
            {
                // A match on id or on identical image bytes means the existing entry wins and
                // nothing is overwritten.
                DiagramItemIcon existingIcon = GetExistingIcon(icon);
                if (existingIcon == null)
                {
                    Icons[icon.Id] = icon;
                    added = true;
                    return icon;
                }
                else
                {
                    return existingIcon;
                }
            }
            return null;
        }

        public void RemoveIcon(DiagramItemIcon icon)
        {
            if (icon != null)
            {
                string keyToRemove = null;
                // Searches by value with == instead of looking up icon.Id, and removes at most the
                // first matching entry.
                foreach (KeyValuePair<string, DiagramItemIcon> entry in Icons)
                {
                    if (entry.Value == icon)
                    {
                        keyToRemove = entry.Key;
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(keyToRemove))
                {
                    Icons.Remove(keyToRemove);
                }
            }
        }

        public void SetIcons(Dictionary<string, DiagramItemIcon> icons)
        {
            // The caller's dictionary is used as is; passing null makes the next Icons read create
            // and seed a new one.
            _icons = icons;
        }

        public void CleanIcons(HashSet<string> usedIconIds)
        {
            // Enumerates a snapshot because removing from a Dictionary while enumerating it throws
            // InvalidOperationException; built-in icons are removed too if their ids are absent
            // from usedIconIds.
            foreach (KeyValuePair<string, DiagramItemIcon> entry in new Dictionary<string, DiagramItemIcon>(Icons))
            {
                if (!usedIconIds.Contains(entry.Key))
                {
                    Icons.Remove(entry.Key);
                }
            }
        }

        public void AddMissingIcons(DiagramItemIconManager otherDiagramItemIconManager)
        {
            if (otherDiagramItemIconManager != null)
            {
                foreach (KeyValuePair<string, DiagramItemIcon> entry in otherDiagramItemIconManager.Icons)
                {
                    if (GetExistingIcon(entry.Value) == null)
                    {
                        // The other manager's key and icon instance are stored as they are.
                        Icons[entry.Key] = entry.Value;
                    }
                }
            }
        }

        private void CopyProperties(DiagramItemIconManager copy)
        {
            // Touching Icons here seeds the built-in icons first; entries from copy then replace
            // any with the same key.
            if (copy != null && copy.ContainsIcon)
            {
                foreach (KeyValuePair<string, DiagramItemIcon> entry in copy.Icons)
                {
                    Icons[entry.Key] = new DiagramItemIcon(entry.Value);
                }
            }
        }

        private DiagramItemIcon GetExistingIcon(DiagramItemIcon newIcon)
        {
            if (newIcon != null && ContainsIcon)
            {
                // When nothing matches, FirstOrDefault yields a default pair whose Value is null.
                return Icons.FirstOrDefault(entry => entry.Key == newIcon.Id ||
                    (newIcon.ImageBytes != null && newIcon.ImageBytes.SequenceEqual(entry.Value.ImageBytes))).Value;
            }
            return null;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            DiagramItemIconManager copy = DiagramReaderUtil.ReadDiagramItemIconManager(reader);
            // Parsing produces a separate manager whose icons are merged into this one, not
            // swapped in.
            CopyProperties(copy);
        }

        public void WriteXml(XmlWriter writer)
        {
            if (ContainsIcon)
            {
                HashSet<string> standardIconIds = DiagramItemIcon.StandardIconIds;
                foreach (KeyValuePair<string, DiagramItemIcon> entry in Icons)
                {
                    // Icons with ids in StandardIconIds are left out of the XML.
                    if (!standardIconIds.Contains(entry.Key))
                    {
                        XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_ICON, entry.Value);
                    }
                }
            }
        }
    }
}
